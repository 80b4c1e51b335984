/*
 * Serves user data for logging, ranking, profiles, list settings and role lookups. Most calls go
 * through the User data object held in userDal. The exceptions are GetUserRole, which uses a
 * FileOpr object, and the static GetUserAccountById, which uses User's static lookup and so needs
 * no instance.
 */
using System;
using System.Data;

using Webdisk.Model;
using Webdisk.DAL;

namespace BLL
{
    /// <summary>
    /// User用户信息管理相关处理
    /// </summary>
    public class UserBLL
    {
        private User userDal = new User();

        /// <summary>
        /// 记录日志
        /// </summary>
        /// <param name="action"></param>
        /// <param name="actionContent"></param>
        /// <returns></returns>
        public bool WriteLog(string action, string actionContent, string username)
        {
            // Returns true once the data-layer WriteLog returns; if that call throws, the
            // exception reaches the caller and nothing is returned.
            userDal.WriteLog(action, actionContent, username);
            return true;
        }

        /// <summary>
        /// 用户统计表
        /// </summary>
        /// <param name="pagesize"></param>
        /// <param name="pagenum"></param>
        /// <param name="showColumns"></param>
        /// <param name="where"></param>
        /// <returns></returns>
        public DataSet getUserRank(int pagesize, int pagenum, string showColumns, string where, out int recordCount)
        {
            return userDal.getUserRank(pagesize, pagenum, showColumns, where, out recordCount);
        }
        /// <summary>
        /// 查询登录用户信息
        /// </summary>
        /// <param name="username"></param>
        /// <returns></returns>
        public reg loadUser(string username)
        {
            return userDal.GetUserInfo(username);
        }
        public int GetUserListCount(string userName)
        {
            // Defaults to 10 when the stored setting is null or empty; otherwise the text is
            // parsed, so "25" gives 25 and non-numeric text throws FormatException.
            int listCount = 10;
            string userCount = userDal.Getlistcount(userName);
            if (!String.IsNullOrEmpty(userCount))
            {
                listCount = Int32.Parse(userCount);
            }
            return listCount;
        }
        public DataRow GetUserShow(string userName)
        {
            return userDal.GetUserShow(userName);
        }

        /// <summary>
        /// 根据用户ID返回用户姓名
        /// </summary>
        /// <param name="uid">用户ID</param>
        /// <returns></returns>
        public static string GetUserAccountById(string uid)
        {
            // Any exception, whether from parsing or from the lookup, makes the method return the
            // input unchanged; for example, "abc" fails to parse and "abc" comes back.
            try
            {
                return User.GetUserAccount(Int32.Parse(uid));
            }
            catch (Exception)
            {
                return uid;
            }
        }

        /// <summary>
        /// 根据用户名返回用户信息
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <returns></returns>
        public reg GetUserInfo(string userName)
        {
            return userDal.GetUserInfo(userName);
        }
        /// <summary>
        /// 返回指定用户的角色权限
        /// </summary>
        /// <param name="username">用户名</param>
        /// <returns></returns>
        public string GetUserRole(string username) {
            FileOpr fileOpr = new FileOpr();
            return fileOpr.GetUserRole(username);
        }


    }
}
