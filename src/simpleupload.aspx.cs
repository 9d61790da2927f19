/*
 * Takes an image upload from a popup window and resizes it according to the t query value. For
 * avtor it goes to uploads/staff/<staffcode>.jpg, and for job it goes into a month folder under
 * uploads/. It then emits a script that passes the new path to window.opener.setAvtor and closes
 * the popup. Files whose extension is not one of the six listed image types are ignored.
 */
using System;
using System.IO;
using System.Data.SqlClient;
using System.Web;
public partial class SimpleUpload : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
   
    }




    protected void Button1_Click(object sender, EventArgs e)
    {
        string ext = Path.GetExtension(f.FileName).ToLower();
        string filename = "";
        string type = Request.QueryString["t"];
        // GetFileName keeps only the last name segment, so a value such as "a/b" becomes "b".
        string staffcode = Path.GetFileName(Request.QueryString["staffcode"]);



        // The raw upload is first written to this timestamped temp file, which MakeSmallImg then
        // reads as its source.
        string imgPath = "temp/" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg";


        string savePath = "uploads/staff/" + staffcode + ".jpg";




        if (
             ext == ".jpg" ||
             ext == ".jpeg" ||
             ext == ".png" ||
             ext == ".gif" ||
             ext == ".bmp" ||
             ext == ".tif"
             )
        {
            if (type == "avtor")
            {
                // If the check fails, the handler returns without saving anything or emitting a
                // script.
                if (!IsWithinFolder(savePath, "uploads/staff/"))
                {
                    return;
                }

                f.PostedFile.SaveAs(Server.MapPath(imgPath));


                ImgHelper.MakeSmallImg(imgPath, savePath, 1000, 800);



                // JavaScriptStringEncode escapes the path so it fits inside the single-quoted
                // script string.
                Page.RegisterClientScriptBlock("uploads", "<script>window.opener.setAvtor('" + HttpUtility.JavaScriptStringEncode(savePath) + "'); self.close();</script>");
            }


            if (type == "job")
            {

                f.PostedFile.SaveAs(Server.MapPath(imgPath));


                // In the job case the name is rebuilt from the URL-decoded query value.
                staffcode = Path.GetFileName(Server.UrlDecode(Request.QueryString["staffcode"] + ".jpg"));



                // Job images are grouped by the current year and month, and the folder is created
                // on first use.
                savePath = "uploads/" + DateTime.Now.ToString("yyyy-MM") + "/";
                if (!IsWithinFolder(savePath + staffcode + ".jpg", savePath))
                {
                    return;
                }
                //if no exsit create the path
                string savePath2 = HttpContext.Current.Server.MapPath(savePath);
                if (!Directory.Exists(savePath2))
                {
                    Directory.CreateDirectory(savePath2);
                }


                //resize
                ImgHelper.MakeSmallImg(imgPath, savePath + staffcode + ".jpg", 1000, 800);




                Page.RegisterClientScriptBlock("uploads", "<script>window.opener.setAvtor('" + HttpUtility.JavaScriptStringEncode(savePath + staffcode + ".jpg") + "'); self.close();</script>");
            }

        }
    }
}
