/*
 * Helpers for a monthly report page: fill a year list, highlight the selected month button, and
 * render a per-person daily count grid into an HtmlTable. CountWeekAndDay takes dtSum, with one
 * row per person holding name and count, and dtDetail, with one row per item holding name and
 * createdate. It builds a header row plus one row per dtSum row. Each day cell counts that
 * person's dtDetail rows on that day, while the last column shows dtSum's count as given, not a
 * sum of the day cells.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class ReportingHelper
{

    /// <summary>
    /// Adds eight years as text items, from five before the current year to two after; items
    /// already in the list are kept.
    /// </summary>
    public static void InitYear(ListControl ddl_year)
    {
        int cur_year = DateTime.Now.Year;
        for (int i = cur_year - 5; i <= cur_year + 2; i++)
        {
            ddl_year.Items.Add(i.ToString());
        }
    }
    /// <summary>
    /// Highlights the LinkButton whose CommandArgument equals month as a string, so 3 matches "3"
    /// but not "03". Every other LinkButton is reset to the plain class, and other controls are
    /// ignored.
    /// </summary>
    public static void setCurrentMonth(int month, PlaceHolder ph_month)
    {
        foreach (Control ct in ph_month.Controls)
        {
            if (ct is LinkButton)
            {
                LinkButton lb = (LinkButton)ct;
                if (lb.CommandArgument.ToString() == month.ToString())
                    lb.CssClass = "btn btn-flat btn-xs bg-green";
                else
                    lb.CssClass = "btn btn-flat btn-xs";
            }
        }
    }

    // 统计数量 面板
    public static void CountWeekAndDay(DateTime dt, DataTable dtSum, DataTable dtDetail, HtmlTable tbl_cal)
    {
        // The month is zero-padded to two digits for the header, so 7 becomes 07 and 11 stays 11.
        string monthText = "";
        int mm = dt.Month;
        if (mm > 9)
        {
            monthText = mm.ToString();
        }
        else
        {
            monthText = "0" + mm;
        }
        //   dtSum 姓名 统计值
        //   dtDetail  姓名 创建日期
        string name = "";
        string dayFilter = "";
        string cellHtml = "";

        int rowcount = dtSum.Rows.Count;
        // One column per day plus the label column and the total column. A 30-day month gives 32
        // columns: index 0 is the label, 1 to 30 are days and 31 is the total.
        int colcount = DateTime.DaysInMonth(dt.Year, dt.Month) + 1 + 1;// +序号  +合计

        // First day of the month; day column c maps to que_date.AddDays(c - 1).
        DateTime que_date = DateTime.Parse(dt.Year + "-" + dt.Month + "-01");
        // r runs up to rowcount inclusive because row 0 is the header, and data row r reads
        // dtSum.Rows[r - 1]. An empty dtSum yields only the header row.
        for (int r = 0; r <= rowcount; r++)
        {
            HtmlTableRow tr = new HtmlTableRow();
            if (r == 0) //表头行
            {
                for (int c = 0; c < colcount; c++)
                {
                    if (c == 0)
                    {
                        HtmlTableCell tc = new HtmlTableCell();
                        tc.Attributes.Add("class", "tbheader");
                        tc.Controls.Add(new LiteralControl("<div class=bioheader>" + dt.Year + "年" + monthText + "月<br>问题数</div>"));
                        tr.Cells.Add(tc);
                    }
                    else if (c == colcount - 1)
                    {
                        HtmlTableCell tc = new HtmlTableCell();
                        tc.Attributes.Add("class", "tbheader");
                        tc.Controls.Add(new LiteralControl("<div class=tbtotal>合计</div>"));
                        tr.Cells.Add(tc);
                    }
                    else
                    {
                        // Weekend days get the extra weekday class. The label is the day number c,
                        // padded to two digits.
                        if (que_date.AddDays(c - 1).DayOfWeek.ToString() != "Saturday" && que_date.AddDays(c - 1).DayOfWeek.ToString() != "Sunday")
                        {

                            HtmlTableCell tc = new HtmlTableCell();
                            tc.Attributes.Add("class", "tbheader");
                            if (c > 9)
                            {
                                tc.Controls.Add(new LiteralControl(c.ToString()));
                            }
                            else
                            {
                                tc.Controls.Add(new LiteralControl("0" + c.ToString()));
                            }
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            HtmlTableCell tc = new HtmlTableCell();
                            tc.Attributes.Add("class", "tbheader weekday");
                            if (c > 9)
                            {
                                tc.Controls.Add(new LiteralControl(c.ToString()));
                            }
                            else
                            {
                                tc.Controls.Add(new LiteralControl("0" + c.ToString()));
                            }
                            tr.Cells.Add(tc);
                        }
                    }
                }
            }
            else
            {
                for (int c = 0; c < colcount; c++)
                {
                    if (c == 0)
                    {
                        HtmlTableCell tc = new HtmlTableCell();
                        tc.Attributes.Add("class", "tbheader hd");
                        tc.Controls.Add(new LiteralControl(dtSum.Rows[r - 1]["name"].ToString()));
                        tr.Cells.Add(tc);
                    }
                    else if (c == colcount - 1)
                    {
                        HtmlTableCell tc = new HtmlTableCell();
                        tc.Attributes.Add("class", "tbcell");
                        tc.Controls.Add(new LiteralControl(dtSum.Rows[r - 1]["count"].ToString()));
                        tr.Cells.Add(tc);
                    }
                    else
                    {
                        name = dtSum.Rows[r - 1]["name"].ToString();
                        // A half-open range from the start of day c to the start of the next day,
                        // so an item timestamped late in the evening still lands on its own day.
                        dayFilter = " ( createdate >= #" + que_date.AddDays(c - 1) + "#  and  createdate < #" + que_date.AddDays(c) + "# ) ";

                        DataView dv = new DataView(dtDetail);//动态去查询
                        // Single quotes in the name are doubled to keep the RowFilter literal
                        // intact. A new DataView is built per cell, so the work grows with persons
                        // × days × detail rows.
                        dv.RowFilter = "   name='" + name.Replace("'", "''") + "' and " + dayFilter;
                        if (dv.Count > 0)
                        {
                            HtmlTableCell tc = new HtmlTableCell();
                            tc.Attributes.Add("class", "tbcell");
                            cellHtml = "<div class=cellred>" + dv.Count + "</div>";
                            tc.Controls.Add(new LiteralControl(cellHtml));
                            tr.Cells.Add(tc);
                        }
                        else
                        {
                            HtmlTableCell tc = new HtmlTableCell();
                            tc.Attributes.Add("class", "tbcell");
                            tc.Controls.Add(new LiteralControl("&nbsp;"));
                            tr.Cells.Add(tc);
                        }
                    }
                }
            }
            tbl_cal.Rows.Add(tr);
        }

    }


}
