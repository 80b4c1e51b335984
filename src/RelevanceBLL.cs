using Webdisk.DAL;
using Webdisk.Model;

namespace BLL
{
    /// <summary>
    /// 〈资源关联BLL  增删改查 〉
    /// </summary>
    public class RelevanceBLL
    {
        RelevanceDAL dal = new RelevanceDAL();
        /// <summary>
        /// 关联资源表中添加关联资源，返回关联情况
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public int Add(Webdisk.Model.RelevanceModel model)
        {
            return dal.Add(model);
        }

        /// <summary>
        /// 关联资源表中修改标签，返回关联情况
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool Update(Webdisk.Model.RelevanceModel model)
        {
            return dal.Update(model);
        }

        /// <summary>
        ///  关联资源表中根据ID删除资源关联，返回关联情况
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public bool Delete(int ID)
        {
            return dal.Delete(ID);
        }


        /// <summary>
        ///关联资源表中批量删除资源关联，返回关联情况
        /// </summary>
        /// <param name="IDlist"></param>
        /// <returns></returns>
        public bool DeleteList(string IDlist)
        {
            return dal.DeleteList(IDlist);
        }

        /// <summary>
        ///删除关联
        /// </summary>
        /// <param name="ids">关联ID</param>
        /// <param name="sourid">资源ID</param>
        /// <returns></returns>
        public int DeleteRelevance(string ids, string sourid) {
            return dal.DeleteRelevance(ids,sourid);
        }

        /// <summary>
        /// 获取关联缩略图
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public string GetRelevancePic(string fileId)
        {
            return dal.GetRelevancePic(fileId);
        }
    }
}
