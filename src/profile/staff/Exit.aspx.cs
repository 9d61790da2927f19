/*
 * Signs the staff member out and redirects to the login page one folder up. It clears the _staffid
 * session entry and overwrites the staffid cookie for path / with 0 and an expiry two days back,
 * so the browser discards it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.staff
{
 public class Exit : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
    
        protected void Page_Load(object sender, EventArgs e)
        {
            Session["_staffid"] = null;
            HttpContext.Current.Response.Cookies["staffid"].Value = "0";
            HttpContext.Current.Response.Cookies["staffid"].Path = "/";
            
            HttpContext.Current.Response.Cookies["staffid"].Expires = DateTime.Now.AddDays(-2);
            Response.Redirect("../login.aspx");
        }
    }
}
