/*
 * Entity written by FileOperationDAL: ID is the key, and a null DateTime is left out of inserts
 * and updates.
 */
using System;

namespace Webdisk.Model
{
    /// <summary>
    /// 文件操作记录FileOperation
    /// </summary>
    public class FileOperation
    {
        public int ID { get; set; }

        public int FileID { get; set; }

        public string UserName { get; set; }

        public string Operation { get; set; }

        public DateTime? DateTime { get; set; }
    }
}
