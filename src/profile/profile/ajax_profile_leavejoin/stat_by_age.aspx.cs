/*
 * Builds a table of how many staff joined in a period, split by department and by age at joining.
 * Page_Load reads the period and the ';'-separated department and age-band lists from the request.
 * BindLeaveYear then queries counts per department and exact age from v_profile. It folds them
 * into one row per age band and one column per department, and binds the result to gv_list. Only a
 * timetype of year or month binds anything.
 */
using System;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace profile.profile.ajax_profile_leavejoin
{
    public partial class stat_by_age : System.Web.UI.Page
    {
        /// <summary>
        /// Request values shared by Page_Load and BindLeaveYear; Page_Load sets them before it
        /// calls the bind.
        /// </summary>
        string timetype = "", year1 = "", year2 = "", depts = "",ages="";

        protected void Page_Load(object sender, EventArgs e)
        {
            timetype = Request["timetype"];

            year1 = Request["year1"];
            year2 = Request["year2"];
            depts = Server.UrlDecode(Request["depts"]);
            ages = Server.UrlDecode(Request["ages"]);

            if (timetype == "year")
            {
                BindLeaveYear();
            }
            if (timetype == "month")
            {
                BindLeaveYear(true);
            }
        }


        /// <summary>
        /// 绑定年龄段到岗人员
        /// </summary>
        public void BindLeaveYear(bool isMonth = false)
        {
            DateTime s, e;
            // In month mode a month value such as year2 parses to the first day of its month.
            // Adding one month and subtracting one day moves e to that month's last day, so the
            // range covers the whole of year2's month.
            if (isMonth)
            {
                s = DateTime.Parse(year1);
                e = DateTime.Parse(year2);
                e = e.AddMonths(1);
                e = e.AddDays(-1);
                lbl_title.Text = "员工" + s.ToString("yyyy-M") + "~" + e.ToString("yyyy-M") + " 人员入职年龄段分布";
            }
            else
            {
                // Year mode spans January 1 of year1 to December 31 of year2.
                s = DateTime.Parse(year1 + "-1-1");
                e = DateTime.Parse(year2 + "-12-31");
                lbl_title.Text = "员工" + year1 + "~" + year2 + " 人员入职年龄段分布";
            }

            //部门数据
            string[] deptList = depts.Split(';');
            string[] ageList = ages.Split(';');
            string strsql = "";
            // Age is the year difference, minus one when the birthday anniversary falls after
            // joinin. For example, someone born in June who joins in March thirty calendar years
            // later gets 30 - 1 = 29.
            strsql = @"
select dept,
COUNT(*) count,
DATEDIFF(year,birthday,joinin)-(case when DATEADD(year,DATEDIFF(year,birthday,joinin),birthday)>joinin then 1 else 0 end) as age 
 from v_profile where  joinin>='" + s + "' and joinin<='" + e + @"'  
 group by dept, DATEDIFF(year,birthday,joinin)-(case when DATEADD(year,DATEDIFF(year,birthday,joinin),birthday)>joinin then 1 else 0 end)   
";
            DataTable mdt = DBHelper.Instance.ExeDataSet(strsql).Tables[0];

            DataTable dt = new DataTable();

            // The last entry of each ';' list gets no row or column. For example, depts "A;B;"
            // splits into three entries, giving c_count 3 and the columns 年龄段, A and B.
            int r_count = ageList.Length - 1;   //行 年龄段
            int c_count = deptList.Length; //列别 部门
            for (int deptindex = -1; deptindex < c_count - 1; deptindex++)      //动态创建列别
            {
                if (deptindex == -1)
                {
                    DataColumn dtc = new DataColumn();
                    dtc.DataType = System.Type.GetType("System.String");
                    dtc.ColumnName = "年龄段"; dt.Columns.Add(dtc);
                }
                else
                {
                    DataColumn dtc = new DataColumn();
                    dtc.DataType = System.Type.GetType("System.String");
                    dtc.ColumnName = deptList[deptindex];
                    dt.Columns.Add(dtc);
                }
            }

            for (int i = 0; i < r_count; i++)
            {
                DataRow dr = dt.NewRow();
                for (int j = 0; j < c_count; j++)
                {
                    dr[j] = "";
                }
                dt.Rows.Add(dr);
            }
       
            for (int i = 0; i < r_count; i++)
            {
                 dt.Rows[i][0] = ageList[i];
            }

            //按年龄段扫描
            string filter = ""; string colName = "";
            for (int r = 0; r < r_count; r++)//行扫描
            {
                for (int c = 1; c < c_count; c++)//列扫描
                {
                    colName = deptList[c - 1];
                    filter = getYearFilter(ageList[r]);
               
                    //过滤数据
                    DataView dv = new DataView(mdt); dv.RowFilter = " dept='" + colName.Replace("'", "''") + "' and " + filter;
                    int age_count = 0;
                    foreach (DataRowView drv in dv)
                    {
                        age_count += int.Parse(drv["count"].ToString());
                    }
                    if (age_count == 0)
                    {
                        dt.Rows[r][c] = "";
                    }
                    else
                    {
                        dt.Rows[r][c] = age_count.ToString();
                    }
                }
            }

            gv_list.DataSource = dt;
            gv_list.DataBind();
        }

        /// <summary>
        /// Maps an age-band label to a RowFilter expression on the age column. An unknown label
        /// yields 1=1, which counts every age for that department.
        /// </summary>
        public string getYearFilter(string filter)
        {
            string f = "";

            switch (filter)
            {
                case "20岁以下": f = " ( age<20) "; break;
                case "20-25岁": f = " ( age>=20 and age<=25) "; break;
                case "26-30岁": f = " ( age>=26 and age<=30) "; break;
                case "31-35岁": f = " ( age>=31 and age<=35) "; break;
                case "36-40岁": f = " ( age>=36 and age<=40) "; break;
                case "41-50岁": f = " ( age>=41 and age<=50) "; break;
                case "50岁以上": f = " ( age>50) "; break;
                default: f = " 1=1 "; break;
            }
            return f;
        }
    }
}
