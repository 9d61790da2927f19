/*
 * Returns the hr_jl_cat rows by passing key jl_cat and the query to Helper.GetCache, with higher
 * issys values first, then ascending orderid.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jalvevel.DAL;

using Jalvevel.Model;
using DotNet.Utilities;


public class JobHelper
{
    public static DataSet GetJlCat()
    {

        string sql = " SELECT * FROM  [hr_jl_cat] order  by issys desc, orderid asc  ";
        DataSet ds = Helper.GetCache("jl_cat", sql) as DataSet;
        return ds;
    }
}
