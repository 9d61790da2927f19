/*
 * Add, edit and delete form for one user. The id query value chooses the mode on every request. A
 * missing id, or one not above zero, shows an empty add form with an editable user name and a
 * password. Otherwise the record is loaded into the fields, the user name is locked and the
 * password block is hidden. The handlers pass the field values to UsersHelper and report the
 * outcome through Helper.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DNHelper;

namespace Dotnet.Admin
{
    public class Users_EditUser : AdmBase
    {
        protected HtmlForm form1;
        protected TextBox username;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected PlaceHolder pl_pwd;
        protected TextBox password;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox image_small;
        protected TextBox image_big;
        protected TextBox email;
        protected TextBox department;
        protected TextBox displayname;
        protected TextBox tel;
        protected TextBox office;
        protected TextBox title;
        protected TextBox mobile;
        protected TextBox staffcode;
        protected DropDownList sex;
        protected TextBox fax;
        protected TextBox intro;
        protected Button update;
        protected Button add;
        protected Button del;
        protected CheckBox ismgr;
        protected CheckBox issec;
        protected CheckBox isstaff;

        /// <summary>
        /// Parsed again from the query string on each request, so the click handlers see the same
        /// id the form was loaded with.
        /// </summary>
        public int uid = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["id"] != null)
            {
                // int.Parse throws on a non-numeric id, so only numeric values reach the mode
                // check.
                uid = int.Parse(Request.QueryString["id"]);
            }
            if (!Page.IsPostBack)
            {
                if (uid <= 0)
                {
                    update.Visible = false;
                    del.Visible = false;
                    add.Visible = true;
                    username.ReadOnly = false;
                }
                else
                {
                    pl_pwd.Visible = false;
                    // The validator is hidden together with the password block, so edits can be
                    // saved without entering a password.
                    RequiredFieldValidator1.Visible = false;
                    username.ReadOnly = true;
                    update.Visible = true;
                    del.Visible = true;
                    add.Visible = false;

                    DataTable dt = UsersHelper.GetUserInfoById(uid);
                    // A missing user leaves the fields blank, but the page stays in edit mode.
                    if (dt.Rows.Count > 0)
                    {
                        DataRow dr = dt.Rows[0];
                        username.Text = dr["username"].ToString();
                        email.Text = dr["email"].ToString();
                        mobile.Text = dr["mobile"].ToString();
                        department.Text = dr["department"].ToString();
                        displayname.Text = dr["displayname"].ToString();
                        tel.Text = dr["tel"].ToString();
                        fax.Text = dr["fax"].ToString();
                        office.Text = dr["office"].ToString();
                        title.Text = dr["title"].ToString();
                        staffcode.Text = dr["staffcode"].ToString();
                        image_small.Text = dr["avtor"].ToString();
                        intro.Text = dr["intro"].ToString();
                        // A flag stored as "1" ticks the box; any other value, including an empty
                        // one, leaves it clear.
                        issec.Checked = dr["issec"].ToString() == "1" ? true : false;
                        ismgr.Checked = dr["ismgr"].ToString() == "1" ? true : false;
                        isstaff.Checked = dr["isstaff"].ToString() == "1" ? true : false;
                        try
                        {
                            // FindByValue returns null for an unknown sex value; the exception is
                            // swallowed, and the list keeps its default.
                            sex.Items.FindByValue(dr["sex"].ToString()).Selected = true;
                        }
                        catch
                        {

                        }
                        // The path is JavaScript-string encoded before it goes into the script.
                        // The same small image path is passed as both arguments.
                        Page.RegisterStartupScript("initimg", "<script>ResetImg('" + HttpUtility.JavaScriptStringEncode(image_small.Text) + "','" + HttpUtility.JavaScriptStringEncode(image_small.Text) + "');</script>");
                    }
                }
            }
        }
        protected void update_Click(object sender, EventArgs e)
        {
            // Both branches make the same UpdateUser call. They differ only in the message and in
            // whether the page is refreshed afterwards.
            if (Helper.IsUseAd)
            {
                UsersHelper.UpdateUser(uid, username.Text, password.Text, email.Text, department.Text, displayname.Text, tel.Text, fax.Text, office.Text, title.Text, staffcode.Text, image_small.Text, sex.SelectedItem.Value, intro.Text, this.mobile.Text, "");
                Helper.Result(this, "更新成功，但是在AD模式下，系统会再用户下次登陆时，重新从服务器上获取用户资料");
            }
            else
            {
                UsersHelper.UpdateUser(uid, username.Text, password.Text, email.Text, department.Text, displayname.Text, tel.Text, fax.Text, office.Text, title.Text, staffcode.Text,this.image_small.Text,sex.SelectedItem.Value, intro.Text, this.mobile.Text, "");
                Helper.ResultRefresh(this, "更新成功");
            }
        }
        protected void add_Click(object sender, EventArgs e)
        {
            // The return value decides the outcome. A value above zero means the record was added;
            // anything else is reported as a user name that already exists.
            int id = UsersHelper.AddUser(username.Text, password.Text, displayname.Text, office.Text, fax.Text, tel.Text, email.Text, department.Text, this.image_small.Text,sex.SelectedItem.Value, title.Text, staffcode.Text,  intro.Text, this.mobile.Text, "");
            if (id > 0)
            {
                //'显示一个提示，并关闭窗口。
                Helper.ResultRefresh(this, "添加成功");
            }
            else
            {
                Helper.Result(this, "用户名存在");
            }
        }

        protected void del_Click(object sender, EventArgs e)
        {
            UsersHelper.DeleteUser(uid);
            // Redirecting without an id reopens the page in add mode.
            Response.Redirect("Users_EditUser.aspx");
        }
    }
}
