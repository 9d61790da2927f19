/*
 * Reports how many employees joined and how many left in each month of a chosen year. `Bind` loads
 * every join date and every leave date for that year into two in-memory data sets. The markup then
 * calls `GetJoininCount` and `GetLeaveCount` once per month, and each call filters those sets
 * without querying the database again. A new page object is created for each request, so `Bind`
 * must run in a request before the count methods read `Tables[0]`.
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

namespace profile.profile
{
    public class staff_data_leave : System.Web.UI.Page
    {
        protected TextBox txt_year;
        protected RadioButtonList rbl_years;

        DataSet joinDs = new DataSet();
        DataSet leaveDs = new DataSet();
        DataSet rateDs = new DataSet();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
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
            txt_year.Text = rbl_years.Text;
            string year=rbl_years.Text+"-1-1";
           // `DATEDIFF(year, …)=0` against January 1 of the selected year keeps rows whose date
           // falls in that calendar year.
           joinDs = DBHelper.Instance.ExeDataSet(" select joinin from v_profile where DATEDIFF(year,joinin, '"+ year +"' )=0");
           leaveDs = DBHelper.Instance.ExeDataSet(" select leavedate from v_profile where DATEDIFF(year,leavedate, '" + year + "' )=0");
        }

        public int GetJoininCount(object month) {


            // The range is half-open, from the first day of the month up to but not including the
            // first day of the next month. For example, month 12 of year Y gives `Y-12-1` up to
            // January 1 of Y+1, because `AddMonths` rolls the year over.
            string month1 = rbl_years.Text + "-" +  month+ "-1";
            DateTime dt = DateTime.Parse(month1);
            dt = dt.AddMonths(1);
            string month2 = dt.ToString();

            DataView dv = new DataView(joinDs.Tables[0]);
            dv.RowFilter = "  joinin>='"+ month1+"' and joinin<'"+  month2 +"'";
            return dv.Count ; 
        }

        public int GetLeaveCount(object month)
        { 
            string month1 = rbl_years.Text + "-" + month + "-1";
            DateTime dt = DateTime.Parse(month1);
            dt = dt.AddMonths(1);
            string month2 = dt.ToString();

            DataView dv = new DataView(leaveDs.Tables[0]);
            dv.RowFilter = "  leavedate>='" + month1 + "' and leavedate<'" + month2 + "'";
            return dv.Count; 
        }

 
 
    }
}
