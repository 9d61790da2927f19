/*
 * When t=del, copies the listed staff profiles into hr_profiles2 and then deletes them from
 * hr_profiles.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace profile.profile.ajax_profile
{
    public partial class del_staff : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string strids = SqlIdList(Request["id"]);
            string strt = Request["t"];
            if (strt=="del")
            {
                try
                {
                    // The copy runs first, so each profile is archived before it is removed. If
                    // the insert throws, the delete is skipped and the empty catch hides the
                    // error.
                    DBHelper.Instance.ExeNonquery(" insert into hr_profiles2  select * from hr_profiles where staffid in (" + strids + "); ");
                    DBHelper.Instance.ExeNonquery(" delete from hr_profiles  where staffid in (" + strids + ")");
                }
                catch {}
            }
        }

        private static string SqlIdList(string ids)
        {
            return string.Join(",", (ids ?? "").Split(',').Where(s => { long n; return long.TryParse(s, out n); }));
        }
    }
}
