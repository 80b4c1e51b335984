/*
 * Looks up display names for a company, department or role by ID, passing the string ID to the
 * shared data-layer Company and returning its string.
 */
using Webdisk.Model;
using Webdisk.DAL;

namespace BLL
{
    /// <summary>
    /// Company部门信息管理相关处理
    /// </summary>
    public class CompanyBLL
    {
        Company Dal = new Company();

        public string GetCompanyName(string id)
        {
            return Dal.GetCompanyName(id);
        }
        public string GetDeptName(string id)
        {
            return Dal.GetDeptName(id);
        }
        public string GetRoleName(string id)
        {
            return Dal.GetRoleName(id);
        }
    }
}
