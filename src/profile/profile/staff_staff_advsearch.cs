/*
 * Provides an advanced staff search whose filter boxes and result columns follow the in-use field
 * list in profile_field_used.xml. Page_Init adds a caption label and a text box for every field
 * with a non-empty caption. Bind turns the filled boxes and two date ranges into one SELECT over
 * hr_profiles joined to hr_history, then shows the result in a paged grid. btn_export_Click builds
 * the same query shape and writes the rows to an .xlsx file in the temp folder before redirecting
 * to it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace profile.profile
{
    public class staff_staff_advsearch : System.Web.UI.Page
    {
        protected Panel pnl;
        protected TextBox txt_birthday1;
        protected TextBox txt_birthday2;
        protected TextBox txt_ht1;
        protected TextBox txt_ht2;
        protected Button btn_search;
        protected Button btn_export;
        protected GridView gv_list;
        protected Label lbl_total;

        private string xmlpath = "~/app_data/profile_field_used.xml";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                Bind();
            }
        }



        /// <summary>
        /// The dynamic controls are rebuilt in Page_Init on every request, before post data is
        /// loaded, so on a postback the boxes exist again and keep what the user typed.
        /// </summary>
        protected void Page_Init(object sender, EventArgs e)
        {
            //进入页面的动作
            string datcol = "";
            DataTable used = Helper.ReadConfigXml(xmlpath);
            foreach (DataRow row in used.Rows)
            {
                if (row["value"].ToString() != "")
                {
                    datcol = row["name"].ToString();
                    Label lbl = new Label();
                    lbl.ID = "lbl_" + datcol;
                    lbl.Text = row["value"].ToString();
                    this.pnl.Controls.Add(lbl);
                    TextBox txt = new TextBox();
                    // The box ID is the field's column name, which Bind puts straight into the
                    // WHERE clause, so each name in the file must be a column of the query.
                    txt.ID = datcol;

                    // Fields whose caption contains 日期 get an onclick that calls laydate().
                    if (row["value"].ToString().Contains("日期"))
                    {
                        txt.Attributes.Add("onclick", "laydate();");
                    }

                    this.pnl.Controls.Add(txt);
                }
            }
        }


        public void Bind()
        {
            string sqlstr = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm");

            string sql = " select StaffID,";
            string colname = "";
            string colmsg = "";

            DataTable used = Helper.ReadConfigXml(xmlpath);
            foreach (DataRow row in used.Rows)
            {
                if (row["value"].ToString() != "")
                {
                    colname = row["name"].ToString();
                    colmsg = row["value"].ToString();
                    // Each used field becomes a column aliased by its caption: name dept with
                    // value 员工部门 gives dept as [员工部门]. The trailing comma is closed by the
                    // lastopusername column appended next.
                    sql += " " + colname + " as ["+colmsg+"], ";
                }
            }

            sql += "  lastopusername as 最后更新 from hr_profiles left join hr_history on hr_profiles.staffid=hr_history.uid where isdelete=0   ";
            //判断搜索的是否有值

            foreach (Control ctl in pnl.Controls)
            {
                if(ctl is TextBox)
                {
                TextBox txt=(TextBox)ctl;
                
                if(txt.Text!="")
                {
                    // A filled box adds a substring match with single quotes doubled. For example,
                    // ID staffcode with text 12 appends and staffcode like '%12%'.
                    sql+=" and "+txt.ID +" like '%"+txt.Text.Replace("'", "''")+"%'";
                   
                }
                }

                
            }
             // The bounds are compared as text against birthday and htend. Either end of each
             // range may be left blank, which leaves that side open.
             if(txt_birthday1.Text!="")
            {
                sql+=" and birthday>='"+txt_birthday1.Text.Replace("'", "''")+"'";
            }
             if (txt_birthday2.Text != "")
             {
                 sql += " and birthday<='" + txt_birthday2.Text.Replace("'", "''") + "'";
             }

             if (txt_ht1.Text != "")
             {
                 sql += " and htend>='" + txt_ht1.Text.Replace("'", "''") + "'";
             }
             if (txt_ht2.Text != "")
             {
                 sql += " and htend<='" + txt_ht2.Text.Replace("'", "''") + "'";
             }
            sql += " order by staffid desc ";

            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            
            // The total is the full row count, not the size of the current grid page, because the
            // grid pages over the whole result.
            this.lbl_total.Text = ds.Tables[0].Rows.Count.ToString();
            this.gv_list.DataSource = ds;
            this.gv_list.DataBind();
        }

        protected void gv_list_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The grid keeps no data between requests, so the query runs again after the page
            // index changes.
            this.gv_list.PageIndex = e.NewPageIndex;
            Bind();

        }

        protected void btn_search_Click(object sender, EventArgs e)
        {
            Bind();
        }

        protected void btn_export_Click(object sender, EventArgs e)
        {
            string sqlstr = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm");
           
            string sql = " select StaffID,";
            string colname = "";
            string colmsg = "";
           
            DataTable used = Helper.ReadConfigXml(xmlpath);
            foreach (DataRow row in used.Rows)
            {
                if (row["value"].ToString() != "")
                {
                    colname = row["name"].ToString();
                    colmsg = row["value"].ToString();
                    sql += " " + colname + " as [" + colmsg + "], ";
                }
            }

            sql += "  lastopusername as 最后更新 from hr_profiles left join hr_history on hr_profiles.staffid=hr_history.uid where isdelete=0   ";
            //判断搜索的是否有值

            foreach (Control ctl in pnl.Controls)
            {
                if (ctl is TextBox)
                {
                    TextBox txt = (TextBox)ctl;

                    if (txt.Text != "")
                    {
                        sql += " and " + txt.ID + " like '%" + txt.Text.Replace("'", "''") + "%'";

                    }
                }


            }
            // Here the date bounds go in as parameters instead of inline text. All four parameters
            // are supplied on every call, whether or not the SQL text refers to them.
            if (txt_birthday1.Text != "")
            {
                sql += " and birthday>=@birthday1";
            }
            if (txt_birthday2.Text != "")
            {
                sql += " and birthday<=@birthday2";
            }

            if (txt_ht1.Text != "")
            {
                sql += " and htend>=@ht1";
            }
            if (txt_ht2.Text != "")
            {
                sql += " and htend<=@ht2";
            }
            sql += " order by staffid desc ";

            // A GUID file name keeps different users' exports apart in the shared temp folder.
            string filename = Guid.NewGuid().ToString() + ".xlsx";
            DataSet ds = DBHelper.Instance.ExeDataSet(sql, new SqlParameter("@birthday1", txt_birthday1.Text), new SqlParameter("@birthday2", txt_birthday2.Text), new SqlParameter("@ht1", txt_ht1.Text), new SqlParameter("@ht2", txt_ht2.Text));
            ExcelHelper.TableToExcel(ds.Tables[0], "../temp/"+filename);
            Response.Redirect("../temp/" + filename);
        }
    }
}
