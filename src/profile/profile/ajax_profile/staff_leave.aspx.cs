/*
 * Serves chart data as JSON for one calendar year, given by the year request value. It covers who
 * joined that year, grouped by education, department, province2 or sex, and who left that year,
 * grouped by department or leave reason. Each query returns name/value pairs sorted by count
 * descending, and most are capped at eight rows.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;


namespace profile.profile.ajax_profile
{
    public class staff_leave : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            string sql = "";
            string t = Request["t"];
            string year = Request["year"];

            DataSet ds = new DataSet();

            // Builds the first day of the requested year, so year=N gives 'N-1-1'. DATEDIFF(year,
            // d, cuttime)=0 then holds exactly when d falls in year N.
            string cuttime = (year ?? "").Replace("'", "''") + "-1-1";
            switch (t)
            {
                case "joinstudy":

                    sql = "  select top 8 study as name, count(*) value from v_profile  where  DATEDIFF(year,joinin, '" + cuttime + "' )=0 group by study  order by COUNT(*)  desc  ";

                    break;
                case "joindept":
                    sql = "  select top 8 dept as name, count(*) value from v_profile  where DATEDIFF(year,joinin, '" + cuttime + "' )=0  group by dept  order by COUNT(*)  desc  ";
                    break;
                case "joinprovince2":
                    sql = "  select top 8 province2 as name, count(*) value from v_profile where  DATEDIFF(year,joinin, '" + cuttime + "' )=0  group by province2  order by COUNT(*)  desc  ";

                    break;
                case "joinsex":
                    sql = "  select  sex as  name, count(*) value from v_profile where  DATEDIFF(year,joinin, '" + cuttime + "' )=0  group by sex  order by COUNT(*)  desc  ";

                    break;
                case "leavedept":
                    // Leave figures read hr_profiles directly, keep only rows with status 离职
                    // (left) and are dated by leavedate instead of joinin. This department
                    // breakdown has no row cap.
                    sql = " select  dept as name,  COUNT(*) as value from hr_profiles  where status='离职' and  DATEDIFF(year,leavedate, '" + cuttime + "' )=0  group by dept order  by count(*) desc  ";
                    break;
                case "leavereason":
                    sql = " select top 8 leavereason as name,  COUNT(*) as value from hr_profiles where   status='离职'  and   DATEDIFF(year,leavedate, '" + cuttime + "' )=0 group by leavereason order  by count(*) desc  ";
                    break;
            }

            ds = DBHelper.Instance.ExeDataSet(sql);
            Response.Write(JsonHelper.DateTableToJson(ds.Tables[0]));

        }
    }
}
