/*
 * When t is del, soft-deletes the hr_profiles rows for a comma-separated list of staff ids and
 * records when and by whom.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
 
 

namespace profile.profile.ajax_profile
{
    public class profile_op : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = SafeIds(Request["id"]);
            string t = Request["t"];
            if (t == "del")
            {
                // getdate() stamps the server time. The user name from UserHelper has its single
                // quotes doubled before going into the literal, and a null name is stored as ''.
                DBHelper.Instance.ExeNonquery(" update hr_profiles set isdelete=1, deletedate=getdate(), deleteuser='" + (UserHelper.GetUserName ?? "").Replace("'", "''") + "' where staffid in (" + id + ")");
            }
        }

        private static string SafeIds(string ids)
        {
            if (ids == null)
            {
                return "";
            }
            return string.Join(",", ids.Split(',').Select(x => x.Trim()).Where(x => { int n; return int.TryParse(x, out n); }));
        }
    }
}
