/*
 * Acts on hr_jl_database rows in bulk. t=del deletes the listed ids, t=move sets their catid to
 * tocatid, and any other t does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace profile.profile.ajax_job
{
    public partial class del_op : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request["t"] == "del")
            {
                // The id list arrives URL-encoded, so it is decoded before the numeric filter
                // runs.
                string ids = SqlIdList(Server.UrlDecode(Request["id"]));
                string strSql = " delete from hr_jl_database where  id in (" + ids + ") ";
                DBHelper.Instance.ExeNonquery(strSql);
                // Both branches remove the jl_catcount cache entry, because they change which rows
                // exist or which catid those rows carry.
                Cache.Remove("jl_catcount");
            }
            //移动
            if (Request["t"] == "move")
            {
                string ids = SqlIdList(Server.UrlDecode(Request["id"]));
                // tocatid has its single quotes doubled and is written into catid as a quoted text
                // literal.
                string strSql = " update   hr_jl_database set catid='"+(Request["tocatid"] ?? "").Replace("'", "''")+"' where  id in (" + ids + ") ";
                DBHelper.Instance.ExeNonquery(strSql);
                Cache.Remove("jl_catcount");
            }
        }

        private static string SqlIdList(string ids)
        {
            return string.Join(",", (ids ?? "").Split(',').Where(s => { long n; return long.TryParse(s, out n); }));
        }

    }
}
