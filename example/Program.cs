// Stands in for the web pages: one user's folders, recycle bin and log, through the BLL.
using System;
using System.Data;
using BLL;

namespace Example
{
    public class Program
    {
        public static void Main()
        {
            // Every step below goes through this one AllPathBLL instance and the fixed user name,
            // so each condition string filters on username='alice'.
            AllPathBLL disk = new AllPathBLL();
            string user = "alice";

            // 新建两个文件夹并列出
            disk.AddDir(user, "/", "docs", "documents", false);
            disk.AddDir(user, "/", "photos", "pictures", false);
            // This GetAllpathDataTable call takes the user as a second argument besides the
            // condition, unlike the one-argument GetAllPathDataTable used for the id lookup below.
            Print("folders", disk.GetAllpathDataTable(string.Format("username='{0}'", user), user));

            // 放入回收站，再还原
            disk.DeleteAllPaht(string.Format("username='{0}' and dirname='photos'", user), true);
            Print("after moving photos to the bin", disk.GetAllpathDataTable(string.Format("username='{0}'", user), user));
            // The id is looked up by folder name because DeleteAllPaht takes a condition rather
            // than an id; Rows[0] needs at least one photos row to still match after the previous
            // call.
            string id = disk.GetAllPathDataTable(string.Format("username='{0}' and dirname='photos'", user)).Rows[0]["id"].ToString();
            disk.RestoreDel(id);
            Print("after restoring it", disk.GetAllpathDataTable(string.Format("username='{0}'", user), user));

            // 写日志并读回
            new UserBLL().WriteLog("AddDir", "made docs and photos", user);
            int total;
            // total receives the count of all matching log rows, while log holds only page 1 with
            // at most 10 rows, highest id first.
            DataTable log = disk.GetAdminLogDataTable(1, 10, string.Format("username='{0}'", user), "id desc", out total);
            Console.WriteLine("log ({0}):", total);
            foreach (DataRow row in log.Rows)
                Console.WriteLine("  {0} {1}: {2}", row["username"], row["action"], row["content"]);
        }

        /// <summary>
        /// Print expects postion, dirname, isdel and url columns in the table; if one is missing,
        /// the row indexer throws.
        /// </summary>
        private static void Print(string title, DataTable dt)
        {
            Console.WriteLine(title + ":");
            foreach (DataRow row in dt.Rows)
                Console.WriteLine("  {0}{1}  isdel={2}  url={3}", row["postion"], row["dirname"], row["isdel"], row["url"]);
        }
    }
}
