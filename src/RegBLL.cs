/*
 * Supports reviewer management: a paged user list, a user's list-size setting, a user's reviewers
 * for message reminders, and the roles without review rights. Paging and reviewer queries use the
 * shared RegDAL, while the list-size setting comes from a new User data object.
 */
using System.Data;
using Webdisk.Model;
using Webdisk.DAL;

namespace BLL
{
    /// <summary>
    /// 审核人管理类：
    /// </summary>
    public class RegBLL
    {
        private RegDAL dal = new RegDAL();

        /// <summary>
        /// 分页返回用户信息
        /// </summary>
        /// <param name="page">当前页</param>
        /// <param name="pageSize">每页数量</param>
        /// <param name="strWhere">筛选条件</param>
        /// <param name="sort">排序信息</param>
        /// <param name="totalCount">总数</param>
        /// <returns></returns>
        public DataTable GetRegDataTable(int page, int pageSize, string strWhere, string sort, out int totalCount) 
        {
            // A null or empty filter becomes 1=1, which is true for every row, so an unfiltered
            // call pages through all users.
            if (string.IsNullOrEmpty(strWhere)) strWhere = "1=1";
            return dal.GetRegDataTable( page,  pageSize,  strWhere,  sort, out totalCount);
        }
        /// <summary>
        /// 返回指定用户的列表数量设置
        /// </summary>
        /// <param name="name">用户名</param>
        /// <returns></returns>
        public string Getlistcount(string name)
        {
            User userDal = new User();
            // Returns the raw setting text; UserBLL.GetUserListCount parses the same value and
            // falls back to 10 when it is empty.
            return userDal.Getlistcount(name);
        }
        /// <summary>
        /// 获取该用户的审核人信息用于短信提醒
        /// </summary>
        /// <param name="user">用户名</param>
        /// <returns></returns>
        public DataTable GetRegDataByUser(string user)
        {
            return dal.GetRegDataByUser(user);
        }
        /// <summary>
        /// 返回不带审核功能的角色编码
        /// </summary>
        /// <returns></returns>
        public string GetNotZYSHRole() {
            return dal.GetNotZYSHRole();
        }
    }
}
