using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DNHelper;

namespace profile.staff
{
    public partial class chagepwd : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void btn_submit_Click(object sender, EventArgs e)
        {
            string uid = Request.QueryString["uid"];
            string code = Request.QueryString["code"];
            if (code == "")
            {
                Helper.Result(this, "验证码不能为空");
            }
            else
            {
                int staffid;
                int.TryParse(uid, out staffid);
                string sql = " select count(*)  from hr_profiles where staffid=" + staffid + " and guid='" + int.Parse(code) + "'    ";
                if (!(int.Parse(DBHelper.Instance.ExeScalar(sql).ToString()) > 0))
                {
                    Helper.Result(this, "您输入的验证码不正确");
                }
                else
                {
                    string update = " update hr_profiles set pwd='" + Helper.Encrypt(pwd.Text) + "', guid=''  where staffid=" + staffid + " ";
                    DBHelper.Instance.ExeNonquery(update);
                    Helper.Result(this, "更新成功，请重新登陆", "../login.aspx");
                }
            }
        }
    }
}
