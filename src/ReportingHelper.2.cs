using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;



public class ReportingHelper
{
    public static void  InitYear(ListControl ddl_year)
    {
        int thisYear = DateTime.Now.Year;

        for (int i=thisYear-5;i<=thisYear+1;i++)
        {
            ddl_year.Items.Add(i.ToString());
        }
    }

    public static void InitYear2(ListControl ddl_year)
    {
        int thisYear = DateTime.Now.Year;

        for (int i = thisYear-10; i <= thisYear; i++)
        {
            ddl_year.Items.Add(i.ToString());
        }
    }

    public static void InitMonth2(ListControl ddl_month)
    {

        for (int i = 1; i <= 12; i++)
        {
            ddl_month.Items.Add(i.ToString());
        }
    }
    public static void setCurrentMonth(int  month, PlaceHolder  ph_month)
    {
        LinkButton  lb;
        foreach (Control uc in ph_month.Controls)
        {
            if (uc is LinkButton)
            {

                lb = (LinkButton)uc;

                if (lb.CommandArgument.ToString() == month.ToString())
                {
                    lb.CssClass = "btn btn-flat btn-xs bg-green" ;
                }
                else
                {
                    lb.CssClass = "btn btn-flat btn-xs";
                }
            }
        }
    }

    public static void  CountWeekAndDay(DateTime  dt ,  DataTable  dtSum,  DataTable dtDetail, HtmlTable tbl_cal)
    {

        string str_m;
        int thisMonth = dt.Month;
        if (thisMonth > 9)
        {
            
            str_m = thisMonth.ToString();
        }
        else
        {
            str_m = "0" + thisMonth;
        }




        string str_name = "";
        string str_cond1 = "";
        string str_cond2 = "";


        int lenName = dtSum.Rows.Count;
        int colCount = DateTime.DaysInMonth(dt.Year, dt.Month) + 2;

        DateTime ds = DateTime.Parse(dt.Year + "-" + dt.Month + "-01");

        for (int rowIndex = 0; rowIndex <= lenName; rowIndex++)
        {

            HtmlTableRow tr = new HtmlTableRow();
            if (rowIndex == 0)
            {

                for (int cellIndex = 0; cellIndex < colCount; cellIndex++)
                {
                    if (cellIndex == 0)
                    {
                        HtmlTableCell td = new HtmlTableCell();
                        td.Attributes.Add("class", "tbheader");
                        td.Controls.Add(new LiteralControl("<div class=bioheader>" + dt.Year + "年" + str_m + "月<br>问题数</div>"));
                        tr.Cells.Add(td);
                    }
                    else
                    {
                        if (cellIndex == colCount - 1)
                        {
                            HtmlTableCell td = new HtmlTableCell();
                            td.Attributes.Add("class", "tbheader");
                            td.Controls.Add(new LiteralControl("<div class=tbtotal>合计</div>"));
                            tr.Cells.Add(td);
                        }
                        else
                        {
                            if (ds.AddDays(cellIndex - 1).DayOfWeek.ToString() != "Saturday" && ds.AddDays(cellIndex - 1).DayOfWeek.ToString() != "Sunday")
                            {
                               HtmlTableCell td = new HtmlTableCell();
                                td.Attributes.Add("class", "tbheader");
                                if (cellIndex > 9)
                                { td.Controls.Add(new LiteralControl(cellIndex.ToString()));}
                                else{ td.Controls.Add(new LiteralControl("0" + cellIndex.ToString()));
                }
                                tr.Cells.Add(td);
                            }
                            else
                            {
                                HtmlTableCell td = new HtmlTableCell();
                                td.Attributes.Add("class", "tbheader weekday");
                                if (cellIndex > 9)
                                { td.Controls.Add(new LiteralControl(cellIndex.ToString()));}
                                else{ td.Controls.Add(new LiteralControl("0" + cellIndex.ToString()));
                }
                                tr.Cells.Add(td);
                            }
                        }
                    }
                }
            }
            else
            {
                for (int cellIndex = 0; cellIndex < colCount; cellIndex++)
                {
                    if (cellIndex == 0)
                    {
                        HtmlTableCell td = new HtmlTableCell();
                        td.Attributes.Add("class", "tbheader hd");
                        td.Controls.Add(new LiteralControl(dtSum.Rows[rowIndex - 1]["name"].ToString()));
                        tr.Cells.Add(td);
                    }
                    else
                    {
                        if (cellIndex == colCount - 1)
                        {
                            HtmlTableCell td = new HtmlTableCell();
                            td.Attributes.Add("class", "tbcell");
                            td.Controls.Add(new LiteralControl(dtSum.Rows[rowIndex - 1]["count"].ToString()));
                            tr.Cells.Add(td);
                        }
                        else
                        {
                            str_name = dtSum.Rows[rowIndex - 1]["name"].ToString();
                            str_cond1 = " ( createdate >= #" + ds.AddDays(cellIndex - 1) + "#" +
                            "  and  createdate < #" + ds.AddDays(cellIndex) + "# ) ";
                          
                            DataView dv = new DataView(dtDetail);
                            dv.RowFilter = "   name='" + str_name.Replace("'", "''") + "' and " + str_cond1;
                            if (dv.Count > 0)
                            {
                                HtmlTableCell td = new HtmlTableCell();
                                td.Attributes.Add("class", "tbcell");
                                str_cond2 = "";
                               
                                str_cond2 = "<div class=cellred>" + dv.Count + "</div>";
                                td.Controls.Add(new LiteralControl(str_cond2));
                                tr.Cells.Add(td);
                            }
                            else
                            {
                                HtmlTableCell td = new HtmlTableCell();
                                td.Attributes.Add("class", "tbcell");
                                td.Controls.Add(new LiteralControl("&nbsp;"));
                                tr.Cells.Add(td);
                            }
                        }
                    }
                }
            }
            tbl_cal.Rows.Add(tr);
        }
    }


}
