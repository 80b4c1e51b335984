/*
 * Reads the company, dept and role tables. The three name getters share GetName, which puts the
 * table name into the query and binds the id as a parameter compared as text. The list methods
 * return whole rows ordered by id.
 */
using System;
using System.Data;
using Webdisk.DBUtility;

namespace Webdisk.DAL
{
    /// <summary>
    /// 数据访问类Company：机构、部门(班级)、角色
    /// </summary>
    public class Company
    {
        /// <summary>
        /// 某表中某id的名称
        /// </summary>
        private static string GetName(string table, string id)
        {
            // Convert.ToString gives an empty string when no row has the id, so an unknown id and
            // an empty name look alike to callers.
            return Convert.ToString(DbHelper.GetSingle("select name from " + table + " where id::text=@id", DbHelper.P("id", id)));
        }

        /// <summary>
        /// 机构名称
        /// </summary>
        public string GetCompanyName(string id)
        {
            return GetName("company", id);
        }

        /// <summary>
        /// 部门名称
        /// </summary>
        public string GetDeptName(string id)
        {
            return GetName("dept", id);
        }

        /// <summary>
        /// 角色名称
        /// </summary>
        public string GetRoleName(string id)
        {
            return GetName("role", id);
        }

        /// <summary>
        /// 所有机构
        /// </summary>
        public DataSet CompanyAll()
        {
            return DbHelper.Query("select * from company order by id");
        }

        /// <summary>
        /// 某机构的部门(班级)
        /// </summary>
        public DataTable GetAllBm(int schoolId)
        {
            // schoolId is matched against dept's company column, so it must be a company id.
            return DbHelper.GetTable("select * from dept where company=@company order by id", DbHelper.P("company", schoolId));
        }

        /// <summary>
        /// 所有部门(班级)
        /// </summary>
        public DataTable GetAllBm()
        {
            // Same as the overload above, but without the company filter.
            return DbHelper.GetTable("select * from dept order by id");
        }
    }
}
