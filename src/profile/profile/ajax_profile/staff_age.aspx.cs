/*
 * Returns, as JSON, the five departments in v_profile with the most staff, chosen by the t request
 * value. year1 counts staff whose join year is at most one calendar year back, and year5 counts
 * those at least five back. DATEDIFF(year) counts year boundaries crossed, so someone who joined
 * on the last day of the prior year already counts as 1.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;


namespace profile.profile.ajax_profile
{
    public class staff_age : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string sql = "";
            string t = Request["t"];

            DataSet ds = new DataSet();
            switch (t)
            {
                case "year1":
                    sql = " select top 5 dept as name , count(*) as value    from v_profile  where  DATEDIFF(year,joinin,getdate())<=1 group by dept order by count(*)  desc ";
                    break;
                case "year5":
                    sql = " select top 5 dept as name , count(*) as value    from v_profile  where  DATEDIFF(year,joinin,getdate())>=5  group by dept order by count(*)  desc ";
                    break;
                default:
                    break;
            }
            ds = DBHelper.Instance.ExeDataSet(sql);
            Response.Write(JsonHelper.DateTableToJson(ds.Tables[0]));
        }
    }
}
