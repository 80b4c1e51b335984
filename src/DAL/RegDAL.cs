/*
 * Reads users from Reg and role ids from role, with roles split by the role table's audit flag.
 * Role id lists come back as one comma-separated string built by string_agg in the database.
 */
using System;
using System.Data;
using Webdisk.DBUtility;

namespace Webdisk.DAL
{
    /// <summary>
    /// 数据访问类RegDAL：用户和审核人
    /// </summary>
    public class RegDAL
    {
        /// <summary>
        /// 分页获取用户
        /// </summary>
        public DataTable GetRegDataTable(int page, int pageSize, string strWhere, string sort, out int totalCount)
        {
            return DbHelper.GetPage("*", "Reg", strWhere, sort, page, pageSize, out totalCount);
        }

        /// <summary>
        /// 与该用户同机构的审核人
        /// </summary>
        public DataTable GetRegDataByUser(string user)
        {
            // Reg is joined to itself: u is the named user, and r is every user in the same
            // company whose role has audit '1'. The named user is included when their own role
            // audits, and an unknown user gives an empty table.
            return DbHelper.GetTable("select r.* from Reg r join Reg u on r.company=u.company where u.uusername=@user " +
                "and r.role in (select id from role where audit='1') order by r.id", DbHelper.P("user", user));
        }

        /// <summary>
        /// 有审核权、共享无需审核的角色编号，逗号分隔
        /// </summary>
        public string GetNotShareSHRole()
        {
            return RoleIds("audit='1'");
        }

        /// <summary>
        /// 不带审核功能的角色编号，逗号分隔
        /// </summary>
        public string GetNotZYSHRole()
        {
            // is distinct from also keeps roles whose audit is null, which <> '1' would drop, so
            // this list and GetNotShareSHRole's together cover every role.
            return RoleIds("audit is distinct from '1'");
        }

        /// <summary>
        /// 条件下的角色编号，逗号分隔
        /// </summary>
        private static string RoleIds(string strWhere)
        {
            // Role ids are joined in id order, e.g. "1,3,4". With no matching role, string_agg
            // yields null, which comes back as "".
            return Convert.ToString(DbHelper.GetSingle("select string_agg(id::text, ',' order by id) from role where " + strWhere));
        }
    }
}
