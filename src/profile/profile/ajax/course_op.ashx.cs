using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
 
 

namespace profile.profile.ajax
{
    public class course_op : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string username = UserHelper.GetUserName;
            string courseno = Server.UrlDecode(Request["courseno"]);
            string day = Server.UrlDecode(Request["day"]);
            string name = Server.UrlDecode(Request["name"]);
            SqlParameter[] parms = {
                               new SqlParameter("@courseno",courseno),
new SqlParameter("@day",day),
new SqlParameter("@name",name),
new SqlParameter("@opusername",username ?? "")
                           };
            if (name == "del")
	        {
                DBHelper.Instance.ExeNonquery("delete from hr_courses_detail where courseno=@courseno and datetime=@day", parms); 
	        }
            else
            {
                string strsql = " if not exists ( select * from hr_courses_detail where courseno=@courseno and datetime=@day)\r\n\r\n begin \r\n" +
            "insert into hr_courses_detail (faceto,coursetype,courseno,coursename,purpose,during,types,organize,teacher,fee,number,place,opusername,datetime)\r\n" +
            "select faceto,coursetype,courseno,coursename,purpose,during,types,organize,teacher,fee,number,place,@opusername,@day from hr_courses where courseno=@courseno  end";
                DBHelper.Instance.ExeNonquery(strsql, parms);
            }
        }
    }
}
