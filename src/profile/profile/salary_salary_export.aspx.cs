/*
 * Exports one month of hr_salary to an Excel file for download. First load fills the year and
 * month lists and preselects the current year and month. The export button selects that month's
 * rows, writes them with ExcelHelper to a new file under ../temp and redirects the browser to it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Data;
using System.Data.SqlClient;

namespace profile.profile
{
    public partial class salary_salary_export : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)

        {
            if (!Page.IsPostBack)
            {
                InitYear();
                InitMonth();

                DateTime d = DateTime.Today;
                ddl_year.Text =d.Year.ToString();
                ddl_month.Text = d.Month.ToString();

            }
        }

        public void InitYear()
        {
            int y = DateTime.Now.Year;

            // Offers seven years, from four before the current one through two after it.
            int t = y - 4;
            for (int i = t; i <= y + 2; i++)
            {
                ddl_year.Items.Add(i.ToString());
            }
        

        }

        public void InitMonth()
        {

            for (int i = 1; i <= 12; i++)
            {
                ddl_month.Items.Add(i.ToString());
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            
            // The Chinese aliases become the spreadsheet's column headers, the same headers
            // salary_salary_import maps back to columns. Year and month are parsed as integers, so
            // only numbers reach the query text.
            string sql = @"

select 
 displayname as 姓名,
 staffcode as 员工号, 
 dept as 部门,

 basic as 工资,
 overtime as 加班费,
 bonus as 奖金,

 othersubsidy as 其他补贴,
 highsubsidy as 高温津贴,
 fullday as 满勤奖,

 retire as 养老保险金,
 medical as 医疗保险金,
 unemployeed as 失业保险金,


 housing as 住房公积金,
 nosalary as 无薪假期,
 tax as 个人所得税,
 adjust as 其他调整,
 total as 实发薪金 

 from hr_salary 
where year=" + int.Parse(ddl_year.SelectedItem.Value) + " and month=" + int.Parse(ddl_month.SelectedItem.Value);

            DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            // A new GUID name per export gives each download its own file.
            string path = "../temp/" + Guid.NewGuid() + ".xlsx";

            ExcelHelper.TableToExcel(ds.Tables[0], path);

            Response.Redirect(path);
        }
    }
}
