/*
 * Data access for FileOperation rows, with each method a thin call into DbHelper on a fixed table
 * name. Inserts and updates take their columns from FileOperation's properties. Listings come
 * newest first by id, either whole or one page at a time, while the per-file listing runs oldest
 * first.
 */
using System.Data;
using Webdisk.DBUtility;
using Webdisk.Model;

namespace Webdisk.DAL
{
    /// <summary>
    /// 数据访问类FileOperationDAL：文件操作记录
    /// </summary>
    public class FileOperationDAL
    {
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int ID)
        {
            return DbHelper.Exists("FileOperation", ID);
        }

        /// <summary>
        /// 增加一条数据，返回新id
        /// </summary>
        public int Add(FileOperation model)
        {
            return DbHelper.Insert("FileOperation", model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(FileOperation model)
        {
            return DbHelper.Update("FileOperation", model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int ID)
        {
            return DbHelper.Delete("FileOperation", ID);
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            return DbHelper.DeleteList("FileOperation", IDlist);
        }

        /// <summary>
        /// 资源浏览记录
        /// </summary>
        public DataTable GetFileViewDataTable()
        {
            return DbHelper.GetTable("select * from FileOperation order by id desc");
        }

        /// <summary>
        /// 分页获取资源浏览记录
        /// </summary>
        public DataTable GetFileViewDataTable(string strWhere, int PageIndex, int PageSize, out int RecordCount)
        {
            // strWhere goes into the SQL text as written. RecordCount is the row total under that
            // condition, not the size of this page.
            return DbHelper.GetPage("*", "FileOperation", strWhere, "id desc", PageIndex, PageSize, out RecordCount);
        }

        /// <summary>
        /// 该文件的所有记录
        /// </summary>
        public DataTable GetAllPathByID(string id)
        {
            // fileid is compared as text, so id must match its decimal form exactly: "12" matches
            // fileid 12, but "012" does not.
            return DbHelper.GetTable("select * from FileOperation where fileid::text=@id order by id", DbHelper.P("id", id));
        }
    }
}
