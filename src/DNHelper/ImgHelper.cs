using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Web;

/// <summary>
/// Pictures: shrinking an uploaded image to fit a box and saving it as JPEG.
/// </summary>
public class ImgHelper
{
    /// <summary>
    /// Reads the image at src and saves it at dest as JPEG, shrunk to fit maxWidth x maxHeight with its proportions kept
    /// (a smaller image keeps its size). Both paths are virtual, relative to the page or ~/.
    /// </summary>
    public static void MakeSmallImg(string src, string dest, int maxWidth, int maxHeight)
    {
        string srcPath = HttpContext.Current.Server.MapPath(src);
        string destPath = HttpContext.Current.Server.MapPath(dest);
        using (Image img = Image.FromFile(srcPath))
        {
            double scale = Math.Min(1.0, Math.Min((double)maxWidth / img.Width, (double)maxHeight / img.Height));
            int width = Math.Max(1, (int)(img.Width * scale));
            int height = Math.Max(1, (int)(img.Height * scale));
            using (Bitmap bmp = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.DrawImage(img, 0, 0, width, height);
                }
                Directory.CreateDirectory(Path.GetDirectoryName(destPath));
                bmp.Save(destPath, ImageFormat.Jpeg);
            }
        }
    }
}
