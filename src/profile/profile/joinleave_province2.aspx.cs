/*
 * Sets up the filter form of a join/leave report by province. On the first request it fills a
 * department checklist from hr_profiles, a year range from last year to this year, hidden month
 * lists, and a sorted province checklist read from a text file. Switching the time type shows the
 * month lists for any value but "year". No report data is queried here.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Data.SqlClient;
using System.Data;

namespace profile.profile
{
    public partial class joinleave_province2 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first GET fills the controls; on postbacks, view state keeps the lists and
            // the user's choices.
            if (!Page.IsPostBack)
            {
                string sql = @" select dept from hr_profiles group  by  dept order  by dept asc ";

                DataSet ds = DBHelper.Instance.ExeDataSet(sql);
                this.cb_depts.DataSource = ds;
                cb_depts.DataBind();

                //开始年
                ReportingHelper.InitYear2(ddl_fromyear);
                ddl_fromyear.Text = (DateTime.Now.Year - 1).ToString();

                //结束年
                ReportingHelper.InitYear2(ddl_toyear);
                ddl_toyear.Text = DateTime.Now.Year.ToString();

                //开始月和结束月
                ReportingHelper.InitMonth2(ddl_frommonth);
                ReportingHelper.InitMonth2(ddl_tomonth);
                // Only the end month gets a default; the start month keeps whatever InitMonth2
                // leaves selected.
                ddl_tomonth.Text = DateTime.Now.Month.ToString();

                ddl_frommonth.Visible = false;
                ddl_tomonth.Visible = false;

                //初始化省份
                var provinces = System.IO.File.ReadAllLines(Server.MapPath("~/app_data/province2.txt"));
                var items = provinces.OrderBy(p => p);

                cb_province2.DataSource = items;
                cb_province2.DataBind();
            }
        }

        protected void ddl_timetypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddl_timetypes.SelectedItem.Value == "year")
            {
                ddl_frommonth.Visible = false;
                ddl_tomonth.Visible = false;
            }
            else
            {
                ddl_frommonth.Visible = true;
                ddl_tomonth.Visible = true;
            }
        }
    }
}
