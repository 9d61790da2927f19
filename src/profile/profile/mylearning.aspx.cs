/*
 * Lists the courses the current staff member is enrolled in. It joins hr_courses to
 * hr_course_users and binds the rows to a repeater on the first load.
 */
using DNHelper;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.profile
{
    public partial class mylearning : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                string sql = "";
                string uid = ProfileHelper.GetStaffId();

                // Enrollment rows link to courses through lid, and style 23 formats the course
                // date as yyyy-mm-dd.
                sql += @" select hr_courses.id, hr_course_users.id as recordid,  uid as staffid,types, courseno,  CONVERT(varchar(10), coursedate, 23) as  begintime ,coursename,coursetype,teacher,place from hr_courses  inner join hr_course_users on hr_courses.id=hr_course_users.lid  where uid =" + uid + "; ";

                var ds = DBHelper.Instance.ExeDataSet(sql);
                rpt_learning.DataSource = ds;
                rpt_learning.DataBind();
            }
        }
    }
}
