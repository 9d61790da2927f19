/*
 * Completes a password reset. The uid and code query values must match a staffid and guid pair in
 * hr_profiles. On a match, the new password from pwd is stored through Helper.Encrypt and guid is
 * cleared, so the same code cannot match again. A missing code, or a uid that isn't an integer,
 * stops with a message before any query.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Cryptography;


namespace profile.staff
{
    public class chagepwd : System.Web.UI.Page
    {

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox pwd;
        protected System.Web.UI.WebControls.Button btn_submit;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        protected void btn_submit_Click(object sender, EventArgs e)
        {
            string uid = Request.QueryString["uid"];
            string code = Request.QueryString["code"];

            if (string.IsNullOrEmpty(code))
            {
                Helper.Result(this, "验证码不能为空");
                return;
            }

            int staffid;
            if (!int.TryParse(uid, out staffid))
            {
                Helper.Result(this, "您输入的验证码不正确");
                return;
            }

            // code goes through int.Parse before it is placed inside the quotes, so a code that
            // isn't an integer throws here instead of returning a message.
            string sql = " select count(*)  from hr_profiles where staffid=" + staffid + " and guid='" + int.Parse(code) + "'    ";
            if (int.Parse(DBHelper.Instance.ExeScalar(sql).ToString()) <= 0)
            {
                Helper.Result(this, "您输入的验证码不正确");
            }
            else
            {
                string sql1 = " update hr_profiles set pwd='" + Helper.Encrypt(pwd.Text) + "', guid=''  where staffid=" + staffid + " " +
             " \r\n             \r\n       ";

                DBHelper.Instance.ExeNonquery(sql1);
                Helper.Result(this, "更新成功，请重新登陆", "../login.aspx");
            }
        }
    }
}
