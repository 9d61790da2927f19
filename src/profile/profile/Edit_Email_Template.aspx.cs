/*
 * Loads an HTML template from the template folder into a text box on the first request and writes
 * the edited text back when saved. Both steps find the file through GetTemplatePath, which builds
 * the path from the "t" query value.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.profile
{
    public partial class Edit_Email_Template : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {

                txt_code.Text = System.IO.File.ReadAllText(GetTemplatePath());
            }

        }

        protected void btnsave_Click(object sender, EventArgs e)
        {
            // Encoding.Unicode writes UTF-16, so the file is saved in that encoding whatever
            // encoding ReadAllText detected when loading it.
            System.IO.File.WriteAllText(GetTemplatePath() , txt_code.Text, System.Text.Encoding.Unicode);
            Helper.ResultRefresh(this, "操作成功");
        }

        private string GetTemplatePath()
        {
            // The trailing separator makes the prefix test below match only this folder itself,
            // not a sibling folder whose name merely starts the same.
            string baseDir = System.IO.Path.GetFullPath(Server.MapPath("~/template/"));
            if (!baseDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                baseDir += System.IO.Path.DirectorySeparatorChar;
            }
            string path = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseDir, (Request.QueryString["t"] ?? "") + ".html"));
            // GetFullPath has already resolved any ".." segments, so a t value such as "../x"
            // lands outside baseDir and is answered with 400. A missing t gives ".html" inside the
            // folder.
            if (!path.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new HttpException(400, "Bad Request");
            }
            return path;
        }
    }
}
