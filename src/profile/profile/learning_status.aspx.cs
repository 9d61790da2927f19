/*
 * Training statistics for a date range that defaults to the last six months up to today. Bind
 * builds one WHERE clause from the course name, department and date filters and runs two queries
 * in one batch. The first returns one row per course number and date, and its row count fills
 * lbl_coursenum. The second counts participants per department for gv_list, and those counts are
 * summed into lbl_num.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.profile
{
    public partial class learning_status : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                txt_from.Text = DateTime.Now.AddMonths(-6).ToString("yyyy-MM-dd");
                txt_to.Text = DateTime.Now.ToString("yyyy-MM-dd");
                Bind();
            }
        }

        protected void btn_search_Click(object sender, EventArgs e)
        {
            Bind();
        }

        public void Bind()
        {
            string where = " where 1=1";

            if (txt_coursename.Text != "")
            {
                where = where + " and coursename like '%" + txt_coursename.Text.Replace("'", "''") + "%'";
            }
            if (txt_dept.Text != "")
            {
                where = where + " and hr_course_users.dept like '%" + txt_dept.Text.Replace("'", "''") + "%'";

            }
            if (txt_from.Text != "")
            {
                where = where + " and coursedate>='" + txt_from.Text.Replace("'", "''") + "'";
            }
            // The end date is moved forward one day and compared with < so that the whole end day
            // counts.
            if (txt_to.Text != "")
            {
                where = where + " and coursedate<'" + DateTime.Parse(txt_to.Text).AddDays(1) + "'";
            }

            // Grouping by course number and date makes each row one distinct session, so the row
            // count is the number of sessions.
            string sql = " select  cno,coursedate from hr_course_users left join hr_courses on  hr_courses.id=hr_course_users.lid " + where + " group by cno ,coursedate ";

            sql = sql + " select count(*) c,hr_course_users.dept from  hr_course_users left join hr_courses on  hr_courses.id=hr_course_users.lid  " + where + "  group by hr_course_users.dept   ";
            var ds = DBHelper.Instance.ExeDataSet(sql);
            // If the first table is missing, the session count falls back to 0.
            try
            {
                lbl_coursenum.Text = ds.Tables[0].Rows.Count.ToString();
            }
            catch
            {
                lbl_coursenum.Text = "0";
            }
            gv_list.DataSource = ds.Tables[1];
            gv_list.DataBind();
            try
            {
                int sum = 0;
                // Total participants is the sum of the per-department counts, so counts of 5 and 7
                // give 12; any failure while reading them shows 0.
                foreach (DataRow dr in ds.Tables[1].Rows)
                {
                    sum = sum + int.Parse(dr["c"].ToString());
                }
                lbl_num.Text = sum + "";
            }
            catch
            {
                lbl_num.Text = "0";
            }

        }
    }
}
