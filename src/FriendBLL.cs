using System.Data;
using Webdisk.DAL;

namespace BLL
{
    public class FriendBLL
    { 
        //类型实例化
        FriendDAL dal = new FriendDAL();

        /// <summary>
        /// 分页获取好友列表数据
        /// </summary>
        /// <param name="page">页码</param>
        /// <param name="pageSize">每页条数</param>
        /// <param name="strWhere">条件</param>
        /// <param name="sort">排序</param>
        /// <param name="totalCount">返回总行数</param>
        /// <returns></returns>
        public DataTable GetFriendDataTable(int page, int pageSize, string strWhere, string sort, out int totalCount)
        {
            // A null or empty filter becomes " 1=1 ", a condition that is always true, so the page
            // is drawn from every row.
            if (string.IsNullOrEmpty(strWhere))
            {
                strWhere = " 1=1 ";
            }
            return dal.GetFriendDataTable(page, pageSize, strWhere, sort, out totalCount);
        }
        /// <summary>
        /// 删除个人好友
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public int DeleteFriend(string where) {
            // An empty filter becomes " 1=2 ", which is never true, so an omitted condition cannot
            // reach every row.
            if (string.IsNullOrEmpty(where))
            {
                where = " 1=2 ";
            }
            return dal.DeleteFriend(where);        
        }
        /// <summary>
        /// 批量好友移动好友组
        /// </summary>
        /// <param name="team"></param>
        /// <param name="where"></param>
        /// <returns>返回执行结果</returns>
        public int MoveFriendTeam(string team, string where) {
            
            // As with deletion, an empty filter becomes the never-true " 1=2 ", so the team change
            // applies to nothing.
            if (string.IsNullOrEmpty(where))
            {
                where = " 1=2 ";
            }
            return dal.MoveFriendTeam(team, where);
        }
    }
   
}
