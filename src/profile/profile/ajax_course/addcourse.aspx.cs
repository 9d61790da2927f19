/*
 * Enrolls a staff member in a course by copying their name, department, title and staff code from
 * hr_profiles into hr_course_users.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace profile.profile.ajax_course
{
    public partial class addcourse : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string lid = SqlIdList(Request["lid"]);
            string uid = SqlIdList(Request["staffid"]);
            string courseno = (Request["courseno"] ?? "").Replace("'", "''");
            // The exists check inserts at most once for each lid and uid pair, so a repeated call
            // inserts nothing. A staffid with no profile row also inserts nothing, because the
            // SELECT returns no rows.
            string strSql = @"
        
if (not exists(select * from hr_course_users where uid=" + uid + " and lid=" + lid + @"))
begin
 insert into hr_course_users(lid,uid,cno,username,displayname,dept,title,staffcode)
   select '" + lid + "' lid,'" + uid + "' uid,'" + courseno + "' cno, enname , displayname, dept,title,staffcode from hr_profiles where staffid=" + uid+@"
   
end
            ";
            DBHelper.Instance.ExeNonquery(strSql);
        }

        private static string SqlIdList(string ids)
        {
            return string.Join(",", (ids ?? "").Split(',').Where(s => { long n; return long.TryParse(s, out n); }));
        }

    }
}
