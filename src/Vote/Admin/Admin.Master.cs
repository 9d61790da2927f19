using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Vote.Admin

{
    public class Admin : System.Web.UI.MasterPage
    {
        protected HtmlForm Form1;
        protected Label lbl_current_page_name;
        protected ContentPlaceHolder ContentPlaceHolder1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The title comes from the content page placed in this master, so the label changes
            // with each page.
            lbl_current_page_name.Text = this.Page.Title;
            CopyRight.Check(this.Page);
        }
    }
}
