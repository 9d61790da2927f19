/*
 * Adds or edits one history entry in hr_6 for a staff member. The types query value picks the
 * kind: education, work, title, promotion, reward/penalty or medical check. Every kind shares the
 * same four text columns plus dates, note and attachment; only the labels change. A request
 * without id shows the add button, and one with id loads that row and shows the update button.
 * After either save, the HistoryHelper routine matching types is called with the staffid query
 * value, and a message returns to the same URL.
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
    public class hr_1_edu : System.Web.UI.Page
    {
        protected TextBox from1;
        protected TextBox to1;
        protected Label lbl_school;
        protected TextBox school;
        protected Label lbl_company;
        protected TextBox company;
        protected Label lbl_degree;
        protected TextBox degree;
        protected Label lbl_majorin;
        protected TextBox majorin;
        protected FileUpload f1;
        protected TextBox note;
        protected Button btn_add;
        protected Button btn_update;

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
            switch (this._types)
            {
                case "edu":
                    this.lbl_school.Text = "所在学校";
                    this.lbl_company.Text = "院系";
                    this.lbl_degree.Text = "班级";
                    this.lbl_majorin.Text = "专业";
                    break;
                case "works":
                    this.lbl_school.Text = "所在公司";
                    this.lbl_company.Text = "部门";
                    this.lbl_degree.Text = "上级领导";
                    this.lbl_majorin.Text = "职务";
                    break;
                case "tech":
                    this.lbl_school.Text = "职员职称";
                    this.lbl_company.Text = "职称类型";
                    this.lbl_degree.Text = "专业方向";
                    this.lbl_majorin.Text = "专业技术";
                    break;

                case "promote":
                    this.lbl_school.Text = "所在公司";
                    this.lbl_company.Text = "职务类型";
                    this.lbl_degree.Text = "职务名称";
                    this.lbl_majorin.Text = "备注";
                    break;
                case "jc":
                    this.lbl_school.Text = "奖惩情况";
                    this.lbl_company.Text = "奖惩原因";
                    this.lbl_degree.Text = "其他";
                    this.lbl_majorin.Text = "备注";
                    break;

                case "other"://体检结果 。体检备注
                    this.lbl_school.Text = "体检结果";
                    this.lbl_company.Text = "体检说明";
                    this.lbl_degree.Text = "其他";
                    this.lbl_majorin.Text = "备注";
                    break;
                default:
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
                    // Edit mode expects the row to exist and both dates to parse. Dates are shown
                    // as yyyy-MM-dd in the text boxes.
                    DataSet ds = DBHelper.Instance.ExeDataSet(" select * from hr_6 where id=" + this.id);
                    DataRow dr = ds.Tables[0].Rows[0];
                    from1.Text = DateTime.Parse(dr["from1"].ToString()).ToString("yyyy-MM-dd");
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

            string str_attach = "";
            // A file is saved only when one was uploaded; otherwise attach1 is inserted as an
            // empty string.
            if (this.f1.HasFile)
            {
                str_attach = AppHelper.SaveFile(this.f1);
            }

            string sql = " insert into hr_6(staffid, from1, to1, school,majorin,note,attach1,types,company,degree) values (@staffid, @from1, @to1, @school,@majorin,@note,@attach1,@types,@company,@degree)";


            SqlParameter[] para = new SqlParameter[]{ 
                 new SqlParameter("@staffid", staffid),
                 new SqlParameter("@from1",d1),
                 new SqlParameter("@to1",d2),
                 new SqlParameter("@school", this.school.Text),
                 new SqlParameter("@majorin",this.majorin.Text),
                 new SqlParameter("@note",this.note.Text),
                 new SqlParameter("@attach1",str_attach),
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


            // RawUrl keeps the types, id and staffid query values, so the page reopens in the same
            // mode.
            Helper.Result(this, "添加成功，刷新后显示", Request.RawUrl);
        }

        protected void btn_update_Click(object sender, EventArgs e)
        {
            string staffid = Request.QueryString["staffid"];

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


            // The attachment is replaced only when a new file is uploaded, in a second statement,
            // so an edit without a file keeps the existing attachment.
            string str_attach = "";
            if (this.f1.HasFile)
            {
                str_attach = AppHelper.SaveFile(this.f1);
                DBHelper.Instance.ExeNonquery(" update hr_6 set attach1=@attach1 where id=" + id, new SqlParameter[] { new SqlParameter("@attach1", str_attach) });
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

            Helper.Result(this, "更新成功，刷新后显示", Request.RawUrl);
        }

    }
}
