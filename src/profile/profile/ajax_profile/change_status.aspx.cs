/*
 * Changes status in bulk. When saved with an option selected, every hr_profiles row whose staffid
 * appears in the id query list gets its status set to that option's text; the popup then closes and
 * the staff list reloads.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace profile.profile.ajax_profile
{
    public partial class change_status : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
