/*
 * Builds a grid of leavers counted by leave reason and department, over whole years or a month
 * range chosen by timetype. One grouped query counts v_profile rows by department and leavereason
 * within the inclusive leavedate range. Each grid cell then copies the count of its matching pair
 * through a DataView filter. Rows follow the semicolon list in reasons and columns follow the list
 * in depts.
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
    public class stat_by_reason : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Label lbl_title;
        protected GridView gv_list;

        private string timetype = "";
        private string year1 = "";
        private string year2 = "";
        private string depts = "";
        private string reasons = "";

        protected void Page_Load(object sender, EventArgs e)
        { 
            timetype = Request["timetype"];
            year1 = Request["year1"];
            year2 = Request["year2"];
            depts = Server.UrlDecode(Request["depts"]);
            reasons = Server.UrlDecode(Request["reasons"]);
            if (timetype == "year")
            {
                BindLeaveYear();
            }
            if (timetype == "month")
            {
                // Month mode is the same binder with isMonth set; only the date range and title
                // differ.
                BindLeaveYear(true);
            }
        }

        public void BindLeaveYear(bool isMonth = false)
        {
            DateTime startDate;
            DateTime endDate;
            if (isMonth)
            {
                // year1 and year2 are full dates here; the end becomes the last day of its month,
                // for example 2021-06-01 becomes 2021-06-30.
                startDate = DateTime.Parse(year1);
                endDate = DateTime.Parse(year2);
                endDate= endDate.AddMonths(1);
                endDate = endDate.AddDays(-1); 
                lbl_title.Text = "员工" + startDate.ToString("yyyy-M") + "~" + endDate.ToString("yyyy-M") + " 人员离职原因数量统计";
            }
            else
            {
                startDate = DateTime.Parse(year1 + "-1-1");
                endDate = DateTime.Parse(year2 + "-12-31");
                lbl_title.Text = "员工" + year1 + "~" + year2 + " 人员离职原因数量统计";
            }

            string[] depts2 = depts.Split(';');
            string[] reasons2 = reasons.Split(';');
            string sql = "";
            // The period is not a grouping key, so every leave in the range adds to one count per
            // department and reason.
            sql = " select dept,leavereason,COUNT(*) count from v_profile where   leavedate>='" + startDate + "' and leavedate<='" + endDate + "'  group by dept, leavereason ";

            DataTable odt = DBHelper.Instance.ExeDataSet(sql).Tables[0];
            DataTable dt = new DataTable();
            // The segment after the last semicolon is dropped, so R1;R2; yields two reason rows.
            int reasonCount = reasons2.Length - 1; 
            int deptCount = depts2.Length;
            DataColumn dtColumn;
            // A 离职原因 label column plus one column per department, omitting the last split segment.
            for (int i = -1; i < deptCount - 1; i++)
            {
                if (i == -1)
                {
                    dtColumn = new DataColumn();
                    dtColumn.DataType = System.Type.GetType("System.String");
                    dtColumn.ColumnName = "离职原因";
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
            for (int i = 0; i < reasonCount; i++)
            {
                DataRow toBeInserted = dt.NewRow();
                // All cells start blank, and pairs without leavers keep the empty string.
                for (int j = 0; j < deptCount; j++)
                {
                    toBeInserted[j] = "";
                }
                dt.Rows.Add(toBeInserted);
            }

            for (int i = 0; i < reasonCount; i++)
            {
                dt.Rows[i][0] = reasons2[i];
            }

            string reason = "";
            string dept = "";
            for (int i = 0; i < reasonCount; i++)
            {
                for (int j = 1; j < deptCount; j++)
                {
                    reason = reasons2[i]; 
                    dept = depts2[j - 1];
                    DataView dv = new DataView(odt);
                    // Grouping gives at most one row per reason and department, so the first
                    // match's count is used; quotes are doubled for the filter syntax.
                    dv.RowFilter = " leavereason='" + reason.Replace("'", "''") + "' and dept='" + dept.Replace("'", "''") + "' ";
                    if (dv.Count > 0)
                        dt.Rows[i][j] = dv[0]["count"].ToString();
                } 
            } 
            gv_list.DataSource = dt;
            gv_list.DataBind();
        }
    }
}
