/*
 * Lists users with a department filter and deletes the users whose ids the client posts in hf_ids,
 * together with their role assignments.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace Dotnet.Admin
{
    public partial class Users_Lists : AdmBase
    {
        public string _sql = "";

        protected void Page_Load(object sender, EventArgs e)
        {

            if (!this.Page.IsPostBack)
            {
                UsersHelper.BindDept(ddl_dept,true);
            }

        }

        protected void btn_del_Click(object sender, EventArgs e)
        {
            // Non-numeric entries are dropped; with none left the handler returns before building
            // SQL, so no empty in-list is sent.
            string ids = SafeIds(Request["hf_ids"]);

            if (ids == "")
            {
                return;
            }

            string sql = "";

            // Both deletes run as one batch: the user rows and their rows in users_usersinroles
            // for the same ids.
            sql = sql + " delete from users_users   where uid in (" + ids + ") ; ";
            sql = sql + " delete from users_usersinroles where uid in (" + ids + ") " ;
           


            if (sql != "")
            {
                DBHelper.Instance.ExeNonquery(sql);
                // Rebinding refreshes the list so the deleted users disappear in this response.
                this.ListView1.DataBind();
                Helper.Result(this, "操作成功");

            }
        }



        protected void btnsearch_Click(object sender, EventArgs e)
        {       

        }

        private static string SafeIds(string ids)
        {
            int id;
            return string.Join(",", (ids ?? "").Split(',').Select(s => s.Trim()).Where(s => int.TryParse(s, out id)));
        }
    }
}
