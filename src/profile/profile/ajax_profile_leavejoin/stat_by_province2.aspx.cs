/*
 * Builds a grid of joiners counted by province2 and department, over whole years or a month range
 * chosen by timetype. Unlike the other grids, it fetches ungrouped dept and province2 rows for the
 * date range and counts the matching rows itself through a DataView. Rows follow the semicolon
 * list in province2s and columns follow the list in depts.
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
    public class stat_by_province2 : System.Web.UI.Page
    { 
        protected HtmlForm form1;
        protected Label lbl_title;
        protected GridView gv_list;

        private string timetype = "";
        private string year1 = "";
        private string year2 = "";
        private string depts = "";
        private string pro2s = "";

        protected void Page_Load(object sender, EventArgs e)
        {  
            timetype = Request["timetype"];
            year1 = Request["year1"];
            year2 = Request["year2"];
            depts = Server.UrlDecode(Request["depts"]);
            pro2s = Server.UrlDecode(Request["province2s"]);
            if (timetype == "year")
            {
                BindLeaveYear();
            }
            if (timetype == "month")
            {
                // Month mode reuses the same binder with isMonth set, so only the date range and
                // title change.
                BindLeaveYear(true);
            }
        }

        public void BindLeaveYear(bool isMonth = false)
        {
            DateTime startDate;
            DateTime endDate;
            // Month mode treats year1 and year2 as dates and stretches the end to the last day of
            // its month; year mode spans 1 January to 31 December.
            if (isMonth)
            {
                startDate = DateTime.Parse(year1);
                endDate = DateTime.Parse(year2);
                endDate= endDate.AddMonths(1);
                endDate = endDate.AddDays(-1); 
                lbl_title.Text = "员工" + startDate.ToString("yyyy-M") + "~" + endDate.ToString("yyyy-M") + " 人员入职籍贯统计";
            }
            else
            {
                startDate = DateTime.Parse(year1 + "-1-1");
                endDate = DateTime.Parse(year2 + "-12-31");
                lbl_title.Text = "员工" + year1 + "~" + year2 + " 人员入职籍贯统计";
            }

            string[] depts2 = depts.Split(';');
            string[] pro2s2 = pro2s.Split(';');
            string sql = "";
            // Both bounds on joinin are inclusive; the DateTime values go into the SQL as text
            // formatted by DateTime.ToString under the current culture.
            sql = " select dept,province2 from v_profile where   joinin>='" + startDate + "' and joinin<='" + endDate + "'  ";
            DataTable odt = DBHelper.Instance.ExeDataSet(sql).Tables[0];
            DataTable dt = new DataTable();
            // The segment after the last semicolon is left out, so X;Y; gives two rows.
            int pro2Count = pro2s2.Length - 1; 
            int deptCount = depts2.Length;
            DataColumn dtColumn;
            // One label column plus a column per department, again leaving out the last split
            // segment.
            for (int i = -1; i < deptCount - 1; i++)
            {
                if (i == -1)
                {
                    dtColumn = new DataColumn();
                    dtColumn.DataType = System.Type.GetType("System.String");
                    dtColumn.ColumnName = "籍贯";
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
            for (int i = 0; i < pro2Count; i++)
            {
                DataRow toBeInserted = dt.NewRow();
                for (int j = 0; j < deptCount; j++)
                {
                    toBeInserted[j] = "";
                }
                dt.Rows.Add(toBeInserted);
            }

            for (int i = 0; i < pro2Count; i++)
            {
                dt.Rows[i][0] = pro2s2[i];
            }

            string pro2 = "";
            string dept = "";
            for (int i = 0; i < pro2Count; i++)
            {
                for (int j = 1; j < deptCount; j++)
                {
                    pro2 = pro2s2[i]; 
                    dept = depts2[j - 1];
                    DataView dv = new DataView(odt);
                    dv.RowFilter = " province2='" + pro2.Replace("'", "''") + "' and dept='" + dept.Replace("'", "''") + "' ";
                    // Each matching row is one joiner, so the view's row count is the cell value;
                    // zero leaves the cell blank.
                    if (dv.Count > 0)
                        dt.Rows[i][j] = dv.Count.ToString();
                    else
                        dt.Rows[i][j] = "";
                }
            } 
            gv_list.DataSource = dt;
            gv_list.DataBind();
        }
    }
}
