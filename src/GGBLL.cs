using System.Data;
using Webdisk.Model;
using Webdisk.DAL;

namespace BLL
{
	public class GGBLL
	{
		private readonly GGDAL dal=new GGDAL();
        public GGBLL()
		{}	
		#region  ExtensionMethod
		public bool Exists(int id)
		{
			return dal.Exists(id);
		}

		public int Add(Webdisk.Model.GGModel model)
		{
			return dal.Add(model);
		}

		public bool Update(Webdisk.Model.GGModel model)
		{
			return dal.Update(model);
		}

		public bool Delete(int id)
		{
			
			return dal.Delete(id);
		}
		public bool DeleteList(string idlist )
		{
			return dal.DeleteList(idlist );
		}

        public DataSet GetAllGG(string role,string type)
        {
            DataSet ds = null;
            Other dal = new Other();
            ds = dal.GetGGLevel(role, type);
            return ds;
        }
        public DataTable GetAllGG(int page, int pageSize, out int totalCount)
        {
            DataTable dt = null;
            Other dal = new Other();
            dt = dal.GetGG(page, pageSize, "datetime desc", out totalCount);
            return dt;
        }
		#endregion  ExtensionMethod
	}
}
