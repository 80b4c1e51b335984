/*
 * Forwards add, update, single and list deletion of ZyMenu records to one ZyMenuDAL field. The
 * table query is the one place with logic of its own.
 */
using System.Data;
using Webdisk.Model;
using Webdisk.DAL;

namespace BLL
{
    /// <summary>
    /// 〈资源浏览BLL  增删改查 〉
    /// </summary>
    public class ZyMenuBLL
    {
        private readonly ZyMenuDAL dal = new ZyMenuDAL();
        public ZyMenuBLL()
        { }        

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Webdisk.Model.ZyMenu model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(Webdisk.Model.ZyMenu model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int id)
        {
          return   dal.Delete(id);
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string idlist)
        {
           return  dal.DeleteList(idlist);
        }

        /// <summary>
        ///获取所有用户资源权限
        /// </summary>
        /// <param name="strWhere" >查询条件</param>
        public DataTable GetZyMenuTable(string strWhere)
        {
            // A null or empty condition becomes " 1=2 ", which is never true. An omitted filter
            // therefore selects no permission rows rather than all of them.
            if (string.IsNullOrEmpty(strWhere))
            {
                strWhere = " 1=2 ";
            }
            return dal.GetZyMenuTable(strWhere);
        }
    }
}
