using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;


namespace Dotnet.Admin
{
    public partial class Imports_AD_Users : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        protected void btn_imports_Click(object sender, EventArgs e)
        {
            //获取AD域用户。            
            var user=  DNHelper.ADHelper.SearchAdUsers("");

            SqlConnection con = new SqlConnection(Helper.GetCon());
            SqlCommand myCommand = new SqlCommand();
            myCommand.Connection = con;

            myCommand.CommandTimeout = 900;
            con.Open();
            foreach (var x in user)
            {
                myCommand.CommandText = @"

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

                myCommand.Parameters.AddWithValue("@username", x.Username);
                myCommand.Parameters.AddWithValue("@city", x.City);
                myCommand.Parameters.AddWithValue("@office", x.Office);
                myCommand.Parameters.AddWithValue("@tel", x.Tel);
                myCommand.Parameters.AddWithValue("@fax", x.Fax);
                myCommand.Parameters.AddWithValue("@email", x.Email);
                myCommand.Parameters.AddWithValue("@title", x.Title);
                myCommand.Parameters.AddWithValue("@department", x.Department);
              
                myCommand.Parameters.AddWithValue("@company", x.Company);
                
                myCommand.Parameters.AddWithValue("@displayname", x.DisplayName);
                myCommand.Parameters.AddWithValue("@mobile", x.Mobile);
                
                myCommand.ExecuteNonQuery();
                myCommand.Parameters.Clear();

            }
            con.Close();
            Helper.Result(this,"操作成功，重新打开‘用户管理’链接可以看到效果");

        }


    }
}
