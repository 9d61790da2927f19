/*
 * Deletes the hr_docs row whose id arrives in the query string.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace profile.profile.ajax
{
    public partial class del_doc : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string strSql = "";
            strSql = " delete from hr_docs where   id=" + SqlIdList(Request.QueryString["id"]);
            DBHelper.Instance.ExeNonquery(strSql);
        }

        /// <summary>
        /// Keeps only the comma-separated parts that parse as a 64-bit integer, so "3,x,5" becomes
        /// "3,5" and a null or empty input becomes an empty string.
        /// </summary>
        private static string SqlIdList(string ids)
        {
            return string.Join(",", (ids ?? "").Split(',').Where(s => { long n; return long.TryParse(s, out n); }));
        }
    }
}
