/*
 * Page that copies index and staffid from the query string into public fields that its markup
 * renders.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.UserControls
{
    public class learning_config_js : System.Web.UI.Page
    {
        public string index = "0";
        public string staffid = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing parameter yields null, which replaces the default value.
            index = Request.QueryString["index"];
            staffid = Request.QueryString["staffid"];      
        }
    }
}
