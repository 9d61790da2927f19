using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace profile.profile
{
    public partial class profile : System.Web.UI.MasterPage
    {
        public string staffid = "0";
        /// <summary>
        /// Read from the current request when the master instance is created.
        /// </summary>
        public string apppath = HttpContext.Current.Request.ApplicationPath;
       
        protected void Page_Load(object sender, EventArgs e)
        {
            CopyRight.Check(this.Page);
            if(DateTime.Now>DateTime.Parse("2018-1-1")){
             
                Helper.Result(Page, "系统已经到期，请到官网下载新版本", "http://www.vendor.example");              
            }

            if (!Page.IsPostBack)
            {                                                             
                // A user id above zero counts as signed in; zero or less swaps the panels and
                // redirects.
                if (UserHelper.GetUserId > 0)
                {
                    lt_displayname.Text = UserHelper.GetUserName;
                    if (UserHelper.IsInAnyRoles(HrConst.Admin))
                    {
                        ph3.Visible = true;
                    }
                    else
                    {
                        ph3.Visible = false;
                    }

                    pl2.Visible = true;
                    pl1.Visible = false;
                }
                else
                {
                    pl2.Visible = false;
                    pl1.Visible = true;

                    this.Response.Redirect("../login.aspx");
                }
            }
        }


        /// <summary>
        /// Returns "active" when the executing path starts, ignoring case, with the application
        /// path plus profile/ and url. With application path /hr and url list.aspx,
        /// /hr/profile/list.aspx matches. The slash check avoids a doubled slash when the
        /// application runs at the root "/".
        /// </summary>
        public string GetCss(string url)
        {
            if (apppath.EndsWith("/"))
            {
                url = apppath + "profile/" + url;
            }
            else
            {
                url = apppath + "/profile/" + url;
            }
            if (this.Request.CurrentExecutionFilePath.StartsWith(url, StringComparison.OrdinalIgnoreCase))
            {
                return "active";
            }
            return "";
        }
    }
}
