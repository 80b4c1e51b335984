/*
 * Hands resource-type queries to a single data-layer Kind object held per instance. Each filter,
 * parent ID, top-N value or lookup string goes through unchanged, and the data set or string that
 * comes back is returned as is. No method adds filtering, checks or caching of its own.
 */
using System.Data;
namespace BLL
{
    /// <summary>
    /// 资源类型管理业务处理类
    /// </summary>
    public class KindBLL
    {
        #region << 变 量 命 名 和 方 法 声 明 >>

        /// <summary>
        /// Created with the business object and reused by every method, so each KindBLL instance
        /// talks to one data-layer Kind.
        /// </summary>
        private Webdisk.DAL.Kind dal = new Webdisk.DAL.Kind();

        #endregion
        #region << 方 法 的 声 明 和 实 现 >>

        #region GetKindDataSet 根据查询条件获取资源类型表数据集
        /// <summary>
        /// 根据查询条件获取资源类型表数据集
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns>资源类型表数据集</returns>
        public DataSet GetKindDataSet(string strWhere)
        {
            return this.dal.GetKindDataSet(strWhere);
        }
        #endregion


        #region GetSubKindDataSet 根据父资源类型ID和前N项获取资源类型表
        /// <summary>
        /// 根据父资源类型ID和前N项获取资源类型表
        /// </summary>
        /// <param name="strWhere">父资源类型ID</param>
        /// <param name="topstr">前N项</param>
        /// <returns>资源表</returns>
        public DataSet GetSubKindDataSet(string strWhere, string topstr)
        { 
            // Both strings go through as given, so the caller and the data layer are responsible
            // for formatting the top-N value and the parent ID.
            return this.dal.GetSubKindDataSet(strWhere,topstr);
        }
        #endregion

        #region GetRootKindDataSet 根据资源类型ids获取资源类型表
        /// <summary>
        /// 根据资源类型ids获取资源类型表
        /// </summary>
        /// <param name="cmd">二级或三级的字符串</param>
        /// <param name="ID">资源类型ids</param>
        /// <returns>资源类型表</returns>
        public DataSet GetRootKindDataSet(string cmd,string ID)
        {
            return this.dal.GetRootKindDataSet(cmd,ID);
        }
        #endregion

        #region GetSubKindByRootDataSet 根据根资源类型获取它的子资源类型
        /// <summary>
        /// 根据根资源类型获取它的子资源类型
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <returns>资源类型表数据集</returns>
        public DataSet GetSubKindByRootDataSet(string strWhere)
        {
            return this.dal.GetSubKindByRootDataSet(strWhere);
        }
        #endregion

        /// <summary>
        /// Returns the data layer's string for str, with no change on the way in or out.
        /// </summary>
        public string GetKindzy(string str)
        {
            return dal.GetKindzy(str);
        }
        public string GetZYMenu(string str)
        {
            // Forwards to the data layer's lower-case getZYMenu and returns its string unchanged.
            return dal.getZYMenu(str);
        }
        #endregion
    }
}
