/*
 * Lists staff records for the current filters, shows several counts, and exports the same filtered
 * set to a spreadsheet. On first load Page_Load binds the lookup drop-downs, then calls Bind,
 * GetBirthday and HeTong to fill the grid and the count literals; the search button and most
 * drop-down handlers call all three again. Bind and export_Click each start from "where 1=1" and
 * add one " and ..." clause per filled control. User values go through AddParam, so the SQL text
 * holds only @p0, @p1 and so on. The department rule comes from txt_dept_key when it is not "0",
 * and from ProfileHelper.GetMyDeptFilter otherwise.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace profile.profile
{
    public class staff_list : System.Web.UI.Page
    {
        protected TextBox txt_dept_name;
        protected TextBox txt_dept_key;
        protected TextBox txt_displayname;
        protected DropDownList ddl_study;
        protected DropDownList ddl_position;
        protected DropDownList ddl_status;
        protected Button search;
        protected Button export;
        protected DropDownList ddl_sex;
        protected TextBox txt_joinin1;
        protected TextBox txt_joinin2;
        protected TextBox txt_leavedate1;
        protected TextBox txt_leavedate2;
        protected TextBox txt_htend1;
        protected TextBox txt_htend2;
        protected Literal lt_total;
        protected Literal lt_shengri;
        protected Literal lt_hetongdaoqi;
        protected Literal lt_quanzhi;
        protected Literal lt_shiyong;
        protected Literal lt_shixi;
        protected PlaceHolder pl_dept;
        protected ListView lv_lists;
        protected DataPager DataPager1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // pl_dept is shown only to members of the administrators role, and this is checked
            // again on every request, postbacks included.
            if (UserHelper.IsInRole("administrators"))
            {
                pl_dept.Visible = true;
            }
            else
            {
                pl_dept.Visible = false;
            }

            if (!this.Page.IsPostBack)
            {
                // This is stored once on first load; view state carries it across postbacks of
                // this page.
                this.ViewState["mydeptid"] = ProfileHelper.GetAvailableDept(UserHelper.GetUserId);

                //职称
                ddl_position.DataSource = Hrconfighelper.GetHrConfigByType("position");
                // No DataValueField is set, so each item's Value equals its name text, and Bind
                // filters position and study by that text.
                ddl_position.DataTextField = "name";
                ddl_position.DataBind();

                ddl_study.DataSource = Hrconfighelper.GetHrConfigByType("study");
                ddl_study.DataTextField = "name";
                ddl_study.DataBind();

              


                // The drop-downs are bound first because Bind reads their SelectedIndex and
                // SelectedItem.
                Bind();
                GetBirthday();
                HeTong();

            }

        }

        /// <summary>
        /// Returns the first table of the cached result for hr_dept ordered by id, or null when
        /// Helper.GetCache gives back no DataSet.
        /// </summary>
        public System.Data.DataTable GenTree()
        {
            string sql = " select * from hr_dept order by id asc     ";
            DataSet ds = Helper.GetCache("portal_pages", sql) as DataSet;
            if (ds != null)
            {
                return ds.Tables[0];
            }
            return null;
        }

        public void Bind()
        {
            List<SqlParameter> paras = new List<SqlParameter>();
            // Starting from "where 1=1" lets each optional filter below be added as " and ..."
            // without tracking whether it is the first condition.
            string sql = " select position, staffid, staffcode, enname,displayname, sex,fulldeptname,title,tel,study,joinin,expireto, prop, status,rank,birthday from v_profile  where 1=1  ";
            if (txt_displayname.Text != "")
            {
                // This is a prefix match: typing "Li" becomes the parameter value "Li%".
                sql += " and  displayname  like " + AddParam(paras, txt_displayname.Text + "%") + " ";
            }
            // Index 0 of each drop-down means "no filter"; any other selection adds an equality
            // test on its Value.
            if (ddl_position.SelectedIndex != 0)
            {
                sql += " and  position=" + AddParam(paras, ddl_position.SelectedItem.Value);
            }
            if (ddl_study.SelectedIndex != 0)
            {
                sql += " and  study=" + AddParam(paras, ddl_study.SelectedItem.Value);
            }
            if (ddl_status.SelectedIndex != 0)
            {
                sql += " and  status=" + AddParam(paras, ddl_status.SelectedItem.Value);
            }
            if (ddl_sex.SelectedIndex != 0)
            {
                sql += " and  sex=" + AddParam(paras, ddl_sex.SelectedItem.Value);
            }

            // Each date range is two separate bounds, so filling only one box gives an open-ended
            // range. The text is passed as typed and the database converts it.
            if (txt_joinin1.Text != "")
            {
                sql += " and  joinin>=" + AddParam(paras, txt_joinin1.Text) + " ";
            }
            if (txt_joinin2.Text != "")
            {
                sql += " and  ( joinin<=" + AddParam(paras, txt_joinin2.Text) + " )";
            }

            if (txt_leavedate1.Text != "")
            {
                sql += " and  leavedate>=" + AddParam(paras, txt_leavedate1.Text) + " ";
            }
            if (txt_leavedate2.Text != "")
            {
                sql += " and  ( leavedate<=" + AddParam(paras, txt_leavedate2.Text) + " )";
            }

            if (txt_htend1.Text != "")
            {
                sql += " and  htend>=" + AddParam(paras, txt_htend1.Text) + " ";
            }
            if (txt_htend2.Text != "")
            {
                sql += " and  ( htend<=" + AddParam(paras, txt_htend2.Text) + " )";
            }

            

            //列表
            if (txt_dept_key.Text != "0" )
            {
                // Any text other than "0", including an empty box, is read as an explicit
                // department list. For example, "3; 5;x" gives "in (3,5, -1)": the trailing -1
                // closes the comma left by GetDeptKeys. An empty or unparsable list leaves only
                // "in ( -1)".
                sql += " and deptid in (" + GetDeptKeys() + " -1) ";
            }
                else
            {
                // Otherwise the clause returned by ProfileHelper.GetMyDeptFilter is appended as
                // is, so it must begin with its own " and ".
                sql += ProfileHelper.GetMyDeptFilter();
            }
            

            sql += " order by staffid desc "; 

            // The whole filtered set is loaded. DataPager1 pages it in the ListView, but the
            // totals below count every matching row, not just the visible page.
            DataSet ds = ExeDataSet(sql, paras.ToArray());
            lv_lists.DataSource = ds;
            lv_lists.DataBind();




            lt_total.Text = ds.Tables[0].Rows.Count.ToString();

            // One DataView is reused. Each new RowFilter replaces the last, so each count covers
            // the full result filtered on a single prop value.
            DataView dv = new DataView(ds.Tables[0]);
            

            dv.RowFilter = " prop='正式'";
            lt_quanzhi.Text = dv.Count.ToString();

            dv.RowFilter = " prop='实习'";
            lt_shixi.Text = dv.Count.ToString();

            dv.RowFilter = " prop='试用'";
            lt_shiyong.Text = dv.Count.ToString();
        }

        public void GetBirthday()
        {
            // Uses month and day only; month 3 and day 7 give "03/07". CONVERT style 1 yields
            // "mm/dd/yy" and varchar(5) cuts it to "mm/dd", so the year of birth plays no part in
            // the match.
            string sDate = System.DateTime.Now.ToString("MM/dd");
            // Counts across all of hr_profiles with no department filter, leaving out deleted rows
            // and one fixed status value.
            string sql = " select count(*) from hr_profiles where CONVERT(varchar(5), birthday, 1)='" + sDate + "' and  isdelete=0 and status!='离职'    ";
            object count = DBHelper.Instance.ExeScalar(sql);
          
            lt_shengri.Text = count.ToString();

        }

        public void HeTong()
        {
            // Counts contracts whose expireto falls before this time tomorrow, including ones
            // already past, with the same department rule as Bind.
            string sql = " select count(*) from v_profile where expireto<'" + System.DateTime.Now.AddDays(1) + "' and  isdelete=0 and status!='离职' ";
            if (txt_dept_key.Text != "0")
            {
                sql += " and deptid in (" + GetDeptKeys() + " -1) ";
            }
            else
            {
                sql += ProfileHelper.GetMyDeptFilter();
            }

            object count = DBHelper.Instance.ExeScalar(sql);
            lt_hetongdaoqi.Text = count.ToString();
        }

        protected void search_Click(object sender, EventArgs e)
        {
            Bind();
            GetBirthday();
            HeTong();
        }


        /// <summary>
        /// Returns "--" for an empty value (DBNull converts to "") or for any date in year 1900,
        /// and yyyy-MM-dd otherwise, which drops any time part. Text that DateTime.Parse cannot
        /// read throws.
        /// </summary>
        public string FormatDate(object dt)
        {
            if (dt.ToString() == "")
                return "--";
            else
            {
                DateTime d = DateTime.Parse(dt.ToString());
                if (d.Year == 1900)
                    return "--";
                else
                    return d.ToString("yyyy-MM-dd");
            }
        }

        protected void ddl_dept_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
            GetBirthday();
            HeTong();
        }

        protected void ddl_study_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
            GetBirthday();
            HeTong();
        }



        protected void ddl_position_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
            GetBirthday();
            HeTong();
        }

        protected void ddl_status_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
            GetBirthday();
            HeTong();
        }

        /// <summary>
        /// Builds the same kinds of filters as Bind, with aliased output columns, but some tests
        /// differ. Position and study are skipped when their Value is "" or "--" rather than by
        /// index, and status is applied whenever its Value is non-empty.
        /// </summary>
        protected void export_Click(object sender, EventArgs e)
        {
            List<SqlParameter> paras = new List<SqlParameter>();
            string sql = " select displayname 姓名, sex 性别,fulldeptname 部门,title 职务类型, duty 职务名称,position 职称,qualification 专业技术,study 学历,CONVERT(varchar(100),birthday, 111) 出生日期,CONVERT(varchar(100),joinin, 111) 入职日期, status 员工状态, prop 用工性质 from v_profile  where 1=1  ";
            if (txt_dept_key.Text != "0")
            {
                sql += " and deptid in (" + GetDeptKeys() + " -1) ";
            }
            else
            {
                sql += ProfileHelper.GetMyDeptFilter();
            }
            if (txt_displayname.Text != "")
            {
                sql += " and  displayname  like " + AddParam(paras, txt_displayname.Text + "%") + " ";
            }

            if (ddl_position.SelectedItem.Value != "" && ddl_position.SelectedItem.Value != "--")
            {
                sql += " and  position=" + AddParam(paras, ddl_position.SelectedItem.Value);
            }

            if (ddl_study.SelectedItem.Value != "" && ddl_study.SelectedItem.Value != "--")
            {
                sql += " and  study=" + AddParam(paras, ddl_study.SelectedItem.Value);
            }




            if (txt_joinin1.Text != "")
            {
                sql += " and  joinin>=" + AddParam(paras, txt_joinin1.Text) + " ";
            }
            if (txt_joinin2.Text != "")
            {
                sql += " and  ( joinin<=" + AddParam(paras, txt_joinin2.Text) + " )";
            }
            if (ddl_status.SelectedItem.Value != "")
            {
                sql += " and status=" + AddParam(paras, ddl_status.SelectedItem.Value);
            }
            if (ddl_sex.SelectedIndex != 0)
            {
                sql += " and  sex=" + AddParam(paras, ddl_sex.SelectedItem.Value);
            }
            if (txt_leavedate1.Text != "")
            {
                sql += " and  leavedate>=" + AddParam(paras, txt_leavedate1.Text) + " ";
            }
            if (txt_leavedate2.Text != "")
            {
                sql += " and  ( leavedate<=" + AddParam(paras, txt_leavedate2.Text) + " )";
            }
            if (txt_htend1.Text != "")
            {
                sql += " and  htend>=" + AddParam(paras, txt_htend1.Text) + " ";
            }
            if (txt_htend2.Text != "")
            {
                sql += " and  ( htend<=" + AddParam(paras, txt_htend2.Text) + " )";
            }

            sql += " order by staffid desc ";

            DataSet ds = ExeDataSet(sql, paras.ToArray());


            // Each export gets a new GUID file name so concurrent exports don't overwrite each
            // other. The file is written under ../temp and the browser is redirected to it.
            string filename = System.Guid.NewGuid() + ".xlsx";
            ExcelHelper.TableToExcel(ds.Tables[0], "../temp/" + filename);
            Response.Redirect("../temp/" + filename);



        }

        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            // Sets the new page window without rebinding (false); Bind then reloads and rebinds
            // the data so the pager shows the requested rows.
            DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            Bind();
        }

        protected void ddl_sex_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the grid and totals are refreshed here; the birthday and contract counts keep
            // their old values.
            Bind();
        }

        /// <summary>
        /// Splits on ';', keeps each trimmed entry that parses as an int, and returns each one
        /// followed by a comma; " 4;abc;9" gives "4,9,". Callers append " -1" to close the list,
        /// and only parsed integers reach the SQL text.
        /// </summary>
        private string GetDeptKeys()
        {
            string keys = "";
            foreach (string key in txt_dept_key.Text.Split(';'))
            {
                int deptid;
                if (int.TryParse(key.Trim(), out deptid))
                {
                    keys += deptid + ",";
                }
            }
            return keys;
        }

        private static string AddParam(List<SqlParameter> paras, object value)
        {
            // Names follow the list size, so the first call gives @p0 and the next @p1. A null
            // value is sent as DBNull.Value.
            string name = "@p" + paras.Count;
            paras.Add(new SqlParameter(name, value ?? DBNull.Value));
            return name;
        }

        /// <summary>
        /// Fill opens and closes the connection itself; the using blocks dispose the adapter and
        /// connection whether filling ends normally or throws.
        /// </summary>
        private static DataSet ExeDataSet(string sql, params SqlParameter[] paras)
        {
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(Helper.GetCon()))
            using (SqlDataAdapter da = new SqlDataAdapter(sql, conn))
            {
                da.SelectCommand.Parameters.AddRange(paras);
                da.Fill(ds);
            }
            return ds;
        }
    }
}
