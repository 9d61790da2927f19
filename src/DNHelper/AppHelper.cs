using System;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;

public partial class AppHelper
{
    /// <summary>The application's virtual root, ending in "/".</summary>
    public static string GetAppPath()
    {
        string path = HttpContext.Current.Request.ApplicationPath;
        return path.EndsWith("/") ? path : path + "/";
    }

    /// <summary>Saves the uploaded file under uploads/yyyy-MM/ and returns its URL; "" when no file came.</summary>
    public static string SaveFile(FileUpload f)
    {
        if (!f.HasFile)
        {
            return "";
        }
        string url = GetAppPath() + "uploads/" + DateTime.Now.ToString("yyyy-MM") + "/" + Guid.NewGuid().ToString("N") + Path.GetExtension(f.FileName).ToLower();
        string path = HttpContext.Current.Server.MapPath(url);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        f.SaveAs(path);
        return url;
    }
}
