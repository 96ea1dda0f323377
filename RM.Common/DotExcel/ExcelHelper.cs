/*
 * Opens an xls or xlsx file through NPOI on first use and reads each sheet into one DataTable of a
 * DataSet. ReadExcelOnUpdateDataSet walks the sheets and skips excluded names. ReadSheet takes
 * column names from a header row and collects non-empty data rows as raw cell values. It then
 * builds the columns, where template columns keep their type and new ones become double or string,
 * and fills the rows through ToColumnValue. CellValue turns every cell into an object, and
 * CellText builds header text from it. The file stream stays open until Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using NPOI.SS.UserModel;

namespace RM.Common.DotExcel
{
    /// <summary>
    /// 读 Excel 文件 (xls / xlsx, NPOI)
    /// </summary>
    public class ExcelHelper : IDisposable
    {
        private readonly string fileName;
        private IWorkbook workbook;
        /// <summary>
        /// Kept so Dispose can release it; it is opened lazily by Workbook.
        /// </summary>
        private FileStream stream;

        /// <param name="fileName">Excel 文件 (物理路径)</param>
        public ExcelHelper(string fileName)
        {
            this.fileName = fileName;
        }

        private IWorkbook Workbook
        {
            get
            {
                if (workbook == null)
                {
                    // Where '/' is the separator, backslashes are turned into '/' so Windows-style
                    // paths still open.
                    string file = Path.DirectorySeparatorChar == '/' ? fileName.Replace('\\', '/') : fileName;
                    stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read);
                    workbook = WorkbookFactory.Create(stream);
                }
                return workbook;
            }
        }

        /// <summary>
        /// 把各工作表读成 DataSet: 每个工作表一张表 (表名 = 工作表名, 结构以 template 为底).
        /// 行号、列号从 1 起; 空行跳过. 一列的值全是数字时, 该列为 double.
        /// </summary>
        /// <param name="template">表的底版 (已有的列保留类型, 按列名对应)</param>
        /// <param name="excludeSheets">不读的工作表名, 逗号分隔 (如汇总表); 可为空</param>
        /// <param name="columnMap">表头文字 -> 列名; 为 null 时列名即表头文字</param>
        /// <param name="headerRow">表头所在行</param>
        /// <param name="firstDataRow">数据起始行</param>
        /// <param name="firstColumn">起始列</param>
        /// <param name="lastColumn">结束列, -1 到表头最后一列</param>
        /// <param name="lastRow">结束行, -1 到最后一行</param>
        /// <returns>DataSet; 文件读不出时为 null</returns>
        public DataSet ReadExcelOnUpdateDataSet(DataTable template, string excludeSheets, IDictionary<string, string> columnMap,
            int headerRow, int firstDataRow, int firstColumn, int lastColumn, int lastRow)
        {
            // The workbook is first opened inside this try, so a missing or unreadable file also
            // ends in null rather than an exception.
            try
            {
                List<string> exclude = new List<string>();
                if (!string.IsNullOrEmpty(excludeSheets))
                    foreach (string s in excludeSheets.Split(',')) exclude.Add(s.Trim());
                DataSet ds = new DataSet();
                for (int i = 0; i < Workbook.NumberOfSheets; i++)
                {
                    ISheet sheet = Workbook.GetSheetAt(i);
                    // Names are trimmed on both sides and compared case-sensitively, e.g.
                    // excludeSheets "Total, Sheet3" skips sheet "Sheet3".
                    if (exclude.Contains(sheet.SheetName.Trim())) continue;
                    DataTable table = ReadSheet(sheet, template, columnMap, headerRow, firstDataRow, firstColumn, lastColumn, lastRow);
                    // Sheets without the header row are left out.
                    if (table != null) ds.Tables.Add(table);
                }
                return ds;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static DataTable ReadSheet(ISheet sheet, DataTable template, IDictionary<string, string> columnMap,
            int headerRow, int firstDataRow, int firstColumn, int lastColumn, int lastRow)
        {
            // Caller row and column numbers are 1-based and become NPOI's 0-based indexes; values
            // below 1 act as 1.
            IRow header = sheet.GetRow(Math.Max(headerRow, 1) - 1);
            if (header == null) return null;
            int first = Math.Max(firstColumn, 1) - 1;
            // LastCellNum is one past the last cell, e.g. header cells A to E give 5, so last is
            // 4.
            int last = lastColumn > 0 ? lastColumn - 1 : header.LastCellNum - 1;

            // 列: 表头文字 (经 columnMap) 定列名
            List<int> cellIndexes = new List<int>();
            List<string> names = new List<string>();
            for (int c = first; c <= last; c++)
            {
                string text = CellText(header.GetCell(c)).Trim();
                if (text.Length == 0) continue;
                string name = text;
                if (columnMap != null && columnMap.ContainsKey(text)) name = columnMap[text];
                // When two headers map to the same name, only the first such column is kept.
                if (names.Contains(name)) continue;
                cellIndexes.Add(c);
                names.Add(name);
            }

            // 读值
            List<object[]> rows = new List<object[]>();
            // lastRow is clamped to the sheet, e.g. lastRow 100 on a 50-row sheet (LastRowNum 49)
            // stops at index 49.
            int end = lastRow > 0 ? Math.Min(lastRow - 1, sheet.LastRowNum) : sheet.LastRowNum;
            for (int r = Math.Max(firstDataRow, 1) - 1; r <= end; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null) continue;
                object[] values = new object[names.Count];
                bool empty = true;
                for (int k = 0; k < names.Count; k++)
                {
                    values[k] = CellValue(row.GetCell(cellIndexes[k]));
                    // A row is kept once any selected cell has non-empty text; missing rows are
                    // skipped earlier.
                    if (values[k] != null && values[k].ToString().Length > 0) empty = false;
                }
                if (!empty) rows.Add(values);
            }

            // Clone copies the template's columns and constraints but no rows.
            DataTable table = template != null ? template.Clone() : new DataTable();
            table.TableName = sheet.SheetName.Trim();
            for (int k = 0; k < names.Count; k++)
            {
                // Columns already in the template keep the template's type.
                if (table.Columns.Contains(names[k])) continue;
                bool numeric = true;
                double d;
                foreach (object[] v in rows)
                    if (v[k] != null && !(v[k] is double)
                        && !(v[k] is string && double.TryParse((string)v[k], NumberStyles.Float, CultureInfo.InvariantCulture, out d))) { numeric = false; break; }
                table.Columns.Add(names[k], numeric ? typeof(double) : typeof(string));
            }
            foreach (object[] v in rows)
            {
                DataRow dr = table.NewRow();
                for (int k = 0; k < names.Count; k++)
                    dr[names[k]] = ToColumnValue(v[k], table.Columns[names[k]].DataType);
                table.Rows.Add(dr);
            }
            return table;
        }

        private static object ToColumnValue(object value, Type type)
        {
            if (value == null) return DBNull.Value;
            // For string columns, doubles use invariant text, e.g. 1.5 becomes "1.5" on any
            // locale.
            if (type == typeof(string)) return value is double ? ((double)value).ToString(CultureInfo.InvariantCulture) : value.ToString();
            try
            {
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                // A value that won't convert to a template column's type, such as "abc" for an int
                // column, becomes DBNull instead of failing the sheet.
                return DBNull.Value;
            }
        }

        /// <summary>单元格的值: 数字为 double, 日期为 DateTime, 其余为文字; 空为 null</summary>
        private static object CellValue(ICell cell)
        {
            if (cell == null) return null;
            // Formula cells are read by their cached result; nothing is recalculated.
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    // Date-formatted numeric cells give DateTime, so such columns become string
                    // unless the template types them.
                    if (DateUtil.IsCellDateFormatted(cell)) return cell.DateCellValue;
                    return cell.NumericCellValue;
                case CellType.Boolean:
                    // Booleans become "True"/"False" text.
                    return cell.BooleanCellValue.ToString();
                case CellType.String:
                    string s = cell.StringCellValue == null ? "" : cell.StringCellValue.Trim();
                    // Whitespace-only text becomes null so it doesn't count toward a non-empty
                    // row.
                    if (s.Length == 0) return null;
                    return s;
                default:
                    // Blank, error and other cell types read as null.
                    return null;
            }
        }

        private static string CellText(ICell cell)
        {
            object v = CellValue(cell);
            if (v == null) return "";
            // Numeric headers use invariant text, e.g. 12 gives "12".
            if (v is double) return ((double)v).ToString(CultureInfo.InvariantCulture);
            return v.ToString();
        }

        /// <summary>关闭文件</summary>
        public void Dispose()
        {
            // The workbook is closed before its stream. Both fields are reset, so a repeated
            // Dispose does nothing and a later read reopens the file.
            if (workbook != null)
            {
                workbook.Close();
                workbook = null;
            }
            if (stream != null)
            {
                stream.Dispose();
                stream = null;
            }
        }
    }
}
