/*
 * Shows the users of one department or one role. t=dept lists departments from users_dept, any
 * other t (or none) lists roles from users_roles, and name preselects a list entry. The grid's
 * SqlDataSource query is rebuilt from the selected entry on every request and again when the
 * selection changes. e.AffectedRows from each select is shown in lt_number.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data;

namespace Dotnet.Admin
{
    public partial class Users_Query : System.Web.UI.Page
    {
        private string sql = "";

        /// <summary>
        /// 两个参数，一个是t =role or dept
        /// 一个是name= 角色或者部门的名称，URL编码
        /// </summary>
        private string t = "";
        private string key = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            t = Request.QueryString["t"];
            key = Server.UrlDecode( Request.QueryString["name"] );
            if (!this.Page.IsPostBack)
            {
                InitListBox();
                //如果key存在就选中
                try
                {
                    //选中部门
                    int i = 0;
                    // Selects the first item whose value equals key; with no match nothing is
                    // selected and SelectedValue is empty, so the query looks for an empty
                    // department or role name.
                    foreach (System.Web.UI.WebControls.ListItem item in this.lb_lists.Items)
                    {
                        if (item.Value == key)
                        {
                            this.lb_lists.SelectedIndex = i;
                            break;
                        }
                        i++;
                    }
                }
                catch { };
            }

            // Runs after the list is bound and preselected, so the first load already queries by
            // the chosen entry; single quotes in the name are doubled for the SQL literal.
            if (Request.QueryString["t"] == "dept")
            {
                SqlDataSource1.SelectCommand = " SELECT Username as 登录名, DisplayName as 显示名,Department as 部门,Email as 邮件  FROM [users_users] where department='" + this.lb_lists.SelectedValue.Replace("'", "''")  + "' ";

            }
            else
            {
                // Role mode goes through users_usersinroles to find the uids holding the role.
                SqlDataSource1.SelectCommand = " SELECT Username as 登录名, DisplayName as 显示名,Department as 部门,Email as 邮件  FROM [users_users]  where uid in ( select uid from users_usersinroles where rolename='" + this.lb_lists.SelectedValue.Replace("'", "''") + "' ) ";

            }
        }

        #region 初始化
        public void InitListBox()
        {
            if (Request.QueryString["t"] == "dept")
            {
                sql = " select catname as name from users_dept order by orderid asc, name asc  ";
            }
            else
            {
                sql = " select rolename  as name from users_roles order by  rolename asc  ";
            }
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            // Both queries alias their column as name, so one binding serves departments and
            // roles, with the name as both text and value.
            lb_lists.DataSource = ds;
            lb_lists.DataTextField = "name";
            lb_lists.DataValueField = "name";
            lb_lists.DataBind();

        }
        #endregion
        protected void lb_lists_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.GridView1.DataSource = null;
            if (Request.QueryString["t"] == "dept")
            {
                SqlDataSource1.SelectCommand = " SELECT Username as 登录名, DisplayName as 显示名,Department as 部门,Email as 邮件  FROM [users_users] where department='" + this.lb_lists.SelectedValue.Replace("'", "''") + "' ";

            }
            else
            {
                SqlDataSource1.SelectCommand = " SELECT Username as 登录名, DisplayName as 显示名,Department as 部门,Email as 邮件  FROM [users_users]  where uid in ( select uid from users_usersinroles where rolename='" + this.lb_lists.SelectedValue.Replace("'", "''") + "' ) ";

            }
        }

        protected void SqlDataSource1_Selected(object sender, SqlDataSourceStatusEventArgs e)
        {
            this.lt_number.Text = e.AffectedRows.ToString();

        }
    }
}
