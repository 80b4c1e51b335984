/*
 * Maps user-relative paths to full disk paths under the WEBDISK_ROOT environment variable and the
 * config table's userpath. Also reads GG rows by type and role, or by page. GetPath queries config
 * on every call and is what FileOpr.AddDir uses to place new folders.
 */
using System;
using System.Data;
using System.IO;
using Webdisk.DBUtility;

namespace Webdisk.DAL
{
    /// <summary>
    /// 数据访问类Other：磁盘路径和公告
    /// </summary>
    public class Other
    {
        /// <summary>
        /// 用户文件的完整路径：WEBDISK_ROOT/config.userpath/path
        /// </summary>
        public static string GetPath(string path)
        {
            // Leading '~' and '/' are stripped so that userpath joins as a relative part:
            // "~/upload/" becomes "upload/".
            string userPath = Convert.ToString(DbHelper.GetSingle("select userpath from config")).TrimStart('~', '/');
            // path also loses its leading '/', because Path.Combine drops earlier parts when a
            // later one is rooted; GetFullPath then resolves any "..". With root /srv, userpath
            // "~/upload/" and path "/alice/a.txt", the result is /srv/upload/alice/a.txt. An unset
            // WEBDISK_ROOT makes Path.Combine throw ArgumentNullException.
            return Path.GetFullPath(Path.Combine(Environment.GetEnvironmentVariable("WEBDISK_ROOT"), userPath, path.TrimStart('/')));
        }

        /// <summary>
        /// 用户目录的完整路径(以分隔符结尾)
        /// </summary>
        public static string GetUserPath(string username)
        {
            return GetPath(username + "/");
        }

        /// <summary>
        /// 某角色可见的某类公告(Level 为空时所有角色可见)
        /// </summary>
        public DataSet GetGGLevel(string role, string type)
        {
            // Level holds role ids wrapped in commas, so role "2" becomes the pattern %,2,%, which
            // matches ",1,2," but not ",12,". Rows with a null or empty level match every role.
            return DbHelper.Query("select * from GG where type=@type and (level is null or level='' or level like @role) order by datetime desc, id desc",
                DbHelper.P("type", type), DbHelper.P("role", "%," + role + ",%"));
        }

        /// <summary>
        /// 分页获取公告
        /// </summary>
        public DataTable GetGG(int page, int pageSize, string sort, out int totalCount)
        {
            return DbHelper.GetPage("*", "GG", null, sort, page, pageSize, out totalCount);
        }
    }
}
