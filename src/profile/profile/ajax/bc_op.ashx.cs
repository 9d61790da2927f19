/*
 * Writes hr_bc_list entries keyed by staffcode and day from URL-decoded request values. An empty
 * name deletes the entry for that staff member and day. Any other name inserts a new entry or, if
 * one already exists, overwrites its name, color and displayname.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
 
 

namespace profile.profile.ajax
{
    public class bc_op : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string displayname = Server.UrlDecode(Request["displayname"]); 
            string staffcode = Server.UrlDecode(Request["staffcode"]);
            string day = Server.UrlDecode(Request["day"]);
            string name = Server.UrlDecode(Request["name"]);
            string color = Server.UrlDecode(Request["color"]);
          
            SqlParameter[] parms = {
                              new SqlParameter("@displayname",displayname),
new SqlParameter("@staffcode",staffcode),
new SqlParameter("@day",day),
new SqlParameter("@name",name),
new SqlParameter("@color",color)
                           };
            // Only an empty string, not a missing parameter, selects deletion. The same parameter
            // array goes to both statements, although the delete uses only @staffcode and @day.
            if (name == "")
            {
                DBHelper.Instance.ExeNonquery("delete from hr_bc_list where staffcode=@staffcode and datetime=@day",parms);
            }
            else
            {
                // The existence check and the insert or update run as one batch, so the server
                // picks the branch without a second round trip.
                string strsql = " if not exists ( select * from hr_bc_list where staffcode=@staffcode and datetime=@day)\r\n\r\n begin \r\ninsert into hr_bc_list(displayname,staffcode,datetime,name,color) values (@displayname,@staffcode,@day,@name,@color)\r\nend\r\nelse\r\nbegin\r\nupdate hr_bc_list set name=@name , color=@color , displayname=@displayname where  staffcode=@staffcode and datetime=@day \r\nend\r\n";
                DBHelper.Instance.ExeNonquery(strsql, parms);
            }
        }
    }
}
