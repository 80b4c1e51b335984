/*
 * Handles comments on resources through one FileCommentsDAL instance. Record-level operations,
 * full and top-N listings, the count query and file details all forward their arguments unchanged,
 * except that the count query guards against an empty filter.
 */
using System.Data;
using Webdisk.Model;
using Webdisk.DAL;
namespace BLL
{
	/// <summary>
	/// 资源评论
	/// </summary>
	public class FileCommentsBLL
	{
		private readonly FileCommentsDAL dal=new FileCommentsDAL();
		public FileCommentsBLL()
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
		public int Add(FileCommentsModel model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(FileCommentsModel model)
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
		/// 获得数据列表
		/// </summary>
		public DataTable GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataTable GetList(int Top,string strWhere,string filedOrder)
		{
			// Top, filter and order text go through as given, so the caller is responsible for the
			// ordering syntax.
			return dal.GetList(Top,strWhere,filedOrder);
		}


        public DataTable GetFileCommentsCount(string where)
        {
            // A null or empty filter becomes 1=2, which no row meets, so the count query returns
            // no matching rows instead of counting every comment.
            if (string.IsNullOrEmpty(where))
                where = " 1=2 ";

            return dal.GetFileCommentsCount(where);
        }

        public DataTable GetFileInfo(string where)
        {
            return dal.GetFileInfo(where);
        }

		#endregion  BasicMethod
	}
}
