#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

#endregion

namespace Dotnet.Admin
{
    /// <summary>
    /// 设置角色
    /// </summary>
    public partial class Users_SetRight : AdmBase
    {

        private int uid = 0;
        private string uids = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(Request.QueryString["id"]))
            {
                uid = Int32.Parse(Request.QueryString["id"]);
            }
            if (!String.IsNullOrEmpty(Request.QueryString["uids"]))
            {
                int id;
                uids = string.Join(",", Request.QueryString["uids"].Split(',').Where(s => int.TryParse(s, out id)).ToArray());
            }
          
         

            if (Page.IsPostBack == false)
            {
                DataTable dt = UsersHelper.GetAllRoles();
                ArrayList list = new ArrayList();
                foreach (DataRow r in dt.Rows)
                {
                    list.Add(r["rolename"].ToString());
                }
                
                if (uid > 0)
                {
                    lbl_username.Text = UsersHelper.GetUserInfoById(uid).Rows[0]["displayname"].ToString();
                    reset.Visible = false;
                    string[] arr = UsersHelper.GetUserRolesString(uid).Split(';');
                    string str = "<script>";
                    foreach (var s in arr)
                    {
                        if (s != "")
                        {
                            str += "AddListItem( document.getElementById('" + ctlRoles.ClientID + "_rightlstbox') ,'" +
                                   s + "', '" + s + "');";
                            list.Remove(s);
                        }
                    }
                    str += "</script>";
           

                    ctlRoles.LeftListDataSource = list;
                    ctlRoles.RightListDataSource = arr;
                    ctlRoles.DataBind();
                   

                    Page.RegisterStartupScript("registerSelected", str);
                }
                if (!string.IsNullOrEmpty(uids))
                {
                 
                    ctlRoles.LeftListDataSource = list;
                    ctlRoles.DataBind();
                    Button1.Attributes.Add("onclick", "return confirm('更新角色会保留原有角色');");
                    reset.Attributes.Add("onclick", "return confirm('重置角色会删除原有所有的角色');");
                    reset.Visible = true;
                }


            }
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            ArrayList arr = new ArrayList();
            foreach (ListItem li in ctlRoles.RightItems)
            {
                arr.Add(li.Text);
            }

            string[] roles = (string[])arr.ToArray(typeof(string));
            if (uid > 0)
            {
                UsersHelper.UpdateUserRoles(uid, roles);
                Helper.ResultRefresh(this, "操作成功");
            }
            else
            {
                if (uids != "")
                {
                    string[] arrr = uids.Split(',');
                    string sql ="";
                    foreach (string role in roles)
                    {

                        foreach (string _uid in arrr)
                        {
                            if (role != "" && _uid!="")
                            {
                                sql += @" if(not exists(select * from users_usersinroles where uid=" + _uid + " and rolename='" + role.Replace("'", "''") + @"' ))
                                    begin
                                     insert into users_usersinroles(uid,rolename) values(" + _uid + ",'" + role.Replace("'", "''") + @"' )
                                    end  ; ";
                            }
                        }  
                    }
                    if (sql != "")
                    {
                        DBHelper.Instance.ExeNonquery(sql);
                        Helper.ResultRefresh(this, "操作成功,您可以点击具体用户的角色来查看效果");
                    }
                }
            }
        }

        protected void reset_Click(object sender, EventArgs e)
        {
            if (uids != "")
            {

                DBHelper.Instance.ExeNonquery(" delete from users_usersinroles where uid in (" + uids + ") ");

                
                //执行添加
                string sql = "";
                string[] uidsArr = uids.Split(',');
                foreach (ListItem li in ctlRoles.RightItems)
                {
                    if (li.Text != "")
                    {
                        foreach (string _uid in uidsArr)
                        {
                            sql += "  insert into users_usersinroles(uid,rolename) values(" + _uid + ",'" + li.Text.Replace("'", "''") + "' );   ";
                        }
                    }
                }

                if (sql != "")
                {
                    DBHelper.Instance.ExeNonquery(sql);
                }
             
                Helper.ResultRefresh(this, "操作成功,您可以点击具体用户的角色来查看效果");
            }
        }
    }
}
