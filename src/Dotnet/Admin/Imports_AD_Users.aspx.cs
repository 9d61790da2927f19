/*
 * Admin page on AdmBase whose Page_Load does nothing, so the page only renders its markup and
 * import button.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;


namespace Dotnet.Admin
{
    public partial class Imports_AD_Users : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }


    }
}
