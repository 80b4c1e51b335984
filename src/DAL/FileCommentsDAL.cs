/*
 * Handles FileComments rows. The id-based methods pass the table name to the generic DbHelper
 * helpers, the list and count methods wrap an optional condition in select text, and GetFileInfo
 * reads the matching AllPath rows with a condition of the same kind.
 */
using System.Data;
using Webdisk.DBUtility;
using Webdisk.Model;

namespace Webdisk.DAL
{
    /// <summary>
    /// 数据访问类FileCommentsDAL：资源评论
    /// </summary>
    public class FileCommentsDAL
    {
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int ID)
        {
            return DbHelper.Exists("FileComments", ID);
        }

        /// <summary>
        /// 增加一条数据，返回新id
        /// </summary>
        public int Add(FileCommentsModel model)
        {
            return DbHelper.Insert("FileComments", model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(FileCommentsModel model)
        {
            return DbHelper.Update("FileComments", model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int ID)
        {
            return DbHelper.Delete("FileComments", ID);
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            return DbHelper.DeleteList("FileComments", IDlist);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataTable GetList(string strWhere)
        {
            return DbHelper.GetTable("select * from FileComments" + DbHelper.Where(strWhere) + " order by id");
        }

        /// <summary>
        /// 获得前几行数据(Top 不大于0时全部)
        /// </summary>
        public DataTable GetList(int Top, string strWhere, string filedOrder)
        {
            // When Top is above 0, 'limit @top' goes after the order clause, and filedOrder is
            // skipped when empty. For example, Top 5 with 'id desc' gives 'order by id desc limit
            // @top' with @top=5. The top parameter is bound even when no limit is written.
            return DbHelper.GetTable("select * from FileComments" + DbHelper.Where(strWhere)
                + (string.IsNullOrEmpty(filedOrder) ? "" : " order by " + filedOrder) + (Top > 0 ? " limit @top" : ""), DbHelper.P("top", Top));
        }

        /// <summary>
        /// 评论数(count列)
        /// </summary>
        public DataTable GetFileCommentsCount(string where)
        {
            // The alias is lower case, so callers read the result from the count column.
            return DbHelper.GetTable("select count(*) as count from FileComments" + DbHelper.Where(where));
        }

        /// <summary>
        /// 被评论的文件信息
        /// </summary>
        public DataTable GetFileInfo(string where)
        {
            // Queries AllPath, not FileComments, so where must be written in AllPath columns; rows
            // come back ordered by id.
            return DbHelper.GetTable("select * from AllPath" + DbHelper.Where(where) + " order by id");
        }
    }
}
