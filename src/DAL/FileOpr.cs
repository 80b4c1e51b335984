/*
 * Creates a user's folder on disk and records it as an AllPath row, and looks up a user's role in
 * Reg.
 */
using System;
using System.IO;
using Webdisk.DBUtility;

namespace Webdisk.DAL
{
    /// <summary>
    /// 数据访问类FileOpr：文件夹操作
    /// </summary>
    public class FileOpr
    {
        /// <summary>
        /// 在磁盘上建文件夹并写入AllPath行，返回新行id(isrefre 由页面用来决定是否刷新)
        /// </summary>
        public string AddDir(string username, string postion, string dirname, string note, bool isrefre)
        {
            // The disk folder is made before the row is inserted, so a failed insert leaves the
            // folder in place. CreateDirectory also succeeds when the folder already exists. The
            // parts are joined with no separator added: "alice" + "/docs/" + "new" gives
            // alice/docs/new under GetPath's root.
            Directory.CreateDirectory(Other.GetPath(username + postion + dirname));
            return Convert.ToString(DbHelper.GetSingle("insert into AllPath (username, postion, dirname, note) values (@user, @postion, @dir, @note) returning id",
                DbHelper.P("user", username), DbHelper.P("postion", postion), DbHelper.P("dir", dirname), DbHelper.P("note", note)));
        }

        /// <summary>
        /// 用户的角色
        /// </summary>
        public string GetUserRole(string username)
        {
            // Returns "" when no Reg row has that uusername.
            return Convert.ToString(DbHelper.GetSingle("select role from Reg where uusername=@user", DbHelper.P("user", username)));
        }
    }
}
