using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DNHelper;

namespace profile.staff
{
    public partial class resetpwd : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            string pwd = Helper.Encrypt(txt_pwd.Text);
            string sql = "";
            sql = " update hr_profiles set pwd='" + pwd + "' where staffid=" + ProfileHelper.GetStaffId();
            DBHelper.Instance.ExeNonquery(sql);
            Helper.Result(this, "操作成功");
        }
    }
}
