using DNHelper.Impl;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.profile
{
    public partial class hr_1_edu : System.Web.UI.Page
    {
        private string _types = "";
        public string id = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
            _types = Request.QueryString["types"];
            id = Request.QueryString["id"];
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
            if (!Page.IsPostBack == true)
            {
                if (id == null)
                {
                    btn_add.Visible = true;
                    btn_update.Visible = false;
                }
                else
                {
                    btn_add.Visible = false;
                    btn_update.Visible = true;
                    int rowid;
                    int.TryParse(id, out rowid);
                    string sql = " select * from hr_6 where id=" + rowid;
                    System.Data.DataSet ds = DBHelper.Instance.ExeDataSet(sql);
                    System.Data.DataRow dr = ds.Tables[0].Rows[0];
                    if (dr["from1"].ToString() != "")
                        from1.Text = DateTime.Parse(dr["from1"].ToString()).ToString("yyyy-MM-dd");
                    if (dr["to1"].ToString() != "")
                        to1.Text = DateTime.Parse(dr["to1"].ToString()).ToString("yyyy-MM-dd");
                    school.Text = dr["school"].ToString();
                    company.Text = dr["company"].ToString();
                    degree.Text = dr["degree"].ToString();
                    majorin.Text = dr["majorin"].ToString();
                    note.Text = dr["note"].ToString();
                }
            }
        }

        protected void btn_add_Click(object sender, EventArgs e)
        {
            string staffid = Request.QueryString["staffid"];
            string fromdate = from1.Text;
            string todate = to1.Text;
            string attach1 = "";
            string attach2 = "";
            string filename1 = "";
            string filename2 = "";
            if (f1.HasFile)
            {
                filename1 = System.IO.Path.GetFileName(f1.PostedFile.FileName);
                attach1 = AppHelper.SaveFile(f1);
            }
            if (f2.HasFile)
            {
                filename2 = System.IO.Path.GetFileName(f2.PostedFile.FileName);
                attach2 = AppHelper.SaveFile(f2);
            }
            string sql = " insert into hr_6(staffid, from1, to1, school,majorin,note,attach1,attach2, filename1,filename2, types,company,degree)";
            sql += " values (@staffid, @from1, @to1, @school,@majorin,@note,@attach1,@attach2, @filename1,@filename2,  @types,@company,@degree)";
            System.Data.SqlClient.SqlParameter p1 = new System.Data.SqlClient.SqlParameter("@from1", System.Data.SqlDbType.Date);
            if (fromdate == "")
                p1.Value = System.DBNull.Value;
            else
                p1.Value = fromdate;
            System.Data.SqlClient.SqlParameter p2 = new System.Data.SqlClient.SqlParameter("@to1", System.Data.SqlDbType.Date);
            if (todate == "")
                p2.Value = System.DBNull.Value;
            else
                p2.Value = todate;

            System.Data.SqlClient.SqlParameter[] ps = { p1, p2,
                 new System.Data.SqlClient.SqlParameter("@staffid",staffid ),
                   new System.Data.SqlClient.SqlParameter("@school",school.Text ),
                   new System.Data.SqlClient.SqlParameter("@company",company.Text ),
                   new System.Data.SqlClient.SqlParameter("@degree",degree.Text ),
                   new System.Data.SqlClient.SqlParameter("@majorin",majorin.Text ),
                   new System.Data.SqlClient.SqlParameter("@note",note.Text ),
                   new System.Data.SqlClient.SqlParameter("@attach1",attach1 ),
                   new System.Data.SqlClient.SqlParameter("@attach2",attach2 ),
                   new System.Data.SqlClient.SqlParameter("@filename1",filename1 ),
                   new System.Data.SqlClient.SqlParameter("@filename2",filename2 ),
                   new System.Data.SqlClient.SqlParameter("@types",_types )
                   };

            DBHelper.Instance.ExeNonquery(sql, ps);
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

            //动态添加js
            this.Page.RegisterStartupScript("pop", "<script>parent.location.href='staff_history.aspx?staffid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(staffid)) + "';</script>");
        }

        protected void btn_update_Click(object sender, EventArgs e)
        {
            string staffid = Request.QueryString["staffid"];
            string fromdate = from1.Text;
            string todate = to1.Text;

            string sql = " update  hr_6  set from1=@from1, to1=@to1, school=@school,majorin=@majorin,note=@note,company=@company,degree=@degree where id=@id";
            System.Data.SqlClient.SqlParameter p1 = new System.Data.SqlClient.SqlParameter("@from1", System.Data.SqlDbType.Date);
            if (fromdate == "")
                p1.Value = System.DBNull.Value;
            else
                p1.Value = fromdate;
            System.Data.SqlClient.SqlParameter p2 = new System.Data.SqlClient.SqlParameter("@to1", System.Data.SqlDbType.Date);
            if (todate == "")
                p2.Value = System.DBNull.Value;
            else
                p2.Value = todate;

            System.Data.SqlClient.SqlParameter[] ps = { p1, p2,
                   new System.Data.SqlClient.SqlParameter("@school",school.Text ),
                   new System.Data.SqlClient.SqlParameter("@company",company.Text ),
                   new System.Data.SqlClient.SqlParameter("@degree",degree.Text ),
                   new System.Data.SqlClient.SqlParameter("@majorin",majorin.Text ),
                   new System.Data.SqlClient.SqlParameter("@note",note.Text ),
                   new System.Data.SqlClient.SqlParameter("@types",_types ),
                   new System.Data.SqlClient.SqlParameter("@id",id )
                   };

            DBHelper.Instance.ExeNonquery(sql, ps);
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
            this.Page.RegisterStartupScript("pop", "<script>parent.location.href='staff_history.aspx?staffid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(staffid)) + "';</script>");
        }
    }
}
