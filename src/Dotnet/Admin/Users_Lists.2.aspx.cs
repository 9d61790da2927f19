#region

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

#endregion

namespace Dotnet.Admin
{
    /// <summary>
    /// 用户管理
    /// </summary>
    public partial class Users_Lists : AdmBase
    {
        public string _sql = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                UsersHelper.BindDept(ddl_dept, true);
                
            }
           
        }

        protected void btn_del_Click(object sender, EventArgs e)
        {
            string ids = Request["hf_ids"];
            if (ids == "")
            {
                return;
            }
            int id;
            ids = string.Join(",", (ids ?? "").Split(',').Where(s => int.TryParse(s, out id)).ToArray());
            if (ids == "")
            {
                return;
            }
            string sql = "";
            sql += " delete from users_users   where uid in (" + ids + ") ; ";
            sql += " delete from users_usersinroles where uid in (" + ids + ") ";


            if (sql != "")
            {
                DBHelper.Instance.ExeNonquery(sql);
                ListView1.DataBind();
                Helper.Result(this, "操作成功");
            }

        }

        protected void btnsearch_Click(object sender, EventArgs e)
        {
        }
    }
}
