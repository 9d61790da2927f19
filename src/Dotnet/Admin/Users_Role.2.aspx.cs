#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

#endregion

namespace Dotnet.Admin
{
    public partial class Users_Role : Page
    {
        private string sql = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Page.IsPostBack)
            {
                Cache.Remove("role");
            }
        }

        protected void lb_delete_Click(object sender, EventArgs e)
        {
            string ids = Request["hf_ids"];
            int id;
            ids = string.Join(",", (ids ?? "").Split(',').Where(s => int.TryParse(s, out id)).ToArray());

            sql = " delete from users_roles where id in (" + ids + ")";
            DBHelper.Instance.ExeNonquery(sql);
            Response.Redirect(Request.Url.PathAndQuery);
        }

        protected void btn_add_Click(object sender, EventArgs e)
        {
            sql = " insert into users_roles (rolename) values(N'" + txt_catname.Text.Replace("'", "''") + "') ";
            DBHelper.Instance.ExeNonquery(sql);
            Response.Redirect(Request.Url.PathAndQuery);
        }
    }
}
