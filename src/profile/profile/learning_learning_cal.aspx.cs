/*
 * Month calendar of training courses: one row per course held in the chosen month, one column per
 * day, and a coloured badge in each day that has a session. The year comes from ddl_year. The
 * month comes from ViewState["month"], which is set on first load and by the month link buttons,
 * and setCurrentMonth keeps the button highlight in step with it. Every change calls Bind, which
 * fetches the month's courses through GetData and passes the two result tables to CountWeekAndDay
 * to build the rows of tbl_cal.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;

namespace profile.profile
{
    public partial class learning_learning_cal : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                Helper.InitYear(ddl_year);

                int year = DateTime.Now.Year;
                int month = DateTime.Now.Month;
                // ViewState carries the chosen month across postbacks, and Bind reads it on every
                // rebuild.
                ViewState["month"] = month;
                setCurrentMonth(month);
                ddl_year.Text = year.ToString();
                Bind();
            }
        }

        /// <summary>
        /// Highlights the link button in ph_month whose CommandArgument equals the month and resets
        /// the class of every other link button; controls in the placeholder that are not link
        /// buttons are ignored.
        /// </summary>
        public void setCurrentMonth(int month)
        {
            foreach (Control c in ph_month.Controls)
            {
                if (c is LinkButton)
                {
                    LinkButton btn = (LinkButton)c;
                    if (btn.CommandArgument.ToString() == month.ToString())
                    {
                        btn.CssClass = "btn btn-flat btn-sm btn-success";
                    }
                    else
                    {
                        btn.CssClass = "btn";
                    }
                }
            }
        }

        protected void lbm_click(object sender, EventArgs e)
        {
            LinkButton lb = (LinkButton)sender;
            // Each month button's CommandArgument holds its month number. It is stored here as a
            // string, which Bind concatenates the same way as the int stored on first load.
            string month = lb.CommandArgument.ToString();
            ViewState["month"] = month;
            setCurrentMonth(int.Parse(month));
            Bind();
        }

        public void Bind()
        {
            //生成月份表。
            DateTime day = DateTime.Parse(ddl_year.SelectedItem.Value + "-" + ViewState["month"] + "-1");

            // day is the first of the selected month, so month 3 yields "<year>-3-1". GetData
            // returns the month's distinct courses as table 0 and its individual sessions as table
            // 1.
            DataSet ds = GetData(day);
            if (ds != null)
            {
                DataTable userTable = ds.Tables[0];
                DataTable leaveTable = ds.Tables[1];

                CountWeekAndDay(day, userTable, leaveTable);
            }
            lbl_y_m.Text = ddl_year.SelectedItem.Value + "-" + ViewState["month"];
        }

        /// <summary>
        /// Queries one calendar month as a half-open range, from the 1st up to but not including
        /// the 1st of the next month. When dt is in December, AddMonths rolls the end into January
        /// of the next year.
        /// </summary>
        public DataSet GetData(DateTime dt)
        {
            string coursetype = ddl_coursetype.SelectedItem.Value;
            string fromdate = "";
            string todate = "";
            fromdate = dt.Year + "-" + dt.Month + "-1";
            DateTime nextmonth = DateTime.Parse(fromdate);
            nextmonth = nextmonth.AddMonths(1);
            todate = nextmonth.ToString("yyyy-MM-dd");
            string sql = "";
            // An empty course type means all types; otherwise both queries get the same type
            // filter.
            if (ddl_coursetype.SelectedItem.Value == "")
            {
                // First result set: each course number and name once, which gives the calendar its
                // rows.
                sql = sql + @"  select distinct courseno, coursename   from hr_courses   where  coursedate>='" + fromdate + "' and coursedate<'" + todate + "' ;  ";
                // coursedate is aliased as datetime because the row filter in CountWeekAndDay
                // compares on that column name.
                sql = sql + @"  select courseno, coursename, faceto,coursetype, coursedate datetime  from hr_courses   where  coursedate>='" + fromdate + "' and coursedate<'" + todate + "' ;  ";
            }
            else
            {
                sql = sql + @"  select distinct courseno, coursename   from hr_courses       where coursetype='" + coursetype.Replace("'", "''") + "' and coursedate>='" + fromdate + "' and coursedate<'" + todate + "' ;  ";
                sql = sql + @"  select courseno, coursename, faceto,coursetype,coursedate datetime  from hr_courses       where coursetype='" + coursetype.Replace("'", "''") + "' and coursedate>='" + fromdate + "' and coursedate<'" + todate + "' ;  ";
            }

            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            return ds;
        }

        // 计算月份的周和日期
        private void CountWeekAndDay(DateTime dt, DataTable users, DataTable leave)
        {
            string filter, courseno, color, faceto;

            filter = "";
            courseno = "";
            color = "";
            faceto = "";

            // Row 0 is the header and rows 1 to coursecount are courses, so the loop runs
            // coursecount+1 times. Column 0 holds the names and column j is day j, so a 30-day
            // month gives cols = 31.
            int coursecount = users.Rows.Count;
            int cols = DateTime.DaysInMonth(dt.Year, dt.Month)+1;
            DateTime firstday = DateTime.Parse(dt.Year + "-" + dt.Month + "-01");
            for (int i = 0; i <= coursecount; i++)
            {
                faceto = "";
                HtmlTableRow tbrOutside = new HtmlTableRow();
                if (i == 0)
                {
                    for (int j = 0; j < cols; j++)
                    {
                        if (j == 0)
                        {
                            // The corner cell labels the name column with the year and month.
                            HtmlTableCell tdInside = new HtmlTableCell("th");
                            tdInside.Width = "100px";
                            tdInside.Attributes.Add("class", "tbheader");
                            tdInside.Controls.Add(new LiteralControl("<div class=bioheader>课程名\\" + dt.Year + "年" + dt.Month + "月" + "</div>"));
                            tbrOutside.Cells.Add(tdInside);
                        }
                        else if (firstday.AddDays(j - 1).DayOfWeek.ToString() != "Saturday" && firstday.AddDays(j - 1).DayOfWeek.ToString() != "Sunday")
                        {
                            HtmlTableCell tdInside = new HtmlTableCell("th");
                            tdInside.Attributes.Add("class", "tbheader");
                            tdInside.Controls.Add(new LiteralControl(j.ToString()));
                            tbrOutside.Cells.Add(tdInside);
                        }
                        else
                        {
                            // Saturday and Sunday headers get the extra weekday class so they can
                            // be styled apart.
                            HtmlTableCell tdInside = new HtmlTableCell("th");
                            tdInside.Attributes.Add("class", "tbheader weekday");
                            tdInside.Controls.Add(new LiteralControl(j.ToString()));
                            tbrOutside.Cells.Add(tdInside);
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < cols; j++)
                    {
                        if (j == 0)
                        {
                            HtmlTableCell tdInside = new HtmlTableCell();
                            tdInside.Attributes.Add("class", "tbheader");
                            // The course number goes into a data-courseno attribute on the name
                            // cell.
                            tdInside.Attributes.Add("data-courseno", users.Rows[i - 1]["courseno"].ToString());
                            tdInside.Controls.Add(new LiteralControl(users.Rows[i - 1]["coursename"].ToString()));
                            tbrOutside.Cells.Add(tdInside);
                        }
                        else
                        {
                            courseno = users.Rows[i - 1]["courseno"].ToString();
                            // Column j maps to the date firstday + (j-1), so j = 1 is the 1st. The
                            // filter matches sessions of this course whose datetime equals that
                            // day at midnight.
                            filter = "  datetime= #" + firstday.AddDays(j - 1) + "# ";
                            // A fresh view over the sessions table is filtered for every cell.
                            DataView dv = new DataView(leave);
                            dv.RowFilter = " courseno='" + courseno + "' and  " + filter;
                            HtmlTableCell tdInside = new HtmlTableCell();
                            if (dv.Count > 0)
                            {
                                tdInside = new HtmlTableCell();
                                tdInside.Attributes.Add("class", "tbcell");
                                // Cell ids encode row and column; tdid_2_15 is the second course
                                // on the 15th.
                                tdInside.Attributes.Add("id", "tdid_" + i + "_" + j);

                                // Only the first matching session's audience chooses the badge.
                                // Each of the four known faceto values maps to its own colour and
                                // one-character label, and any other value, including empty, shows
                                // a black "--".
                                faceto = dv[0]["faceto"] + "";
                                switch (faceto)
                                {
                                    case "全体人员":
                                        color = "<div title='面向全体人员' style='color:#ffffff;background-color:#ff9966'>全</div>";
                                        break;
                                    case "新入职或者初级人员":
                                        color = "<div title='面向新入职或者初级人员' style='color:#ffffff;background-color:#2db7f5'>初</div>";
                                        break;
                                    case "中层与中级管理人员":
                                        color = "<div title='面向中层与中级管理人员' style='color:#ffffff;background-color:#ff6699'>中</div>";
                                        break;
                                    case "高层与高级管理人员":
                                        color = "<div title='面向高层与高级管理人员' style='color:#ffffff;background-color:#ff5500'>高</div>";
                                        break;
                                    default:
                                        color = "<div style='color:#ffffff;background-color:#000000'>--</div>";
                                        break;
                                }
                                tdInside.Controls.Add(new LiteralControl(color));
                                tbrOutside.Cells.Add(tdInside);
                            }
                            else
                            {
                                tdInside = new HtmlTableCell();
                                tdInside.Attributes.Add("class", "tbcell");
                                tdInside.Attributes.Add("id", "tdid_" + i + "_" + j);
                                // Days without a session still get a cell with the same class and
                                // id, so every row has cols cells.
                                tdInside.Controls.Add(new LiteralControl("&nbsp;"));

                                tbrOutside.Cells.Add(tdInside);
                            }
                        }
                    }
                }
                tbl_cal.Rows.Add(tbrOutside);
            }
        }

        /// <summary>
        /// All three selection handlers simply rebuild the grid from the current year, month and
        /// course type.
        /// </summary>
        protected void ddl_month_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }

        protected void ddl_year_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }

        protected void ddl_coursetype_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }
    }
}
