/*
 * Carries one question row between QuestionBLL and its callers; the tests read IsAudit back as "N"
 * for a new question and "Y" once audited.
 */
using System;

namespace Webdisk.Model
{
    /// <summary>
    /// 咨询Question
    /// </summary>
    public class QuestionModel
    {
        public int ID { get; set; }

        public string Title { get; set; }

        public string Content { get; set; }

        public string UserName { get; set; }

        public string IsAudit { get; set; }

        public DateTime? DateTime { get; set; }
    }
}
