using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Dotnet.Admin
{
    public partial class Users_Query : System.Web.UI.Page
    {
        private string sql = "";
        private string t = "";
        private string key = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            t = Request.QueryString["t"];
            key = Server.UrlDecode(Request.QueryString["name"]);
            if (!Page.IsPostBack)
            {
                InitListBox();
                try
                {
                    int k = 0;
                    foreach (ListItem a in lb_lists.Items)
                    {
                        if (a.Value == key)
                        {
                            lb_lists.SelectedIndex = k;
                            break;
                        }
                        k++;
                    }
                }
                catch { }
            }

            //根据查询方式
            if (Request.QueryString["t"] == "dept")
            {
                SqlDataSource1.SelectCommand = " SELECT Username as 登录名, DisplayName as 显示名,Department as 部门,Email as 邮件  FROM [users_users] where department='" + lb_lists.SelectedValue.Replace("'", "''") + "' ";
            }
            else
            {
                SqlDataSource1.SelectCommand = " SELECT Username as 登录名, DisplayName as 显示名,Department as 部门,Email as 邮件  FROM [users_users]  where uid in ( select uid from users_usersinroles where rolename='" + lb_lists.SelectedValue.Replace("'", "''") + "' ) ";
            }
        }

        /// <summary>
        /// 初始化列表
        /// </summary>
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
            lb_lists.DataSource = ds;
            lb_lists.DataTextField = "name";
            lb_lists.DataValueField = "name";
            lb_lists.DataBind();
        }

     

        protected void lb_lists_SelectedIndexChanged(object sender, EventArgs e)
        {
            GridView1.DataSource = null;
            //根据查询方式
            if (Request.QueryString["t"] == "dept")
            {
                SqlDataSource1.SelectCommand = " SELECT Username as 登录名, DisplayName as 显示名,Department as 部门,Email as 邮件  FROM [users_users] where department='" + lb_lists.SelectedValue.Replace("'", "''") + "' ";
            }
            else
            {
                SqlDataSource1.SelectCommand = " SELECT Username as 登录名, DisplayName as 显示名,Department as 部门,Email as 邮件  FROM [users_users]  where uid in ( select uid from users_usersinroles where rolename='" + lb_lists.SelectedValue.Replace("'", "''") + "' ) ";
            }
        }

        protected void SqlDataSource1_Selected(object sender, SqlDataSourceStatusEventArgs e)
        {
            lt_number.Text = e.AffectedRows.ToString();
        }
    }
}
