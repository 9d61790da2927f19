#region

using System;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

#endregion

namespace Dotnet.Admin
{
    public partial class User_MoveDept : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                UsersHelper.BindDept(ddl_dept, false);
            }
        }

        protected void update_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(Request.QueryString["uids"]))
            {
                int id;
                string uids = string.Join(",", Request.QueryString["uids"].Split(',').Where(s => int.TryParse(s, out id)).ToArray());
                string sqlQ = "  update users_users set    department=N'" + ddl_dept.SelectedItem.Value.Replace("'", "''") + "'   where uid in (" + uids + ");";

                DBHelper.Instance.ExeNonquery(sqlQ);
                Helper.Result(this, "操作成功");
            }
        }
    }
}
