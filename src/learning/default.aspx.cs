/*
 * Entry page for the learning area that renders nothing and only redirects. A missing types cookie
 * goes to login.aspx, the value "0" goes to staff/default.aspx, and any other value goes to
 * profile/default.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace learning
{
    public partial class _default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.Cookies["types"] == null)
            {
                Response.Redirect("login.aspx");
            }
            else
            {
                if (Request.Cookies["types"].Value == "0")
                {
                    Response.Redirect("staff/default.aspx");
                }
                else
                {
                    Response.Redirect("profile/default.aspx");
                }
            }
        }
    }
}
