/*
 * Reads system settings through one Config data object and offers the same configuration either as
 * a DataSet or as a DataTable, both returned unchanged from the data layer.
 */
using System.Data;
using Webdisk.Model;
using Webdisk.DAL;

namespace BLL
{
    /// <summary>
    /// 系统配置类
    /// </summary>
    public class ConfigBLL
    {
        private Config dal = new Config();
        
        /// <summary>
        /// 获取系统配置表数据集
        /// </summary>
        /// <returns>系统配置表数据集</returns>
        public DataSet GetConfigDataSet()
        {
           return dal.GetConfigDataSet();
        }

        public DataTable GetConfigDataTable()
        {
            return dal.GetConfigDataTable();
        }
    }
}
