/*
 * Exports the payroll of a chosen year and month as an .xls workbook of printable payslips.
 * Page_Load fills the year and month lists and preselects today's values. Button1_Click queries
 * hr_salary for that month and writes a title row, then one three-row block per employee. It saves
 * the file under a random name in the temp folder and redirects the browser to it. getCellStyle
 * builds the title and body styles on the same workbook field, which is new for each page
 * instance. BuildSql separately checks whether salary data exists for the selected month.
 */
using System;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.HPSF;
using NPOI.POIFS.FileSystem;
using NPOI.SS.Util;
using NPOI.HSSF.Util;

namespace profile.profile
{
    public class staff_print_list : System.Web.UI.Page
    {
        protected DropDownList ddl_year;
        protected DropDownList ddl_month;
        protected Button Button1;
        protected Button Button2;

        /// <summary>
        /// Every sheet, style, font and drawing below must belong to this one workbook, which is
        /// why getCellStyle creates its objects from this field.
        /// </summary>
        HSSFWorkbook workbook = new HSSFWorkbook();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                InitYear();
                InitMonth();
                DateTime now = DateTime.Today;
                // Setting Text selects the item with that text. The item is there because both
                // lists were just filled to include the current year and month.
                ddl_year.Text = now.Year.ToString();
                ddl_month.Text = now.Month.ToString();
            }
        }

        public void InitYear()
        {
            int yearnow = DateTime.Now.Year;
            // For current year Y the list holds Y-4 through Y+2, seven entries in all.
            int startyear = yearnow - 4;

            for (; startyear <= yearnow + 2; startyear++)
            {
                ddl_year.Items.Add(startyear.ToString());
            }
           
        }
        public void InitMonth()
        {
            for (int i = 1; i <= 12; i++)
            {
                ddl_month.Items.Add(i.ToString());
            }
        }

        public string BuildSql()
        {
            // Only whether any sid exists for the month matters, so top 1 is enough. The dropdown
            // texts are parsed as integers before they go into the SQL.
            string sql = "  select top 1 sid from hr_salary where YEAR=" + int.Parse(ddl_year.Text) + " and MONTH=" + int.Parse(ddl_month.Text);
            object val = DBHelper.Instance.ExeScalar(sql);
            // Both null and DBNull mean the month has no salary data. The user sees a message and
            // gets an empty string instead of the component-name query.
            if (val==null||val==DBNull.Value)
            {
                Helper.Result(this, "当月无工资");
                return "";
            }
            sql = "  select salarycomname from hr_salarycomnames where sid=" + val;
            return sql;

            
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            #region

            NPOI.SS.UserModel.ISheet sheet = workbook.CreateSheet("工资单明细");
            NPOI.SS.UserModel.IRow headerRow = sheet.CreateRow(0);
            // NPOI row height is in twentieths of a point, so 400 gives a 20-point title row.
            headerRow.Height = 400;
            NPOI.SS.UserModel.ICell headerCell = headerRow.CreateCell(0);
            NPOI.SS.UserModel.ICellStyle headerStyle = this.getCellStyle(true);
            headerCell.SetCellValue("示例公司" + this.ddl_year.Text + "年" + this.ddl_month.Text + "月工资单");
            headerCell.CellStyle = headerStyle;
            #endregion

            string sql_content;

            // The seventeen columns are read back by position, so their order must match the
            // captions added to col below. Adding or moving a column means changing both lists.
            sql_content = @"

select 
displayname ,
staffcode, 
dept ,

 basic,
 overtime,
 bonus ,

 othersubsidy,
 highsubsidy,
 retire,
 medical,
 unemployeed,


 housing,
 nosalary,
 tax,
 fullday ,
 adjust ,
 total 
 from hr_salary  where year=" + int.Parse(this.ddl_year.SelectedItem.Value) + " and month=" + int.Parse(this.ddl_month.SelectedItem.Value);


            ArrayList col = new ArrayList();
            col.Add("姓名");
            col.Add("员工号");
            col.Add("员工部门");
            col.Add("基本工资");
            col.Add("加班费");
            col.Add("奖金");
            col.Add("其他补贴");
            col.Add("高温津贴");
            col.Add("养老保险金");
            col.Add("医疗保险金");
            col.Add("失业保险金");
            col.Add("住房公积金");
            col.Add("无薪假期");
            col.Add("个人所得税");
            col.Add("满勤奖");
            col.Add("其他调整");
            col.Add("实发薪金");


            DataSet ds = DBHelper.Instance.ExeDataSet(sql_content);
            DataTable dt = ds.Tables[0];
            //每个内容的样式
            headerStyle = this.getCellStyle(false);
            //创建绘图工具的类
            HSSFPatriarch patriarch = (HSSFPatriarch)sheet.CreateDrawingPatriarch();
            //计数器
            int tmpIndex = 0;
            int colNo = 0;
            int colCount = col.Count;

            for (int iRow = 0; iRow < dt.Rows.Count; iRow++)
            {
                tmpIndex = 0;
                // Each employee gets a block of three rows starting at 3*(iRow+1). The first
                // employee uses rows 3 to 5 and the second rows 6 to 8, leaving rows 1 and 2 empty
                // under the title.
                int rowsindex = 3 * (iRow + 1);
                NPOI.SS.UserModel.IRow tmpRow = sheet.CreateRow(rowsindex);

                //创建每两排中第一排中的内容
                foreach (string tmp in col)
                {
                    NPOI.SS.UserModel.ICell tmpCell = tmpRow.CreateCell(tmpIndex);

                    tmpCell.SetCellValue(tmp);
                    tmpCell.CellStyle = headerStyle;
                    tmpIndex += 1;
                }
                DataRow row = dt.Rows[iRow];
                colNo = 0;
                //创建每两排中的第二排
                NPOI.SS.UserModel.IRow dataRow = sheet.CreateRow(rowsindex + 1);
                while (colNo < colCount)
                {
                    NPOI.SS.UserModel.ICell tmpCell = dataRow.CreateCell(colNo);
                    // row[colNo] reads by position, so caption i sits directly above query column
                    // i.
                    tmpCell.SetCellValue(row[colNo].ToString());
                    tmpCell.CellStyle = headerStyle;
                    colNo += 1;
                }

                //合并每两排中的第三排
                sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(rowsindex + 2, rowsindex + 2, 0, 10));
                //绘制划线
                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 125, 1023, 125, 0, rowsindex + 2, 10, rowsindex + 2);
                HSSFSimpleShape shape = patriarch.CreateSimpleShape(anchor);
                shape.ShapeType = HSSFSimpleShape.OBJECT_TYPE_LINE;
                shape.LineStyle = NPOI.SS.UserModel.LineStyle.DashDotDotSys;
            }
            // The GUID name keeps concurrent exports from overwriting each other's files. The
            // stream is closed before the redirect so the workbook is fully written when the
            // browser requests it.
            string filepath = "../temp/" + Guid.NewGuid() + ".xls";
            FileStream fs = new FileStream(Server.MapPath(filepath), FileMode.Create);
            workbook.Write(fs);
            fs.Close();
            Response.Redirect(filepath);
        }

        public NPOI.SS.UserModel.ICellStyle getCellStyle(bool isTitle)
        {
            NPOI.SS.UserModel.ICellStyle headerStyle = workbook.CreateCellStyle();
            NPOI.SS.UserModel.IFont headerFont = workbook.CreateFont();
            //设置字体
            headerFont.FontName = "微软雅黑";
            // Each call adds a new style and font to the workbook. Titles get 12-point text
            // centred vertically with no borders, and body cells get 9-point text with thin
            // borders on all four sides.
            if (isTitle == true)
            {
                headerFont.FontHeightInPoints = 12;
                headerStyle.SetFont(headerFont);
                headerStyle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;

            }
            else
            {
                headerFont.FontHeightInPoints = 9;
                headerStyle.SetFont(headerFont);
                headerStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                headerStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                headerStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                headerStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            }

            return headerStyle;
        }
    }
}
