/*
 * Reads the config table: a static property queries one column each time it is read, and the
 * instance methods return the whole table.
 */
using System;
using System.Data;
using Webdisk.DBUtility;

namespace Webdisk.DAL
{
    /// <summary>
    /// 数据访问类Config：系统配置
    /// </summary>
    public class Config
    {
        /// <summary>
        /// 图片文件类型(如 jpg|gif|png)
        /// </summary>
        public static string Picfiletype
        {
            // Nothing is cached, so each read runs a fresh query; a missing or null value comes
            // back as an empty string.
            get { return Convert.ToString(DbHelper.GetSingle("select picfiletype from config")); }
        }

        /// <summary>
        /// 系统配置表数据集
        /// </summary>
        public DataSet GetConfigDataSet()
        {
            return DbHelper.Query("select * from config");
        }

        /// <summary>
        /// 系统配置表
        /// </summary>
        public DataTable GetConfigDataTable()
        {
            // Tables[0] requires the DataSet returned by Query to hold at least one table.
            return GetConfigDataSet().Tables[0];
        }
    }
}
