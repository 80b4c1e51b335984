/*
 * Reads and writes user data in Reg, appends Admin_Log entries, and totals file sizes from
 * AllPath. Space usage takes two steps: GetUserUseSpace sums the user's filesize values, and
 * UpdateSize stores a value into Reg.usespace, which getUserRank sorts on. Single-value lookups
 * return "" or false for an unknown user, while GetUserAccount throws.
 */
using System;
using System.Data;
using Webdisk.DBUtility;
using Webdisk.Model;

namespace Webdisk.DAL
{
    /// <summary>
    /// 数据访问类User：用户、日志、空间
    /// </summary>
    public class User
    {
        /// <summary>
        /// 记录日志
        /// </summary>
        public void WriteLog(string action, string actionContent, string username)
        {
            DbHelper.ExecuteSql("insert into Admin_Log (action, content, username) values (@action, @content, @user)",
                DbHelper.P("action", action), DbHelper.P("content", actionContent), DbHelper.P("user", username));
        }

        /// <summary>
        /// 用户统计表，按已用空间排序
        /// </summary>
        public DataSet getUserRank(int pagesize, int pagenum, string showColumns, string where, out int recordCount)
        {
            // The argument order differs from GetPage's: pagenum goes to its page and pagesize to
            // its pageSize. Ties on usespace fall back to id, so the order is fixed. .DataSet
            // returns the DataSet that Query built around the table.
            return DbHelper.GetPage(showColumns, "Reg", where, "usespace desc, id", pagenum, pagesize, out recordCount).DataSet;
        }

        /// <summary>
        /// 用户信息，没有该用户时为 null
        /// </summary>
        public reg GetUserInfo(string username)
        {
            DataRow row = GetUserShow(username);
            if (row == null)
                return null;
            reg model = new reg();
            // Each public property of reg is read from the Reg column of the same name. DataRow
            // throws ArgumentException if a column is missing, and DBNull columns leave the
            // property at its default.
            foreach (var property in typeof(reg).GetProperties())
            {
                if (!(row[property.Name] is DBNull))
                    property.SetValue(model, row[property.Name]);
            }
            return model;
        }

        /// <summary>
        /// 用户的列表数量设置
        /// </summary>
        public string Getlistcount(string name)
        {
            return Convert.ToString(DbHelper.GetSingle("select listcount from Reg where uusername=@user", DbHelper.P("user", name)));
        }

        /// <summary>
        /// 用户的Reg行，没有该用户时为 null
        /// </summary>
        public DataRow GetUserShow(string userName)
        {
            DataTable dt = DbHelper.GetTable("select * from Reg where uusername=@user", DbHelper.P("user", userName));
            // If a name appears more than once, only the first row is returned.
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        /// <summary>
        /// 按用户ID返回用户名，没有该用户时抛出异常
        /// </summary>
        public static string GetUserAccount(int uid)
        {
            object name = DbHelper.GetSingle("select uusername from Reg where id=@id", DbHelper.P("id", uid));
            // GetSingle maps both a missing row and a null uusername to null, so both cases throw
            // here.
            if (name == null)
                throw new ArgumentException("没有该用户：" + uid);
            return name.ToString();
        }

        /// <summary>
        /// 是否开启了回收站(reg.usetrash='1')
        /// </summary>
        public bool GetUserTrash(string name)
        {
            // Only the exact text "1" counts; a null column or an unknown user gives "" and so
            // false.
            return Convert.ToString(DbHelper.GetSingle("select usetrash from Reg where uusername=@user", DbHelper.P("user", name))) == "1";
        }

        /// <summary>
        /// 用户文件的总大小
        /// </summary>
        public long GetUserUseSpace(string username)
        {
            // coalesce turns the null sum for a user with no files into 0.
            return Convert.ToInt64(DbHelper.GetSingle("select coalesce(sum(filesize),0) from AllPath where username=@user", DbHelper.P("user", username)));
        }

        /// <summary>
        /// 更新已使用空间
        /// </summary>
        public void UpdateSize(reg model)
        {
            DbHelper.ExecuteSql("update Reg set usespace=@space where uusername=@user", DbHelper.P("space", model.usespace), DbHelper.P("user", model.uusername));
        }

        /// <summary>
        /// 执行SQL语句
        /// </summary>
        public int ExeSql(string sql)
        {
            return DbHelper.ExecuteSql(sql);
        }
    }
}
