/*
 * Renders one month of course sessions for a client-side calendar. On first load, Page_Load picks
 * the month from the dt query value or the current month. It then queries hr_courses_detail for
 * sessions in that month and emits them as a script variable named records, while the public year,
 * month and day fields take the chosen month. The prev and next buttons carry dates one month away
 * in CommandArgument. Their click handlers redirect back here with that date, so each month change
 * is a fresh request with a new dt.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace profile.profile
{
    public class learning_calendar : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Button btn_prev;
        protected System.Web.UI.WebControls.Button btn_next;



        public int year = 2000;
        public int month = 1;
        public int day = 1;
        public DateTime dt = DateTime.Now;


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {

                // Formatting as yyyy-MM-01 and parsing back drops the day and time, leaving the
                // first of the current month.
                dt = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-01"));
                string txtdate = "";
                string prev = "";
                string next = "";
                if (Request.QueryString["dt"] != null)
                {
                    // A supplied dt keeps its day, so prev and next land on the same day of the
                    // neighbouring months. AddMonths clamps to the month's last day, so the 31st
                    // moving into a 30-day month becomes the 30th.
                    dt = DateTime.Parse(Server.UrlDecode(Request.QueryString["dt"]));
                    txtdate = dt.ToString("yyyy-MM-dd");
                    prev = dt.AddMonths(-1).ToString("yyyy-MM-dd");
                    next = dt.AddMonths(1).ToString("yyyy-MM-dd");
                }
                else
                {
                    txtdate = dt.ToString("yyyy-MM-dd");
                    prev = dt.AddMonths(-1).ToString("yyyy-MM-dd");
                    next = dt.AddMonths(1).ToString("yyyy-MM-dd");
                }

                year = dt.Year;
                month = dt.Month;
                day = 1;  //forcely set to 1

                btn_prev.CommandArgument = prev;
                btn_next.CommandArgument = next;



                // DATEDIFF in months being 0 matches sessions in the same calendar month and year
                // as txtdate. Style 112 formats thedt as yyyymmdd.
                string sql = "  select id as cid,  CONVERT(varchar(8) , datetime, 112 ) as thedt , coursename+'('+place+')' AS coursename from \r\n" +
                             " \r\n" +
                             "  hr_courses_detail where DATEDIFF(m,datetime,'" + txtdate + "')=0  \r\n" +
                             " \r\n" +
                             "  \r\n";

                System.Data.DataSet ds = DBHelper.Instance.ExeDataSet(sql);
                string jsonstr = JsonHelper.DateTableToJson(ds.Tables[0]);

                // Both branches define records, so the script sees an empty array when the
                // conversion returns an empty string.
                if (jsonstr == "")
                {
                    this.Page.RegisterClientScriptBlock("json", "<script>var records=[];</script>");
                }
                else
                {
                    this.Page.RegisterClientScriptBlock("json", "<script>var records=" + jsonstr + "</script>");
                }

            }
        }


        /// <summary>
        /// CommandArgument is yyyy-MM-dd, so characters 0–3, 5–6 and 8–9 are year, month and day.
        /// Rejoining them with hyphens gives the same string back for the redirect.
        /// </summary>
        protected void btn_prev_Click(object sender, EventArgs e)
        {
            string txt = ((Button)sender).CommandArgument;
            string Txt_year = txt.Substring(0, 4);
            string Txt_month = txt.Substring(5, 2);
            string Txt_day = txt.Substring(8, 2);


            Response.Redirect("learning_calendar.aspx?dt=" + Server.UrlEncode(Txt_year + "-" + Txt_month + "-" + Txt_day));
        }

        /// <summary>
        /// These are the same steps as btn_prev_Click, using the later date.
        /// </summary>
        protected void btn_next_Click(object sender, EventArgs e)
        {
            string txt = ((Button)sender).CommandArgument;
            string Txt_year = txt.Substring(0, 4);
            string Txt_month = txt.Substring(5, 2);
            string Txt_day = txt.Substring(8, 2);


            Response.Redirect("learning_calendar.aspx?dt=" + Server.UrlEncode(Txt_year + "-" + Txt_month + "-" + Txt_day));
        }





    }
}
