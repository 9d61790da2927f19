/*
 * Signs the user out by ending the session and calling UsersHelper.Logout, then always sends the
 * browser to the login page.
 */
using DNHelper;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;

namespace Book
{
    public partial class Logout : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Any error during sign-out is ignored, so the redirect below still runs.
            try
            {
                Session.Abandon();
                //使用Asp.Net框架自带的方法实现用户退出
                UsersHelper.Logout();
            }
            catch
            { }
            Response.Redirect("login.aspx");
        }
    }
}
