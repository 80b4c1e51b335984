/*
 * Holds one library directory entry with its name, parent entry id and sort position, kept through
 * ZyMenuBLL.
 */
namespace Webdisk.Model
{
    /// <summary>
    /// 资源库目录ZyMenu
    /// </summary>
    public class ZyMenu
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public int ParentID { get; set; }

        public int Sort { get; set; }
    }
}
