/*
 * Prints one month of the training calendar. It parses the dt query value, shows its year and
 * month, loads the course sessions in that month and writes them into the page as a JavaScript
 * array named records for the client to draw.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

namespace profile.profile
{
    public partial class print_calendar : System.Web.UI.Page
    {
        public DateTime dt = DateTime.Now;
        public string current = "";
        public int _year = 2000;
        public int _month = 1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing or unparseable dt value throws, so callers must always pass it.
            dt = DateTime.Parse(Request.QueryString["dt"]);
            lbl_dt.Text = dt.ToString("yyyy年MM月");
            current=dt.ToString("yyyy-MM-dd");
            _year = dt.Year;
            _month = dt.Month;
            // DATEDIFF in months equal to 0 keeps the sessions in the same calendar month as dt.
            // Style 112 turns each date into an eight-digit yyyymmdd string.
            string sql = "  select id as cid,  CONVERT(varchar(8) , datetime, 112 ) as thedt , coursename+'('+place+')' AS coursename from  hr_courses_detail where DATEDIFF(m,datetime,'" + current + "')=0  ";


            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            string jsonstr = JsonHelper.DateTableToJson(ds.Tables[0]);



            // An empty result still defines records as an empty array, so the client script always
            // has the variable.
            if (jsonstr == "")
            {
                this.RegisterClientScriptBlock("json", "<script>var records=[];</script>");
            }
            else
            {
                this.RegisterClientScriptBlock("json", "<script>var records=" + jsonstr + "</script>");
            }


        }
    }
}
