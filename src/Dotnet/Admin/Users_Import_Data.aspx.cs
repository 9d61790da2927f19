/*
 * Sets up a bulk copy of a DataTable into a table chosen by the types query value; only "users" is
 * recognized, mapping users_users columns to display headers. Page_Load rebuilds the fields on
 * every request, so BulkCopy works only after Page_Load has run in the same request. For any other
 * types value, the table name, title and mapping list stay empty.
 */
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
        /// <summary>
        /// Each entry is {database column, source column header}; BulkCopy maps the source header
        /// to the database column.
        /// </summary>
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

            // The target table name goes to the client in a hidden field and the title into the
            // page heading.
            hf_tablename.Value = tablename;
            lbl_title.Text = title;
        }
        /// <summary>  
        /// 往数据库BulkCopy数据  
        /// </summary>  
        /// <param name="strTableName">目标表的表名</param>          
        public void BulkCopy(string strTableName, DataTable dtData)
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
                   
                // KeepIdentity in the constructor makes identity values come from dtData instead
                // of being generated by the server.
                sqlbulkcopy.WriteToServer(dtData);
                sqlbulkcopy.Close();
            }
        }


    }
}
