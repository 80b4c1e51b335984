/*
 * Pages, deletes and regroups rows of the friend table through DbHelper. Callers supply the filter
 * as an SQL condition, which is placed into the statement text as given.
 */
using System.Data;
using Webdisk.DBUtility;

namespace Webdisk.DAL
{
    /// <summary>
    /// 数据访问类FriendDAL：好友
    /// </summary>
    public class FriendDAL
    {
        /// <summary>
        /// 分页获取好友
        /// </summary>
        public DataTable GetFriendDataTable(int page, int pageSize, string strWhere, string sort, out int totalCount)
        {
            return DbHelper.GetPage("*", "friend", strWhere, sort, page, pageSize, out totalCount);
        }

        /// <summary>
        /// 删除好友
        /// </summary>
        public int DeleteFriend(string where)
        {
            return DbHelper.ExecuteSql("delete from friend where " + where);
        }

        /// <summary>
        /// 把条件下的好友移到好友组 team
        /// </summary>
        public int MoveFriendTeam(string team, string where)
        {
            // team is parsed before the update runs, so a non-numeric team throws FormatException
            // and nothing changes. The result is the number of rows moved.
            return DbHelper.ExecuteSql("update friend set team=@team where " + where, DbHelper.P("team", int.Parse(team)));
        }
    }
}
