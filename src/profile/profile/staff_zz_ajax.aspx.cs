/*
 * Handles batch actions on hr_data_zz records, chosen by the t parameter. delete_zz deletes the
 * listed ids. iszz marks them confirmed with the current time and user name, then calls
 * Notice.UpdateZz. The id parameter is a URL-decoded, comma-separated list that GetIds reduces to
 * integers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using DNHelper.Database;
namespace profile.profile
{
    public class staff_zz_ajax : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            int userid = UserHelper.GetUserId;
            string username = UserHelper.GetUserName;

            string id = Request["id"];

            string sql = "";

            if (Request["t"] == "delete_zz")
            {
                string ids = GetIds(Server.UrlDecode(Request["id"]));
                sql =  " delete from hr_data_zz where  id in ("+ids+") ";
                DBHelper.Instance.ExeNonquery(sql);
            }

            if (Request["t"] == "iszz")
            {
                string ids = GetIds(Server.UrlDecode(Request["id"]));
                // Single quotes in the name are doubled to keep it inside the SQL literal, and a
                // null name is stored as empty.
                sql = " update hr_data_zz set isok=1, okdate=getdate(),okname='" + (username ?? "").Replace("'", "''") + "'   where  id in (" + ids + ") ";
                DBHelper.Instance.ExeNonquery(sql);
                Notice.UpdateZz();
            }

        }

        /// <summary>
        /// Splits on commas, trims each entry, keeps only those that parse as int and joins them
        /// again, so "3, x,7" becomes "3,7". Input with no valid number gives an empty string and
        /// therefore an empty IN list.
        /// </summary>
        private string GetIds(string ids)
        {
            List<string> list = new List<string>();
            foreach (string s in (ids ?? "").Split(','))
            {
                int n;
                if (int.TryParse(s.Trim(), out n))
                {
                    list.Add(n.ToString());
                }
            }
            return string.Join(",", list);
        }
    }
}
