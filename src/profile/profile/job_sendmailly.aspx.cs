/*
 * Opens an e-mail editor filled from the HTML template named by the filename query value and sets
 * a default subject for three known template names. Send mails the editor's contents to the typed
 * recipient and tells the parent window to refresh its notice and close its popups.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.IO;

namespace profile.profile
{
    public partial class job_sendmailly : System.Web.UI.Page
    {
        public string filename = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            filename = Request.QueryString["filename"];

            // The template is read only on first load, so edits made in the editor survive the
            // Send postback. Path.GetFileName drops any directory part of the name, and a missing
            // template file throws.
            if (!this.Page.IsPostBack)
            {
                //读取email模板
                HtmlEdit1.Text = File.ReadAllText(Server.MapPath("~/template/" + Path.GetFileName(Request.QueryString["filename"]) + ".html"));

                // Any other template name leaves the subject empty for the user to fill in.
                if (Request.QueryString["filename"] == "job_ms")
                {
                    txt_subject.Text = "面试通知";
                }

                if (Request.QueryString["filename"] == "job_ly")
                {
                    txt_subject.Text = "录用通知";
                }

                if (Request.QueryString["filename"] == "job_cx")
                {
                    txt_subject.Text = "辞谢通知";
                }

            }
        }

        /// <summary>
        /// 发送email
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btn_send_Click(object sender, EventArgs e)
        {
            Helper.Sendmail(txt_to.Text, txt_subject.Text, HtmlEdit1.Text);
            this.Page.RegisterClientScriptBlock("ok", "<script>alert('操作成功');parent.setnotice();parent.layer.closeAll();</script>");
        }
    }
}
