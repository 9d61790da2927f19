/*
 * Adds or removes one day's entry for a course in hr_courses_detail, driven by courseno, day and
 * name request values. The name value "del" deletes that day's entry. Any other value copies the
 * course's fields from hr_courses into a new entry for that day, unless one already exists.
 */
using DNHelper;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.profile.ajax
{
    public partial class course_op : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string opuser = UserHelper.GetUserName;

            string courseno = Server.UrlDecode(Request["courseno"]);
            string day = Server.UrlDecode(Request["day"]);
            string name = Server.UrlDecode(Request["name"]);


            // The same parameter set serves both statements; a null operator name is sent as an
            // empty string.
            var pms = new System.Data.SqlClient.SqlParameter[]{
                   new System.Data.SqlClient.SqlParameter("@courseno", courseno) ,
                   new System.Data.SqlClient.SqlParameter("@day", day) ,
                   new System.Data.SqlClient.SqlParameter("@name", name) ,
                   new System.Data.SqlClient.SqlParameter("@opuser", opuser ?? "") 
                };

            if (name == "del")
            {
                // Parsing makes a day value that is not a date throw before the delete runs.
                DateTime.Parse(day);
                DBHelper.Instance.ExeNonquery("delete from hr_courses_detail where courseno=@courseno and datetime=@day", pms);
            }
            else
            {
                // The existence check stops a second entry for the same course and day. The insert
                // copies every hr_courses row with this course number and stamps each with the
                // operator and the day.
                string sql = @" if not exists ( select * from hr_courses_detail where courseno=@courseno and datetime=@day)

 begin 
insert into hr_courses_detail (faceto,coursetype,courseno,coursename,purpose,during,types,organize,teacher,fee,number,place,opusername,datetime)
select faceto,coursetype,courseno,coursename,purpose,during,types,organize,teacher,fee,number,place,@opuser,@day from hr_courses where courseno=@courseno  end";

                DBHelper.Instance.ExeNonquery(sql, pms);
            }
        }
    }
}
