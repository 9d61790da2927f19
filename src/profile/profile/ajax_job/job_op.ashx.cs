/*
 * Applies a batch action to hr_jobs rows whose ids arrive as a comma-separated list. del
 * soft-deletes them, zz sets iszz and a fixed jianlistatus, and moveto sets jianlistatus to one of
 * six fixed values chosen by groupid. Other t values do nothing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
 
 

namespace profile.profile.ajax_job
{
    public class job_op : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // id may hold several ids, so "4,9" updates both rows in one statement. Entries that
            // are not integers are dropped first.
            string id = SafeIds(Request["id"]);
            string t = Request["t"];
            if (t == "del")
            {
               DBHelper.Instance.ExeNonquery(" update hr_jobs set isdelete=1 where id in (" + id + ")");
            }
            else if (t == "zz")
            {
                DBHelper.Instance.ExeNonquery(" update hr_jobs set iszz=1, jianlistatus='正式工' where id in (" + id + ")");
            }
            else if (t == "moveto")
            {
                string groupid = Request["groupid"];
                // groupid values 1 to 6 each map to one status text. Anything else falls to
                // default and no statement runs.
                switch (groupid)
                {
                    case "1":
                        DBHelper.Instance.ExeNonquery(" update hr_jobs set jianlistatus='初筛有意向' where id in (" + id + ")");
                        break;
                    case "2":
                        DBHelper.Instance.ExeNonquery(" update hr_jobs set jianlistatus='第一轮面试' where id in (" + id + ")");
                        break;
                    case "3":
                        DBHelper.Instance.ExeNonquery(" update hr_jobs set jianlistatus='第二轮面试' where id in (" + id + ")");
                        break;
                    case "4":
                        DBHelper.Instance.ExeNonquery(" update hr_jobs set jianlistatus='第三轮面试' where id in (" + id + ")");
                        break;
                    case "5":
                        DBHelper.Instance.ExeNonquery(" update hr_jobs set jianlistatus='淘汰' where id in (" + id + ")");
                        break;
                    case "6":
                        DBHelper.Instance.ExeNonquery(" update hr_jobs set jianlistatus='录用' where id in (" + id + ")");
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Splits on commas, trims each piece and keeps those that int.TryParse accepts, so " 4
        /// ,a,,7" becomes "4,7". A null input returns an empty string.
        /// </summary>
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
