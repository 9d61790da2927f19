/*
 * Edits role membership either for one user (id query value) or for a batch of users (uids query
 * value) through ctlRoles, whose right list holds the roles to assign. For one user, Update passes
 * the right-list roles to UsersHelper.UpdateUserRoles. For a batch, Update adds the chosen roles
 * while keeping existing ones, and Reset deletes all of the users' roles before adding the chosen
 * ones. Page_Load reads id and uids on every request, before the click handlers run, so the
 * handlers see the current values.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace Dotnet.Admin
{
    public partial class Users_SetRight : AdmBase
    {
        /// <summary>
        /// Zero means no single user was requested.
        /// </summary>
        private int uid = 0;
        private string uids = "";
        /// <summary>
        /// 
        /// 页面参数：
        /// id 单个用户id
        /// uids  批量跟随的用户ID
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(Request.QueryString["id"]))
            {
                uid = Int32.Parse(Request.QueryString["id"]);
            }
            if (!String.IsNullOrEmpty(Request.QueryString["uids"]))
            {
                // Only integer entries survive, since uids is later pasted into SQL unquoted.
                uids = SafeIds(Request.QueryString["uids"]);
            }

            if (!this.Page.IsPostBack)
            {
                // Every role name starts in the left list; roles the user already has are removed
                // from it below.
                DataTable dt = UsersHelper.GetAllRoles();
                ArrayList rolelist = new ArrayList();
                foreach (DataRow dr in dt.Rows)
                {
                    rolelist.Add(dr["rolename"].ToString());
                }
                //单个添加
                if (uid > 0)
                {
                    this.lbl_username.Text = UsersHelper.GetUserInfoById(uid).Rows[0]["displayname"].ToString();
                    reset.Visible = false;
                    string usersroles = UsersHelper.GetUserRolesString(uid);
                    string[] roles = usersroles.Split(';');

                    //从左边取出已经有的角色并放到右边
                    string script = "<script>";
                    // Each existing role is moved to the right list by a startup script calling
                    // AddListItem on the mover's right list box, with the name encoded for a
                    // JavaScript string; empty names from the split are skipped.
                    foreach (string role in roles)
                    {
                        if (role != "")
                        {
                            string jsRole = HttpUtility.JavaScriptStringEncode(role);
                            script += "AddListItem( document.getElementById('" + ctlRoles.ClientID + "_rightlstbox') ,'" + jsRole + "', '" + jsRole + "');";
                            rolelist.Remove(role);
                        }
                    }
                    script += "</script>";

                    ctlRoles.LeftListDataSource = rolelist;
                    ctlRoles.RightListDataSource = roles;

                    ctlRoles.DataBind();
                    Page.RegisterStartupScript("registerSelected", script);

                }


                // Batch mode starts with nothing selected, so only the left list is bound, and
                // Reset is shown with a confirm prompt.
                if (!string.IsNullOrEmpty(uids))
                {
                    ctlRoles.LeftListDataSource = rolelist;
                    ctlRoles.DataBind();
                    this.Button1.Attributes.Add("onclick", "return confirm('更新角色会保留原有角色');");
                    this.reset.Attributes.Add("onclick", "return confirm('重置角色会删除原有所有的角色');");
                    reset.Visible = true;
                }


            }

        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            ArrayList roleNames = new ArrayList();
            // The role names to assign are taken from the right list's item text.
            foreach (ListItem lt in ctlRoles.RightItems)
            {
                roleNames.Add(lt.Text);
            }

            string[] roles = (string[])roleNames.ToArray(typeof(string));
            //单个添加
            if (uid > 0)
            {
                // UpdateUserRoles receives the full right-list set for this user.
                UsersHelper.UpdateUserRoles(uid, roles);
                Helper.ResultRefresh(this, "操作成功");
            }
            //批量跟随
            else
            {
                if (uids != "")
                {
                    string[] uidarray = uids.Split(',');
                    string sql = "";
                    // One conditional insert per role and user, so 2 roles for uids "3,7" give
                    // four statements; pairs that already exist are skipped.
                    foreach (string role in roles)
                    {
                        foreach (string userId in uidarray)
                        {
                            if (role != "" && userId != "")
                            {
                                sql += @" if(not exists(select * from users_usersinroles where uid=" + userId + " and rolename='" + role.Replace("'", "''") + @"' ))
                                    begin
                                     insert into users_usersinroles(uid,rolename) values(" + userId + ",'" + role.Replace("'", "''") + @"' )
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
            //重置
            if (uids != "")
            {
                // The delete runs first and alone, so if no role is on the right the users end up
                // with no roles.
                DBHelper.Instance.ExeNonquery(" delete from users_usersinroles where uid in (" + uids + ") ");

                string sql = "";
                string[] uidarray = uids.Split(',');

                foreach (ListItem lt in ctlRoles.RightItems)
                {
                    if (lt.Text != "")
                    {
                        foreach (string userId in uidarray)
                        {
                            sql += "  insert into users_usersinroles(uid,rolename) values(" + userId + ",'" + lt.Text.Replace("'", "''") + "' );   ";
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

        private static string SafeIds(string ids)
        {
            int id;
            return string.Join(",", (ids ?? "").Split(',').Select(s => s.Trim()).Where(s => int.TryParse(s, out id)));
        }
    }
}
