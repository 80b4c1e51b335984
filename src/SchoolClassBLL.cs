/*
 * Returns the class table for one school, or for every school when no ID is given, by choosing
 * between two data-layer overloads.
 */
using System;
using System.Data;
using Webdisk.Model;
using Webdisk.DAL;

namespace BLL
{
	/// <summary>
    /// 教育机构管理，业务逻辑类：
	/// </summary>
    public class SchoolClassBLL
	{
        private Company companyDal = new Company();

        /// <summary>
        /// 返回指定机构下的班级
        /// </summary>
        /// <param name="schoolId">机构ID(为空将返回所有机构)</param>
        /// <returns></returns>
        public DataTable getAllClass(string schoolId)
        {
            DataTable dt = null;
            // A null or empty ID selects all schools; a non-numeric ID reaches Int32.Parse and
            // throws, while "12" gives GetAllBm(12).
            if (!string.IsNullOrEmpty(schoolId))
                dt = companyDal.GetAllBm(Int32.Parse(schoolId));
            else
                dt = companyDal.GetAllBm();
            return dt;
        }
	}
}
