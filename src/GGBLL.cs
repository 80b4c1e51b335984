/*
 * Passes record checks, adds, updates and deletes for GG straight to one GGDAL field. The two
 * GetAllGG overloads instead create a new Other data object on each call and read from that.
 */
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
            Other otherDal = new Other();
            return otherDal.GetGGLevel(role, type);
        }
        /// <summary>
        /// Paged read with the sort order fixed to "datetime desc", so the newest rows come first;
        /// totalCount is filled by the Other call.
        /// </summary>
        public DataTable GetAllGG(int page, int pageSize, out int totalCount)
        {
            Other otherDal = new Other();
            return otherDal.GetGG(page, pageSize, "datetime desc", out totalCount);
        }
		#endregion  ExtensionMethod
	}
}
