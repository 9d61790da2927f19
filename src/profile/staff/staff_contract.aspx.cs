/*
 * Lists the logged-in staff member's contracts, using the data source's Selecting event to supply
 * the staff id.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.staff
{
    public class staff_contract : System.Web.UI.Page
    {
        protected GridView GridView1;
        protected SqlDataSource sds;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void sds_Selecting(object sender, SqlDataSourceSelectingEventArgs e)
        {
            // The id is passed as a string; the data source converts it to the parameter's
            // declared type.
            e.Command.Parameters["@staffid"].Value = ProfileHelper.GetStaffId();
        }
    }
}
