/*
 * Shows the training courses recorded for one employee, together with the employee's display name.
 * The `staffid` query value is kept only if it parses as a long; otherwise it stays "0". Both
 * selects run in one batch, so the course list and the name arrive as the first and second tables
 * of a single data set.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
 

namespace profile.profile
{
    public partial class staff_staff_edu : System.Web.UI.Page
    {
        protected global::profile.UserControls.staff_bottom staff_bottom;

        public string staffid = "0";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["staffid"] != null)
            {
                long id;
                if (long.TryParse(Request.QueryString["staffid"], out id))
                    staffid = id.ToString();
            }
            
          
            string sql = "";    
            // Style 23 of `CONVERT` formats the course date as `yyyy-mm-dd`.
            sql += " select uid as staffid,types, courseno,  CONVERT(varchar(10), datetime, 23) as  begintime ,coursename,coursetype,teacher,place from hr_courses_detail  inner join hr_learning_users on hr_courses_detail.id=hr_learning_users.lid  where uid =" + staffid  + "; ";
            sql += "  select displayname from hr_profiles where staffid=" + staffid;
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            rpt_learning.DataSource = ds.Tables[0];
            rpt_learning.DataBind();
            // Throws if no profile row exists for this `staffid`, because `Rows[0]` is then
            // missing.
            lbl_name.Text = ds.Tables[1].Rows[0][0].ToString();
        }
    }
}
