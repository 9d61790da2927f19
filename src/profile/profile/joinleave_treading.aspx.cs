/*
 * Builds monthly join and leave counts for one year, optionally for one work city. Bind loads
 * every join date and leave date in the chosen year from v_profile into two data sets, and
 * GetJoininCount and GetLeaveCount count rows per month from them in memory. The city comes from
 * the query string, and changing the year reloads both sets.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

namespace profile.profile
{
    public partial class joinleave_treading : System.Web.UI.Page
    {
        /// <summary>
        /// Fields start empty on every request; Tables[0] exists only after Bind has run in that
        /// same request.
        /// </summary>
        private DataSet joinDs = new DataSet();
        private DataSet leaveDs = new DataSet();
        private DataSet rateDs = new DataSet();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                txt_workcity.Text = Server.UrlDecode(Request.QueryString["workcity"] ?? "");

               
                //初始化年
                //初始化当前年
                ReportingHelper.InitYear(rbl_years);

                txt_year.Text = rbl_years.Text = DateTime.Now.Year + "";

                Bind();
            }
        }

        protected void rbl_years_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }

        public void Bind()
        {
            if (txt_workcity.Text.Length > 10)
            {
                // A city longer than ten characters is cut to its first eight.
                txt_workcity.Text = txt_workcity.Text.Substring(0, 8) ;
            }
            txt_year.Text = rbl_years.Text;

            // DATEDIFF(year, date, 'yyyy-1-1') = 0 keeps only dates in the same calendar year as
            // that first of January.
            string dt = int.Parse(rbl_years.Text) + "-1-1";

            string joinsql = "";
            string leavesql = "";
            if (txt_workcity.Text != "")
            {
                // Doubling single quotes keeps the city inside the SQL string literal of the LIKE
                // pattern.
                string workcity = txt_workcity.Text.Replace("'", "''");
                joinsql = " select joinin from v_profile where DATEDIFF(year,joinin, '" + dt + "' )=0 and workcity like '%" + workcity + "%'  ";
                leavesql = " select leavedate from v_profile where DATEDIFF(year,leavedate, '" + dt + "' )=0  and workcity like '%" + workcity + "%'  ";
            }
            else
            {
                joinsql = " select joinin from v_profile where DATEDIFF(year,joinin, '" + dt + "' )=0  ";
                leavesql = " select leavedate from v_profile where DATEDIFF(year,leavedate, '" + dt + "' )=0 ";
            }

            joinDs = DBHelper.Instance.ExeDataSet(joinsql);
            leaveDs = DBHelper.Instance.ExeDataSet(leavesql);
        }

        public int GetJoininCount(object month)
        {
            // Each month is a half-open range. For 2024 and month 12, s is "2024-12-1" and e is 1
            // January 2025 as formatted by the current culture, so a date equal to e is excluded.
            string s = rbl_years.Text + "-" + month + "-1";
            string e;
            DateTime d = DateTime.Parse(s);
            d = d.AddMonths(1);
            e = d.ToString();
            DataView dv = new DataView(joinDs.Tables[0]);

            dv.RowFilter = "  joinin>='" + s + "' and joinin<'" + e + "'";

            return dv.Count;
        }

        public int GetLeaveCount(object month)
        {
            string s = rbl_years.Text + "-" + month + "-1";
            string e;
            DateTime d = DateTime.Parse(s);
            d = d.AddMonths(1);
            e = d.ToString();
            DataView dv = new DataView(leaveDs.Tables[0]);

            dv.RowFilter = "  leavedate>='" + s + "' and leavedate<'" + e + "'";

            return dv.Count;
        }
    }
}
