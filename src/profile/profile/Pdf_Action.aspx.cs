/*
 * Turns one of three internal pages into a PDF download. It picks a page URL from the "t" query
 * value and runs the external program named by the pdf_exe setting with that URL and an output
 * path. It waits for the program to finish, then reads the produced file and sends it back as an
 * attachment. GetFullUrl turns app-relative paths into absolute URLs built from the current
 * request, so the program is handed a complete address.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.profile
{
    public partial class Pdf_Action : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string url = "";

            // With no t value the profile detail page is used in pdf mode. The staffid value is
            // escaped before it is joined into the query string.
            if (Request.QueryString["t"] == null)
            {
                url = GetFullUrl("profile/profile_detail.aspx?t=pdf&staffid=" + Uri.EscapeDataString(Request.QueryString["staffid"] + ""));
            }

            if (Request.QueryString["t"] == "print")
            {
                url =GetFullUrl( "profile/print.aspx?staffid=" + Uri.EscapeDataString(Request.QueryString["staffid"] ?? ""));
            }

            if (Request.QueryString["t"] == "learning_calendar")
            {
                url = GetFullUrl("profile/print_calendar.aspx?dt=" + Uri.EscapeDataString(Request.QueryString["dt"] ?? ""));
            }
          
            // A fresh GUID names both the temporary file and the download, so simultaneous
            // requests write to different files.
            String guid = Guid.NewGuid().ToString();
            string pdfPath = "../temp/" + guid + ".pdf";

            string exe = Helper.GetWebconfig("pdf_exe");
            // The output path is quoted as a single argument. WaitForExit blocks the request until
            // the program ends, because the file must exist before it is opened below.
            System.Diagnostics.Process p = System.Diagnostics.Process.Start(exe, url + " \"" + Server.MapPath(pdfPath) + "\"");
            p.WaitForExit();

            System.IO.FileStream file = new System.IO.FileStream(Server.MapPath(pdfPath), System.IO.FileMode.Open);
            byte[] bytes = new byte[file.Length];
            file.Read(bytes, 0, bytes.Length);
            file.Close();

            Response.Clear();
            Response.AddHeader("content-disposition", "attachment; filename=" + guid + ".pdf");
            Response.ContentType = "application/octet-stream";
            Response.BinaryWrite(bytes);
            Response.End();
        }

        /// <summary>
        /// 得到绝对路径
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetFullUrl(string url)
        {
            string scheme = System.Web.HttpContext.Current.Request.IsSecureConnection ? "https://" : "http://";
            if (System.Web.HttpContext.Current.Request.Url.Port == 80)
            {
                return scheme + System.Web.HttpContext.Current.Request.Url.Host + AppHelper.GetAppPath() + url;
            }
            return scheme + System.Web.HttpContext.Current.Request.Url.Host + ":" + System.Web.HttpContext.Current.Request.Url.Port + AppHelper.GetAppPath() + url;
        }

    }
}
