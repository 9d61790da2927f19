using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace profile.staff
{
    public class staff : System.Web.UI.MasterPage
    {
        protected HtmlHead Head1;
        protected ContentPlaceHolder head;
        protected ContentPlaceHolder ContentPlaceHolder1;

        public string apppath = Helper.GetWebconfig("apppath");
        protected void Page_Load(object sender, EventArgs e)
        {
                object _loginz = this.Session["_staffid"];
                if (_loginz == null)
                {
                    this.Session["_staffid"] = _loginz = ProfileHelper.GetStaffId();
                }
                if (int.Parse(_loginz.ToString()) <= 0)
                {
                    this.Response.Redirect( "../login.aspx");
                }
        }

        public string GetCss(string url)
        {
            
                url = apppath + "staff/" + url;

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
