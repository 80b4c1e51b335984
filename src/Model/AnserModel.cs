/*
 * Answer entity whose public property names serve as column and parameter names when passed to
 * DbHelper.Insert or Update.
 */
using System;

namespace Webdisk.Model
{
    /// <summary>
    /// 答案Answer
    /// </summary>
    public class AnserModel
    {
        public int ID { get; set; }

        public string QuestionID { get; set; }

        public string Content { get; set; }

        public string UserName { get; set; }

        public string IsAudit { get; set; }

        public DateTime? DateTime { get; set; }
    }
}
