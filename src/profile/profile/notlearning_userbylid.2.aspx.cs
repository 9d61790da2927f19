/*
 * Lists in-service staff who have not joined the course behind the lid query string, rebinding on
 * every request during PreRender.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.profile
{
    public partial class notlearning_userbylid2 : System.Web.UI.Page
    {
        protected void Page_PreRender(object sender, EventArgs e)
        {
            Bind();
        }

        public void Bind()
        {
            int lid;
            // A non-numeric lid leaves 0, and the course number is then looked up in hr_courses.
            int.TryParse(Request.QueryString["lid"], out lid);
            string courseno = DBHelper.Instance.ExeScalar(" select courseno from hr_courses  where id=" + lid).ToString();

            string sql1 = " select staffid as id,staffcode,displayname,dept,enname, title, status  from hr_profiles  where status='在职' ";
            // Excludes anyone in hr_course_users with that course number, in any session, while
            // status '在职' keeps only in-service staff.
            sql1 = sql1 + " and staffid not in ( select distinct(uid) from hr_course_users where cno='" + courseno.Replace("'", "''") + "') ";
            sql1 += "   order by dept asc ";

            var ds = DBHelper.Instance.ExeDataSet(sql1);
            lv_member.DataSource = ds;
            lv_member.DataBind();

        }
    }
}
