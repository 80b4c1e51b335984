/*
 * Pages, renames, deletes and names rows of the friendteam table. Each single-row method matches
 * id::text against the given string, so the id is bound as a text parameter rather than parsed.
 */
using System;
using System.Data;
using Webdisk.DBUtility;

namespace Webdisk.DAL
{
    /// <summary>
    /// 数据访问类FriendTeam：好友分组
    /// </summary>
    public class FriendTeam
    {
        /// <summary>
        /// 分页获取好友分组
        /// </summary>
        public DataTable GetFriendTeamDataTable(int page, int pageSize, string strWhere, string sort, out int totalCount)
        {
            return DbHelper.GetPage("*", "friendteam", strWhere, sort, page, pageSize, out totalCount);
        }

        /// <summary>
        /// 删除分组
        /// </summary>
        public int DeleteFriendTeam(string ID)
        {
            // Returns the number of rows deleted, which is 0 when the text matches no id; "7"
            // matches id 7, but " 7" does not.
            return DbHelper.ExecuteSql("delete from friendteam where id::text=@id", DbHelper.P("id", ID));
        }

        /// <summary>
        /// 更新分组名称
        /// </summary>
        public int UpdateFriendTeam(string strID, string strFriendTeam)
        {
            return DbHelper.ExecuteSql("update friendteam set name=@name where id::text=@id", DbHelper.P("id", strID), DbHelper.P("name", strFriendTeam));
        }

        /// <summary>
        /// 分组名称
        /// </summary>
        public string GetFriendTeamName(string strFriendTeamId)
        {
            // GetSingle gives null for a missing row, and Convert.ToString turns that into "".
            return Convert.ToString(DbHelper.GetSingle("select name from friendteam where id::text=@id", DbHelper.P("id", strFriendTeamId)));
        }
    }
}
