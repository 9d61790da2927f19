/*
 * Imports directory users into users_users. The test button searches the path in txt_ad for the
 * one account named in txt_username, and the import button walks the person accounts found under
 * that path. Accounts already in the table are skipped, and accounts that can't be read are listed
 * in the final message rather than stopping the import. One open connection and one reused command
 * serve the whole loop.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.DirectoryServices;

namespace Dotnet.Admin
{
    public partial class Imports_AD_Users2 : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        protected void btn_imports_Click(object sender, EventArgs e)
        {

            SqlConnection con = new SqlConnection(Helper.GetCon());
            SqlCommand myCommand = new SqlCommand();
            DirectoryEntry entry = new DirectoryEntry(txt_ad.Text);
            DirectorySearcher search = new DirectorySearcher(entry);
            // Matches person user objects that have any sAMAccountName; the test button uses the
            // same filter with one escaped name in place of the wildcard.
            search.Filter = "(&(objectClass=user)(objectCategory=person)(|(samaccountname=*)))";
            SearchResult result = null;
            string failed = "";

            SearchResultCollection results = search.FindAll();
            int number = results.Count;

            con.Open();
            myCommand.Connection = con;
            for (int i = 0; i < number; i++)
            {
                result = results[i];

                // Inserts only when the username is not yet present, so running the import twice
                // adds no duplicates.
                myCommand.CommandText = @" 
                    if(not exists( select * from users_users where username=@username ))
                    begin
                    INSERT INTO users_users(username,displayname,email,Department,tel,mobile)
                        values(@username,@displayname,@email,@Department,@tel,@mobile) 
                    end 
                ";
                try
                {
                    // The command is reused, so the previous user's parameters must be removed
                    // before this user's are added.
                    myCommand.Parameters.Clear();

                    // Indexing [0] throws when an account lacks one of these six attributes; the
                    // catch then records the entry's path in failed and the loop moves on.
                    myCommand.Parameters.AddWithValue("@username", result.Properties["sAMAccountname"][0].ToString());
                    myCommand.Parameters.AddWithValue("@displayname", result.Properties["DisplayName"][0].ToString());
                    myCommand.Parameters.AddWithValue("@email", result.Properties["mail"][0].ToString());
                    myCommand.Parameters.AddWithValue("@Department", result.Properties["Department"][0].ToString());
                    myCommand.Parameters.AddWithValue("@tel", result.Properties["telephonenumber"][0].ToString());
                    myCommand.Parameters.AddWithValue("@mobile", result.Properties["mobile"][0].ToString());
        
                    myCommand.ExecuteNonQuery();
                }
                catch { failed += "\n" + result.Path; }

            }
            con.Close();
            Helper.Result(this, failed == "" ? "操作完成" : "操作完成，以下用户未导入：" + failed);
                                 
        }

        protected void btn_test_Click1(object sender, EventArgs e)
        {
            //获取AD用户

            DirectoryEntry entry = new DirectoryEntry(txt_ad.Text);
            DirectorySearcher search = new DirectorySearcher(entry);
            // Escapes the characters that are special in LDAP filters as backslash-hex codes;
            // backslash goes first so the backslashes added by later replacements are not escaped
            // again.
            string username = txt_username.Text.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
            search.Filter = "(&(objectClass=user)(objectCategory=person)(|(samaccountname=" + username + ")))";
            SearchResult result = null;
            try
            {
                result = search.FindOne();

            }
            catch { }
            if (result == null)
            {
                Helper.Result(this, "很遗憾，操作失败");
                return;

            }
            Helper.Result(this, "恭喜你测试成功，请单击导入数据");

        }
    }
}
