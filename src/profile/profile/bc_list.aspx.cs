/*
 * Renders a monthly shift calendar as a server-side HTML table: a header row of day numbers, then
 * one row per staff member in the chosen department, with each day's shift name shown in its
 * colour. The month is kept in ViewState and the year in a drop-down. Every month button and every
 * selection handler ends in Bind, which builds the first day of the month, calls GetData for two
 * result sets (staff, then that month's shift rows), and passes both to CountWeekAndDay. A colour
 * legend of all shift types is bound once, on first load.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace profile.profile
{
    public partial class bc_list : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs on first load only; on postbacks the drop-downs and ViewState keep their
            // values, and rebinding them here would reset the user's choice.
            if (!Page.IsPostBack)
            {
                Helper.InitYear(ddl_year);

                ddl_dept.DataSource = Hrconfighelper.GetHrConfigByType("dept");
                ddl_dept.DataTextField = "name";
                // Text and value are both the department name, because GetData compares the value
                // directly with the profile's dept column and treats an empty value as no
                // department filter.
                ddl_dept.DataValueField = "name";
                ddl_dept.DataBind();

           

                int year = DateTime.Now.Year;
                int month = DateTime.Now.Month;
                // The month is stored as an int here but as a string by lbm_click; both are only
                // concatenated into a date string, so either type works.
                ViewState["month"] = month;

                setCurrentMonth(month);
              
                // The year is selected after InitYear has filled the list, so Bind, which reads
                // SelectedItem, sees the current year.
                ddl_year.Text = year.ToString();

                rpt_color.DataSource = DBHelper.Instance.ExeDataSet(" select name, color from hr_bc ");
                rpt_color.DataBind();

                Bind();
            }
        }
        /// <summary>
        /// Gives the success style to the month button whose CommandArgument equals the month and
        /// the plain style to all the others; children of the placeholder that are not LinkButtons
        /// are left alone. The comparison is textual, so an argument of 03 would not match month 3.
        /// </summary>
        public void setCurrentMonth(int month)
        {
            LinkButton lb;
            foreach(Control control in ph_month.Controls)
            {
                if(control is LinkButton)
                {
                    lb = (LinkButton)control;
                    if(lb.CommandArgument.ToString()==month.ToString())
                    {
                        lb.CssClass = "btn btn-flat btn-sm btn-success";
                    }
                    else
                    {
                        lb.CssClass = "btn";

                    }
                }
            }    
        }
        /// <summary>
        /// Shared click handler for the month buttons: CommandArgument carries the month number,
        /// which is stored before Bind so the date is built from it; int.Parse throws on a
        /// non-numeric argument.
        /// </summary>
        protected void lbm_click(object sender, EventArgs e)
        {
            LinkButton lb = (LinkButton)sender;
            string month = lb.CommandArgument.ToString();
            this.ViewState["month"] = month;

            setCurrentMonth(int.Parse(month));

            Bind();

        }
        public void Bind()
        {
            // For example, year 2024 and month 2 give the string 2024-2-1, which parses as 1
            // February 2024 when the culture reads year-month-day.
            DateTime datemonth = DateTime.Parse(ddl_year.SelectedItem.Value + "-" + this.ViewState["month"] + "-1");

            DataSet ds = GetData(datemonth);
            // When GetData returns null the table stays empty, but the month label below is still
            // updated.
            if (ds != null)
            {
                DataTable users = ds.Tables[0];
                DataTable leave = ds.Tables[1];

                CountWeekAndDay(datemonth, users, leave);

            }

            lbl_y_m.Text = ddl_year.SelectedItem.Value + "-" + this.ViewState["month"];
           
        }



        /// <summary>
        /// Sends one batch of two SELECTs, so Tables[0] holds staff (uid, username, staffcode) and
        /// Tables[1] holds the month's shift rows; Bind depends on that order. The range is
        /// half-open: for March, fromdate is 1 March and todate is 1 April, which the &lt;
        /// comparison excludes, so all of 31 March is included.
        /// </summary>
        public DataSet GetData(DateTime dt)
        {
            string dept = ddl_dept.SelectedItem.Value;

            string fromdate = dt.Year + "-" + dt.Month + "-1";

            DateTime dt1 = DateTime.Parse(fromdate);
            dt1 = dt1.AddMonths(1);

            string todate = dt1.ToString("yyyy-MM-dd");

            string sql = "";
            if (ddl_dept.SelectedItem.Value == "")
            {
                sql = " select staffid as uid, displayname as username, staffcode from hr_profiles  ; ";

                sql += @";   select staffcode, displayname as username, name, datetime, color  from hr_bc_list where  datetime>='" + fromdate + "' and datetime<'" + todate + "'   ";
            }
            else
            {
                // Single quotes are doubled before the department name is placed inside the quoted
                // literals of both statements.
                string safedept = ddl_dept.SelectedItem.Value.Replace("'", "''");
                sql = " select staffid as uid, displayname as username, staffcode from hr_profiles where dept='" + safedept + "' ; ";
                // With a department chosen, shift rows are limited by a join on staffcode to that
                // department's profiles, so the second table only has rows for staff listed in the
                // first.
                sql += @"
                 select hr_bc_list.staffcode, displayname as username, name, datetime, color  from hr_bc_list
                 inner join ( select staffcode  from hr_profiles where  dept='" + safedept + "') B" + @"
                 on hr_bc_list.staffcode=B.staffcode   where  datetime>='" + fromdate + "' and datetime<'" + todate + "'  ";
            }

            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            return ds;
        }









        /// <summary>
        /// Adds userscount + 1 rows to tbl_cal, each with a name column and one column per day.
        /// allday is the days in the month plus one for that first column, so column j (from 1 to
        /// the number of days) stands for dttemp plus j - 1 days. For February 2024, allday is 30
        /// and column 29 is 29 February.
        /// </summary>
        private void CountWeekAndDay(DateTime dt, DataTable users, DataTable leave)
        {


            string filter = "";

            string tdval = "";

            int userscount = users.Rows.Count;

            int allday = DateTime.DaysInMonth(dt.Year, dt.Month) + 1;

            DateTime dttemp = DateTime.Parse(dt.Year + "-" + dt.Month + "-01");

            for (int i = 0; i <= userscount; i++)//行i代表员工数据，i=0为表头
            {
                tdval = "";
                HtmlTableRow hrow = new HtmlTableRow();
                if (i == 0)
                {
                    for (int j = 0; j < allday; j++)
                    {
                        if (j == 0)
                        {
                            HtmlTableCell htd = new HtmlTableCell("th");
                            htd.Width = "100px";
                            htd.Attributes.Add("class", "tbheader");
                            htd.Controls.Add(new LiteralControl("<div class=bioheader>" + dt.Year + "年<br>" + dt.Month + "月</div>"));
                            hrow.Cells.Add(htd);
                        }
                        else
                        {

                            // Saturday and Sunday headers also get the weekday class; the check
                            // compares the DayOfWeek enum's name, which does not depend on
                            // culture.
                            if (dttemp.AddDays(j - 1).DayOfWeek.ToString() != "Saturday" && dttemp.AddDays(j - 1).DayOfWeek.ToString() != "Sunday")
                            {
                                HtmlTableCell htd = new HtmlTableCell("th");
                                htd.Attributes.Add("class", "tbheader");
                                htd.Controls.Add(new LiteralControl("" + j));
                                hrow.Cells.Add(htd);
                            }
                            else
                            {
                                HtmlTableCell htd = new HtmlTableCell("th");
                                htd.Attributes.Add("class", "tbheader weekday");
                                htd.Controls.Add(new LiteralControl("" + j));
                                hrow.Cells.Add(htd);
                            }
                        }

                    }
                }
                else
                {
                    for (int j = 0; j < allday; j++)
                    {
                        if (j == 0)
                        {
                            HtmlTableCell htd = new HtmlTableCell();
                            htd.Attributes.Add("class", "tbheader");
                            // The staff code is exposed as data-staffcode on the name cell so
                            // client script can identify the row; the name itself is HTML-encoded.
                            htd.Attributes.Add("data-staffcode", users.Rows[i - 1]["staffcode"].ToString());
                            htd.Controls.Add(new LiteralControl(HttpUtility.HtmlEncode(users.Rows[i - 1]["username"].ToString())));
                            hrow.Cells.Add(htd);
                        }
                        else
                        {
                            

                            string staffcode = users.Rows[i - 1]["staffcode"].ToString();
                            // The # date literal is built from the DateTime's string form and
                            // matches only rows whose datetime is exactly midnight of that day.
                            filter = "  datetime= #" + dttemp.AddDays(j-1) + "# ";
                            // A new DataView for each cell filters the whole shift table again, so
                            // the cost grows with staff × days × shift rows.
                            DataView dv = new
                            System.Data.DataView(leave);
                            dv.RowFilter = " staffcode='" + staffcode.Replace("'", "''") + "' and  " + filter;

                            HtmlTableCell htd = new HtmlTableCell();

                            // When a staff member has several shifts on one day, only the first
                            // row in the view is shown.
                            if (dv.Count > 0)
                            {
                                htd = new HtmlTableCell();
                                htd.Attributes.Add("class", "tbcell");
                                // Cell ids encode row and column, e.g. tdid_3_15 is the third
                                // staff member on the 15th.
                                htd.Attributes.Add("id", "tdid_" + i + "_" + j);
                                // The colour is attribute-encoded and the shift name HTML-encoded
                                // before both go into the inline div.
                                tdval = "<div style='color:#ffffff;background-color:" + HttpUtility.HtmlAttributeEncode(dv[0]["color"] + "") + "'>" + HttpUtility.HtmlEncode(dv[0]["name"] + "") + "</div>";
                                htd.Controls.Add(new LiteralControl(tdval));
                                hrow.Cells.Add(htd);
                            }
                            else
                            {
                                htd = new HtmlTableCell();
                                htd.Attributes.Add("class", "tbcell");
                                htd.Attributes.Add("id", "tdid_" + i + "_" + j);

                                htd.Controls.Add(new LiteralControl("&nbsp;"));
                                hrow.Cells.Add(htd);
                            }
                        }
                    }
                }
                tbl_cal.Rows.Add(hrow);
            }
        }

        /// <summary>
        /// Parses with the invariant culture and formats to at most one decimal, e.g. 2.46 gives
        /// 2.5 and 3.0 gives 3. Anything that cannot be parsed returns 0, including null, whose
        /// ToString call throws inside the try.
        /// </summary>
        public string FormatFloat(object o)
        {
            try
            {
                string s = double.Parse(o.ToString(), System.Globalization.CultureInfo.InvariantCulture).ToString("0.#");
                if (string.IsNullOrEmpty(s) || s == "0")
                {
                    return "0";
                }
                else
                {
                    return s;
                }
            }
            catch
            {
                return "0";

            }
        }
  

        /// <summary>
        /// Each selection handler only rebuilds the calendar from the current control values.
        /// </summary>
        protected void ddl_month_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }

        protected void ddl_year_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }

        protected void ddl_dept_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }

        protected void cbl_types_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }

        protected void cb_showall_CheckedChanged(object sender, EventArgs e)
        {
            Bind();
        }
    }
}
