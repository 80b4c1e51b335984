/*
 * GG entity used by GGDAL, whose Level values Other.GetGGLevel matches against a %,role,% pattern.
 */
using System;

namespace Webdisk.Model
{
    /// <summary>
    /// 公告GG：Level 为可见角色（,1,2, 形式，空为所有角色）
    /// </summary>
    public class GGModel
    {
        public int ID { get; set; }

        public string Title { get; set; }

        public string Content { get; set; }

        public string UserName { get; set; }

        public string Type { get; set; }

        public string Level { get; set; }

        public DateTime? DateTime { get; set; }
    }
}
