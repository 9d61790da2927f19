/*
 * Shows a one-month attendance calendar for the logged-in staff member. On the first request it
 * fills the year and month lists, selects the current period, looks up the staff code, and then
 * builds the table through Bind. Bind turns the selection into the first day of the month, and
 * GetData loads the profile, shift and attendance rows for that month in one batch.
 * CountWeekAndDay then appends three rows to tbl_cal: day numbers with weekends marked, the shift
 * for each day, and the attendance entry for each day. Changing the year or month runs Bind again.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;

namespace profile.staff
{
    public class kaoqin : System.Web.UI.Page
    {
        protected Label lbl_staffcode;
        protected DropDownList ddl_year;
        protected DropDownList ddl_month;
        protected HtmlTable tbl_cal;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request initialises the lists. Later postbacks rebuild the table
            // through the drop-down handlers.
            if (!Page.IsPostBack)
            {
                Helper.InitYear(ddl_year);
                Helper.InitMonth(ddl_month);

                int tyear = DateTime.Now.Year;
                int tmonth = DateTime.Now.Month;

                // Setting Text selects the item whose value equals the string, here the current
                // year and month.
                ddl_year.Text = tyear.ToString();
                ddl_month.Text = tmonth.ToString();


                string staffid = ProfileHelper.GetStaffId();
                // lbl_staffcode holds the key that later queries and filters use. int.Parse throws
                // if the stored staff id is not numeric.
                lbl_staffcode.Text = Convert.ToString(DBHelper.Instance.ExeScalar(" select staffcode from hr_profiles where staffid=" + int.Parse(staffid)));

                Bind();
            }

        }
        public void Bind()
       {
            // Always the first day of the selected month, for example month 7 gives "<year>-7-1".
            DateTime dt = DateTime.Parse(ddl_year.SelectedItem.Value + "-" + ddl_month.SelectedItem.Value + "-1");
            DataSet ds = GetData(dt);
            if (ds != null)
            {
                // The table positions follow the order of the three statements in GetData.
                DataTable users = ds.Tables[0];
                DataTable shifts = ds.Tables[1];
                DataTable kq = ds.Tables[2];
                CountWeekAndDay(dt, users, shifts,kq);
            }
        }
        public DataSet GetData(DateTime dt)
        {
            string monthStart = dt.Year + "-" + dt.Month + "-1";
            DateTime selecteddt = DateTime.Parse(monthStart);
            // AddMonths rolls the year over, so for month 12 the end bound becomes the first day
            // of month 1 of the next year.
            selecteddt = selecteddt.AddMonths(1);
            string nextMonthStart = selecteddt.ToString("yyyy-MM-dd");


            // Single quotes are doubled so the code stays inside the SQL string literal.
            string staffcode = lbl_staffcode.Text.Replace("'", "''");


            string sql = "";
            // Three statements run in one batch, so the DataSet tables arrive as profile, shifts
            // and attendance. The date range is half-open: it includes the first day and excludes
            // the next month's first day.
            sql = " select staffid as uid, displayname as username, staffcode from hr_profiles where staffcode=N'" + staffcode + "'   ; ";
            sql = sql + ";   select staffcode, displayname as username, name, datetime, color  from hr_bc_list where  datetime>='" + monthStart + "' and datetime<'" + nextMonthStart + "' and staffcode='" + staffcode + "'   ";
            sql = sql + ";   select staffcode, displayname as username, name, datetime, color  from hr_kq_list where  datetime>='" + monthStart + "' and datetime<'" + nextMonthStart + "' and staffcode='" + staffcode + "'   ";

            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            return ds;
        }

        private void CountWeekAndDay(DateTime dt, DataTable users, DataTable shifts,DataTable kq)
        {
            string filter = "";
            string staffcode = lbl_staffcode.Text ;
            string strHtmlTD = "";
            // One extra column holds the row labels, so a 30-day month gives 31 columns. Column j
            // then shows day j.
            int countDays = DateTime.DaysInMonth(dt.Year, dt.Month) + 1;

            DateTime firstDay = DateTime.Parse(dt.Year + "-" + dt.Month + "-01");

            //读取天数日期
            strHtmlTD = "";
            HtmlTableRow newRow = new HtmlTableRow();

            // The loop body runs once and builds the header row.
            for (int i = 0; i == 0; i++)
            {
                newRow = new HtmlTableRow();
                for (int j = 0; j < countDays; j++)
                {
                    if (j == 0)
                    {
                        HtmlTableCell htmlCell1 = new HtmlTableCell("th");
                        htmlCell1.Width = "100px";
                        htmlCell1.Attributes.Add("class", "tbheader");
                        // The label column shows the selected year and month.
                        htmlCell1.Controls.Add(new LiteralControl("<div class=bioheader>"+dt.Year+"年<br>"+ dt.Month+"月</div>"));

                        newRow.Cells.Add(htmlCell1);
                    }
                    else
                    {
                        //第2个往后显流天数日期
                        if (firstDay.AddDays(j - 1).DayOfWeek.ToString() == "Saturday" || firstDay.AddDays(j - 1).DayOfWeek.ToString() == "Sunday")
                        {
                            HtmlTableCell htmlCell1 = new HtmlTableCell("th");
                            htmlCell1.Attributes.Add("class", "tbheader weekday");
                            htmlCell1.Controls.Add(new LiteralControl((j) + ""));
                            newRow.Cells.Add(htmlCell1);
                        }
                        else
                        {
                            HtmlTableCell htmlCell1 = new HtmlTableCell("th");
                            htmlCell1.Attributes.Add("class", "tbheader");
                            htmlCell1.Controls.Add(new LiteralControl((j) + ""));
                            newRow.Cells.Add(htmlCell1);
                        }
                    }
                }

                //将标题行行加入Table
                tbl_cal.Rows.Add(newRow);
            }
            //读取每个日期单元格中的信息

            for (int i = 1; i == 1; i++)
            {
                newRow = new HtmlTableRow();
                for (int j = 0; j < countDays; j++)
                {
                    if (j == 0)
                    {
                        HtmlTableCell htmlCell1 = new HtmlTableCell();
                        htmlCell1.Attributes.Add("class", "tbheader");
                        htmlCell1.Controls.Add(new LiteralControl("班次"));
                        newRow.Cells.Add(htmlCell1);
                    }
                    else
                    {
                        // This is an exact equality test against midnight of that day, so a row
                        // whose datetime carries a time of day does not match.
                        filter = @"  datetime= #" + firstDay.AddDays(j - 1) + "# ";
                        DataView dv = new DataView(shifts);
                        dv.RowFilter = " staffcode='" + staffcode + "' and  " + filter;
                        HtmlTableCell htmlCell1 = new HtmlTableCell();
                        if (dv.Count > 0)
                        {
                            htmlCell1 = new HtmlTableCell();
                            htmlCell1.Attributes.Add("class", "tbcell");
                            // Only the first matching row is shown, as its name on a background in
                            // its stored color.
                            strHtmlTD = "<div style='color:#ffffff;background-color:" + dv[0]["color"] + "'>" + dv[0]["name"] + "</div>";
                            htmlCell1.Controls.Add(new LiteralControl(strHtmlTD));
                            newRow.Cells.Add(htmlCell1);
                        }
                        else
                        {
                            // Days with no shift still get a cell so the columns stay aligned with
                            // the header.
                            htmlCell1 = new HtmlTableCell();
                            htmlCell1.Attributes.Add("class", "tbcell");
                            htmlCell1.Controls.Add(new LiteralControl("&nbsp;"));
                            newRow.Cells.Add(htmlCell1);
                        }
                    }
                }

                //将编辑行加入Table
                tbl_cal.Rows.Add(newRow);
            }

            //读取考勤异常信息

            for (int i = 2; i == 2; i++)
            {
                newRow = new HtmlTableRow();
                for (int j = 0; j < countDays; j++)
                {
                    if (j == 0)
                    {
                        HtmlTableCell htmlCell1 = new HtmlTableCell();
                        htmlCell1.Attributes.Add("class", "tbheader");
                        htmlCell1.Controls.Add(new LiteralControl("考勤"));
                        newRow.Cells.Add(htmlCell1);
                    }
                    else
                    {
                        // Built the same way as the shift row, but from the attendance table.
                        filter = @"  datetime= #" + firstDay.AddDays(j - 1) + "# ";
                        DataView dv = new DataView(kq);
                        dv.RowFilter = " staffcode='" + staffcode + "' and  " + filter;
                        HtmlTableCell htmlCell1 = new HtmlTableCell();
                        if (dv.Count > 0)
                        {
                            htmlCell1 = new HtmlTableCell();
                            htmlCell1.Attributes.Add("class", "tbcell");
                            strHtmlTD = "<div style='color:#ffffff;background-color:" + dv[0]["color"] + "'>" + dv[0]["name"] + "</div>";
                            htmlCell1.Controls.Add(new LiteralControl(strHtmlTD));
                            newRow.Cells.Add(htmlCell1);
                        }
                        else
                        {
                            htmlCell1 = new HtmlTableCell();
                            htmlCell1.Attributes.Add("class", "tbcell");
                            htmlCell1.Controls.Add(new LiteralControl("&nbsp;"));
                            newRow.Cells.Add(htmlCell1);
                        }
                    }
                }

                //将编辑行加入Table
                tbl_cal.Rows.Add(newRow);
            }
        }
        protected void ddl_month_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the table for the newly selected month.
            Bind();
        }

        protected void ddl_year_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the table for the newly selected year.
            Bind();

        }
    }
}
