/*
 * CRUD and listing for Menu rows through DbHelper. Add and Update take their columns from
 * MenuModel's non-null properties other than ID, and Exists and Delete match a single integer id.
 * The listing takes an optional SQL condition and orders by sort, with id breaking ties, so menu
 * order is set by the sort column.
 */
using System.Data;
using Webdisk.DBUtility;
using Webdisk.Model;

namespace Webdisk.DAL
{
    /// <summary>
    /// 数据访问类MenuDAL：系统菜单
    /// </summary>
    public class MenuDAL
    {
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int ID)
        {
            return DbHelper.Exists("Menu", ID);
        }

        /// <summary>
        /// 增加一条数据，返回新id
        /// </summary>
        public int Add(MenuModel model)
        {
            return DbHelper.Insert("Menu", model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(MenuModel model)
        {
            return DbHelper.Update("Menu", model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int ID)
        {
            return DbHelper.Delete("Menu", ID);
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            return DbHelper.DeleteList("Menu", IDlist);
        }

        /// <summary>
        /// 返回系统菜单
        /// </summary>
        public DataTable GetMenuDataTable(string strWhere)
        {
            return DbHelper.GetTable("select * from Menu" + DbHelper.Where(strWhere) + " order by sort, id");
        }
    }
}
