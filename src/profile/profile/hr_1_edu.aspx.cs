/*
 * Adds or edits one history entry in hr_6 for a staff member. The types query value picks the
 * kind: education, work, title, promotion, reward/penalty or medical check. Every kind shares the
 * same four text columns plus dates, note and two attachments; only the labels change. A request
 * without id shows the add button, and one with id loads that row and shows the update button.
 * After either save, the HistoryHelper routine matching types is called with the staffid query
 * value, a message returns to the same URL and the parent page goes to the staff's history tabs.
 * For edu and promote, cb_autoupdate also copies the entry into the staff's profile.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Text.RegularExpressions;//正则使用的库


namespace profile.profile
{
    public partial class hr_1_edu : System.Web.UI.Page
    {

        /// <summary>
        /// The kind of entry. It is also stored in the types column on insert, which lets entries
        /// of every kind share hr_6.
        /// </summary>
        private string _types = "";
        /// <summary>
        /// Row id in hr_6. Null means add mode; otherwise only its digits are kept.
        /// </summary>
        public string id = "0";

        protected void Page_Load(object sender, EventArgs e)
        {
            this._types = Request.QueryString["types"];//edu works prom jc
            this.id = Request.QueryString["id"];//为空就是-添加--不为空就是添加-编辑
            if (this.id != null)
            {
                this.id = Regex.Replace(this.id, @"[^\d]", "");
            }

            // Runs on every request, before the postback check, so labels are set whichever button
            // posts back. An unknown types leaves the markup's labels unchanged.
            switch (_types)
            {
                case "edu":
                    lbl_school.Text = "所在学校";
                    lbl_company.Text = "院系";
                    lbl_degree.Text = "学历";
                    lbl_majorin.Text = "专业";
                    cb_autoupdate.Visible = true;
                    intro.Visible = true;
                    break;
                case "works":
                    lbl_school.Text = "所在公司";
                    lbl_company.Text = "部门";
                    lbl_degree.Text = "上级领导";
                    lbl_majorin.Text = "职务";
                    break;
                case "tech":
                    lbl_from1text.Text = "获得日期";
                    lbl_school.Text = "技术职称";
                    lbl_company.Text = "职称类型";
                    lbl_degree.Text = "专业方向";
                    lbl_majorin.Text = "证书等级";
                    break;
                case "promote":
                    lbl_school.Text = "原部门";
                    lbl_company.Text = "新部门";
                    lbl_degree.Text = "原职务";
                    lbl_majorin.Text = "新职务";
                    cb_autoupdate.Visible = true;
                    intro.Visible = true;
                    break;
                case "jc":
                    lbl_school.Text = "奖惩原因";
                    lbl_company.Text = "奖惩类别";
                    lbl_degree.Text = "其他";
                    lbl_majorin.Text = "奖惩金额";
                    break;
                case "other":
                    lbl_school.Text = "体检结果";
                    lbl_company.Text = "体检医院";
                    lbl_degree.Text = "其他";
                    lbl_majorin.Text = "体检说明";
                    break;
            }

            if (!Page.IsPostBack)//首次加载
            {

                // Add mode only toggles the buttons; the fields start empty.
                if (this.id == null)
                {
                    this.btn_add.Visible = true;
                    this.btn_update.Visible = false;


                }
                else
                {
                    this.btn_add.Visible = false;
                    this.btn_update.Visible = true;
                    // Edit mode expects the row to exist; an empty date stays empty. Dates are shown
                    // as yyyy-MM-dd in the text boxes.
                    DataSet ds = DBHelper.Instance.ExeDataSet(" select * from hr_6 where id=" + this.id);
                    DataRow dr = ds.Tables[0].Rows[0];
                    if (dr["from1"].ToString() != "")
                        from1.Text = DateTime.Parse(dr["from1"].ToString()).ToString("yyyy-MM-dd");
                    if (dr["to1"].ToString() != "")
                        to1.Text = DateTime.Parse(dr["to1"].ToString()).ToString("yyyy-MM-dd");

                    school.Text = dr["school"].ToString();
                    majorin.Text = dr["majorin"].ToString();
                    note.Text = dr["note"].ToString();
                    this.company.Text = dr["company"].ToString();
                    this.degree.Text = dr["degree"].ToString();
                }
            }


        }



        protected void btn_add_Click(object sender, EventArgs e)
        {
            // staffid comes from the query string, not from a loaded row, so the URL must carry it
            // for both add and update.
            string staffid = Request.QueryString["staffid"];
            // A promotion that updates the profile needs a known department before anything is saved.
            if (_types == "promote" && cb_autoupdate.Checked && DBHelper.Instance.ExeScalar(" select id from hr_dept where deptname=@deptname", new SqlParameter("@deptname", company.Text)) == null)
            {
                Helper.Result(this, "新部门名称在部门列表里不存在，请重新输入，例如人事部");
                return;
            }

            string d1 = from1.Text;
            // An empty date is stored as 1900-1-1 rather than NULL; for example, an entry with no
            // end date gets to1 = 1900-1-1.
            if (d1 == "")
            {
                d1 = "1900-1-1";
            }
            string d2 = to1.Text;
            if (d2 == "")
            {
                d2 = "1900-1-1";
            }

            string attach1 = "";
            string attach2 = "";
            string filename1 = "";
            string filename2 = "";
            // A file is saved only when one was uploaded; otherwise attach1 is inserted as an
            // empty string.
            if (this.f1.HasFile)
            {
                filename1 = System.IO.Path.GetFileName(f1.PostedFile.FileName);
                attach1 = AppHelper.SaveFile(this.f1);
            }
            if (f2.HasFile)
            {
                filename2 = System.IO.Path.GetFileName(f2.PostedFile.FileName);
                attach2 = AppHelper.SaveFile(f2);
            }

            string sql = " insert into hr_6(staffid, from1, to1, school,majorin,note,attach1,attach2, filename1,filename2, types,company,degree)";
            sql += " values (@staffid, @from1, @to1, @school,@majorin,@note,@attach1,@attach2, @filename1,@filename2,  @types,@company,@degree)";


            SqlParameter[] para = new SqlParameter[]{ 
                 new SqlParameter("@staffid", staffid),
                 new SqlParameter("@from1",d1),
                 new SqlParameter("@to1",d2),
                 new SqlParameter("@school", this.school.Text),
                 new SqlParameter("@majorin",this.majorin.Text),
                 new SqlParameter("@note",this.note.Text),
                 new SqlParameter("@attach1",attach1),
                 new SqlParameter("@attach2",attach2 ),
                 new SqlParameter("@filename1",filename1 ),
                 new SqlParameter("@filename2",filename2 ),
                 new SqlParameter("@types",this._types),
                  new SqlParameter("@company",this.company.Text),
                 new SqlParameter("@degree",this.degree.Text)
            };

            DBHelper.Instance.ExeNonquery(sql, para);//执行插入

            // The routine is picked by the same types value that set the labels. An unrecognized
            // types still inserts the row but calls no routine.
            switch (this._types)
            {

                case "edu":
                    HistoryHelper.ResetEdu(staffid);//统计历史
                    break;
                case "works":
                    HistoryHelper.ResetWorks(staffid);
                    break;
                case "tech":
                    HistoryHelper.ResetTech(staffid);
                    break;
                case "promote":
                    HistoryHelper.ResetPromote(staffid);
                    break;
                case "jc":
                    HistoryHelper.ResetJc(staffid);
                    break;
                case "other":
                    HistoryHelper.ResetOther(staffid);
                    break;
                default:
                    break;
            }


            switch (_types)
            {
                case "edu":
                    if (cb_autoupdate.Checked)
                    {
                        System.Data.SqlClient.SqlParameter[] eps = {
                            new System.Data.SqlClient.SqlParameter("@graduate", school.Text ),
                            new System.Data.SqlClient.SqlParameter("@majorin", majorin.Text ),
                            new System.Data.SqlClient.SqlParameter("@study", degree.Text ),
                            new System.Data.SqlClient.SqlParameter("@staffid", Request.QueryString["staffid"] )
                        };
                        DBHelper.Instance.ExeNonquery("update hr_profiles set graduate=@graduate, majorin=@majorin,study=@study where staffid=@staffid", eps);
                    }
                    break;
                case "promote":
                    if (cb_autoupdate.Checked)
                    {
                        string deptname = company.Text;
                        string title = majorin.Text;
                        object r = DBHelper.Instance.ExeScalar(" select id from hr_dept where deptname='" + deptname.Replace("'", "''") + "'");
                        if (r == null)
                        {
                            Helper.Result(this, "新部门名称在部门列表里不存在，请重新输入，例如人事部");
                            return;
                        }
                        else
                        {
                            System.Data.SqlClient.SqlParameter[] pps = {
                                new System.Data.SqlClient.SqlParameter("@deptid", r.ToString() ),
                                new System.Data.SqlClient.SqlParameter("@dept", deptname ),
                                new System.Data.SqlClient.SqlParameter("@title", title ),
                                new System.Data.SqlClient.SqlParameter("@staffid", Request.QueryString["staffid"] )
                            };
                            DBHelper.Instance.ExeNonquery("update hr_profiles set deptid=@deptid, dept=@dept,title=@title where staffid=@staffid", pps);
                        }

                    }
                    break;
            }
            // RawUrl keeps the types, id and staffid query values, so the page reopens in the same
            // mode.
            Helper.Result(this, "添加成功，刷新后显示", Request.RawUrl);
            //动态添加js
            this.Page.RegisterStartupScript("pop", "<script>parent.location.href='staff_staff_history.aspx?staffid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(staffid)) + "';</script>");
        }

        protected void btn_update_Click(object sender, EventArgs e)
        {
            string staffid = Request.QueryString["staffid"];
            // A promotion that updates the profile needs a known department before anything is saved.
            if (_types == "promote" && cb_autoupdate.Checked && DBHelper.Instance.ExeScalar(" select id from hr_dept where deptname=@deptname", new SqlParameter("@deptname", company.Text)) == null)
            {
                Helper.Result(this, "新部门名称在部门列表里不存在，请重新输入，例如人事部");
                return;
            }

            string d1 = from1.Text;
            if (d1 == "")
            {
                d1 = "1900-1-1";
            }

            string d2 = to1.Text;
            if (d2 == "")
            {
                d2 = "1900-1-1";
            }

            // id is the digits-only value from Page_Load, so it serves as a numeric literal. An
            // update never changes staffid or types.
            string sql = " update  hr_6  set from1=@from1, to1=@to1, school=@school,majorin=@majorin,note=@note,company=@company,degree=@degree where id=" + id;
            SqlParameter[] para = new SqlParameter[]{ 
                 new SqlParameter("@from1",d1),
                 new SqlParameter("@to1",d2),
                 new SqlParameter("@school", this.school.Text),
                 new SqlParameter("@majorin",this.majorin.Text),
                 new SqlParameter("@note",this.note.Text),
                 new SqlParameter("@types",this._types),
                 new SqlParameter("@company",this.company.Text),
                 new SqlParameter("@degree",this.degree.Text)
            };

            DBHelper.Instance.ExeNonquery(sql, para);


            // An attachment is replaced only when a new file is uploaded, in a second statement,
            // so an edit without a file keeps the existing attachment.
            string attach1 = "";
            string attach2 = "";
            string filename1 = "";
            string filename2 = "";
            if (f1.HasFile)
            {
                filename1 = System.IO.Path.GetFileName(f1.PostedFile.FileName);
                attach1 = AppHelper.SaveFile(f1);
                System.Data.SqlClient.SqlParameter[] fps1 = {
                    new System.Data.SqlClient.SqlParameter("@filename1", filename1 ),
                    new System.Data.SqlClient.SqlParameter("@attach1", attach1 ),
                    new System.Data.SqlClient.SqlParameter("@id", id )
                };
                DBHelper.Instance.ExeNonquery(" update hr_6 set filename1=@filename1, attach1=@attach1 where id=@id", fps1);
            }
            if (f2.HasFile)
            {
                filename2 = System.IO.Path.GetFileName(f2.PostedFile.FileName);
                attach2 = AppHelper.SaveFile(f2);
                System.Data.SqlClient.SqlParameter[] fps2 = {
                    new System.Data.SqlClient.SqlParameter("@filename2", filename2 ),
                    new System.Data.SqlClient.SqlParameter("@attach2", attach2 ),
                    new System.Data.SqlClient.SqlParameter("@id", id )
                };
                DBHelper.Instance.ExeNonquery(" update hr_6 set filename2=@filename2, attach2=@attach2 where id=@id", fps2);
            }

            switch (this._types)
            {
                case "edu":
                    HistoryHelper.ResetEdu(staffid);
                    break;
                case "works":
                    HistoryHelper.ResetWorks(staffid);
                    break;
                case "tech":
                    HistoryHelper.ResetTech(staffid);
                    break;
                case "promote":
                    HistoryHelper.ResetPromote(staffid);
                    break;
                case "jc":
                    HistoryHelper.ResetJc(staffid);
                    break;
                case "other":
                    HistoryHelper.ResetOther(staffid);
                    break;
                default:
                    break;
            }

            switch (_types)
            {
                case "edu":
                    if (cb_autoupdate.Checked)
                    {
                        System.Data.SqlClient.SqlParameter[] eps = {
                            new System.Data.SqlClient.SqlParameter("@graduate", school.Text ),
                            new System.Data.SqlClient.SqlParameter("@majorin", majorin.Text ),
                            new System.Data.SqlClient.SqlParameter("@study", degree.Text ),
                            new System.Data.SqlClient.SqlParameter("@staffid", Request.QueryString["staffid"] )
                        };
                        DBHelper.Instance.ExeNonquery("update hr_profiles set graduate=@graduate, majorin=@majorin,study=@study where staffid=@staffid", eps);
                    }
                    break;
                case "promote":
                    if (cb_autoupdate.Checked)
                    {
                        string deptname = company.Text;
                        string title = majorin.Text;
                        object r = DBHelper.Instance.ExeScalar(" select id from hr_dept where deptname='" + deptname.Replace("'", "''") + "'");
                        if (r == null)
                        {
                            Helper.Result(this, "新部门名称在部门列表里不存在，请重新输入，例如人事部");
                            return;
                        }
                        else
                        {
                            System.Data.SqlClient.SqlParameter[] pps = {
                                new System.Data.SqlClient.SqlParameter("@deptid", r.ToString() ),
                                new System.Data.SqlClient.SqlParameter("@dept", deptname ),
                                new System.Data.SqlClient.SqlParameter("@title", title ),
                                new System.Data.SqlClient.SqlParameter("@staffid", Request.QueryString["staffid"] )
                            };
                            DBHelper.Instance.ExeNonquery("update hr_profiles set deptid=@deptid, dept=@dept,title=@title where staffid=@staffid", pps);
                        }

                    }
                    break;
            }
            Helper.Result(this, "更新成功，刷新后显示", Request.RawUrl);
            this.Page.RegisterStartupScript("pop", "<script>parent.location.href='staff_staff_history.aspx?staffid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(staffid)) + "';</script>");
        }

    }
}
