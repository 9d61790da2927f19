/*
 * Loads a month of salary rows from an uploaded Excel file into hr_salary. The upload is saved
 * under ../temp, read into a DataTable and bulk-copied by header name into the table's columns,
 * with blank cells filled with 0. Four statements then run in order. First, an optional delete of
 * the selected month's existing rows. Second, removal of rows whose name and staff code are both
 * 0. Third, stamping the selected year and month on rows that still have neither. Fourth, a
 * refresh of name and department from hr_profiles for that month.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace profile.profile
{
    public partial class salary_salary_import : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!Page.IsPostBack)
            {
                InitYear();
                InitMonth();

                DateTime d = DateTime.Today;
                ddl_year.Text = d.Year.ToString();
                ddl_month.Text = d.Month.ToString();

            }




        }

        public void InitYear()
        {
            int y = DateTime.Now.Year;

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
            string path = "";
            if (FileUpload1.HasFile)
            {
                // The extension is lower-cased, so .XLS and .Xlsx also pass.
                string ext = System.IO.Path.GetExtension(FileUpload1.PostedFile.FileName).ToLowerInvariant();
                if (ext != ".xls" && ext != ".xlsx")
                {
                    Helper.Result(this, "请上传Excel文件(.xls或.xlsx)");
                    return;
                }
                // The saved file is named from the current time to the second, plus the original
                // extension.
                path = "../temp/" + System.DateTime.Now.ToString("yyMMddHHmmss") + ext;

                FileUpload1.SaveAs(Server.MapPath(path));

            }
            // If no file was chosen, nothing is imported.
            if (path == "")  return;


            DataTable dt = ExcelHelper.ExcelToTable(path);

            BulkCopy("hr_salary", dt);

            //只删除导入的年月（新导入的行年月仍为空，不会被删除）
            if (cb_del.Checked)
            {

                DBHelper.Instance.ExeNonquery(" delete from hr_salary where year=@year and month=@month", new SqlParameter[] {
                    new SqlParameter("@year", int.Parse(ddl_year.Text)),
                    new SqlParameter("@month", int.Parse(ddl_month.Text))
                });

            }

            //检查数据有效性
            string sql = "";

            int year = int.Parse(ddl_year.Text);
            int month = int.Parse(ddl_month.Text);

            // BulkCopy turned blank cells into "0", so a spreadsheet row with an empty name and
            // staff code arrives as 0/0 and is dropped here. Rows lacking both year and month are
            // the ones just copied, since the mapping carries neither, and they receive the
            // selected period.
            sql = " delete from hr_salary where staffcode='0' and displayname='0' ; update hr_salary set year=@year , month=@month where year is null and month is null ";

            DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] {
                new SqlParameter("@year", year),
                new SqlParameter("@month", month)
            });

             // Name and department are overwritten from the matching profile for every row in the
             // month. The values from the spreadsheet remain only where no profile has that staff
             // code.
             sql = " update hr_salary set hr_salary.displayname=hr_profiles.displayname, hr_salary.dept=hr_profiles.dept\r\n"
                        + "from hr_salary inner join hr_profiles  on hr_salary.staffcode=hr_profiles.StaffCode \r\n"
                        + "where  year=@year and month=@month";
                       
          
          



            DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] {
                new SqlParameter("@year", year),
                new SqlParameter("@month", month)
            });


            Helper.Result(this, "操作成功");



        }

        public void BulkCopy(string strTableName, DataTable dtData)
        {

            //转换空值为0
            int rcolumncount = dtData.Columns.Count;
            // Every empty cell in every column becomes "0", text columns included; this is what
            // lets Button1_Click find wholly blank rows by their 0 name and staff code.
            foreach (System.Data.DataRow item in dtData.Rows)
            {
                for (int i = 0; i < rcolumncount; i++)
                {
                    if (item[i].ToString() == "")
                    {
                        item[i] = "0";
                    }
                }


            }



            //转换成字段名

            string strConn = Helper.GetCon("connectionString");

            DataTable dt = new DataTable();


            // Each pair is the table column, then the spreadsheet header. Year and month are not
            // listed, so the copy leaves them unset until Button1_Click stamps them.
            List<string[]> lis = new List<string[]>();
            lis.Add(new string[] { "displayname", "姓名" });
            lis.Add(new string[] { "staffcode", "员工号" });
            lis.Add(new string[] { "dept", "部门" });
            lis.Add(new string[] { "basic", "工资" });
            lis.Add(new string[] { "overtime", "加班费" });
            lis.Add(new string[] { "bonus", "奖金" });
            lis.Add(new string[] { "othersubsidy", "其他补贴" });
            lis.Add(new string[] { "highsubsidy", "高温津贴" });
            lis.Add(new string[] { "fullday", "满勤奖" });
            lis.Add(new string[] { "retire", "养老保险金" });
            lis.Add(new string[] { "medical", "医疗保险金" });
            lis.Add(new string[] { "unemployeed", "失业保险金" });
            lis.Add(new string[] { "housing", "住房公积金" });
            lis.Add(new string[] { "nosalary", "无薪假期" });
            lis.Add(new string[] { "tax", "个人所得税" });
            lis.Add(new string[] { "adjust", "其他调整" });
            lis.Add(new string[] { "total", "实发薪金" });


            //关键是类型BulkCopyOptions.KeepIdentity

            using (SqlBulkCopy bulkCopy = new SqlBulkCopy(strConn, SqlBulkCopyOptions.KeepIdentity))
            {
                //数据库中目的表的名称

                bulkCopy.DestinationTableName = strTableName;


                for (int i = 0; i < lis.Count; i++)
                {
                    // The source is the header name and the destination is the column, so a
                    // spreadsheet lacking any listed header makes WriteToServer fail.
                    bulkCopy.ColumnMappings.Add(lis[i][1], lis[i][0]);
                }

                bulkCopy.WriteToServer(dtData);
                bulkCopy.Close();
            }



        }



    }
}
