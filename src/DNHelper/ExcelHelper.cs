/*
 * Moves data between Excel workbooks and DataTables with NPOI. ExcelToTable reads only the first
 * sheet: the first row with data gives the column names, and every later cell becomes its
 * displayed text, or yyyy-MM-dd for date-formatted numbers. TableToExcel writes a header row of
 * column names, then one row per DataRow, every value as a text cell. The file extension picks the
 * format when writing.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

/// <summary>
/// Excel files (.xls and .xlsx, with NPOI) to and from DataTables; the first row holds the column names.
/// A path may be virtual (~/ or relative to the page) or physical. A blank cell stays DBNull.
/// </summary>
public partial class ExcelHelper
{
    private static string MapPath(string path)
    {
        return Path.IsPathRooted(path) ? path : HttpContext.Current.Server.MapPath(path);
    }

    public static DataTable ExcelToTable(string path)
    {
        DataTable dt = new DataTable();
        IWorkbook book;
        using (FileStream fs = File.OpenRead(MapPath(path)))
        {
            // WorkbookFactory tells .xls from .xlsx by the content and reads the whole workbook,
            // so the stream can close before the sheet is used.
            book = WorkbookFactory.Create(fs);
        }
        ISheet sheet = book.GetSheetAt(0);
        // FirstRowNum is the first row that has data, which need not be row 0.
        IRow header = sheet.GetRow(sheet.FirstRowNum);
        if (header == null)
        {
            // A sheet with no rows gives a table with no columns and no rows.
            return dt;
        }
        DataFormatter formatter = new DataFormatter();
        // LastCellNum is one past the last cell index, so it equals the column count; a blank
        // header cell gives an empty name, which DataTable replaces with a default ColumnN name,
        // while a repeated name throws DuplicateNameException.
        for (int c = 0; c < header.LastCellNum; c++)
        {
            dt.Columns.Add(formatter.FormatCellValue(header.GetCell(c)).Trim());
        }
        for (int r = sheet.FirstRowNum + 1; r <= sheet.LastRowNum; r++)
        {
            IRow row = sheet.GetRow(r);
            if (row == null)
            {
                continue;
            }
            DataRow dr = dt.NewRow();
            bool empty = true;
            // Cells to the right of the header's width are ignored.
            for (int c = 0; c < dt.Columns.Count; c++)
            {
                ICell cell = row.GetCell(c);
                // A missing cell formats as "", which leaves the field DBNull; a numeric cell with
                // a date format becomes e.g. "2019-03-07" rather than its serial number.
                string val = cell != null && cell.CellType == CellType.Numeric && DateUtil.IsCellDateFormatted(cell)
                    ? cell.DateCellValue.ToString("yyyy-MM-dd") : formatter.FormatCellValue(cell);
                if (val != "")
                {
                    dr[c] = val;
                }
                empty = empty && val == "";
            }
            // A row with every cell blank is dropped instead of adding an all-DBNull row.
            if (!empty)
            {
                dt.Rows.Add(dr);
            }
        }
        return dt;
    }

    public static void TableToExcel(DataTable dt, string path)
    {
        string file = MapPath(path);
        // ".xls" in any case gives the older binary format; every other extension gets .xlsx.
        IWorkbook book = file.EndsWith(".xls", StringComparison.OrdinalIgnoreCase) ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
        ISheet sheet = book.CreateSheet("Sheet1");
        IRow header = sheet.CreateRow(0);
        for (int c = 0; c < dt.Columns.Count; c++)
        {
            header.CreateCell(c).SetCellValue(dt.Columns[c].ColumnName);
        }
        for (int r = 0; r < dt.Rows.Count; r++)
        {
            IRow row = sheet.CreateRow(r + 1);
            for (int c = 0; c < dt.Columns.Count; c++)
            {
                object val = dt.Rows[r][c];
                // DBNull.ToString() is "", so null fields become empty text cells; numbers are
                // also written as text.
                row.CreateCell(c).SetCellValue(val is DateTime ? ((DateTime)val).ToString("yyyy-MM-dd") : val.ToString());
            }
        }
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        using (FileStream fs = File.Create(file))
        {
            book.Write(fs);
        }
    }
}
