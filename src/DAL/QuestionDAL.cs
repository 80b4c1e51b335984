/*
 * Data access for Question rows: CRUD through DbHelper's generic helpers, paged and unpaged
 * listings, and a bulk update of audit state. GetConfigDataTable hands off to Config's method of
 * the same name.
 */
using System.Data;
using Webdisk.DBUtility;
using Webdisk.Model;

namespace Webdisk.DAL
{
    /// <summary>
    /// 数据访问类QuestionDAL：咨询Question
    /// </summary>
    public class QuestionDAL
    {
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int ID)
        {
            return DbHelper.Exists("Question", ID);
        }

        /// <summary>
        /// 增加一条数据，返回新id
        /// </summary>
        public int Add(QuestionModel model)
        {
            return DbHelper.Insert("Question", model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(QuestionModel model)
        {
            return DbHelper.Update("Question", model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int ID)
        {
            return DbHelper.Delete("Question", ID);
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            return DbHelper.DeleteList("Question", IDlist);
        }

        /// <summary>
        /// 分页获取咨询
        /// </summary>
        public DataTable GetQuestionDataTable(int page, int pageSize, string strWhere, string sort, out int totalCount)
        {
            return DbHelper.GetPage("*", "Question", strWhere, sort, page, pageSize, out totalCount);
        }

        /// <summary>
        /// 获取咨询详情
        /// </summary>
        public DataTable GetQuestionInfo(string strWhere)
        {
            // Unlike the paged listing, every matching row comes back, in ascending id order.
            return DbHelper.GetTable("select * from Question" + DbHelper.Where(strWhere) + " order by id");
        }

        /// <summary>
        /// 系统配置(QuestionNeedToAudit)
        /// </summary>
        public DataTable GetConfigDataTable()
        {
            return new Config().GetConfigDataTable();
        }

        /// <summary>
        /// 更新这些咨询(编号列表)的审核状态
        /// </summary>
        public int UpdateQuestionAudit(string isAudit, string strWhere)
        {
            // strWhere here is an id list, not a condition: "3,'4',x" updates questions 3 and 4,
            // and an empty or all non-numeric list updates none. Returns the count of rows
            // updated.
            return DbHelper.ExecuteSql("update Question set isaudit=@audit where id=any(@ids)",
                DbHelper.P("audit", isAudit), DbHelper.P("ids", DbHelper.Ids(strWhere)));
        }
    }
}
