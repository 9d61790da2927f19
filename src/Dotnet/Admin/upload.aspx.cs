/*
 * First step of a picture upload. It saves the posted file through AppHelper.SavePicture with the
 * limits 1000 and 900. The returned path is kept in Session["orginFile"] for upload2.aspx, and the
 * browser moves on to that page. When no file was posted, nothing happens.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DNHelper;
namespace Dotnet.Admin
{
    public class Upload : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected FileUpload f;
        protected Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void Button1_Click(object sender, EventArgs e)
        {

            //原图：1000*900
            if (f.HasFile)
            {
                string orgFile =AppHelper.SavePicture(f, 1000, 900);
                Session["orginFile"] = orgFile;//结果原图路径
                Response.Redirect("upload2.aspx");
            }
               
          
        }
    }
}
