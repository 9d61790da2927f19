using DNHelper;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.staff
{
    public partial class Exit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Session["_staffid"] = null;
            HttpContext.Current.Response.Cookies["staffid"].Value = "0";
            if (Helper.GetWebconfig("apppath") == "/")
            {
                HttpContext.Current.Response.Cookies["staffid"].Path = "/my/";
            }
            else
            {
                HttpContext.Current.Response.Cookies["staffid"].Path = Helper.GetWebconfig("apppath") + "my/";
            }
            HttpContext.Current.Response.Cookies["staffid"].Expires = DateTime.Now.AddDays(-2.0);
            Response.Redirect("../login.aspx");
        }
    }
}
