/*
 * Manages Relevance rows that link a file to related files, and finds the first picture among a
 * file's related files. Generic CRUD goes through DbHelper. The picture lookup reads rows from
 * AllPath's GetDataSetRelevanceFile and the type list from Config.Picfiletype.
 */
using System.Data;
using System.IO;
using Webdisk.DBUtility;
using Webdisk.Model;

namespace Webdisk.DAL
{
    /// <summary>
    /// 数据访问类RelevanceDAL：资源关联
    /// </summary>
    public class RelevanceDAL
    {
        /// <summary>
        /// 增加关联，返回新id
        /// </summary>
        public int Add(RelevanceModel model)
        {
            return DbHelper.Insert("Relevance", model);
        }

        /// <summary>
        /// 更新关联
        /// </summary>
        public bool Update(RelevanceModel model)
        {
            return DbHelper.Update("Relevance", model);
        }

        /// <summary>
        /// 删除关联
        /// </summary>
        public bool Delete(int ID)
        {
            return DbHelper.Delete("Relevance", ID);
        }

        /// <summary>
        /// 批量删除关联
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            return DbHelper.DeleteList("Relevance", IDlist);
        }

        /// <summary>
        /// 删除资源 sourid 与文件 ids 的关联
        /// </summary>
        public int DeleteRelevance(string ids, string sourid)
        {
            // sourid is compared with fileid as text, and ids is a comma list parsed by
            // DbHelper.Ids. Returns the number of rows removed.
            return DbHelper.ExecuteSql("delete from Relevance where fileid::text=@source and relevanceid=any(@ids)",
                DbHelper.P("source", sourid), DbHelper.P("ids", DbHelper.Ids(ids)));
        }

        /// <summary>
        /// 关联文件中第一张图片的路径(用户名+Postion+FileName)，没有时为空
        /// </summary>
        public string GetRelevancePic(string fileId)
        {
            // The type list is lower-cased once and each extension below is lower-cased too, so
            // "JPG" and "jpg" match alike.
            string picTypes = Config.Picfiletype.ToLower();
            foreach (DataRow row in new AllPath().GetDataSetRelevanceFile(fileId).Tables[0].Rows)
            {
                string ext = Path.GetExtension(row["filename"].ToString()).TrimStart('.').ToLower();
                // Wrapping both sides in '|' forces a whole-entry match: with types "jpg|png",
                // "png" finds "|png|" in "|jpg|png|", but "pn" does not. Files with no extension
                // are skipped.
                if (ext.Length > 0 && ("|" + picTypes + "|").Contains("|" + ext + "|"))
                    return row["username"].ToString() + row["postion"] + row["filename"];
            }
            // The first matching row wins, in the order the rows come back. The returned path is
            // username, postion and filename joined with no separator added.
            return "";
        }
    }
}
