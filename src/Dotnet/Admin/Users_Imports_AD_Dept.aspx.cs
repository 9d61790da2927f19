/*
 * Creates department records from Active Directory users. The click handler reads each AD user's
 * Department, removes repeated names, and runs one conditional insert per remaining name on a
 * single open connection. It then tells the user that the operation succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DNHelper;
using System.Data.SqlClient;

namespace Dotnet.Admin
{
    public class Users_Imports_AD_Dept : AdmBase
    {
        protected HtmlForm form1;
        protected Button btn_import;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void btn_import_Click(object sender, EventArgs e)
        {
            //1.从AD服务器获取部门
            var ad_user_list = ADHelper.SearchAdUsers("");
            List<Dept> dept_list = new List<Dept>();
            foreach (var item in ad_user_list)
            {
                dept_list.Add(new Dept(item.Department));
            }
            // Each Dept is a new object, so duplicate names are removed by DeptComparer's equality
            // rules.
            var result = dept_list.Distinct(new DeptComparer()); //使用IEqualityComparer比较器
            //2. 循环写入数据库
            SqlConnection conn = new SqlConnection(Helper.GetCon());
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandTimeout = 900;
         
            conn.Open();
            foreach (var item in result)
            {
                // The existence check means running the import again adds only names not yet in
                // users_dept, and each new department is placed at the top level (parentid 0).
                cmd.CommandText = @" 
                if(not exists( select * from users_dept where catname=@catname ))
                begin  
                   INSERT INTO users_dept(catname,parentid)
                   values(@catname,0) 
                end 
               ";
                cmd.Parameters.AddWithValue("@catname", item.Name);
                cmd.ExecuteNonQuery();
                // The same command is reused on every pass, so its parameter is cleared to stop a
                // second @catname from piling up.
                cmd.Parameters.Clear();
            }
            conn.Close();
            Helper.Result(this, "操作成功，重新打开‘部门管理’链接可以看到效果");
        }
    }
}
