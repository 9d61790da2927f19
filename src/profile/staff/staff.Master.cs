/*
 * Master page for the staff area that marks the navigation link for the current page as active.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace profile.staff
{
    public partial class staff : System.Web.UI.MasterPage
    {
        protected HtmlHead Head1;
        protected ContentPlaceHolder head;
        protected ContentPlaceHolder ContentPlaceHolder1;

        /// <summary>
        /// Read from configuration once, when each page instance is created.
        /// </summary>
        public string apppath = Helper.GetWebconfig("apppath");

        public string GetCss(string url)
        {
            
                url = apppath + "staff/" + url;

                // A case-insensitive prefix test; with apppath "/" and url "mysalary.aspx", any
                // request path under "/staff/mysalary.aspx" returns "active".
                if (this.Request.CurrentExecutionFilePath.StartsWith(url, StringComparison.OrdinalIgnoreCase))
                {
                    return "active";
                }
                else
                {
                    return "";
                }
            
        }
    }
}
