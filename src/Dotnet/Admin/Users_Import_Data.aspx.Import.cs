/*
 * Imports users from an uploaded spreadsheet into users_users. When cb_del is checked, it first
 * empties the user and role tables and recreates admin as an administrator. The uploaded file is
 * saved under ../temp, read into a DataTable, and each row with a user name is upserted. A
 * password is written only where the row has one. Afterwards, every user still without a password
 * gets one fixed stored value, and the result message depends on cb_del.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

#endregion

namespace Dotnet.Admin
{
    /// <summary>
    /// 导入数据库
    /// </summary>
    public partial class Users_Import_Data : AdmBase
    {
        protected void Button1_Click(object sender, EventArgs e)
        {
            string sql = "";
            string path = "";
            // Without an uploaded file, nothing is saved, deleted or imported.
            if (FileUpload1.HasFile == false) return;
            // The saved file is named by the time to the second and keeps the uploaded extension,
            // so the Excel reader can tell the file type from its name.
            path = "../temp/" + DateTime.Now.ToString("yyyyMMddHHmmss") +
                   System.IO.Path.GetExtension(FileUpload1.PostedFile.FileName);
            FileUpload1.SaveAs(Server.MapPath(path));

            if (cb_del.Checked)
            {
                // The user-role links are truncated before the users they point to. Both tables
                // are then empty before admin is recreated.
                DBHelper.Instance.ExeNonquery(" truncate table  users_usersinroles; truncate table users_users ");
                // This batch recreates admin with a fixed stored password and gives it the
                // administrators role. Each step first checks whether the row already exists.
                sql = @"
                        declare @uid int 
                        declare @username nvarchar(50)  
                        set @username='admin' 

                        if(not exists(select * from users_users where username=@username))
                            begin 
                              insert into users_users(username,Password)values(@username,'CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C')
                            end
                        else
                            begin
                              update users_users set Password='CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C' where username=@username
                            end


                        select @uid=uid from users_users where username=@username

                        if(not exists(select * from users_usersinroles where  uid=@uid and rolename='administrators'))
                        begin
                          insert into users_usersinroles(uid,rolename)values(@uid,'administrators')
                        end
                    ";
                DBHelper.Instance.ExeNonquery(sql);
            }
            // The workbook is read only after any clearing, so the sheet's rows are the only users
            // apart from admin.
            DataTable dt = ExcelHelper.ExcelToTable(path);

            SqlConnection con = new SqlConnection(Helper.GetCon());
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = con;
            cmd.CommandTimeout = 900;
            con.Open();

            string username = "";
            string password = "";
            foreach (DataRow r in dt.Rows)
            {
                // Each named column must exist in the sheet, or the DataRow indexer throws. The
                // trimmed values are used only to decide what to write.
                username = r["用户名"].ToString().Trim();
                password = r["密码"].ToString().Trim();
                // Rows with a blank user name are skipped entirely.
                if (username == "") continue;
                // When a password is present, it is stored encrypted and the upsert overwrites the
                // password. With a blank password, the update leaves the stored password alone and
                // the insert leaves it null.
                if (password != "")
                {
                    cmd.Parameters.AddWithValue("@password",Helper.Encrypt(password));

                    cmd.CommandText = @"

                if(not exists( select * from users_users where username=@username ))
                begin  
                   INSERT INTO users_users(username,displayname,staffcode,tel,fax,email,title,department,mobile, sex,company,intro,password)
                   values(@username,@displayname,@staffcode,@tel,@fax,@email,@title,@department,@mobile,@sex,@company,@intro,@password) 
                end
 
                else
                begin
                  update users_users set displayname=@displayname, password=@password, staffcode=@staffcode,tel=@tel,fax=@fax, email=@email,title=@title, department=@department,mobile=@mobile, sex=@sex, company=@company, intro=@intro where username=@username
                end
  
               ";
                }
                else
                {
                    cmd.CommandText = @"

                if(not exists( select * from users_users where username=@username ))
                begin  
                   INSERT INTO users_users(username,displayname,staffcode,tel,fax,email,title,department,mobile, sex,company,intro)
                   values(@username,@displayname,@staffcode,@tel,@fax,@email,@title,@department,@mobile,@sex,@company,@intro) 
                end
 
                else
                begin
                  update users_users set displayname=@displayname, staffcode=@staffcode,tel=@tel,fax=@fax, email=@email,title=@title, department=@department,mobile=@mobile, sex=@sex, company=@company, intro=@intro where username=@username
                end
  
               ";
                }

                // The user name is bound from the raw cell value, not the trimmed one.
                cmd.Parameters.AddWithValue("@username", r["用户名"]);
                cmd.Parameters.AddWithValue("@displayname", r["显示名"]);
                cmd.Parameters.AddWithValue("@staffcode", r["员工号"]);
                cmd.Parameters.AddWithValue("@tel", r["电话"]);
                cmd.Parameters.AddWithValue("@fax", r["传真"]);
                cmd.Parameters.AddWithValue("@email", r["邮件"]);
                cmd.Parameters.AddWithValue("@title", r["职务"]);
                cmd.Parameters.AddWithValue("@department", r["部门"]);
                cmd.Parameters.AddWithValue("@mobile", r["私人手机"]);
                cmd.Parameters.AddWithValue("@sex", r["性别"]);
                cmd.Parameters.AddWithValue("@company", r["公司组织"]);
                cmd.Parameters.AddWithValue("@intro", r["自我简介"]);

                cmd.ExecuteNonQuery();
                // The parameters are cleared so each row starts from an empty parameter set,
                // including @password.
                cmd.Parameters.Clear();
            }
            con.Close();
            // Users inserted without a password, and any others whose password is null, get the
            // same fixed stored value as admin.
            sql = @" update users_users set password='CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C' where password is null ";
            DBHelper.Instance.ExeNonquery(sql);

            // The message differs depending on whether the import cleared the tables and rebuilt
            // admin.
            if (cb_del.Checked)
            {
                Helper.Result(this, "导入清空了管理员管理员账户，系统将自动建立admin并重置其密码为123456");
            }
            else
            {
                Helper.Result(this, "操作成功，如果新用户未设置密码，系统将统一重置为123456");
            }
        }
    }
}
