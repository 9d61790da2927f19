#region

using System;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Web.UI;
using System.Web.UI.HtmlControls;

#endregion

namespace Dotnet.Admin
{
    /// <summary>
    /// 从ad域导入数据
    /// </summary>
    public partial class Imports_AD_Users2 : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void btn_imports_Click(object sender, EventArgs e)
        {
            SqlConnection con = new SqlConnection(Helper.GetCon());
            SqlCommand cmd = new SqlCommand();
            var search = new DirectoryEntry(txt_ad.Text);
            DirectorySearcher dssearch = new DirectorySearcher(search);
            dssearch.Filter =
                "(&(objectClass=user)(objectCategory=person)(|(samaccountname=*)))";

            SearchResult result = null;
            SearchResultCollection resultCol = dssearch.FindAll();
            con.Open();
            cmd.Connection = con;
           
            for (var counter = 0; counter < resultCol.Count; counter++)
            {
                SearchResult serach = resultCol[counter];

                cmd.CommandText = @" 
                    if(not exists( select * from users_users where username=@username ))
                    begin
                    INSERT INTO users_users(username,displayname,email,Department,tel,mobile)
                        values(@username,@displayname,@email,@Department,@tel,@mobile) 
                    end 
                ";

                try
                {
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@username", serach.Properties["sAMAccountname"][0].ToString());
                    cmd.Parameters.AddWithValue("@displayname", serach.Properties["DisplayName"][0].ToString());
                    cmd.Parameters.AddWithValue("@email", serach.Properties["mail"][0].ToString());
                    cmd.Parameters.AddWithValue("@Department", serach.Properties["Department"][0].ToString());
                    cmd.Parameters.AddWithValue("@tel", serach.Properties["telephonenumber"][0].ToString());
                    cmd.Parameters.AddWithValue("@mobile", serach.Properties["mobile"][0].ToString());
                   
                    cmd.ExecuteNonQuery();

                }
                catch
                {
                }
            }
        

            con.Close();
            Helper.Result(this, "操作完成");
        }

        protected void btn_test_Click1(object sender, EventArgs e)
        {
            var search = new DirectoryEntry(txt_ad.Text);
            DirectorySearcher dssearch = new DirectorySearcher(search);
            dssearch.Filter =
                "(&(objectClass=user)(objectCategory=person)(|(samaccountname=" + EscapeLdapFilter(txt_username.Text) + ")))";

            SearchResult result = null;
            try
            {
                result = dssearch.FindOne();
            }
            catch
            {
            }
            if (result == null)
            {
                Helper.Result(this, "很遗憾，操作失败");
                return;
            }
            Helper.Result(this, "恭喜你测试成功，请单击导入数据");
        }

        private static string EscapeLdapFilter(string value)
        {
            if (value == null) return "";
            return value.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
        }
    }
}
