/*
 * Copies every user from a directory search into users_users, one upsert per user over a single
 * open connection. Each user's row is inserted if its username is new, or else updated in place.
 */
#region

using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.HtmlControls;

#endregion

namespace Dotnet.Admin
{
    /// <summary>
    /// 从AD域导入数据
    /// </summary>
    public partial class Imports_AD_Users : AdmBase
    {
        protected void btn_imports_Click(object sender, EventArgs e)
        {
            // The search is called with an empty string, and the whole returned list is imported.
            List<ADUserInfo> lst = ADHelper.SearchAdUsers("");
            SqlConnection con = new SqlConnection(Helper.GetCon());
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = con;
            // This timeout is in seconds and applies to each upsert. It does not cover the whole
            // loop.
            cmd.CommandTimeout = 900;
            con.Open();

            // One command object is reused for every user. Its text is reassigned and its
            // parameters are rebuilt on each pass.
            foreach (ADUserInfo user in lst)
            {
                // The insert branch writes mobile, but the update branch leaves mobile unchanged.
                // An existing user therefore keeps its stored mobile value.
                cmd.CommandText = @"

                if(not exists( select * from users_users where username=@username ))
                begin  
                   INSERT INTO users_users(username,city,office,tel,fax,email,title,department,company,displayname,mobile)
                   values(@username,@city,@office,@tel,@fax,@email,@title,@department,@company,@displayname,@mobile) 
                end
 
                else
                begin
                  update users_users set city=@city,office=@office,tel=@tel,fax=@fax,email=@email,title=@title,department=@department,company=@company,displayname=@displayname where username=@username
                end
  
               ";
                cmd.Parameters.AddWithValue("@username", user.Username);
                cmd.Parameters.AddWithValue("@city", user.City);
                cmd.Parameters.AddWithValue("@office", user.Office);
                cmd.Parameters.AddWithValue("@tel", user.Tel);
                cmd.Parameters.AddWithValue("@fax", user.Fax);
                cmd.Parameters.AddWithValue("@email", user.Email);
                cmd.Parameters.AddWithValue("@title", user.Title);
                cmd.Parameters.AddWithValue("@department", user.Department);
                cmd.Parameters.AddWithValue("@company", user.Company);
                cmd.Parameters.AddWithValue("@displayname", user.DisplayName);
                cmd.Parameters.AddWithValue("@mobile", user.Mobile);
                cmd.ExecuteNonQuery();
                // The parameters are cleared so the next user can add the same parameter names
                // again.
                cmd.Parameters.Clear();
            }
            con.Close();

            // This runs only after every user has been written, and it tells the admin to reopen
            // user management to see the changes.
            Helper.Result(this, "操作成功，重新打开‘用户管理’链接可以看到效果");

        }



       
    }
}
