/*
 * CRUD and listing for ZyMenu rows through DbHelper, with columns taken from ZyMenu's non-null
 * properties other than ID. The listing takes an optional SQL condition and orders by sort then
 * id. Kind.getZYMenu reads names from the same table.
 */
using System.Data;
using Webdisk.DBUtility;
using Webdisk.Model;

namespace Webdisk.DAL
{
    /// <summary>
    /// 数据访问类ZyMenuDAL：资源库目录
    /// </summary>
    public class ZyMenuDAL
    {
        /// <summary>
        /// 增加一条数据，返回新id
        /// </summary>
        public int Add(ZyMenu model)
        {
            return DbHelper.Insert("ZyMenu", model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(ZyMenu model)
        {
            return DbHelper.Update("ZyMenu", model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int ID)
        {
            return DbHelper.Delete("ZyMenu", ID);
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            return DbHelper.DeleteList("ZyMenu", IDlist);
        }

        /// <summary>
        /// 资源库目录
        /// </summary>
        public DataTable GetZyMenuTable(string strWhere)
        {
            return DbHelper.GetTable("select * from ZyMenu" + DbHelper.Where(strWhere) + " order by sort, id");
        }
    }
}
