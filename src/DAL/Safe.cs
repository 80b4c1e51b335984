/*
 * Returns every row of the safe table, ordered by id.
 */
using System.Data;
using Webdisk.DBUtility;

namespace Webdisk.DAL
{
    /// <summary>
    /// 数据访问类Safe：危险词
    /// </summary>
    public class Safe
    {
        /// <summary>
        /// 所有的危险词
        /// </summary>
        public DataSet AllSafe()
        {
            return DbHelper.Query("select * from safe order by id");
        }
    }
}
