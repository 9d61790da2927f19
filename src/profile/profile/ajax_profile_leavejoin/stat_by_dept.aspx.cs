/*
 * Builds a join or leave head-count grid for selected departments, with one row per year or per
 * month and one column per department. Page_Load picks one of two binders from the types and
 * timetype query values, and any types other than join counts leavers. Each binder runs one
 * grouped query on v_profile, creates an empty string table whose first column holds the period
 * label, then looks up each period and department pair in the result with a DataView filter and
 * binds the table to gv_list. A timetype other than year or month binds nothing.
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
    public class stat_by_dept : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Label lbl_title;
        protected GridView gv_list;

        /// <summary>
        /// Request values kept for the binders; depts is a semicolon-separated list of department
        /// names.
        /// </summary>
        private string types = "";
        private string timetype = "";
        private string year1 = "";
        private string year2 = "";
        private string depts = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            types = Request["types"];
            timetype = Request["timetype"];
            year1 = Request["year1"];
            year2 = Request["year2"];
            depts = Server.UrlDecode(Request["depts"]);
            if (types == "join")
            { 
                if(timetype == "year")
                {  
                    BindJoinYear();
                }
                if (timetype == "month")
                {
                    BindJoinMonth();
                }
            }
            else
            {
                if (timetype == "year")
                {
                    BindJoinYear(false);
                }
                if (timetype == "month")
                {
                    BindJoinMonth(false);
                }
            }
        }

        /// <summary>
        /// 按年度统计 gv_list
        /// </summary>
        public void BindJoinYear(bool isJoin= true)
        {
            if(isJoin)
                    lbl_title.Text = "员工" + year1 + "~" + year2 + " 人员入职（按部门）数量统计"; 
            else
                   lbl_title.Text = "员工" + year1 + "~" + year2 + " 人员离职（按部门）数量统计"; 
             // year1 and year2 are bare years such as 2019 and 2021, widened to 2019-01-01 through
             // 2021-12-31; both bounds are inclusive in the query.
             DateTime startDate = DateTime.Parse(year1 + "-1-1");
             DateTime endDate = DateTime.Parse(year2 + "-12-31");
            string[] depts2 = depts.Split(';');
             string sql = "";
            if (isJoin) 
               sql = " select  DATEPART (YEAR, joinin) year,COUNT(*) count,  dept from v_profile where   joinin>='" + startDate + "' and joinin<='" + endDate + "'  group by  DATEPART (YEAR, joinin),dept ";
            else
               sql = " select  DATEPART (YEAR, leavedate) year,COUNT(*) count,  dept from v_profile where  leavedate>='" + startDate + "' and leavedate<='" + endDate + "'  group by  DATEPART (YEAR, leavedate), dept "; 
            DataTable odt = DBHelper.Instance.ExeDataSet(sql).Tables[0]; 
            DataTable dt = new DataTable(); 
            // Inclusive count of calendar years, for example 2019 to 2021 gives 3 rows.
            int yearCount = endDate.Year - startDate.Year + 1; 
            int deptCount = depts2.Length;
            DataColumn dtColumn;
            // Creates the label column plus one column for each department except the last split
            // segment, so A;B; with its trailing empty segment gives columns 年份, A and B.
            for (int i = -1; i < deptCount - 1; i++)
            {
                if (i == -1)
                {
                    dtColumn = new DataColumn();
                    dtColumn.DataType = System.Type.GetType("System.String");
                    dtColumn.ColumnName = "年份";
                    dt.Columns.Add(dtColumn);
                }
                else
                {
                    dtColumn = new DataColumn();
                    dtColumn.DataType = System.Type.GetType("System.String");
                    dtColumn.ColumnName = depts2[i];
                    dt.Columns.Add(dtColumn);
                }
            } 
            for (int i = 0; i < yearCount; i++)
            {
                DataRow toBeInserted = dt.NewRow();
                // Every cell starts empty so periods or departments without data show blank rather
                // than zero.
                for (int j = 0; j < deptCount; j++)
                {
                    toBeInserted[j] = "";
                }
                dt.Rows.Add(toBeInserted);
            }

            for (int i = 0; i < yearCount; i++)
            {
                // Row i is labelled with the start year plus i, for example 2020年 for i = 1 when
                // starting from 2019.
                dt.Rows[i][0] = (startDate.Year + i) + "年";
            }

            string year = "";
            string dept = "";
            for (int i = 0; i < yearCount; i++)
            {
                // Column j holds department depts2[j-1], matching the offset left by the label
                // column.
                for (int j = 1;j<deptCount; j++)
                { 
                    year = (startDate.Year + i) + "";
                    dept = depts2[j-1]; 
                    DataView dv = new DataView(odt);
                    // The query groups by year and department, so at most one row matches and its
                    // count fills the cell; quotes in department names are doubled for the filter
                    // syntax.
                    dv.RowFilter = " year='" + year + "' and dept='" + dept.Replace("'", "''") + "' ";
                    if (dv.Count > 0)
                        dt.Rows[i][j] = dv[0]["count"].ToString();
                   
                }  
           } 
            gv_list.DataSource = dt;
            gv_list.DataBind();
        }


        /// <summary>
        /// 按月度统计 gv_list
        /// </summary>
        public void BindJoinMonth(bool isJoin = true)
        {
            // In month mode year1 and year2 are parsed as full dates; the end moves to the last
            // day of its month, for example 2021-03-01 becomes 2021-03-31.
            DateTime startDate = DateTime.Parse(year1);
            DateTime endDate = DateTime.Parse(year2);
            endDate = endDate.AddMonths(1);
            endDate = endDate.AddDays(-1);
            if (isJoin)
                lbl_title.Text = "员工" + startDate.ToString("yyyy-M") + "~" + endDate.ToString("yyyy-M") + " 人员入职（按部门）数量统计"; 
            else
                lbl_title.Text = "员工" + startDate.ToString("yyyy-M") + "~" + endDate.ToString("yyyy-M") + " 人员离职（按部门）数量统计"; 
            string[] depts2 = depts.Split(';');
            string sql = "";
            // The month key is the year and month number joined by a hyphen, and the filter below
            // looks it up with the yyyy-M text of each period, such as 2021-3.
            if (isJoin)
                sql = @" select  
 convert(char(4),datepart (year, joinin))+'-'+ convert(char(4),datepart (month, joinin))  as month, 
COUNT(*) count,  
dept 
from v_profile where   joinin>='" + startDate + "' and joinin<='" + endDate + "' group by   convert(char(4),datepart (year, joinin))+'-'+ convert(char(4),datepart (month, joinin)) ,dept  ";
            else
                sql = @" select  
 convert(char(4),datepart (year, leavedate))+'-'+ convert(char(4),datepart (month, leavedate))  as month, 
COUNT(*) count,  
dept 
from v_profile where   leavedate>='" + startDate + "' and leavedate<='" + endDate + "' group by   convert(char(4),datepart (year, leavedate))+'-'+ convert(char(4),datepart (month, leavedate)) ,dept  "; 
 

            DataTable odt = DBHelper.Instance.ExeDataSet(sql).Tables[0];
            DataTable dt = new DataTable(); 
            int monthCount = 0;
            DateTime tDate = startDate;
            // Counts month steps from the start while still before the end; 2021-01-01 to
            // 2021-03-31 steps through January, February and March, giving 3.
            while (tDate < endDate)
            {
                monthCount++;
                tDate = tDate.AddMonths(1);
            }  
            int deptCount = depts2.Length;
            DataColumn dtColumn;
            // Same column layout as the yearly grid, with 月份 as the label column.
            for (int i = -1; i < deptCount - 1; i++)
            {
                if (i == -1)
                {
                    dtColumn = new DataColumn();
                    dtColumn.DataType = System.Type.GetType("System.String");
                    dtColumn.ColumnName = "月份";
                    dt.Columns.Add(dtColumn);
                }
                else
                {
                    dtColumn = new DataColumn();
                    dtColumn.DataType = System.Type.GetType("System.String");
                    dtColumn.ColumnName = depts2[i];
                    dt.Columns.Add(dtColumn);
                }
            }

            for (int i = 0; i < monthCount; i++)
            {
                DataRow toBeInserted = dt.NewRow();
                for (int j = 0; j < deptCount; j++)
                {
                    toBeInserted[j] = "";
                }
                dt.Rows.Add(toBeInserted);
            }

            for (int i = 0; i < monthCount; i++)
            {
                // Each row is labelled with the start date advanced by i months in yyyy-M form.
                DateTime month = startDate.AddMonths(i);
                dt.Rows[i][0] = month.ToString("yyyy-M");
            }

            string year = "";
            string dept = "";
            for (int i = 0; i < monthCount; i++)
            {
                for (int j = 1; j < deptCount; j++)
                {
                    DateTime month = startDate.AddMonths(i);
                    year = month.ToString("yyyy-M");
                    dept = depts2[j - 1];
                    DataView dv = new DataView(odt);
                    // Same single-row lookup as the yearly grid, keyed by month text instead of
                    // year.
                    dv.RowFilter = " month='" + year + "' and dept='" + dept.Replace("'", "''") + "' ";
                    if (dv.Count > 0)
                        dt.Rows[i][j] = dv[0]["count"].ToString();
                } 
            }
            gv_list.DataSource = dt;
            gv_list.DataBind();
        }
    }
}
