/*
 * Master page for the staff profile section. On each load it shows the department-management
 * placeholder to administrators and sends any user who has none of the three HR-related roles away
 * to `default.aspx` with a message. The markup calls `GetCss` to mark the menu link for the page
 * that is currently open.
 */
using System;
using System.Web.UI;

using System.Data.SqlClient; 
 
namespace profile.profile
{
    public class staff : System.Web.UI.MasterPage
    {
        protected System.Web.UI.WebControls.PlaceHolder pl_dept;
        protected System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder2;

        public string apppath = System.Web.HttpContext.Current.Request.ApplicationPath;
        protected void Page_Load(object sender, EventArgs e)
        {
            //部门管理
            if (UserHelper.IsInRole("administrators"))
            {
                pl_dept.Visible = true; 
            }
            else if (!UserHelper.IsInAnyRoles("administrators;hr manager;hr profile"))
            {
                Helper.Result(this.Page, "无权访问", "default.aspx");
            }
  
        }

        /// <summary>
        /// Returns "selected" when the current request path starts with the application path plus
        /// `/profile/` plus `url`, ignoring case. For example, with an application path of `/hr`,
        /// `staff_dept_list.aspx` matches `/hr/profile/staff_dept_list.aspx`.
        /// </summary>
        public string GetCss(string url)
        {
            url = apppath + "/profile/" + url;
              //判断是否打开页面
            if (Request.CurrentExecutionFilePath.StartsWith(url, StringComparison.OrdinalIgnoreCase))
            { return "selected"; }
            else
            {
                return "";
            } 
           }
    }
}
