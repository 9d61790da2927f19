using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class SimpleUpload : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.FileUpload f;
    protected System.Web.UI.WebControls.Button Button1;


    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        string ext = System.IO.Path.GetExtension(f.FileName).ToLower();
        string strReturn = "";
        string type = Request.QueryString["t"];
        string filename = Request.QueryString["staffcode"];
       string  fname = "temp/" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg";
       string savePath = "uploads/staff/" + filename + ".jpg";
        if (ext == ".jpg" || ext == ".jpeg" || ext == ".png" || ext == ".gif" || ext == ".bmp" || ext == ".tif")
        {
            if (type == "avtor"){
            if (!IsWithinFolder(savePath, "uploads/staff/"))
            {
                return;
            }
            f.PostedFile.SaveAs(this.Server.MapPath(fname));
            ImgHelper.MakeSmallImg(fname, savePath, 1000, 800);
                
           
            
            this.Page.RegisterClientScriptBlock("uploads", "<script>window.opener.setAvtor('" + savePath + "'); self.close();</script>");

           }
            if (type == "job")
            {
                f.PostedFile.SaveAs(this.Server.MapPath(fname));
                filename = Server.UrlDecode(Request.QueryString["staffcode"] + ".jpg");
                savePath = "uploads/" + (DateTime.Now.ToString("yyyy-MM")) + "/";
                if (!IsWithinFolder(savePath + filename + ".jpg", savePath))
                {
                    return;
                }
                string dirpath = HttpContext.Current.Server.MapPath(savePath);
                if (System.IO.Directory.Exists(dirpath) == false)
                {
                    System.IO.Directory.CreateDirectory(dirpath);
                }
                ImgHelper.MakeSmallImg(fname, savePath + filename + ".jpg", 1000, 800);
                this.Page.RegisterClientScriptBlock("uploads", "<script>window.opener.setAvtor('" + savePath + filename + ".jpg'); self.close();</script>");
            }


        }
    }

    private bool IsWithinFolder(string path, string folder)
    {
        try
        {
            string root = System.IO.Path.GetFullPath(this.Server.MapPath(folder));
            if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                root += System.IO.Path.DirectorySeparatorChar;
            }
            string full = System.IO.Path.GetFullPath(this.Server.MapPath(path));
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        catch (Exception)
        {
            return false;
        }
    }
}
