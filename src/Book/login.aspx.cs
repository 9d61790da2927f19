/*
 * Signs a user in by one of two paths chosen by the type radio list: staff accounts are checked
 * against hr_profiles, and other users go through the directory or through UsersHelper. Staff
 * sign-in stores the staff id in session and in a cookie, then sends the user to the staff area.
 * The other path goes to the forms-authentication return page. Every successful path sets a
 * "types" cookie that records which path was used: "0" for staff and "1" for the others. Failed
 * sign-ins stay on the page with a message.
 */
using DNHelper;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;

namespace Book
{
    public partial class Login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
          

        }
       
        protected void Button1_Click(object sender, EventArgs e)
        {
            string apppath = System.Web.HttpContext.Current.Request.ApplicationPath;
            // Drops any values left in the session by an earlier sign-in before the new identity
            // is stored.
            Session.Clear();


            // Only the value "staff" takes the staff path; any other selected value falls to the
            // user path.
            if (rbl_type.SelectedItem.Value == "staff")
            {
                //个人
                string sql = "select staffid from hr_profiles where staffcode='" + txt_username.Text.Replace("'", "''") + "' and pwd='" + Helper.Encrypt(txt_pwd.Text) + "'";
                // The code treats a null or DBNull result as no row matching this staff code and
                // encrypted password.
                object val = DBHelper.Instance.ExeScalar(sql);
                if (val == null || val == System.DBNull.Value)
                {
                    val = -1;
                    Helper.Result(this, "账户或者密码不正确");
                }
                else
                {
                    //把值取出来放到session里面
                    Session["_staffid"] = val.ToString();
                    // The staff id is kept both in the session and in a cookie with path "/" that
                    // lasts seven days, so pages anywhere on the site can read it.
                    HttpContext.Current.Response.Cookies["staffid"].Value = val.ToString();
                    HttpContext.Current.Response.Cookies["staffid"].Path = "/";
                    HttpContext.Current.Response.Cookies["staffid"].Expires = DateTime.Now.AddDays(7.0);

                    // A value of "0" marks a staff sign-in; the user paths write "1" into the same
                    // cookie.
                    HttpContext.Current.Response.Cookies["types"].Path = "/";
                    HttpContext.Current.Response.Cookies["types"].Value = "0";
                    HttpContext.Current.Response.Cookies["types"].Expires = DateTime.Now.AddDays(7d);
                    Response.Redirect("staff/default.aspx");
                }


            }
            else
            {
                //企业用户
                if (Helper.IsUseAd)
                {
                    // Directory mode checks the password against the directory first, and only
                    // then looks up the local user id by account name.
                    bool res = ADHelper.LoginByAccount(txt_username.Text, txt_pwd.Text);
                    if (!res)
                    {
                        Helper.Result(this, "登录失败");
                        return;
                    }
                    int uid = UsersHelper.LoginAd(txt_username.Text);
                    HttpContext.Current.Response.Cookies["types"].Path = "/";
                    HttpContext.Current.Response.Cookies["types"].Value = "1";
                    HttpContext.Current.Response.Cookies["types"].Expires = DateTime.Now.AddDays(7d);
                    // GetRedirectUrl gives the requested return URL or the configured default page
                    // for this user id.
                    Response.Redirect(System.Web.Security.FormsAuthentication.GetRedirectUrl(uid.ToString(), true));
                }
                else
                {
                    LoginForm();
                }
            }
        }

        /// <summary>
        /// A user id above zero means the name and password matched; zero or a negative value shows
        /// an error and sets no cookie.
        /// </summary>
        public void LoginForm()
        {
            int uid = UsersHelper.Login(txt_username.Text, txt_pwd.Text);
            if (uid > 0)
            {
                HttpContext.Current.Response.Cookies["types"].Path = "/";
                HttpContext.Current.Response.Cookies["types"].Value = "1";
                HttpContext.Current.Response.Cookies["types"].Expires = DateTime.Now.AddDays(7d);
                Response.Redirect(System.Web.Security.FormsAuthentication.GetRedirectUrl(uid.ToString(), true));
            }
            else
            {
                Helper.Result(this, "用户名或者密码错误");
            }
        }
    }
}
