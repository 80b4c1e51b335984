/*
 * Records file operations and serves the resource-browsing views through one FileOperationDAL
 * instance. Single-record and batch methods pass straight through. The browse query comes either
 * as a full table or as one page, with the total row count returned in RecordCount.
 */
using System.Data;
using Webdisk.Model;
using Webdisk.DAL;
//FileOperationBLL.cs 文件操作记录
namespace BLL
{
	/// <summary>
	/// 文件操作记录:FileOperation
	/// </summary>
	public class FileOperationBLL
	{
        private readonly FileOperationDAL dal = new FileOperationDAL();
		public FileOperationBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int ID)
		{
			return dal.Exists(ID);
		}

        
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(FileOperation model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(FileOperation model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int ID)
		{
			
			return dal.Delete(ID);
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string IDlist )
		{
			return dal.DeleteList(IDlist );
		}


        /// <summary>
        /// 返回资源浏览的数据集
        /// </summary>
        /// <returns></returns>
        public DataTable GetFileViewDataTable() {
            return dal.GetFileViewDataTable();
        }
        /// <summary>
        /// 分页返回资源浏览的数据集
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="PageIndex"></param>
        /// <param name="PageSize"></param>
        /// <param name="RecordCount"></param>
        /// <returns></returns>
        public DataTable GetFileViewDataTable(string strWhere, int PageIndex, int PageSize, out int RecordCount) {
            // Unlike the menu and comment queries, an empty filter here becomes the always-true
            // 1=1, so an unfiltered page covers every record.
            if (string.IsNullOrEmpty(strWhere))
                strWhere = " 1=1 ";
            // PageIndex and PageSize pass through unchecked, and RecordCount is whatever total the
            // data layer reports for the filter.
            return dal.GetFileViewDataTable(strWhere,PageIndex,PageSize,out RecordCount);
        }

        /// <summary>
        /// 返回该文件下所有记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetAllPathByID(string id)
        {
            // The ID string goes through unchanged, and the result holds the records the data
            // layer finds for that file.
            return dal.GetAllPathByID(id);
        }
		#endregion  BasicMethod
	}
}
