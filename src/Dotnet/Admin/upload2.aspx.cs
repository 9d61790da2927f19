/*
 * Second step of a picture upload. It crops the image saved by upload.aspx to the rectangle posted
 * in x1, y1, x2 and y2, and writes the crop to temp. It then shrinks the crop into a 200×250 JPEG
 * under uploads/yyyy-MM and hands both paths to the opener window before closing. Without
 * Session["orginFile"] the click does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DNHelper;
using System.Drawing.Imaging;
using System.Drawing;

namespace Dotnet.Admin
{
    public class Upload2 : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm cropForm;
        protected Label imgsmall;
        protected Label imgbig;
        protected Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            //过程：保存剪切后图片，生成小图，返回父窗体

            int x1 = Convert.ToInt32(float.Parse(Request.Form["x1"])); //左上角坐标
            // Coordinates arrive as decimal strings and are rounded to the nearest integer. For
            // example, x1 "10.4" gives 10 and x2 "210.6" gives 211, a width of 201 pixels.
            int x2 = Convert.ToInt32(float.Parse(Request.Form["x2"])); //右下角坐标
            int y1 = Convert.ToInt32(float.Parse(Request.Form["y1"])); //左上角坐标
            int y2 = Convert.ToInt32(float.Parse(Request.Form["y2"])); //右下角坐标

            if (Session["orginFile"] == null)
            {
            }
            else
            {

                //截取后图片保存到临时目录 temp
                string uploadPath =AppHelper.GetAppPath() + "uploads/" + DateTime.Now.ToString("yyyy-MM") + "/";
                // There is one folder per month, created the first time it is needed.
                if (!System.IO.Directory.Exists(Server.MapPath(uploadPath)))
                {
                    System.IO.Directory.CreateDirectory(Server.MapPath(uploadPath));
                }

                // One timestamp names both the temp crop (T prefix) and the thumbnail (S prefix),
                // which ties the two files together.
                string addtime = DateTime.Now.ToString("yyyyMMddhhmmss");
                string tempPhotoPath =AppHelper.GetAppPath() + "temp/T" + addtime + ".jpg";

                string sPhotoPath = uploadPath + "S" + addtime + ".jpg";

                Bitmap img = new Bitmap(Server.MapPath(Session["orginFile"].ToString()));
                Bitmap newimg = new Bitmap((x2-x1), (y2-y1));
                // Copies pixel by pixel from (x1+i, y1+j). A rectangle that reaches outside the
                // original makes GetPixel throw.
                for (int i = 0; i < (x2-x1); i++)
                {
                    for (int j = 0; j < (y2-y1); j++)
                    {

                        newimg.SetPixel(i, j, img.GetPixel(x1 + i, y1 + j));
                    }
                }
                newimg.Save(Server.MapPath(tempPhotoPath), ImageFormat.Bmp);

                // The thumbnail is made from the crop file just saved, not from the in-memory
                // bitmap.
                MakeSLT(Server.MapPath(tempPhotoPath), Server.MapPath(sPhotoPath));



                //提示：返回父窗体
                Page.RegisterClientScriptBlock("ok", "<script>window.opener.ResetImg('" + sPhotoPath + "','" + Session["orginFile"].ToString() + "');  window.close();</script>");

            }



        }
        /// <summary>
        /// Makes the thumbnail at exactly 200×250, stretching the crop if its aspect ratio differs.
        /// It is saved with the JPEG encoder at quality 100.
        /// </summary>
        private void MakeSLT(string oldImagePath, string newImagePath)
        {

            //缩略图的宽度、高度及压缩质量 
            int toWidth = 200;
            int toHeight = 250;
            int quality = 100; //压缩质量

            System.Drawing.Image image = System.Drawing.Image.FromFile(oldImagePath);

            // GetThumbnailImage requires an abort callback; ThumbnailCallback only returns true.
            System.Drawing.Image thumbnailImage = image.GetThumbnailImage(toWidth, toHeight, new System.Drawing.Image.GetThumbnailImageAbort(ThumbnailCallback), new System.IntPtr());

            Bitmap b2 = new Bitmap(thumbnailImage);


            //设置压缩的格式 
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageEncoders();
            ImageCodecInfo jpegICI = null;
            // Picks the installed encoder whose MIME type is image/jpeg.
            foreach (ImageCodecInfo codec in codecs)
            {
                if (codec.MimeType == "image/jpeg")
                    jpegICI = codec;
            }
            EncoderParameters encoderParams = new EncoderParameters();
            //设置压缩的比例1-100 
            encoderParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
            b2.Save(newImagePath, jpegICI, encoderParams);
        }
        public bool ThumbnailCallback() { return true; }
    }
}
