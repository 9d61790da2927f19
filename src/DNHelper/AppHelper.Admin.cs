using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;

public partial class AppHelper
{
    /// <summary>Saves the uploaded picture as a JPEG under uploads/yyyy-MM/, made smaller to fit in maxWidth x maxHeight, and returns its URL.</summary>
    public static string SavePicture(FileUpload f, int maxWidth, int maxHeight)
    {
        string url = GetAppPath() + "uploads/" + DateTime.Now.ToString("yyyy-MM") + "/" + Guid.NewGuid().ToString("N") + ".jpg";
        string path = HttpContext.Current.Server.MapPath(url);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (System.Drawing.Image img = System.Drawing.Image.FromStream(f.PostedFile.InputStream))
        {
            double scale = Math.Min(1.0, Math.Min((double)maxWidth / img.Width, (double)maxHeight / img.Height));
            using (Bitmap bmp = new Bitmap(img, Math.Max(1, (int)(img.Width * scale)), Math.Max(1, (int)(img.Height * scale))))
            {
                bmp.Save(path, ImageFormat.Jpeg);
            }
        }
        return url;
    }
}
