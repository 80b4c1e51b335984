/*
 * Writes Admin rows through DbHelper.ExecuteSql with bound parameters. One method inserts a user
 * name with its password, and the other overwrites the password of every row that carries that
 * user name.
 */
using Webdisk.DBUtility;

namespace Webdisk.DAL
{
    /// <summary>
    /// 数据访问类Admin：身份验证的帐号
    /// </summary>
    public class Admin
    {
        /// <summary>
        /// 增加帐号
        /// </summary>
        public void AddAdmin(string userName, string password)
        {
            DbHelper.ExecuteSql("insert into Admin (username, password) values (@user, @password)",
                DbHelper.P("user", userName), DbHelper.P("password", password));
        }

        /// <summary>
        /// 更改帐号的密码
        /// </summary>
        public void UpdateAdmin(string userName, string password)
        {
            // If the user name is absent, no row is added; the update simply changes zero rows,
            // and the method gives no sign of that because the count is discarded.
            DbHelper.ExecuteSql("update Admin set password=@password where username=@user",
                DbHelper.P("user", userName), DbHelper.P("password", password));
        }
    }
}
