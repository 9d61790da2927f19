using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace Dotnet.Admin
{
    public partial class Users_Import_Data : AdmBase
    {
        private string title = "";
        private string types = "";
        private string tablename = "";
        private List<string[]> list = new List<string[]>();

        protected void Page_Load(object sender, EventArgs e)
        {
            //获取传入的参数
            types = Request.QueryString["types"];
            switch (types)
            {

                //用户的话。
                case ("users"):
                    title = "导入用户数据";
                    tablename = "users_users";
                    list.Add(new string[] { "uid", "UID" });
                    list.Add(new string[] { "username", "用户名" });
                    list.Add(new string[] { "displayname", "显示名" });
                    list.Add(new string[] { "StaffCode", "员工号" });
                    list.Add(new string[] { "Tel", "电话" });
                    list.Add(new string[] { "fax", "传真" });
                    list.Add(new string[] { "email", "邮件" });
                    list.Add(new string[] { "Title", "职务" });
                    list.Add(new string[] { "Department", "部门" });                    
                    list.Add(new string[] { "mobile", "私人手机" });
                    list.Add(new string[] { "sex", "性别" });
                    list.Add(new string[] { "Company", "公司组织" });
                    list.Add(new string[] { "intro", "自我简介" });
                    break;
            }

            hf_tablename.Value = tablename;
            lbl_title.Text = title;
        }



        //文件上传
        protected void Button1_Click(object sender, EventArgs e)
        {
            string sql = "";
            var xlspath = "";
            if (this.FileUpload1.HasFile)
            {
                //保存临时文件
                xlspath = "../temp/" + DateTime.Now.ToString("yyyyMMddHHmmss") + System.IO.Path.GetExtension(this.FileUpload1.PostedFile.FileName);
                this.FileUpload1.SaveAs(Server.MapPath(xlspath));

                if (cb_del.Checked)
                {                    
                    DBHelper.Instance.ExeNonquery( " truncate table  users_usersinroles; truncate table users_users " );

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


                //把xls转换为数据库               
                DataTable data = Dotnet.Admin.ExcelHelper.ExcelToTable(xlspath);

                SqlConnection con = new SqlConnection(Helper.GetCon());
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = con;

                myCommand.CommandTimeout = 900;
                con.Open();
                string username = "";
                string pwd = "";
                foreach (DataRow row in data.Rows)
                {
                    username = row["用户名"].ToString().Trim();
                    pwd = row["密码"].ToString().Trim();

                    if (username != "")
                    {
                        if (pwd != "")
                        {
                            myCommand.Parameters.AddWithValue("@password",Helper.Encrypt(pwd) );
                            myCommand.CommandText = @"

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

                            myCommand.CommandText = @"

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
                        myCommand.Parameters.AddWithValue("@username", row["用户名"]);
                        myCommand.Parameters.AddWithValue("@displayname", row["显示名"]);
                        myCommand.Parameters.AddWithValue("@staffcode", row["员工号"]);
                        myCommand.Parameters.AddWithValue("@tel", row["电话"]);
                        myCommand.Parameters.AddWithValue("@fax", row["传真"]);
                        myCommand.Parameters.AddWithValue("@email", row["邮件"]);
                        myCommand.Parameters.AddWithValue("@title", row["职务"]);
                        myCommand.Parameters.AddWithValue("@department", row["部门"]);
                        myCommand.Parameters.AddWithValue("@mobile", row["私人手机"]);
                        myCommand.Parameters.AddWithValue("@sex", row["性别"]);
                        myCommand.Parameters.AddWithValue("@company", row["公司组织"]);
                        myCommand.Parameters.AddWithValue("@intro", row["自我简介"]);

                        myCommand.ExecuteNonQuery();
                        myCommand.Parameters.Clear();

                    }
                }
                con.Close();

                sql = " update users_users set password='CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C' where password is null ";
                DBHelper.Instance.ExeNonquery(sql);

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
        /// <summary>  
        /// 往数据库BulkCopy数据  
        /// </summary>  
        /// <param name="strTableName">目标表的表名</param>          
        public void BuckCopy(string strTableName, DataTable dtData)
        {
            string connectionString = Helper.GetCon("connectionString");

            DataTable table = new DataTable();
            //创建Connection到SqlServer的连接  

            using (SqlBulkCopy sqlbulkcopy = new SqlBulkCopy(connectionString, SqlBulkCopyOptions.KeepIdentity))
            {
                //服务器上目标表的名称  

                sqlbulkcopy.DestinationTableName = strTableName;
                //映射字段名 DataTable列名 ,数据库对应的列名  


                for (int i = 0; i < list.Count; i++)
                {
                    sqlbulkcopy.ColumnMappings.Add(list[i][1], list[i][0]);
                }
                   
                sqlbulkcopy.WriteToServer(dtData);
                sqlbulkcopy.Close(); ;
            }
        }


    }
}
