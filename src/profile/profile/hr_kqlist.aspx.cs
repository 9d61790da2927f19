/*
 * Draws a month attendance grid for a chosen year, month and department. Page_Load fills the year
 * and department lists, marks the current month and binds the kq type legend. Bind then reads
 * staff and hr_kq_list entries for the month through GetData, and CountWeekAndDay turns them into
 * rows of tbl_cal. The selected month lives in ViewState, set on first load and by the month
 * buttons, while year and department come from their dropdowns. Each event handler ends by calling
 * Bind.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.Linq;
 

namespace profile.profile
{
    public class hr_kqlist : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label lbl_y_m;
        protected System.Web.UI.WebControls.PlaceHolder ph_month;
        protected DropDownList ddl_dept;
        protected System.Web.UI.WebControls.DropDownList ddl_year;
        protected System.Web.UI.WebControls.LinkButton lb_m1;
        protected System.Web.UI.WebControls.LinkButton lb_m2;
        protected System.Web.UI.WebControls.LinkButton lb_m3;
        protected System.Web.UI.WebControls.LinkButton lb_m4;
        protected System.Web.UI.WebControls.LinkButton lb_m5;
        protected System.Web.UI.WebControls.LinkButton lb_m6;
        protected System.Web.UI.WebControls.LinkButton lb_m7;
        protected System.Web.UI.WebControls.LinkButton lb_m8;
        protected System.Web.UI.WebControls.LinkButton lb_m9;
        protected System.Web.UI.WebControls.LinkButton lb_m10;
        protected System.Web.UI.WebControls.LinkButton lb_m11;
        protected System.Web.UI.WebControls.LinkButton lb_m12;
        protected HtmlTable tbl_cal;
       
        /// <summary>
        /// Legend of kq types, bound once with each type's name and color.
        /// </summary>
        protected Repeater rpt_color;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists and the legend are loaded only on the first request. On postbacks they keep
            // their state and the event handlers call Bind.
            if (!Page.IsPostBack)
            {
               
                Helper.InitYear(ddl_year);
                ddl_dept.DataSource = Hrconfighelper.GetHrConfigByType("dept");
                ddl_dept.DataTextField = "name";
                ddl_dept.DataValueField = "name";
                ddl_dept.DataBind();
                int year = System.DateTime.Now.Year;
                int month = System.DateTime.Now.Month;
                // Stored as an int here and as the button's string in lbm_click. Both are only
                // concatenated into date text, so either form works.
                ViewState["month"] = month;
                setCurrentMonth(month);
                ddl_year.Text = year.ToString();
               rpt_color.DataSource = DBHelper.Instance.ExeDataSet(" select  name, color from hr_kqtype ");
               rpt_color.DataBind();
               
                
                Bind();
            }
        }

        /// <summary>
        /// Highlights the month button whose CommandArgument text equals the month number, so month
        /// 3 matches "3" but not "03". Every other LinkButton in ph_month gets the plain style.
        /// </summary>
        public void setCurrentMonth(int month)
        {
            foreach (Control i in ph_month.Controls)
            {
                if (i is LinkButton)
                {
                    LinkButton lbm = (LinkButton) i;
                    if (lbm.CommandArgument.ToString() == month.ToString())
                    {
                        lbm.CssClass = "btn btn-flat btn-sm btn-success";
                    }
                    else
                    {
                        lbm.CssClass = "btn";
                    }
                }
            }
        }

        /// <summary>
        /// Shared click handler for the month buttons. The month comes from CommandArgument, not
        /// from the button text.
        /// </summary>
        protected void lbm_click(object sender,EventArgs e)
        {
            LinkButton lbm = (LinkButton) sender;
            string month = lbm.CommandArgument.ToString();
            ViewState["month"] = month;
            setCurrentMonth(int.Parse(month));
          
            Bind();
        }


        /// <summary>
        /// 绑定用户的列表和分类信息
        /// </summary>
        public void Bind()
        {
            // This is always the first day of the selected month: year Y with month 7 gives
            // "Y-7-1". GetData and CountWeekAndDay both work from this date.
            DateTime dt_current = DateTime.Parse(ddl_year.SelectedItem.Value + "-" + ViewState["month"] + "-1");
            DataSet ds = GetData(dt_current);
            if (ds != null)
            {
                DataTable users = ds.Tables[0];
                DataTable leave = ds.Tables[1];
                CountWeekAndDay(dt_current, users, leave);
            }
            lbl_y_m.Text = ddl_year.SelectedItem.Value + "-" + ViewState["month"]; ;
        }




        /// <summary>
        /// Returns two result sets in a fixed order, staff (uid, username, staffcode) and then
        /// attendance entries, which Bind reads as Tables[0] and Tables[1]. Entries are limited to
        /// the half-open range from the first of the month up to the first of the next month.
        /// </summary>
        public DataSet GetData(DateTime dt)
        {
            string did = ddl_dept.SelectedItem.Value;

            string dtstart ; //当月月初
            string dtend; //下月月初
         
            dtstart = dt.Year + "-" + dt.Month + "-1";
            DateTime dt1 = DateTime.Parse(dtstart);
            // AddMonths rolls over the year, so a December start ends at the first of January of
            // the next year. The end is exclusive in the queries.
            dt1 = dt1.AddMonths(1);
            dtend = dt1.ToString("yyyy-MM-dd");

            string sql = "";
            // An empty department value lists all staff and all entries in the month.
            if (ddl_dept.SelectedItem.Value == "") //如果不是限制单位，则全部
            {
                sql = " select staffid as uid, displayname as username, staffcode from hr_profiles  ; ";
                sql += ";   select staffcode, displayname as username, name, datetime, color  from hr_kq_list where  datetime>='" +
                      dtstart + "' and datetime<'" + dtend + "'   ";
            }
            else
            {
                sql = " select staffid as uid, displayname as username, staffcode from hr_profiles where dept='" +
                      did.Replace("'", "''") + "' ; ";

                // Entries are joined to the department's staff by staffcode, so both result sets
                // cover the same people.
                sql += "\r\n                 select hr_kq_list.staffcode, displayname as username, name, datetime, color  from hr_kq_list\r\n                 inner join ( select staffcode  from hr_profiles where  dept='" + did.Replace("'", "''") + "') B\r\n                 on hr_kq_list.staffcode=B.staffcode   where  datetime>='" + dtstart + "' and datetime<'" + dtend + "'  ";
            }
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            return ds;
        }
        /// <summary>
        /// 根据条件，生成HtmlTable
        /// </summary>
        private void CountWeekAndDay(DateTime dt, DataTable users, DataTable leave)
        {
            //取得月内天数
            string strfilter = "";
            string strdate = "";
            string strleaveshow = "";
            int iusercount = users.Rows.Count; //循环人数
            int imd = DateTime.DaysInMonth(dt.Year, dt.Month) + 1; //月内所有天数+用户名一栏
            DateTime curdate = DateTime.Parse(dt.Year + "-" + dt.Month + "-01");
            for (int i = 0; i <= iusercount; i++) //拼html，循环插入
            {
                strleaveshow = "";
                HtmlTableRow hr = new HtmlTableRow();
                if (i == 0) //表头部分，显示日期及当月天数
                {
                    for (int j = 0; j < imd; j++)
                    {
                        if (j == 0)
                        {
                            HtmlTableCell hd = new HtmlTableCell("th");
                            hd.Width = "100px";
                            hd.Attributes.Add("class","tbheader");
                            hd.Controls.Add(new
                                                LiteralControl("<div class=bioheader>" + dt.Year + "年<br>" + dt.Month +
                                                               "月</div>"));
                            hr.Cells.Add(hd);
                        }
                        else
                        {
                            // Saturdays and Sundays get the extra weekday class on their header
                            // cell only; body cells use tbcell either way.
                            if (curdate.AddDays(j - 1).DayOfWeek.ToString() != "Saturday" &&
                                curdate.AddDays(j - 1).DayOfWeek.ToString() != "Sunday")
                            {
                                HtmlTableCell hd = new HtmlTableCell("th");
                                hd.Attributes.Add("class", "tbheader");
                                hd.Controls.Add(new LiteralControl(j + ""));
                                hr.Cells.Add(hd);
                            }
                            else
                            {
                                HtmlTableCell hd = new HtmlTableCell("th");
                                hd.Attributes.Add("class", "tbheader weekday");
                                hd.Controls.Add(new LiteralControl(j+""));
                                hr.Cells.Add(hd);
                            }
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < imd; j++)
                    {
                        if (j == 0)
                        {
                            HtmlTableCell hd = new HtmlTableCell();
                            hd.Attributes.Add("class", "tbheader");
                            // The row's staffcode goes into a data-staffcode attribute, and the
                            // displayed name is HTML-encoded.
                            hd.Attributes.Add("data-staffcode",users.Rows[i - 1]["staffcode"].ToString());
                            hd.Controls.Add(new LiteralControl(HttpUtility.HtmlEncode(users.Rows[i - 1]["username"].ToString())));
                            hr.Cells.Add(hd);
                        }
                        else
                        {
                            // DataView date literals use # delimiters. The comparison is equality,
                            // so an entry matches only if its datetime is exactly midnight of that
                            // day.
                            strdate = "  datetime= #" + curdate.AddDays(j - 1) + "# "; //需要查找的日期
                           
                            strfilter = users.Rows[i - 1]["staffcode"].ToString();
                            DataView dv = new DataView(leave);
                            dv.RowFilter = " staffcode='" + strfilter + "' and  " + strdate;
                            HtmlTableCell htmltd = new HtmlTableCell();
                            if (dv.Count > 0) //有请假记录
                            {
                                htmltd = new HtmlTableCell();
                                htmltd.Attributes.Add("class", "tbcell");
                                // Cell ids follow tdid_row_day, so tdid_2_15 is the second staff
                                // row on day 15. Empty cells use the same pattern.
                                htmltd.Attributes.Add("id", "tdid_" + i + "_" + j);
                                // When several entries match the same staff member and day, the
                                // first row in the view is shown. Color and name are encoded
                                // before output.
                                strleaveshow = "<div style='color:#ffffff;background-color:" + HttpUtility.HtmlAttributeEncode(dv[0]["color"] + "") +
                                               "'>" + HttpUtility.HtmlEncode(dv[0]["name"] + "") + "</div>";
                                htmltd.Controls.Add(new LiteralControl(strleaveshow));
                                hr.Cells.Add(htmltd);
                            }
                            else //没有则显示空
                            {
                                htmltd = new HtmlTableCell();
                                htmltd.Attributes.Add("class", "tbcell");
                                htmltd.Attributes.Add("id", "tdid_" + i + "_" + j);
                                htmltd.Controls.Add(new LiteralControl("&nbsp;"));
                                hr.Cells.Add(htmltd);
                            }
                        }
                    }
                }
                tbl_cal.Rows.Add(hr);
                
            }
        }

        protected void ddl_month_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }

        /// <summary>
        /// The dropdown handlers only rebind. The month in ViewState is kept, so changing year or
        /// department stays on the same month.
        /// </summary>
        protected void ddl_year_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }

        protected void ddl_dept_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            Bind();
        }
    }
}
