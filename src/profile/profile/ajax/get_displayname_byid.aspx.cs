/*
 * Looks up one staff profile and writes selected fields, joined by '$', as plain text. Each of the
 * four request keys runs its own query independently. A request that carries several keys gets
 * their results written back to back.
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
    public partial class get_displayname_byid : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // staffid is filtered to numeric parts by SqlIdList; the reply has the form
            // displayname$staffcode.
            if (Request["staffid"] != null)
            {
                string strSql = " select displayname+'$'+staffcode from hr_profiles where staffid=" + SqlIdList(Request["staffid"]);
                string result = DBHelper.Instance.ExeScalar(strSql) + "";
                Response.Write(result);  
            }
            if (Request["staffcode"] != null)
            {
                // Single quotes are doubled so the staff code stays inside its SQL string literal;
                // the reply has the form displayname$staffid.
                string strSql = " select displayname+'$'+ convert(nvarchar(20), staffid) from hr_profiles where staffcode='" + Request["staffcode"].Replace("'", "''") + "'";
                string result = DBHelper.Instance.ExeScalar(strSql) + "";
                Response.Write(result);  
            }
             if (Request["staffcode_leave"] != null)
            {
                // Style 23 formats joinin as yyyy-mm-dd, and a missing joinin is reported as
                // 1900-1-1.
                string strSql = " select displayname+'$'+dept+'$'+title+'$'+ISNULL(convert(nvarchar(100),joinin,23),'1900-1-1') from hr_profiles where staffcode='" + Request["staffcode_leave"].Replace("'", "''") + "'";
                string result = DBHelper.Instance.ExeScalar(strSql) + "";
                Response.Write(result);
            }
             if (Request["staffcode_zz"] != null)
             {
                 string strSql = " select displayname+'$'+dept+'$'+title+'$'+convert(nvarchar(100),zzdate,23) from hr_profiles where staffcode='" + Request["staffcode_zz"].Replace("'", "''") + "'";
                 string result = DBHelper.Instance.ExeScalar(strSql) + "";
                 Response.Write(result);
             }
        }

        /// <summary>
        /// Keeps only the parts that parse as long and rejoins them with commas.
        /// </summary>
        private static string SqlIdList(string ids)
        {
            return string.Join(",", (ids ?? "").Split(',').Where(s => { long n; return long.TryParse(s, out n); }));
        }

    }
}
