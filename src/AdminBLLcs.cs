/*
 * Adds or updates a login account by passing the user name and password straight to the data-layer
 * Admin object. Neither method returns a result, so any exception from the data layer propagates
 * to the caller.
 */
using Webdisk.Model;
using Webdisk.DAL;

namespace BLL
{
    public class AdminBLLcs
    {
        private Admin dll = new Admin();
        /// <summary>
        /// 增加身份验证的帐号
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        public void AddAdmin(string userName, string password)
        {
            dll.AddAdmin(userName,password);
        }
        /// <summary>
        /// 更改账户信息
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        public void UpdateAdmin(string userName, string password)
        {
            dll.UpdateAdmin(userName, password);
        }
    }
}
