/*
 * Renders a leaver grid broken down by department and length of service, with one row per year or
 * month. Page_Load picks the yearly or monthly builder from timetype, and each builder queries
 * v_profile for leave counts grouped by department, the year difference between joinin and
 * leavedate, and the period. Rows are written straight into the gv_list HtmlTable: departments
 * each spanning their service buckets, then the bucket labels repeated per department, then the
 * data. getYearFilter turns each bucket label into a DataView filter, and the matching counts are
 * summed into each cell.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace profile.profile.ajax_profile_leavejoin
{
    public class stat_by_workyear : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Label lbl_title;
        protected HtmlTable gv_list;

        private string timetype = "";
        private string year1 = "";
        private string year2 = "";
        private string depts = "";
        /// <summary>
        /// Semicolon list of service bucket labels, which must match the cases in getYearFilter to
        /// narrow the counts.
        /// </summary>
        private string workyears = "";

        /// <summary>
        /// Any timetype other than year or month renders nothing beyond the empty table.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            timetype = Request["timetype"];
            year1 = Request["year1"];
            year2 = Request["year2"];
            depts = Server.UrlDecode(Request["depts"]);
            workyears = Server.UrlDecode(Request["workyears"]);
           if (timetype == "year")
            {
               BindLeaveYear();
            }
            if (timetype == "month")
            {
                BindLeaveMonth();
            }
        }

     
        /// <summary>
        /// 按月度统计 gv_list
        /// </summary>
        public void BindLeaveMonth()
        { 
            // year1 and year2 are full dates; the end moves to the last day of its month.
            DateTime startDate = DateTime.Parse(year1);
            DateTime endDate = DateTime.Parse(year2);
            endDate = endDate.AddMonths(1);
            endDate = endDate.AddDays(-1); 
            // The title shows year1 and year2 exactly as received.
            lbl_title.Text = "员工" + year1 + "~" + year2 + " 人员离职原因数量统计"; 
            string[] depts2 = depts.Split(';');
            string[] workyears2 = workyears.Split(';');
            int monthCount = 0;
            DateTime tDate = startDate;
            // Counts months from the start while still before the end, for example 2021-01-01 to
            // 2021-02-28 gives 2.
            while (tDate < endDate)
            {
                monthCount++;
                tDate = tDate.AddMonths(1);
            }
            // Both lists drop the segment after the last semicolon, so A;B; gives two departments
            // and 0-2年;3-5年; gives two buckets.
            int deptCount = depts2.Length - 1;
            int workyearCount = workyears2.Length - 1; 
            int totalCount = deptCount * workyearCount; 
            string sql = "";
            // This query has no date condition; the month text in the row filter alone picks each
            // period. DATEDIFF with year counts calendar-year boundaries crossed, so joining on 31
            // December and leaving the next day gives 1.
            sql = @" select dept,
 COUNT(*) count, 
 DATEDIFF(year,joinin,leavedate) as workyear,
  convert(char(4),datepart (year, leavedate))+'-'+ convert(char(4),datepart (month, leavedate))  as month  
  from v_profile 
   group by dept, 
    DATEDIFF(year,joinin,leavedate)  ,
   convert(char(4),datepart (year, leavedate))+'-'+ convert(char(4),datepart (month, leavedate))  ";
              
            DataTable odt = DBHelper.Instance.ExeDataSet(sql).Tables[0];
            // The local variable refers to the same control as the page field.
            HtmlTable gv_list =  this.gv_list;
            HtmlTableRow row = new HtmlTableRow();
            row.BgColor = "#fcfcfc"; 
            // Header row: the 离职部门 label, then each department with ColSpan equal to the bucket
            // count so it sits over its bucket columns.
            for (int i = -1; i < deptCount; i++)
            {
                if (i == -1)
                {
                    HtmlTableCell cel = new HtmlTableCell();
                    cel.Controls.Add(new LiteralControl("离职部门"));
                    row.Cells.Add(cel);
                }
                else
                {
                    HtmlTableCell cel = new HtmlTableCell();
                    cel.ColSpan = workyearCount;
                    cel.Controls.Add(new LiteralControl(depts2[i]));
                    row.Cells.Add(cel);
                }
            }
            gv_list.Rows.Add(row);

            row = new HtmlTableRow();
                // The second header row repeats every bucket label under each department; two
                // departments and two buckets give 工龄 plus four cells.
                for (int i = -1; i < deptCount; i++)
                {
                    if (i == -1)
                    {
                        HtmlTableCell cel = new HtmlTableCell();
                        cel.Controls.Add(new LiteralControl("工龄"));
                        row.Cells.Add(cel);
                    }
                    else
                    {
                        for (int j = 0; j < workyearCount; j++)
                        {
                            HtmlTableCell cel = new HtmlTableCell();
                            cel.Controls.Add(new LiteralControl(workyears2[j]));
                            row.Cells.Add(cel);
                        }
                    }
                }
                gv_list.Rows.Add(row);
            
           
            // Each data row gets the month label plus department-times-bucket cells, in the same
            // order as the second header row.
            for (int i = 0; i < monthCount; i++)
            {
                DateTime month = startDate.AddMonths(i);
                string datemonth = month.ToString("yyyy-M"); row = new HtmlTableRow();

                for (int j = -1; j < deptCount; j++)
                {
                    if (j == -1)
                    {
                        HtmlTableCell cel = new HtmlTableCell();
                        cel.Controls.Add(new LiteralControl(datemonth));
                        row.Cells.Add(cel);
                    }
                    else
                    {
                        string dept = "";
                        string workyear1 = "";
                        string fmonth = datemonth;
                        for (int k = 0; k < workyearCount; k++)
                        {
                            HtmlTableCell cel = new HtmlTableCell();
                            dept = depts2[j];
                            workyear1 = getYearFilter(workyears2[k]);
                            DataView dv = new DataView(odt);
                            // A bucket covers a range of workyear, so several grouped rows can
                            // match and their counts are summed; zero shows as a blank cell. An
                            // unknown bucket label becomes 1=1 and counts every service length.
                            dv.RowFilter = " month='" + fmonth + "' and dept='" + dept.Replace("'", "''") + "' and "+ workyear1+" ";
                           int total = 0;
                           foreach (DataRowView dr in dv)
                           {
                               total += int.Parse(dr["count"].ToString());
                           }
                             if (total > 0)
                                   cel.Controls.Add(new LiteralControl(total.ToString()));
                              else
                                   cel.Controls.Add(new LiteralControl(""));
                            row.Cells.Add(cel);
                        }
                    }
                } 
                gv_list.Rows.Add(row);
            }
        }
        /// <summary>
        /// 按年度统计 gv_list
        /// </summary>
        public void BindLeaveYear()
        {
            // Year mode spans 1 January of year1 to 31 December of year2.
            DateTime startDate = DateTime.Parse(year1 + "-1-1");
            DateTime endDate = DateTime.Parse(year2 + "-12-31");
            lbl_title.Text = "员工" + year1 + "~" + year2 + " 人员离职原因数量统计"; 
            string[] depts2 = depts.Split(';');
            string[] workyears2 = workyears.Split(';'); 
            int yearCount = endDate.Year - startDate.Year + 1;
            int deptCount = depts2.Length - 1;  
            int workyearCount = workyears2.Length - 1;
            int totalCount = deptCount * workyearCount; 
            string sql = "";
            // The lower leavedate bound is exclusive here while the upper is inclusive; DATENAME
            // returns the year as text, which the year string in the filter matches.
            sql = " select dept,COUNT(*) count, DATEDIFF(year,joinin,leavedate) as workyear, DATENAME(YEAR,leavedate) as year  from  v_profile  where  leavedate>'" + startDate + "' and leavedate<='" + endDate + "' group by dept,DATEDIFF(year,joinin,leavedate), DATENAME(YEAR,leavedate)   ";
            DataTable odt = DBHelper.Instance.ExeDataSet(sql).Tables[0];
            HtmlTable gv_list = this.gv_list;
            HtmlTableRow row = new HtmlTableRow();
            row.BgColor = "#fcfcfc";
            // The header rows follow the same layout as the monthly grid.
            for (int i = -1; i < deptCount; i++)
            {
                if (i == -1)
                {
                    HtmlTableCell cel = new HtmlTableCell();
                    cel.Controls.Add(new LiteralControl("离职部门"));
                    row.Cells.Add(cel);
                }
                else
                {
                    HtmlTableCell cel = new HtmlTableCell();
                    cel.ColSpan = workyearCount;
                    cel.Controls.Add(new LiteralControl(depts2[i]));
                    row.Cells.Add(cel);
                }
            }
            gv_list.Rows.Add(row);

            row = new HtmlTableRow();
            for (int i = -1; i < deptCount; i++)
            {
                if (i == -1)
                {
                    HtmlTableCell cel = new HtmlTableCell();
                    cel.Controls.Add(new LiteralControl("工龄"));
                    row.Cells.Add(cel);
                }
                else
                {
                    for (int j = 0; j < workyearCount; j++)
                    {
                        HtmlTableCell cel = new HtmlTableCell();
                        cel.Controls.Add(new LiteralControl(workyears2[j]));
                        row.Cells.Add(cel);
                    }
                }
            }
            gv_list.Rows.Add(row);

            string dept = "";
            string workyear = "";
            string year = "";
            for (int i = 0; i < yearCount; i++)
            {
                year = "2000";
                row = new HtmlTableRow();
                 
                for (int j = -1; j < deptCount; j++)
                {
                    // The row label is the start year plus i, so 2019 to 2021 gives rows 2019,
                    // 2020 and 2021.
                    year = (startDate.Year + i) + ""; 

                    if (j == -1)
                    {
                        HtmlTableCell cel = new HtmlTableCell();
                        cel.Controls.Add(new LiteralControl(year));
                        row.Cells.Add(cel);
                    }
                    else
                    {  dept = "";
                       workyear ="";
                        string fyear = year;
                        for (int k = 0; k < workyearCount; k++)
                        {
                            HtmlTableCell cel = new HtmlTableCell();
                            dept = depts2[j];
                            workyear = getYearFilter(workyears2[k]);
                            DataView dv = new DataView(odt);
                            // Same summing lookup as the monthly grid, keyed by year text instead
                            // of month.
                            dv.RowFilter = " year='" + fyear + "' and dept='" + dept.Replace("'", "''") + "' and "+ workyear +" ";
                            int total = 0;
                            foreach (DataRowView dr in dv)
                            {
                                total += int.Parse(dr["count"].ToString());
                            }
                            if (total > 0)
                                cel.Controls.Add(new LiteralControl(total.ToString()));
                            else
                                cel.Controls.Add(new LiteralControl(""));
                            row.Cells.Add(cel);
                        }
                    }
                    
                }
                gv_list.Rows.Add(row);
            }
        }

        /// <summary>
        /// Maps a bucket label to a DataView filter on the workyear column, for example 3-5年 gives
        /// workyear 3 to 5 inclusive; 15年以上 means more than 15, and any other label matches all
        /// rows.
        /// </summary>
        public string getYearFilter(string filter)
        {
            string str = "";
            switch (filter)
            {
                case "0-2年":
                    str = " ( workyear>=0 and workyear<=2) ";
                    break;
                case "3-5年":
                    str = " ( workyear>=3 and workyear<=5) ";
                    break;
                case "6-10年":
                    str = " ( workyear>=6 and workyear<=10) ";
                    break;
                case "11-15年":
                    str = " ( workyear>=11 and workyear<=15) ";
                    break;
                case "15年以上":
                    str = " ( workyear>15) ";
                    break; 
                default:
                    str = " 1=1 ";
                    break;
            }

            return str;
        }
    }
}
