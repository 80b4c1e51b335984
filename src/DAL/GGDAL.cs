/*
 * CRUD for GG rows, each a one-line call into DbHelper with the table name fixed. Add and Update
 * write only GGModel's non-null properties other than ID. Add returns the id from the insert's
 * returning clause, and DeleteList takes a comma-separated id list.
 */
using Webdisk.DBUtility;
using Webdisk.Model;

namespace Webdisk.DAL
{
    /// <summary>
    /// 数据访问类GGDAL：公告
    /// </summary>
    public class GGDAL
    {
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int ID)
        {
            return DbHelper.Exists("GG", ID);
        }

        /// <summary>
        /// 增加一条数据，返回新id
        /// </summary>
        public int Add(GGModel model)
        {
            return DbHelper.Insert("GG", model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(GGModel model)
        {
            return DbHelper.Update("GG", model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int ID)
        {
            return DbHelper.Delete("GG", ID);
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            return DbHelper.DeleteList("GG", IDlist);
        }
    }
}
