/*
 * Handles Answer rows. The id-based methods hand the table name to the generic DbHelper helpers
 * for existence, insert, update and delete, while the rest build SQL for lists, counts, paging and
 * audit flags. A count from GetAnswerCount can be written onto a Question row through
 * UpdateAnswerCount.
 */
using System.Data;
using Webdisk.DBUtility;
using Webdisk.Model;

namespace Webdisk.DAL
{
    /// <summary>
    /// 数据访问类AnserDAL：答案Answer(QuestionID 为文本)
    /// </summary>
    public class AnserDAL
    {
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int ID)
        {
            return DbHelper.Exists("Answer", ID);
        }

        /// <summary>
        /// 增加一条数据，返回新id
        /// </summary>
        public int Add(AnserModel model)
        {
            return DbHelper.Insert("Answer", model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(AnserModel model)
        {
            return DbHelper.Update("Answer", model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int ID)
        {
            return DbHelper.Delete("Answer", ID);
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            return DbHelper.DeleteList("Answer", IDlist);
        }

        /// <summary>
        /// 获取答案信息
        /// </summary>
        public DataTable GetAnswerInfor(string strWhere)
        {
            // strWhere is inserted through DbHelper.Where, and rows come back ordered by id.
            return DbHelper.GetTable("select * from Answer" + DbHelper.Where(strWhere) + " order by id");
        }

        /// <summary>
        /// 答案数量(Count列)
        /// </summary>
        public DataTable GetAnswerCount(string strWhere)
        {
            // PostgreSQL folds the unquoted alias Count to lower case, so the result column is
            // named count.
            return DbHelper.GetTable("select count(*) as Count from Answer" + DbHelper.Where(strWhere));
        }

        /// <summary>
        /// 把答案数量写到问题上
        /// </summary>
        public void UpdateAnswerCount(string count, string strQuestionID)
        {
            // count arrives as text and goes through int.Parse, so an empty or non-numeric value
            // throws FormatException before any SQL runs; the question id is compared as text.
            DbHelper.ExecuteSql("update Question set answercount=@count where id::text=@id",
                DbHelper.P("count", int.Parse(count)), DbHelper.P("id", strQuestionID));
        }

        /// <summary>
        /// 分页获取答案
        /// </summary>
        public DataTable GetAnswerDataTable(int page, int pageSize, string strWhere, string sort, out int totalCount)
        {
            return DbHelper.GetPage("*", "Answer", strWhere, sort, page, pageSize, out totalCount);
        }

        /// <summary>
        /// 更新这些答案(编号列表)的审核状态
        /// </summary>
        public int UpdateAnswerAudit(string isAudit, string strWhere)
        {
            // strWhere here is not a condition but an id list passed through DbHelper.Ids and
            // matched with any(@ids); the returned value is the number of answers updated.
            return DbHelper.ExecuteSql("update Answer set isaudit=@audit where id=any(@ids)",
                DbHelper.P("audit", isAudit), DbHelper.P("ids", DbHelper.Ids(strWhere)));
        }
    }
}
