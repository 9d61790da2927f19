/*
 * Master page for the join and leave pages: each request from a user without
 * RoleHelper.CanViewJoinLeave is turned away to default.aspx, and GetCss marks the menu entry for
 * the current page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace profile.profile
{
    public partial class joinleave : System.Web.UI.MasterPage
    {
        public string apppath = AppHelper.GetAppPath();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!RoleHelper.CanViewJoinLeave)
            {
                // A postback goes back to the page, which shows the message, before any of its actions runs.
                if (Page.IsPostBack)
                {
                    Response.Redirect(Request.RawUrl);
                }
                Helper.Result(Page, "无权访问", "default.aspx");
            }
        }
        /// <summary>
        /// Returns "selected" when the current file path starts with apppath + "profile/" + url,
        /// compared ignoring case; with apppath "/hr/" and url "joinleave_age.aspx", the path
        /// "/hr/profile/joinleave_age.aspx" matches.
        /// </summary>
        public string GetCss(string url)
        {

            url = apppath + "profile/" + url;
            if (Request.CurrentExecutionFilePath.StartsWith(url, StringComparison.OrdinalIgnoreCase))
                return "selected";
            return "";
        }
    }
}
