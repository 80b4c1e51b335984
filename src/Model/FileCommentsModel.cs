/*
 * Comment entity; through DbHelper, FileID is always written, while a null DateTime is left out.
 */
using System;

namespace Webdisk.Model
{
    /// <summary>
    /// 资源评论FileComments
    /// </summary>
    public class FileCommentsModel
    {
        public int ID { get; set; }

        public int FileID { get; set; }

        public string UserName { get; set; }

        public string Content { get; set; }

        public DateTime? DateTime { get; set; }
    }
}
