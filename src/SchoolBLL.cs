/*
 * Returns the first table of the company data set, or null when the set holds no tables.
 */
using System.Data;

namespace BLL
{
    public class SchoolBLL
    {
        Webdisk.DAL.Company companyDal = new Webdisk.DAL.Company();
        public DataTable getAll()
        {
            DataTable data = null;
            DataSet ds = companyDal.CompanyAll();
            if (ds.Tables.Count > 0)
            {
                data = ds.Tables[0];
            }
            return data;
        }
    }
}
