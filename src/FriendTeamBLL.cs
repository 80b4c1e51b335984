using System.Data;
using Webdisk.DAL;


namespace BLL
{
    public class FriendTeamBLL
    {
        //类型实例化
        FriendTeam dal = new FriendTeam();

        /// <summary>
        /// 分页获取好友分组列表数据
        /// </summary>
        /// <param name="page">页码</param>
        /// <param name="pageSize">每页条数</param>
        /// <param name="strWhere">条件</param>
        /// <param name="sort">排序</param>
        /// <param name="totalCount">返回总行数</param>
        /// <returns></returns>
        public DataTable GetFriendTeamDataTable(int page, int pageSize, string strWhere, string sort, out int totalCount)         
        {
            if (string.IsNullOrEmpty(strWhere))
            {
                strWhere = " 1=1 ";
            }
            return dal.GetFriendTeamDataTable(page, pageSize, strWhere, sort, out totalCount);
        }

        /// <summary>
        /// 删除分组
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int DeleteFriendTeam(string ID)
        {
            return dal.DeleteFriendTeam(ID);
        }
        /// <summary>
        /// 更新好友分组名称
        /// </summary>
        /// <param name="strID"></param>
        /// <param name="strFriendTeam"></param>
        /// <returns></returns>
        public int UpdateFriendTeam(string strID,string strFriendTeam)
        {
            return dal.UpdateFriendTeam(strID,strFriendTeam);
        }
        /// <summary>
        /// 通过好友分组ID获取好友分组名
        /// </summary>
        /// <param name="strFriendTeamId"></param>
        /// <returns></returns>
        public string GetFriendTeam(string strFriendTeamId)
        {
            return dal.GetFriendTeamName(strFriendTeamId);
        }
	}
}
