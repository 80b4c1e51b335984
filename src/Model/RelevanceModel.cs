/*
 * Links one file to a related file by their ids, with an optional tag that listings return as
 * "tag".
 */
namespace Webdisk.Model
{
    /// <summary>
    /// 资源关联Relevance：FileID 关联到 RelevanceID
    /// </summary>
    public class RelevanceModel
    {
        public int ID { get; set; }

        public int FileID { get; set; }

        public int RelevanceID { get; set; }

        public string Tag { get; set; }
    }
}
