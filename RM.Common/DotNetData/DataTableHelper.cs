/*
 * Converts DataTable data to other shapes and builds a DataTable from objects. The static methods
 * read a table and produce a Hashtable of its first row, DataSet-style XML, or an HTML table with
 * every header and cell HTML-encoded; IsExistRows is their shared null-and-empty test. The
 * instance method ConvertToDataTable works the other way. It builds columns from the public
 * readable properties of T by reflection and fills one row per list item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;

namespace RM.Common.DotNetData
{
    /// <summary>
    /// DataTable 的常用操作
    /// </summary>
    public class DataTableHelper
    {
        /// <summary>
        /// 表不为空且有行
        /// </summary>
        public static bool IsExistRows(DataTable dt)
        {
            return dt != null && dt.Rows.Count > 0;
        }

        /// <summary>
        /// 第一行转成 Hashtable (列名 -> 值, 列名不分大小写); 没有行时为空表
        /// </summary>
        public static Hashtable DataTableToHashtable(DataTable dt)
        {
            // Lookups such as ht["user_id"] and ht["User_ID"] find the same column.
            Hashtable ht = new Hashtable(StringComparer.OrdinalIgnoreCase);
            if (IsExistRows(dt))
            {
                foreach (DataColumn column in dt.Columns)
                {
                    // Values are the raw cell objects, so empty cells appear as DBNull.Value
                    // rather than null.
                    ht[column.ColumnName] = dt.Rows[0][column];
                }
            }
            return ht;
        }

        /// <summary>
        /// 表转成 XML 串 (DataSet 格式: &lt;NewDataSet&gt;&lt;表名&gt;&lt;列名&gt;值...); 表为空时返回空串
        /// </summary>
        public static string DataTableToXML(DataTable dt)
        {
            if (dt == null)
            {
                return "";
            }
            // A DataTable can belong to only one DataSet. Adding the caller's table directly would
            // throw if it already has one, and would otherwise tie it to this set.
            DataTable copy = dt.Copy();
            if (string.IsNullOrEmpty(copy.TableName))
            {
                // WriteXml uses the table name as the element name for each row, so an unnamed
                // table is written as Table elements.
                copy.TableName = "Table";
            }
            DataSet ds = new DataSet("NewDataSet");
            ds.Tables.Add(copy);
            using (StringWriter writer = new StringWriter())
            {
                // WriteXml without a mode writes data only, with no schema, so the result carries
                // no column types.
                ds.WriteXml(writer);
                return writer.ToString();
            }
        }

        /// <summary>
        /// 表转成 HTML 表格: 表头为列名, 值作 HTML 编码
        /// </summary>
        /// <param name="dt">数据</param>
        /// <param name="tableId">table 元素的 id</param>
        public static string GetHTMLTable(DataTable dt, string tableId)
        {
            StringBuilder sb = new StringBuilder();
            // The id is attribute-encoded; the class "grid" is fixed.
            sb.Append("<table id=\"").Append(HttpUtility.HtmlAttributeEncode(tableId ?? "")).Append("\" class=\"grid\">");
            if (dt != null)
            {
                sb.Append("<thead><tr>");
                foreach (DataColumn column in dt.Columns)
                {
                    sb.Append("<th>").Append(HttpUtility.HtmlEncode(column.ColumnName)).Append("</th>");
                }
                sb.Append("</tr></thead><tbody>");
                foreach (DataRow row in dt.Rows)
                {
                    sb.Append("<tr>");
                    foreach (DataColumn column in dt.Columns)
                    {
                        // Convert.ToString turns DBNull into an empty string, so empty cells
                        // render as empty td elements.
                        sb.Append("<td>").Append(HttpUtility.HtmlEncode(Convert.ToString(row[column]))).Append("</td>");
                    }
                    sb.Append("</tr>");
                }
                sb.Append("</tbody>");
            }
            sb.Append("</table>");
            return sb.ToString();
        }

        /// <summary>
        /// 实体列表转成 DataTable: 每个公共可读属性一列 (可空类型取其基础类型), null 作 DBNull
        /// </summary>
        public DataTable ConvertToDataTable<T>(IList<T> list)
        {
            // The table takes the element type's name, so a list of Student gives a table named
            // "Student".
            DataTable dt = new DataTable(typeof(T).Name);
            List<PropertyInfo> properties = new List<PropertyInfo>();
            foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Indexers and write-only properties are skipped because they cannot be read
                // without arguments.
                if (!property.CanRead || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                // A DataColumn cannot have a Nullable type, so int? becomes an int column and
                // missing values go in as DBNull instead.
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                dt.Columns.Add(property.Name, type);
                properties.Add(property);
            }
            // A null list still yields all the columns, so callers get an empty table with the
            // right schema.
            if (list == null)
            {
                return dt;
            }
            foreach (T item in list)
            {
                DataRow row = dt.NewRow();
                foreach (PropertyInfo property in properties)
                {
                    // A null element becomes a row of DBNull values rather than an error.
                    object value = item == null ? null : property.GetValue(item, null);
                    row[property.Name] = value ?? DBNull.Value;
                }
                dt.Rows.Add(row);
            }
            return dt;
        }
    }
}
