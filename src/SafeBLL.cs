/*
 * Returns the full risky-word list as a DataSet straight from the data layer's AllSafe, with no
 * filtering here.
 */
using System.Data;
using Webdisk.Model;
using Webdisk.DAL;

namespace BLL
{
	/// <summary>
    /// 首页危险词提示
	/// </summary>
    public class SafeBLL
	{
        Webdisk.DAL.Safe safe = new Webdisk.DAL.Safe();
        /// <summary>
        /// 返回所有的危险词DataSet
        /// </summary>
        /// <returns></returns>
        public DataSet getAll()
        {
           return  safe.AllSafe();
        }
	}
}
