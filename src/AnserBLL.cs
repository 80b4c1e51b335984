/*
 * Manages answer records and their review through one AnserDAL instance, with most methods
 * forwarding directly. UpdateAnswerCount reads the current answer count for a question and then
 * writes it back, so its two data-layer calls must run in that order. The audit update substitutes
 * a value when the filter is empty.
 */
using System;
using System.Data;
using Webdisk.Model;
using Webdisk.DAL;
namespace BLL
{
    public class AnserBLL
    {
        private readonly AnserDAL dal = new AnserDAL();
        public AnserBLL()
        {}
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int ID)
        {
            return dal.Exists(ID);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(AnserModel model)
        {
            return dal.Add(model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(AnserModel model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int ID)
        {

            return dal.Delete(ID);
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            return dal.DeleteList(IDlist);
        }
        /// <summary>
        /// 获取答案信息
        /// </summary>
        /// <param name="strWhere">筛选条件</param>
        /// <returns></returns>
        public DataTable GetAnswerInfor(string strWhere) 
        { 
           return  dal.GetAnswerInfor(strWhere);
        }
        /// <summary>
        /// 更新答案数量
        /// </summary>
        /// <param name="strQuestionID">问题编号</param>
        public void UpdateAnswerCount(string strQuestionID) 
        {
            // The question ID is wrapped in quotes inside the filter text, so each single quote is
            // doubled and null becomes empty; for example, O'1 becomes QuestionID='O''1'.
            DataTable data = dal.GetAnswerCount(string.Format("QuestionID='{0}'", (strQuestionID ?? string.Empty).Replace("'", "''")));//获取该问题下答案的数量
            // If no count row comes back, nothing is written and the stored count stays as it was.
            if (data == null || data.Rows.Count <= 0) return;
            string count = data.Rows[0]["Count"].ToString();
            // The count is passed back as text taken from the first row's Count column, and the
            // unescaped question ID is passed as the second argument.
            dal.UpdateAnswerCount(count,strQuestionID);
        }
        /// <summary>
        /// 分页获取答案信息
        /// </summary>
        /// <param name="page">当前页</param>
        /// <param name="pageSize">每页的数量</param>
        /// <param name="strWhere">筛选条件</param>
        /// <param name="totalCount">总行数</param>
        /// <returns></returns>
        public DataTable GetAnswerDataTable(int page, int pageSize, string strWhere, string sort, out int totalCount)
        {
            return dal.GetAnswerDataTable(page, pageSize, strWhere,sort, out totalCount);
        }
        /// <summary>
        /// 更新答案的审核状态
        /// </summary>
        /// <param name="isAudit">状态值,Y或者N</param>
        /// <param name="strWhere">要更改的问题的编号</param>
        /// <returns></returns>
        public int UpdateAnswerAudit(string isAudit, string strWhere) 
        { 
            // A null or empty filter is replaced by two single quotes, a quoted empty string,
            // before it reaches the data layer.
            if (string.IsNullOrEmpty(strWhere)) strWhere = "''";
            return dal.UpdateAnswerAudit(isAudit, strWhere);
        }
        #endregion  BasicMethod
    }
}
