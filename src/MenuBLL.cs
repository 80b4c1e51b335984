/*
 * Maintains menu records through one MenuDAL instance, where existence checks, insert, update and
 * single or batch delete all pass straight through. Only the menu query adds a rule of its own.
 */
using System.Data;
using Webdisk.DAL;
using Webdisk.Model;

namespace BLL
{
	/// <summary>
	/// 单位维护菜单类。
	/// </summary>
	public class MenuBLL
	{
        private readonly MenuDAL dal = new MenuDAL();
		public MenuBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			return dal.Exists(id);
		}
        
                
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int  Add(MenuModel model)
        {
			return dal.Add(model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update( MenuModel model )
        {
			return dal.Update(model);
        }

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int id)
		{			
			return dal.Delete(id);
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string idlist )
		{
			return dal.DeleteList(idlist );
		}

        /// <summary>
        /// 返回系统菜单
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataTable GetMenuDataTable(string strWhere)
        {
            // A null or empty filter becomes the condition 1=2, which no row satisfies, so an
            // unfiltered call yields no menu rows instead of all of them.
            if (string.IsNullOrEmpty(strWhere))
                strWhere = " 1=2 ";
            return dal.GetMenuDataTable(strWhere);
        }
		#endregion  BasicMethod
	}
}
