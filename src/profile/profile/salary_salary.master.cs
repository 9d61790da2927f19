/*
 * Master page for the salary section: every load sends users who hold none of the salary roles
 * away with a message, and GetCss lets the menu mark the link for the page that is running.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.profile
{
    public partial class salary : System.Web.UI.MasterPage
    {
       public string apppath = HttpContext.Current.Request.ApplicationPath;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!UserHelper.IsInAnyRoles(HrConst.HRSalary))
            {
                Helper.Result(this.Page, "无权访问", "default.aspx");
            }
        }

        public string GetCss(string url)
        {
            url = apppath + "/profile/" + url;

            // This is a case-insensitive prefix match: with application path /hr,
            // GetCss("salary_list.aspx") returns selected for /hr/profile/salary_list.aspx.
            if (this.Request.CurrentExecutionFilePath.StartsWith(url, StringComparison.OrdinalIgnoreCase))
            {
                return "selected";
            }
            else
            {
                return "";
            }
        }
    }
}
