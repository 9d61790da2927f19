/*
 * Master page for the job pages: it turns away users in none of the administrators, hr manager or
 * hr job roles. GetCss marks a navigation link "selected" when the current page path begins with
 * that link's path.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.profile
{
    public partial class job : System.Web.UI.MasterPage
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            if(!UserHelper.IsInAnyRoles("administrators;hr manager;hr job"))
            {
                Helper.Result(this.Page,"无权访问","default.aspx");
            }
        }

        public string apppath = System.Web.HttpContext.Current.Request.ApplicationPath;

        public string GetCss(string url)
        {

            url = apppath + "/profile/" + url;
            // For example, apppath "/hr" and url "job_job_list.aspx" test for
            // "/hr/profile/job_job_list.aspx", ignoring case.
            if (Request.CurrentExecutionFilePath.StartsWith(url,StringComparison.OrdinalIgnoreCase))
            {
                return "selected";
            }

            return "";
        }

    }
}
