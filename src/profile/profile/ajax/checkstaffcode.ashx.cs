/*
 * Answers a username lookup by writing how many hr_profiles rows have that staffcode. An empty
 * value writes nothing.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
 
 

namespace profile.profile.ajax
{
    public class checkstaffcode : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string staffcode = Request["username"];
            if (staffcode != "")
            {
                // Single quotes are doubled to keep the value inside the literal. A missing
                // parameter passes the check above and is counted as ''.
                string sqlstr = " select COUNT(*) from hr_profiles where staffcode='" + (staffcode ?? "").Replace("'", "''") + "' ";
                object idcount = DBHelper.Instance.ExeScalar(sqlstr);
                Response.Write(idcount.ToString());
            }
            
        }
    }
}
