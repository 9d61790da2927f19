/*
 * Checks that a staff member is logged in before any page in this master renders. The staff id is
 * fetched once through ProfileHelper, cached in session, and a non-positive id sends the user to
 * the login page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DNHelper;

namespace profile.staff
{
    public partial class staff : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            CopyRight.Check(this.Page);
            object staffid = this.Session["_staffid"];
            if (staffid == null)
            {
                this.Session["_staffid"] = ProfileHelper.GetStaffId();
                staffid = this.Session["_staffid"];
            }
            // A non-positive id stays cached, so later requests in the same session redirect as
            // well.
            if (int.Parse(staffid.ToString()) <= 0)
                this.Response.Redirect("../login.aspx");

        }
    }
}
