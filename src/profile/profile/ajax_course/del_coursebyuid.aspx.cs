/*
 * Deletes the hr_courses rows whose ids arrive as a comma-separated id value.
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
    public partial class del_coursebyuid : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ids = SqlIdList(Request["id"]);
            string strSql = " delete from hr_courses where id in (" + ids + ")";
            DBHelper.Instance.ExeNonquery(strSql);
           
        }

        /// <summary>
        /// Non-numeric parts are discarded, so "4,5,z" yields "4,5" for the IN list.
        /// </summary>
        private static string SqlIdList(string ids)
        {
            return string.Join(",", (ids ?? "").Split(',').Where(s => { long n; return long.TryParse(s, out n); }));
        }

    }
}
