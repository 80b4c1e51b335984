/*
 * Maps one user row: organisational units, recycle-bin setting and quota figures, which
 * SpaceIsSummedStoredAndShown loads with UserBLL.loadUser and saves through AllPathBLL.UpdateSize.
 */
namespace Webdisk.Model
{
    /// <summary>
    /// 用户表Reg的一行
    /// </summary>
    public class reg
    {
        public int ID { get; set; }

        public string uusername { get; set; }

        public int? role { get; set; }

        public string company { get; set; }

        public string dept { get; set; }

        public string dept2 { get; set; }

        public string dept3 { get; set; }

        public string dept4 { get; set; }

        public string dept5 { get; set; }

        public string usetrash { get; set; }

        public string listcount { get; set; }

        public long? space { get; set; }

        public long? usespace { get; set; }

        /// <summary>
        /// When set, file URLs are built from this path with backslashes turned into slashes, and
        /// GetUserFilepath returns it unchanged.
        /// </summary>
        public string TeamPath { get; set; }
    }
}
