/*
 * Holds one system menu entry: its name, link, parent entry id and sort position, as added,
 * updated and listed through MenuBLL.
 */
namespace Webdisk.Model
{
    /// <summary>
    /// 系统菜单Menu
    /// </summary>
    public class MenuModel
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public string Url { get; set; }

        public int ParentID { get; set; }

        public int Sort { get; set; }
    }
}
