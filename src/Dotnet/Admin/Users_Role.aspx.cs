/*
 * Adds and deletes roles in users_roles, and drops the "role" cache entry on every postback so
 * cached role data is rebuilt after a change.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dotnet.Admin
{
    public partial class Users_Role : System.Web.UI.Page
    {
        private string sql = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (this.Page.IsPostBack)
            {
                Cache.Remove("role");
            }
        }
        protected void lb_delete_Click(object sender, EventArgs e)
        {
            // Only integer ids from hf_ids reach the in-list.
            string ids = SafeIds(Request["hf_ids"]);

            sql = " delete from users_roles where id in (" + ids + ")";

            DBHelper.Instance.ExeNonquery(sql);
            // Redirecting to the same URL reloads the role grid and keeps a browser refresh from
            // repeating the post.
            Response.Redirect(Request.Url.PathAndQuery);
        }
        protected void btn_add_Click(object sender, EventArgs e)
        {
            // The N prefix keeps the name Unicode; single quotes are doubled.
            sql = " insert into users_roles (rolename) values(N'" + this.txt_catname.Text.Replace("'", "''") + "') ";
            DBHelper.Instance.ExeNonquery(sql);
            Response.Redirect(Request.Url.PathAndQuery);

        }

        private static string SafeIds(string ids)
        {
            int id;
            return string.Join(",", (ids ?? "").Split(',').Select(s => s.Trim()).Where(s => int.TryParse(s, out id)));
        }

    }
}
