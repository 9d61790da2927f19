/*
 * Drives a single employee profile form. On the first request it fills the choice lists, then
 * either reloads the row named by a staffid other than "0" in the query string or shows the form
 * in add mode. The add, update and delete buttons write to hr_profiles with SQL built from the
 * controls placed directly in pnl. Each control's ID, with its dt_, ddl_ or rbl_ prefix removed,
 * is the column name. Text values pass through SqlText and ids through SqlNumber before being
 * joined into the SQL, and after a save Helper.Result gets a link back to this page for the saved
 * staffid, or to the list page after a delete.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Data;

namespace learning.learning
{
    public partial class staff_staff_addeditprofile : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the staffid query value, or "0" when it is absent; "0" selects add mode in
        /// Page_Load, and this value names the row del_Click deletes.
        /// </summary>
        public string staffid = "0";
        public string opusername = "";
        public int opuid = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            // These fields and staffid are set on every request, postbacks included, so the click
            // handlers see the current operator and the id of the row being edited.
            opuid = UserHelper.GetUserId;
            opusername = UserHelper.GetUserName;

            if (Request.QueryString["staffid"] != null)
            {
                staffid = Request.QueryString["staffid"];
            }

            // The lists are bound only on the first request; on postback their items come back
            // from view state, so binding them again here would reset the user's choices.
            if (!Page.IsPostBack)
            {
                SetTextBoxCss();
                ProfileHelper.BindMyDept(ddl_deptid);

                ddl_office.DataSource = Hrconfighelper.GetHrConfigByType("office");
                ddl_office.DataTextField = "name";
                ddl_office.DataBind();

                ddl_title.DataSource = Hrconfighelper.GetHrConfigByType("title");
                ddl_title.DataTextField = "name";
                ddl_title.DataBind();

                ddl_study.DataSource = Hrconfighelper.GetHrConfigByType("study");
                ddl_study.DataTextField = "name";
                ddl_study.DataBind();

                ddl_position.DataSource = Hrconfighelper.GetHrConfigByType("position");
                ddl_position.DataTextField = "name";
                ddl_position.DataBind();

                ddl_rank.DataSource = Hrconfighelper.GetHrConfigByType("rank");
                ddl_rank.DataTextField = "name";
                ddl_rank.DataBind();

                ddl_idcardtype.DataSource = Hrconfighelper.GetHrConfigByType("idcardtype");
                ddl_idcardtype.DataTextField = "name";
                ddl_idcardtype.DataBind();

                ddl_politics.DataSource = Hrconfighelper.GetHrConfigByType("politics");
                ddl_politics.DataTextField = "name";
                ddl_politics.DataBind();

                ddl_jianlisource.DataSource = Hrconfighelper.GetHrConfigByType("jianlisource");
                ddl_jianlisource.DataTextField = "name";
                ddl_jianlisource.DataBind();

                // RestoreUserInfo runs after all lists are bound because it selects saved values
                // among their items; any staffid other than "0", even one that is not a number,
                // takes this edit path.
                if (staffid!="0")
                {
                    RestoreUserInfo();

                    add.Visible = false;
                    add2.Visible = false;
                }
                else
                {
                    // In add mode only the add buttons stay, and the picture label shows the
                    // shared placeholder image.
                    update.Visible = false;
                    del.Visible = false;
                    update2.Visible = false;
                    del2.Visible = false;
                    lbl_avtor.Text = "<a target=_blank href=../uploads/staff/nopic.jpg><img id=avtor class='img-thumbnail' src=../uploads/staff/nopic.jpg></a>";
                }
            }
        }
        /// <summary>
        /// Gives every text box, drop-down and radio list placed directly in pnl the form's CSS
        /// class and a static client ID, so the rendered HTML id matches the server ID; controls
        /// nested inside other containers are not reached.
        /// </summary>
        public void SetTextBoxCss()
        {
            foreach (Control c in pnl.Controls)
            {
                if (c is TextBox)
                {
                    ((TextBox)c).ClientIDMode = System.Web.UI.ClientIDMode.Static;
                    ((TextBox)c).CssClass = "form-control btn-flat";
                }
                if (c is DropDownList)
                {
                    ((DropDownList)c).ClientIDMode = System.Web.UI.ClientIDMode.Static;
                    ((DropDownList)c).CssClass = "form-control btn-flat";
                }

                if (c is RadioButtonList)
                {
                    ((RadioButtonList)c).ClientIDMode = System.Web.UI.ClientIDMode.Static;
                    ((RadioButtonList)c).CssClass = "form-control btn-flat";
                }
            }
        }

        // 转义SQL字符串值
        private static string SqlText(object value)
        {
            // Doubling single quotes keeps a value inside its SQL string literal, e.g. O'Neil
            // becomes O''Neil; a null value becomes an empty string.
            return Convert.ToString(value).Replace("'", "''");
        }

        // 转换为SQL数值，非数字时为NULL
        private static string SqlNumber(object value)
        {
            // Returns the value as a plain integer, or the SQL word NULL when it does not parse:
            // "42" gives 42, while "abc" or a missing query value gives NULL, so a where clause
            // like staffid=NULL matches no row.
            long n;
            if (long.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
            {
                return n.ToString(CultureInfo.InvariantCulture);
            }
            return "NULL";
        }

        protected void add_Click(object sender, EventArgs e)
        {
            string cid = "";
            // This value is written to the uid column of every new row.
            object catid = -1;
            string sql = "";

            // Staff codes must be unique in hr_profiles; the count comes back as an object and is
            // parsed as an int.
            object isexist = DBHelper.Instance.ExeScalar(" select count(*) from hr_profiles where staffcode='" + SqlText(staffcode.Text) + "'");
            if (int.Parse(isexist.ToString()) > 0)
            {
                Helper.Result(this, "员工号已经存在");
                return;
            }

            // An empty login name is allowed and skips the check; a non-empty one must not already
            // appear in v_profile.
            if (username.Text != "")
            {
                object isexist2 = DBHelper.Instance.ExeScalar(" select count(*) from v_profile where username='" + SqlText(username.Text) + "'");

                if (int.Parse(isexist2.ToString()) > 0)
                {
                    Helper.Result(this, "系统登录名已经存在，请重新输入系统登录名或者保持登录名为空");
                    return;
                }
            }

            // The insert is built in two passes over pnl.Controls, one listing columns and one
            // listing values. Both walk the same controls in the same order and handle the same
            // three control types, so the nth column lines up with the nth value; adding a case to
            // one switch but not the other shifts every following value.
            sql = " insert into hr_profiles (uid,  opusername , opuid,  ";

            // 遍历属性列
            foreach (Control c in pnl.Controls)
            {
                cid = c.GetType().Name;
                switch (cid)
                {
                    case "TextBox":
                        // Column names come from control IDs with the prefix removed, e.g.
                        // dt_birthday gives birthday and rbl_sex gives sex.
                        sql = sql + c.ID.Replace("dt_","") + ", ";
                        break;
                    // 下拉框
                    case "DropDownList":
                        // The department list carries the department id as its item value, so its
                        // column is deptid.
                        if (c.ID=="ddl_deptid")//部门
                        { sql += " deptid, "; } 
                        else
                        { sql = sql + c.ID.Replace("ddl_", "") + ", "; }
                        break;
                    case "RadioButtonList":
                        sql = sql + c.ID.Replace("rbl_", "") + ", ";
                        break;
                }
            }

            // 遍历属性列，填写值
            sql = sql + " opdate ) values (" + catid + ",+ '" + SqlText(opusername) + "','" + opuid + "',  ";
            // The values list opens with catid, the operator name and the operator id to match
            // uid, opusername and opuid, and it ends with getdate() to match opdate.
            foreach (Control c in pnl.Controls)
            {
                cid = c.GetType().Name;

                switch (cid)
                {
                    case "TextBox":
                        TextBox tb = (TextBox)c;

                        // 如果是空日期，用NULL填充
                        if (c.ID.StartsWith("dt_"))
                        {
                            // A blank date box, or the literal the code treats as blank, is stored
                            // as NULL rather than as an empty string.
                            if (tb.Text == "" || tb.Text == "1900-01-01")
                            {
                                sql += "NULL,";
                            }
                            else
                            {
                                sql = sql + "'" + SqlText(tb.Text) + "', ";
                            }
                        }
                        else
                        {
                            sql = sql + "'" + SqlText(tb.Text) + "', ";
                        }
                        break;
                    // 下拉框
                    case "DropDownList":

                        // The department is stored by its id; every other list was bound with only
                        // a text field, so its text is saved.
                        if (c.ID=="ddl_deptid")//部门
                        { 
                            sql = sql + "'" + SqlText(((DropDownList)c).SelectedItem.Value) + "', "; 
                        }
                        else
                        { 
                            sql = sql + "'" + SqlText(((DropDownList)c).Text) + "', "; 
                        }

                        break;
                  //单选按钮值
                    case "RadioButtonList":
                        sql = sql + "'" + SqlText(((RadioButtonList)c).Text) + "', ";
                        break;
                }
            }

            // SCOPE_IDENTITY in the same batch returns the new row's identity, which ExeScalar
            // hands back as the new staffid.
            sql += "getdate() )   select SCOPE_IDENTITY() ";
            object staffid=DBHelper.Instance.ExeScalar(sql);


            // After the insert, the department name is looked up by the selected department id and
            // copied into the dept column.
            object deptname=DBHelper.Instance.ExeScalar("select deptname from hr_dept where id="+SqlNumber(ddl_deptid.SelectedItem.Value));
            DBHelper.Instance.ExeNonquery(" update hr_profiles set dept='" + SqlText(deptname) + "' where staffid=" + SqlNumber(staffid)); //更新冗余存储的部门名称
            // The link reopens this page for the new row, so the form then loads in edit mode.
            Helper.Result(this, "操作成功", "staff_staff_addeditprofile.aspx?staffid=" + staffid);
        }

        protected void update_Click(object sender, EventArgs e)
        {
            //查找编辑行的id
            object catid = Request.QueryString["staffid"];
            string sql = "";
            string cid = "";

            if (username.Text!="")
            {
                // Unlike the add check, this one looks in hr_profiles and leaves out the row being
                // edited, so saving an unchanged login name passes.
                object isexist2 = DBHelper.Instance.ExeScalar(" select count(*) from hr_profiles where username='" + SqlText(username.Text) + "' and staffid<>" + SqlNumber(catid));
                if (int.Parse(isexist2.ToString()) > 0)
                {
                    Helper.Result(this, "登录名已经存在");
                    return;
                }
            }

            // Among the audit columns only lastopusername and lastupdate are set, so the creator
            // and creation time stay as inserted.
            sql = " update hr_profiles set  lastopusername='" + SqlText(opusername) + "',   ";
            // 遍历属性列
            foreach (Control c in pnl.Controls)
            {
                cid = c.GetType().Name;

                switch (cid)
                {
                    case "TextBox":
                        TextBox tb = (TextBox)c;

                        // 如果是空日期，用NULL填充
                        if (c.ID.StartsWith("dt_"))
                        {
                            if (tb.Text == "" || tb.Text == "1900-01-01")
                            {
                                // Each control adds "column=value, "; the trailing comma is closed
                                // by the lastupdate assignment appended after the loop.
                                sql = sql + c.ID.Replace("dt_", "") + " =NULL, ";
                            }
                            else
                            {
                                sql = sql + c.ID.Replace("dt_", "") + " ='" + SqlText(tb.Text) + "', ";
                            }
                        }
                        else
                        {
                            sql = sql + c.ID.Replace("dt_", "") + " ='" + SqlText(tb.Text) + "', ";
                        }
                        break;
                    case "DropDownList":
                        if (((DropDownList)c).ID == "ddl_deptid")
                        {
                            // Both the department id and its current name are written, the name
                            // fetched from hr_dept for the selected id.
                            sql = sql + " deptid='" + SqlText(((DropDownList)c).SelectedItem.Value) + "', ";

                            object deptname2 = DBHelper.Instance.ExeScalar("select deptname from hr_dept where id=" + SqlNumber(((DropDownList)c).SelectedItem.Value));
                            sql = sql + " dept='" + SqlText(deptname2) + "', ";
                        }
                        else
                        {
                            sql = sql + c.ID.Replace("ddl_", "") + "='" + SqlText(((DropDownList)c).Text) + "', ";
                        }
                        break;
                    case "RadioButtonList":
                        sql = sql + c.ID.Replace("rbl_", "") + "='" + SqlText(((RadioButtonList)c).Text) + "', ";
                        break;
                }

            }
            // catid is the query string staffid; if it is not a number the where clause becomes
            // staffid=NULL and no row changes.
            sql = sql + "    lastupdate=getdate()  where staffid=" + SqlNumber(catid);
            DBHelper.Instance.ExeNonquery(sql);

            Helper.Result(this, "操作成功", "staff_staff_addeditprofile.aspx?staffid=" + catid);


        }
        //恢复用户信息
        public void RestoreUserInfo()
        {
            // The staff code cannot be edited once the record exists.
            staffcode.Enabled = false;
            // 控件类型
            string cid = "";
            // 字段值
            string cval = "";

            // 查找编辑行的id
            string catid = Request.QueryString["staffid"];
            string sql = " select * from hr_profiles where staffid=" + SqlNumber(catid) + "; ";
            DataSet dscs = DBHelper.Instance.ExeDataSet(sql);
            DataTable dt = dscs.Tables[0];
            // A staffid with no row (deleted, or not a number) shows a message and goes back to the list.
            if (dt.Rows.Count == 0)
            {
                Helper.Result(this, "该员工不存在", "staff_list.aspx");
                return;
            }
            DataRow dr = dt.Rows[0];

            // 根据记录恢复表单
            if (dr != null)
            {
                // 遍历控件
                foreach (Control c in pnl.Controls)
                {
                    cid = c.GetType().Name;

                    switch (cid)
                    {

                        // 文本框
                        case "TextBox":

                            // 得到字段值
                            cval = dr[c.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();

                            // Stored dates are shown as yyyy-MM-dd; an empty database value leaves
                            // the box blank.
                            if (c.ID.StartsWith("dt_"))
                            {
                                if (cval != "")
                                {
                                    ((TextBox)c).Text = DateTime.Parse(cval).ToString("yyyy-MM-dd");
                                }
                            }
                            else
                            {
                                ((TextBox)c).Text = cval;
                            }
                            break;
                        // 下拉框
                        case "DropDownList":
                            // 得到字段值
                            cval = dr[c.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();
                            ((DropDownList)c).SelectedIndex = -1;

                            // FindByValue and FindByText return null when no item matches, and the
                            // exception from setting Selected on it is swallowed. The list is then
                            // left with no explicit selection, so a stored value no longer in the
                            // list is not shown.
                            try
                            {
                                // The department is matched on its id and the other lists on their
                                // saved text, mirroring how add_Click and update_Click store them.
                                if(c.ID=="ddl_deptid"){
                                    ((DropDownList)c).Items.FindByValue(cval).Selected = true;
                                  }
                                else{
                                    ((DropDownList)c).Items.FindByText(cval).Selected = true;
                                }
                            }
                            catch
                            { }
                            break;
                        case "RadioButtonList":

                            cval = dr[c.ID.Replace("dt_", "").Replace("ddl_", "").Replace("rbl_", "")].ToString();
                            ((RadioButtonList)c).SelectedIndex = -1;

                            // Radio lists are matched by text; a missing item leaves nothing
                            // selected.
                            try
                            {
                                ((RadioButtonList)c).Items.FindByText(cval).Selected = true;
                            }
                            catch { }
                            break;
                    }
                }
                // Shows who created and who last changed the row, each as an HTML-encoded name, a
                // slash and the time as yyyy-MM-dd HH:mm; an empty time shows as nothing.
                adduser.Text = HttpUtility.HtmlEncode(dr["opusername"].ToString()) + " / " + (dr["opdate"].ToString() == "" ? "" : DateTime.Parse(dr["opdate"].ToString()).ToString("yyyy-MM-dd HH:mm"));
                updateuser.Text = HttpUtility.HtmlEncode(dr["lastopusername"].ToString()) + " / " + (dr["lastupdate"].ToString() == "" ? "" : DateTime.Parse(dr["lastupdate"].ToString()).ToString("yyyy-MM-dd HH:mm"));

                //显示用户头像
                string scode = dr["staffcode"].ToString()+"";
                // The photo is looked for under uploads/staff, named by the staff code with a .jpg
                // extension.
                string avtorurl = "../uploads/staff/" + scode + ".jpg";

                if (File.Exists(Server.MapPath(avtorurl)))
                {                   
                    // The staff code is escaped for the URL path, and the whole link is encoded
                    // for the HTML attribute, before it goes into the markup.
                    string avtorhref = HttpUtility.HtmlAttributeEncode("../uploads/staff/" + Uri.EscapeDataString(scode) + ".jpg");
                    lbl_avtor.Text = "<a target=_blank href=\"" + avtorhref + "\"><img id=avtor  class='img-thumbnail' src=\"" + avtorhref + "\"></a>";
                }
                else
                {
                    // Without a file, the shared placeholder picture is shown.
                    avtorurl = "../uploads/staff/nopic.jpg";
                    lbl_avtor.Text = "<a target=_blank href=" + avtorurl + "><img id=avtor  class='img-thumbnail' src=" + avtorurl + "></a>";
                }

                if (dt_birthday.Text!="")
                {
                    // Age is the current year minus the birth year, read back from the date box
                    // just filled, with 岁 appended. A birthday in December shown in January of the
                    // next year therefore counts as 1.
                    age.Text = (DateTime.Now.Year - DateTime.Parse(dt_birthday.Text).Year)+"岁";
                }
            }
        }
        //删除
        protected void del_Click(object sender, EventArgs e)
        {
            // staffid is the field taken from the query string in Page_Load; a value that is not a
            // number yields staffid=NULL and deletes nothing.
            string sql = " delete from hr_profiles where staffid="+ SqlNumber(staffid);
            DBHelper.Instance.ExeNonquery(sql);

            // After deleting, the result link leads to the staff list page.
            Helper.Result(this, "操作成功", "staff_list.aspx");
        }
    }
}
