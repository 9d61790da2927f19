/*
 * Builds a monthly course calendar. The first load picks a month from the "dt" query value or the
 * current month. It exposes year and month to the page and loads that month's courses from
 * hr_courses into a client-side records array. The previous and next buttons carry neighbouring
 * dates and reload the page with one of them as "dt".
 */
using DNHelper;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.profile
{
    public partial class learning_course : System.Web.UI.Page
    {
        /// <summary>
        /// Public so the markup can read them; the first load overwrites these defaults, and day is
        /// always set to 1.
        /// </summary>
        public int year = 2000;
        public int month = 1;
        public int day = 1;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Formatting with "-01" and parsing back gives midnight on the first of the
                // current month.
                DateTime dt = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-01"));
                string Date = "";
                string strPrevDate = "";
                string strNextDate = "";
                if (Request.QueryString["dt"] != null)
                {
                    // A supplied date is used as given, not moved to the first of its month;
                    // AddMonths then clamps the day when the target month is shorter.
                    dt = DateTime.Parse(Server.UrlDecode(Request.QueryString["dt"]));
                    Date = dt.ToString("yyyy-MM-dd");
                    strPrevDate = dt.AddMonths(-1).ToString("yyyy-MM-dd");
                    strNextDate = dt.AddMonths(1).ToString("yyyy-MM-dd");
                }
                else
                {
                    Date = dt.ToString("yyyy-MM-dd");
                    strPrevDate = dt.AddMonths(-1).ToString("yyyy-MM-dd");
                    strNextDate = dt.AddMonths(1).ToString("yyyy-MM-dd");
                }
                this.year = dt.Year;
                this.month = dt.Month;
                this.day = 1;

                // The neighbouring dates travel in the buttons' CommandArgument, which is how the
                // click handlers know where to go.
                btn_prev.CommandArgument = strPrevDate;
                btn_next.CommandArgument = strNextDate;

                // DATEDIFF in months equal to zero keeps courses in the same calendar month as
                // Date; style 112 turns each course date into yyyymmdd text.
                string sql = "  select id as cid,  CONVERT(varchar(8) , coursedate, 112 ) as thedt , coursename+'('+teacher+' '+place+')' AS coursename from   hr_courses where DATEDIFF(m,coursedate,'" + Date + "')=0  ";

                DataSet ds1 = DBHelper.Instance.ExeDataSet(sql);
                string js = JsonHelper.DateTableToJson(ds1.Tables[0]);

                // An empty result still defines records as an empty array, so client script can
                // always read it.
                if (js == "")
                {
                    this.Page.RegisterClientScriptBlock("json", "<script>var records=[];</script>");
                }
                else
                {
                    this.Page.RegisterClientScriptBlock("json", "<script>var records=" + js + "</script>");
                }
            }
        }

        protected void btn_prev_Click(object sender, EventArgs e)
        {
            // The argument is in yyyy-MM-dd form, so fixed positions 0, 5 and 8 pick out year,
            // month and day, which are joined back into the same form.
            string str = ((Button)sender).CommandArgument;
            string yy = str.Substring(0, 4);
            string mm = str.Substring(5, 2);
            string dd = str.Substring(8, 2);
            Response.Redirect("learning_course.aspx?dt=" + Server.UrlEncode(yy + "-" + mm + "-" + dd));
        }
        protected void btn_next_Click(object sender, EventArgs e)
        {
            string str = ((Button)sender).CommandArgument;
            string yy = str.Substring(0, 4);
            string mm = str.Substring(5, 2);
            string dd = str.Substring(8, 2);
            Response.Redirect("learning_course.aspx?dt=" + Server.UrlEncode(yy + "-" + mm + "-" + dd));
        }
    }
}
