using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace profile.profile
{
    public class learning_course : System.Web.UI.Page
    {
        protected Button btn_prev;
        protected Button btn_next;

        public int year = 2000;
        public int month = 1;
        public int day = 1;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
            
                DateTime selecteddt = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-01"));
                string selecteddate = "";
                string prevdate = "";
                string nextdate = "";

                if (Request.QueryString["dt"] != null)
                {
                    selecteddt = DateTime.Parse(Server.UrlDecode(Request.QueryString["dt"]));
                    selecteddate = selecteddt.ToString("yyyy-MM-dd");
                    prevdate = selecteddt.AddMonths(-1).ToString("yyyy-MM-dd");
                    nextdate = selecteddt.AddMonths(1).ToString("yyyy-MM-dd");
                }
                else
                {
                    selecteddate = selecteddt.ToString("yyyy-MM-dd");
                    prevdate = selecteddt.AddMonths(-1).ToString("yyyy-MM-dd");
                    nextdate = selecteddt.AddMonths(1).ToString("yyyy-MM-dd");
                }

                year = selecteddt.Year;
                month = selecteddt.Month;
                day = 1;
                this.btn_prev.CommandArgument = prevdate;
                this.btn_next.CommandArgument = nextdate;


               
                string strSql = "  select id as cid,  CONVERT(varchar(8) , datetime, 112 ) as thedt , coursename+'('+place+')' AS coursename from \r\n "
               + "\r\n  hr_courses_detail where DATEDIFF(m,datetime,'"+selecteddate+"')=0  "
 
 + "\r\n \r\n  \r\n";
                DataSet ds = DBHelper.Instance.ExeDataSet(strSql);

                string s = JsonHelper.DateTableToJson(ds.Tables[0]);

                if (s == "")
                {
                    this.Page.RegisterClientScriptBlock("json", "<script>var records=[];</script>");
                }
                else
                {
                    this.Page.RegisterClientScriptBlock("json", "<script>var records=" + s + "</script>");
                }
            }
        }

        protected void btn_prev_Click(object sender, EventArgs e)
        {
            string selecteddate = ((Button)sender).CommandArgument;


            string y = selecteddate.Substring(0, 4);
            string m = selecteddate.Substring(5, 2);
            string d = selecteddate.Substring(8, 2);


            Response.Redirect("learning_course.aspx?dt=" + Server.UrlEncode(y + "-" + m + "-" + d));
        }

        protected void btn_next_Click(object sender, EventArgs e)
        {
            string selecteddate = ((Button)sender).CommandArgument;


            string y = selecteddate.Substring(0, 4);
            string m = selecteddate.Substring(5, 2);
            string d = selecteddate.Substring(8, 2);

            Response.Redirect("learning_course.aspx?dt=" + Server.UrlEncode(y + "-" + m + "-" + d));
        }
    }
}
