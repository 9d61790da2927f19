/*
 * Shows the courses a staff member attended, with the member's name. One batch returns two result
 * sets: course rows joined through hr_course_users where uid equals the staff id, with the course
 * date formatted as yyyy-mm-dd, and the profile's display name. The query runs on every request,
 * postbacks included.
 */
using System;
using System.Web.UI.WebControls;

namespace profile.profile
{

    public partial class staff_staff_edu2 : System.Web.UI.Page
    {
        /// <summary>
        /// Defaults to "0" when the query string has no staffid.
        /// </summary>
        public string staffid = "0";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["staffid"] != null)
            {
                staffid = Request.QueryString["staffid"];
            }


            string sql = "";
            sql += " select hr_courses.id, hr_course_users.id as recordid,  uid as staffid,types, courseno,  CONVERT(varchar(10), coursedate, 23) as  begintime ,coursename,coursetype,teacher,place from hr_courses " +
                        " inner join hr_course_users on hr_courses.id=hr_course_users.lid  where uid =@staffid; ";
            sql += "  select displayname from hr_profiles where staffid=@staffid";
            System.Data.DataSet ds = new System.Data.DataSet();
            using (System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(sql, Helper.GetCon()))
            {
                da.SelectCommand.Parameters.AddWithValue("@staffid", staffid);
                da.Fill(ds);
            }
            rpt_learning.DataSource = ds.Tables[0];
            rpt_learning.DataBind();

            // The name comes from the second result set; a staff id with no profile row makes
            // Rows[0] throw.
            lbl_name.Text = ds.Tables[1].Rows[0][0].ToString();

        }
    }
}
