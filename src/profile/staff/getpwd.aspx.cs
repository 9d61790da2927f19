/*
 * Starts a password reset by e-mail. SendCode looks up the hr_profiles row whose email matches the
 * entered address and stores a new random code in its guid column. It then mails a link to
 * chagepwd.aspx carrying the staffid and that code, which chagepwd accepts only while the code is
 * still stored. The click handler shows one message when SendCode returns true and another for
 * every false case, without saying which one occurred.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.staff
{
   public class getpwd : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox myemail;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.Button btn_getpassword;


        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btn_getpassword_Click(object sender, EventArgs e)
        {
            if (SendCode(myemail.Text))
            {
                Helper.Result(this, "系统已经把账户发送到您的邮件里，由于网络延时，可能需要几分钟");
            }
            else
            {
                Helper.Result(this, "该邮件对应的账户不存在或者系统发生错误");
            }
        }

        public bool SendCode(string email)
        {
            // Input without @ fails at once, before any database access.
            if (email.Contains("@") == false)
            {
                return false;
            }
            else
            {
                // Percent signs are removed, and single quotes are doubled only in the copy used
                // inside the SQL literals: o'neil@x becomes o''neil@x in the query. The mail
                // itself goes to the address with percent signs removed.
                email = email.Replace("%", "");
                string safeEmail = email.Replace("'", "''");
                string sql = "select staffid as uid,displayname as username from hr_profiles where email='" + safeEmail + "'";
                System.Data.SqlClient.SqlDataReader dr = DBHelper.Instance.ExeDataReader(sql);

                // Read moves to the first row, if there is one, and HasRows tells whether the
                // address matched. With several matching rows, only the first supplies the link,
                // but the update below sets the code on all of them.
                dr.Read();
                if (dr.HasRows)
                {
                    string uid = dr["uid"].ToString();
                    string username = dr["username"].ToString();
                    dr.Close();
                    string randstring = Helper.GetRand(8);
                    string apppath = AppHelper.GetAppPath();
                    string url = "";
                    // At the site root the link is weburl/staff/chagepwd.aspx. Otherwise the
                    // virtual path is inserted with one trailing slash, so /hr gives
                    // weburl/hr/staff/chagepwd.aspx.
                    if (apppath == "/")
                    {
                        url = Helper.GetWebconfig("weburl") + "/staff/chagepwd.aspx?uid=" + uid + "&code=" + randstring;
                    }
                    else {
                        if (!apppath.EndsWith("/"))
                        {
                            apppath +="/";
                        }
                        url = Helper.GetWebconfig("weburl") + apppath + "staff/chagepwd.aspx?uid=" + uid + "&code=" + randstring;
                    }
                    string body = "Dear " + username + ":" + "<br> 您已经要求取回密码，请单击  <a target=_blank href=" + url + " >" + url + "</a> 更改密码，如果此邮件不是您所申请，可以忽略";
                    string sql1 = "update hr_profiles set guid='" + randstring + "' where email='" + safeEmail + "'";
                    // The code is saved before mailing, so if Sendmail throws, the method returns
                    // false but the code stays stored.
                    DBHelper.Instance.ExeNonquery(sql1);
                    try
                    {
                        Helper.Sendmail(email, "取回密码", body);
                        return true;
                    }
                    catch
                    {
                        return false;
                    }
                }
                else
                {
                    dr.Close();
                    return false;
                }
            }
        }
    }
 }
