/*
 * Settings form for the url and appcode values in app_data/idcard.xml. The values are loaded on
 * first view and written back on save by row position. The file must therefore keep url in row 0
 * and appcode in row 1.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using DNHelper;
namespace profile.admin
{
    public class idcard : System.Web.UI.Page
    {
        protected TextBox txt_url;
        protected TextBox txt_appcode;
        protected Button btn_save;

        private string xmlpath = "~/app_data/idcard.xml";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                Read();
            }
        }
        public void Read()
        {
            DataTable dt = Helper.ReadConfigXml(xmlpath);
            txt_url.Text = Helper.ReadConfigValue(dt, "url").ToString();
            txt_appcode.Text = Helper.ReadConfigValue(dt, "appcode").ToString();
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            var ds = Helper.Readxml(xmlpath);
            ds.Tables[0].Rows[0][1] = txt_url.Text;
            ds.Tables[0].Rows[1][1] = txt_appcode.Text;
            ds.WriteXml(Server.MapPath(xmlpath));
            Helper.Result(this, "保存成功");
        }
    }
}
