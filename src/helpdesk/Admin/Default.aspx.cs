/*
 * Admin home page. It shows the site's physical root folder, resolved from "~/", in lb_path.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Helpdesk.Admin
{
    public class Default : AdmBase
    {
        protected Label lb_path;

        protected void Page_Load(object sender, EventArgs e)
        {
            lb_path.Text = Request.MapPath("~/");
        }
    }
}
