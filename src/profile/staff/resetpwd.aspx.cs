/*
 * Saves a new password for the logged-in staff member. The entered text is encrypted, written to
 * hr_profiles, and a result message is shown.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace profile.staff
{
    public class resetpwd : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected TextBox txt_pwd;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            String encryptedPwd = Helper.Encrypt(txt_pwd.Text);
            // Quotes in the encrypted text are doubled to keep it inside the SQL literal, and
            // int.Parse throws if the staff id is not numeric.
            DBHelper.Instance.ExeNonquery(" update hr_profiles set pwd='"+encryptedPwd.Replace("'", "''")+"' where staffid=" + int.Parse(ProfileHelper.GetStaffId()));
            Helper.Result(this, "操作成功");
        }
    }
}
