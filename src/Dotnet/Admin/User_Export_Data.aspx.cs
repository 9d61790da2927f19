/*
 * Exports a table to an Excel file chosen by the types query value. Page_Load fills the title and
 * query on every request, postbacks included, and that is how the click handler sees them. Only
 * "users" is recognised; any other value leaves both the title and the query empty. The export
 * writes an .xlsx file into ../temp and redirects the browser to it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DNHelper;

namespace Dotnet.Admin
{
    public class User_Export_Data : AdmBase
    {
        protected HtmlForm form1;
        protected HiddenField hf_sql;
        protected Label lbl_title;
        protected Button Button1;
        protected Button Button2;

        private string sql = "";
        private string title = "";
        private string types = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            types = Request.QueryString["types"];
            switch (types)
            {
                case "users":
                    //0 UID 1 UserName 2 displayName 3 StaffCode 4 Tel 5 fax 6 email 7 Mobile 8 Title 9 Department 10 Sex
                    title = "导出系统用户列表";
                    // The trailing '' column gives every exported row an empty password column.
                    sql = " select UID, UserName 用户名, displayName as 显示名, StaffCode as 员工号, Tel as 电话, fax 传真, email 邮件, Mobile as 私人手机, Title as 职务, Department 部门, sex as 性别, Company as 公司组织, intro as 自我简介, '' as 密码 from  users_users  order by uid asc ";
                    break;
                default:
                    break;

            }

            lbl_title.Text = title;
            hf_sql.Value = sql;
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // The name is the types value plus a yyyyMMddHHmmss stamp, so exports made in
            // different seconds get different file names.
            string appPath = "../temp/" + types + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xlsx";

            System.Data.DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            ExcelHelper.TableToExcel(ds.Tables[0], appPath);
            Response.Redirect(appPath);

        }
    }
}
