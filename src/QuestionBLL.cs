/*
 * Handles questions by passing most calls straight to a QuestionDAL field. Two methods add logic
 * of their own. IsNeedAudit reads the first row of a config table and reduces its
 * QuestionNeedToAudit value to a flag. UpdateQuestionAudit replaces an empty filter before passing
 * the audit change on.
 */
using System.Data;
using Webdisk.Model;
using Webdisk.DAL;

namespace BLL
{
	/// <summary>     
    /// 〈咨询BLL  增删改查 〉     
    /// </summary>    
	public class QuestionBLL
	{
		private readonly QuestionDAL dal=new QuestionDAL();
        public QuestionBLL()
		{}	
		#region  ExtensionMethod
		public bool Exists(int ID)
		{
			return dal.Exists(ID);
		}

		public int Add(Webdisk.Model.QuestionModel model)
		{
			return dal.Add(model);
		}

		public bool Update(Webdisk.Model.QuestionModel model)
		{ 
			return dal.Update(model);
		}

		public bool Delete(int ID)
		{	
			return dal.Delete(ID);
		}

		public bool DeleteList(string IDlist)
		{
			return dal.DeleteList(IDlist);
		}

        /// <summary>
        /// 分页获取咨询列表数据
        /// </summary>
        /// <param name="page">页码</param>
        /// <param name="pageSize">每页条数</param>
        /// <param name="strWhere">条件</param>
        /// <param name="sort">排序</param>
        /// <param name="totalCount">返回总行数</param>
        /// <returns></returns>
        public DataTable GetQuestionDataTable(int page, int pageSize, string strWhere, string sort, out int totalCount)
        {
            return dal.GetQuestionDataTable(page, pageSize, strWhere, sort, out totalCount);
        }
        /// <summary>
        /// 获取咨询详情
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataTable GetQuestionInfo(string strWhere)
        {
            return dal.GetQuestionInfo(strWhere);
        }

        /// <summary>
        /// 判断咨询是否需要审核
        /// </summary>
        /// <returns></returns>
        public bool IsNeedAudit() {
            // Stays false when the config table is null or has no rows.
            bool flag=false;
            DataTable dt = dal.GetConfigDataTable();
            if (dt != null && dt.Rows.Count > 0)
            {
                // Only the exact text "1" turns auditing on. A DBNull cell converts to an empty
                // string, so it yields false, as do "0" or any other value.
                if(dt.Rows[0]["QuestionNeedToAudit"]!=null && dt.Rows[0]["QuestionNeedToAudit"].ToString()!="" && dt.Rows[0]["QuestionNeedToAudit"].ToString() == "1")
                    flag = true;
                else
                    flag = false;
            }
            return flag;
        }
        /// <summary>
        /// 批量审核/批量取消审核
        /// </summary>
        /// <param name="isAudit"></param>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public int UpdateQuestionAudit(string isAudit, string strWhere)
        {
            // A null or empty condition is replaced by the two-character text '' before the call,
            // so the DAL never gets an empty argument.
            if (string.IsNullOrEmpty(strWhere))
            {
                strWhere = "''";
            }
            return dal.UpdateQuestionAudit(isAudit,strWhere);
        }
		#endregion  ExtensionMethod
	}
}
