/*
 * When the uids query value is non-empty, moves those users, given as comma-separated ids, into
 * the department chosen in ddl_dept, which is filled once on first load.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

namespace Dotnet.Admin
{
    public partial class User_MoveDept :AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                UsersHelper.BindDept(this.ddl_dept,false);
            }
        }

        protected void update_Click(object sender, EventArgs e)
        {
            //批量跟随
            if ((!String.IsNullOrEmpty(Request.QueryString["uids"])))
            {
                string uids = SafeIds(Request.QueryString["uids"]);
                string sql;


                sql = "  update users_users set " +
                    "   department=N'" + this.ddl_dept.SelectedItem.Value.Replace("'", "''") + "'" +
                    "   where uid in (" + uids + ");";
                DBHelper.Instance.ExeNonquery(sql);
                Helper.Result(this,"操作成功");

            }

        }

        /// <summary>
        /// Keeps only the trimmed comma-separated entries that parse as integers, so " 3, x,7"
        /// becomes "3,7" and null becomes an empty string; the result is pasted straight into the
        /// SQL in-list.
        /// </summary>
        private static string SafeIds(string ids)
        {
            int id;
            return string.Join(",", (ids ?? "").Split(',').Select(s => s.Trim()).Where(s => int.TryParse(s, out id)));
        }

    }
}
