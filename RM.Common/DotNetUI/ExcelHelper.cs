/*
 * Reads one worksheet into a DataTable, and sends a DataTable back to the browser as an xls or
 * xlsx download, using NPOI. ExcelToDataSet opens the file and picks a sheet through
 * ExcelReader.FindSheet. It takes the first non-empty row as the header and collects the non-empty
 * rows below it. It then makes a column double when IsNumberColumn finds only numbers among its
 * non-blank cells, and fills each value through CellNumber or CellText. One formula evaluator,
 * created from the workbook, is passed to every reader helper, so formula cells give their
 * computed results. ExportExcel chooses the format by row count, has ExcelWriter.ToExcel build the
 * bytes, and writes them as the whole body of the current response.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Web;
using NPOI.SS.UserModel;
using RM.Common.DotNetUI.NPOIExcel;

namespace RM.Common.DotNetUI
{
    /// <summary>
    /// Excel 导入导出 (xls/xlsx, 用 NPOI)
    /// </summary>
    public static class ExcelHelper
    {
        /// <summary>
        /// 读工作表为 DataTable: 第一个非空行为列名, 以下每个非空行一条, 值为单元格显示的文字;
        /// 同 Excel 的 OLE DB 读法, 一列的单元格都是数字时该列为 double (空单元格为 DBNull)。
        /// 找不到给定名称的工作表时读第一个工作表。
        /// </summary>
        /// <param name="sheetName">工作表名, 如 "Sheet1"</param>
        /// <param name="path">文件物理路径</param>
        public static DataTable ExcelToDataSet(string sheetName, string path)
        {
            // Where the directory separator is '/', Windows-style backslashes are turned into
            // slashes so the same path string can be opened; elsewhere the path is used as given.
            if (Path.DirectorySeparatorChar == '/')
            {
                path = path.Replace('\\', '/');
            }
            // FileShare.ReadWrite allows the read even while another process has the file open for
            // writing; the stream stays open until the table is filled.
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // WorkbookFactory.Create tells xls from xlsx by the stream's content, not by the
                // file extension.
                IWorkbook book = WorkbookFactory.Create(fs);
                ISheet sheet = ExcelReader.FindSheet(book, sheetName);
                // With no sheet at all, the table is named after the requested name and comes back
                // with no columns.
                DataTable dt = new DataTable(sheet == null ? sheetName : sheet.SheetName);
                if (sheet == null)
                {
                    return dt;
                }
                IFormulaEvaluator evaluator = book.GetCreationHelper().CreateFormulaEvaluator();
                // headerRow stays -1 when every row is missing or blank; the early return then
                // gives a named table with no columns.
                int headerRow = -1;
                for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
                {
                    if (!ExcelReader.IsEmptyRow(sheet.GetRow(r), evaluator))
                    {
                        headerRow = r;
                        break;
                    }
                }
                if (headerRow < 0)
                {
                    return dt;
                }
                IRow header = sheet.GetRow(headerRow);
                // LastCellNum is one past the last cell index. Missing or blank header cells get
                // placeholder names and repeats get a suffix, e.g. "Name", "", "Name" give Name,
                // Column2, Name2.
                for (int c = 0; c < header.LastCellNum; c++)
                {
                    ExcelReader.AddColumn(dt, ExcelReader.CellText(header.GetCell(c), evaluator), typeof(string));
                }
                // Rows are gathered first because each column's type must be decided over all rows
                // before any value is stored; blank rows between data are dropped rather than kept
                // as empty records.
                List<IRow> rows = new List<IRow>();
                for (int r = headerRow + 1; r <= sheet.LastRowNum; r++)
                {
                    if (!ExcelReader.IsEmptyRow(sheet.GetRow(r), evaluator))
                    {
                        rows.Add(sheet.GetRow(r));
                    }
                }
                // Types are set while the table still has no rows, because a DataColumn's DataType
                // cannot be changed once the table holds data.
                for (int c = 0; c < dt.Columns.Count; c++)
                {
                    if (ExcelReader.IsNumberColumn(rows, c, evaluator))
                    {
                        dt.Columns[c].DataType = typeof(double);
                    }
                }
                foreach (IRow row in rows)
                {
                    DataRow dr = dt.NewRow();
                    // Only as many cells as the header has are read, so cells right of the last
                    // header cell are lost.
                    for (int c = 0; c < dt.Columns.Count; c++)
                    {
                        if (dt.Columns[c].DataType == typeof(double))
                        {
                            double? number = ExcelReader.CellNumber(row.GetCell(c), evaluator);
                            // A blank cell in a number column gives no number and is stored as
                            // DBNull.
                            dr[c] = number.HasValue ? (object)number.Value : DBNull.Value;
                        }
                        else
                        {
                            // Text columns hold the displayed text formatted with invariant
                            // culture, so a date keeps its display format and a number keeps its
                            // cell format.
                            dr[c] = ExcelReader.CellText(row.GetCell(c), evaluator);
                        }
                    }
                    dt.Rows.Add(dr);
                }
                return dt;
            }
        }

        /// <summary>
        /// 把 DataTable 作为 Excel 文件 (列名为表头) 发给浏览器下载, 然后结束响应
        /// </summary>
        /// <param name="dt">数据</param>
        /// <param name="fileName">文件名 (不含扩展名)</param>
        public static void ExportExcel(DataTable dt, string fileName)
        {
            // An xls sheet holds at most 65536 rows including the header, so 65535 data rows still
            // fit in xls and 65536 switch to xlsx; a null table gives an xls with one empty sheet.
            bool xlsx = dt != null && dt.Rows.Count > 65535;
            byte[] data = RM.Common.DotNetUI.ExportExcel.ExcelWriter.ToExcel(dt, xlsx);
            // Must run inside a web request, because the response comes from HttpContext.Current.
            HttpResponse response = HttpContext.Current.Response;
            // Clear drops any page output already buffered, so the file bytes are the only body.
            response.Clear();
            response.Buffer = true;
            response.ContentType = xlsx ? "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet" : "application/vnd.ms-excel";
            string name = (string.IsNullOrEmpty(fileName) ? "Excel" : fileName) + (xlsx ? ".xlsx" : ".xls");
            // The name is URL-encoded as UTF-8 so non-ASCII characters travel as %XX escapes in
            // the header.
            response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(name, System.Text.Encoding.UTF8));
            response.BinaryWrite(data);
            response.Flush();
            // Response.End stops the request after the flush, by throwing ThreadAbortException in
            // classic ASP.NET, so no page markup is appended and code after the call does not run.
            response.End();
        }
    }
}

namespace RM.Common.DotNetUI.NPOIExcel
{
    /// <summary>
    /// 读 Excel 单元格的小工具 (NPOI)
    /// </summary>
    public static class ExcelReader
    {
        /// <summary>
        /// 按名称找工作表, 找不到时取第一个; 没有工作表时为 null
        /// </summary>
        public static ISheet FindSheet(IWorkbook book, string sheetName)
        {
            // With no workbook or no sheet the result is null; otherwise a sheet is always
            // returned.
            if (book == null || book.NumberOfSheets == 0)
            {
                return null;
            }
            // A null, empty or unknown name falls back to the first sheet.
            ISheet sheet = string.IsNullOrEmpty(sheetName) ? null : book.GetSheet(sheetName);
            return sheet ?? book.GetSheetAt(0);
        }

        /// <summary>
        /// 单元格显示的文字 (公式取计算结果), 去掉首尾空白; 空单元格为 ""
        /// </summary>
        public static string CellText(ICell cell, IFormulaEvaluator evaluator)
        {
            if (cell == null)
            {
                return "";
            }
            try
            {
                // The text is taken through the cell's number format with formulas evaluated;
                // trimming makes cells of only spaces count as empty in every check below.
                return (new DataFormatter(CultureInfo.InvariantCulture).FormatCellValue(cell, evaluator) ?? "").Trim();
            }
            catch (Exception)
            {
                // If formatting or evaluation throws, for example on a formula that cannot be
                // evaluated, the cell's own ToString text is used.
                return (cell.ToString() ?? "").Trim();
            }
        }

        /// <summary>
        /// 单元格的数字 (公式取计算结果); 不是数字 (文字, 日期, 空) 时为 null
        /// </summary>
        public static double? CellNumber(ICell cell, IFormulaEvaluator evaluator)
        {
            if (cell == null)
            {
                return null;
            }
            try
            {
                // For a formula cell the evaluated result type decides, so a formula yielding a
                // number counts as a number and one yielding text does not.
                CellType type = cell.CellType == CellType.Formula ? evaluator.Evaluate(cell).CellType : cell.CellType;
                // Date-formatted numeric cells are excluded, so a date column stays text and keeps
                // its displayed date.
                if (type != CellType.Numeric || DateUtil.IsCellDateFormatted(cell))
                {
                    return null;
                }
                // A formula is evaluated a second time here to get its value.
                return cell.CellType == CellType.Formula ? evaluator.Evaluate(cell).NumberValue : cell.NumericCellValue;
            }
            catch (Exception)
            {
                // Any failure counts as "not a number".
                return null;
            }
        }

        /// <summary>
        /// 一列有数字, 且不空的单元格都是数字
        /// </summary>
        public static bool IsNumberColumn(List<IRow> rows, int column, IFormulaEvaluator evaluator)
        {
            // Tracks whether at least one number was seen: cells 1, blank, 2.5 give true; 1 and
            // "abc" give false; an all-blank column or no rows give false, so the column stays
            // text.
            bool number = false;
            foreach (IRow row in rows)
            {
                ICell cell = row.GetCell(column);
                if (CellNumber(cell, evaluator).HasValue)
                {
                    number = true;
                }
                else if (CellText(cell, evaluator).Length > 0)
                {
                    // The first non-number cell with text ends the scan at once.
                    return false;
                }
            }
            return number;
        }

        /// <summary>
        /// 行为 null 或所有单元格都空
        /// </summary>
        public static bool IsEmptyRow(IRow row, IFormulaEvaluator evaluator)
        {
            if (row == null)
            {
                return true;
            }
            // FirstCellNum can be -1 for a row with no cells, hence the Math.Max; LastCellNum is
            // then also not above 0, so the loop does not run and the row counts as empty.
            for (int c = Math.Max((int)row.FirstCellNum, 0); c < row.LastCellNum; c++)
            {
                if (CellText(row.GetCell(c), evaluator).Length > 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 加一列: 列名为空时用 "Column序号", 重名时加序号
        /// </summary>
        public static void AddColumn(DataTable dt, string name, Type type)
        {
            // The placeholder counts from 1 by the position the new column will take.
            string baseName = string.IsNullOrEmpty(name) ? "Column" + (dt.Columns.Count + 1) : name;
            string columnName = baseName;
            int n = 1;
            // Repeats are numbered from 2 upward: "A", "A", "A" give A, A2, A3.
            while (dt.Columns.Contains(columnName))
            {
                columnName = baseName + (++n);
            }
            dt.Columns.Add(columnName, type);
        }
    }
}

namespace RM.Common.DotNetUI.ExportExcel
{
    /// <summary>
    /// 把 DataTable 写成 Excel 文件 (NPOI)
    /// </summary>
    public static class ExcelWriter
    {
        /// <summary>
        /// 第一行为列名, 以下每行一条; 数字列写成数字, 日期写成 yyyy-MM-dd HH:mm:ss 文字
        /// </summary>
        /// <param name="xlsx">true: xlsx; false: xls (最多 65536 行)</param>
        public static byte[] ToExcel(DataTable dt, bool xlsx)
        {
            // XSSF writes xlsx and HSSF writes xls.
            IWorkbook book = xlsx ? (IWorkbook)new NPOI.XSSF.UserModel.XSSFWorkbook() : new NPOI.HSSF.UserModel.HSSFWorkbook();
            ISheet sheet = book.CreateSheet(dt == null || string.IsNullOrEmpty(dt.TableName) ? "Sheet1" : dt.TableName);
            if (dt != null)
            {
                // Row 0 holds the column names, and data row r goes to sheet row r + 1.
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
                        object value = dt.Rows[r][c];
                        // The cell is created before the null check, so null and DBNull values
                        // leave an existing blank cell.
                        ICell cell = row.CreateCell(c);
                        if (value == null || value == DBNull.Value)
                        {
                            continue;
                        }
                        // These types are stored as Excel numbers through double; decimal and long
                        // values beyond about 15 significant digits are rounded.
                        if (value is int || value is long || value is short || value is double || value is float || value is decimal || value is byte)
                        {
                            cell.SetCellValue(Convert.ToDouble(value));
                        }
                        else if (value is DateTime)
                        {
                            // Dates are written as text, not Excel date values, so reading the
                            // file back gives this string.
                            cell.SetCellValue(((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss"));
                        }
                        else
                        {
                            // Any other type, including bool and unsigned integers, is written as
                            // Convert.ToString text, e.g. "True".
                            cell.SetCellValue(Convert.ToString(value));
                        }
                    }
                }
            }
            using (MemoryStream ms = new MemoryStream())
            {
                // The whole workbook is built in memory and returned as one byte array.
                book.Write(ms);
                return ms.ToArray();
            }
        }
    }
}
