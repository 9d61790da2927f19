using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;

namespace profile.profile
{
    public partial class Pdf_Action : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string url = "";
            if (Request.QueryString["t"] == null)
            {
                url = GetFullUrl("profile/profile_detail.aspx?t=pdf&staffid=" + Uri.EscapeDataString(Request.QueryString["staffid"] + ""));
            }
            if (Request.QueryString["t"] == "learning_calendar")
            {
                url = GetFullUrl("profile/print_calendar.aspx?dt=" + Uri.EscapeDataString(Request.QueryString["dt"] + ""));
            }

            string htmfile = Guid.NewGuid().ToString();
            //服務器下載下來的pdf文件。
            string filename = "../temp/" + htmfile + ".pdf";

            string exepath = Helper.GetWebconfig("pdf_exe");

            System.Diagnostics.Process process2 = System.Diagnostics.Process.Start("\"" + exepath + "\"", url + " \"" + Server.MapPath( filename)+"\"");
            process2.WaitForExit();
            //下載到流中。
            FileStream fs = new FileStream(Server.MapPath(filename), FileMode.Open);
            byte[] bytes = new byte[(int)fs.Length];
            fs.Read(bytes, 0, bytes.Length);
            fs.Close();
            Response.Clear();
            Response.AddHeader("content-disposition", "attachment; filename=" + htmfile + ".pdf");
            Response.ContentType = "application/octet-stream";
            Response.BinaryWrite(bytes);
        }

        /// <summary>
        /// 得到绝对路径
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetFullUrl(string url)
        {
            string Type = System.Web.HttpContext.Current.Request.IsSecureConnection == true ? "https://" : "http://";
            if (System.Web.HttpContext.Current.Request.Url.Port == 80)
            {
                return Type + System.Web.HttpContext.Current.Request.Url.Host + AppHelper.GetAppPath() + url;
            }
            return Type + System.Web.HttpContext.Current.Request.Url.Host + ":" + System.Web.HttpContext.Current.Request.Url.Port + AppHelper.GetAppPath() + url;
        }


    }
}
