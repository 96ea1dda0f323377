using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;

namespace GARMEREL.Web.RMBase.SysWindows
{
    /// <summary>
    /// 表单设计器: 维护 WinForms 读取的两种定义。
    /// 输入表单 = Base_WindowsStyle 中 WindowName 相同的行 (一行一个字段: wName 列名, WText 标题, WType string/int/datetime/下拉菜单/外键/外键多选,
    /// WValue 默认值或选项 (下拉菜单 "a|b", 外键为 SQL), WUser 可用的用户标记如 "&lt;1001&gt;", WSort 顺序, WRequired 0 必填, WDisable 1 只读);
    /// 列表 = Base_WindowsSQL 中 SqlCode 为列表名的一行 (TitleKey 主键列, TitleName 表名, CountSql 计数, ContentSql 一页数据:
    /// 主键列别名 [KEY], 条件写 @SqlWhere, 分页写 @PageIndex/@PageSize, DeleteMark=1 才有效)。
    /// 列表的 SQL 留空时按表单字段 (WDisplay=1 的字段, 没有则全部字段) 生成。
    /// </summary>
    public partial class Base_WindowsStyleForm : System.Web.UI.Page
    {
        public string WindowName = "";
        public string SqlCode = "";
        public string FieldRows = "";
        public string Message = "";
        public Hashtable ListDef = new Hashtable();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (RequestSession.GetSessionUser() == null)
            {
                Response.Redirect("/Frame/Login.aspx");
                return;
            }
            WindowName = (Request["WindowName"] ?? "").Trim();
            SqlCode = (Request["SqlCode"] ?? "").Trim();
            string action = Request.Form["action"];
            if (action == "savefield")
            {
                Message = SaveField();
            }
            else if (action == "delfield")
            {
                StringBuilder sql = new StringBuilder("DELETE FROM Base_WindowsStyle WHERE ID=@ID");
                Message = DataFactory.SqlDataBase().ExecuteBySql(sql, new SqlParam[] { new SqlParam("@ID", Request.Form["ID"]) }) > 0 ? "删除成功" : "删除失败";
            }
            else if (action == "savelist")
            {
                Message = SaveList();
            }
            BindFields();
            BindList();
        }

        /// <summary>
        /// 增加或修改一个字段 (有 ID 为修改)
        /// </summary>
        private string SaveField()
        {
            string name = (Request.Form["wName"] ?? "").Trim();
            if (WindowName == "" || !Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_]*$"))
            {
                return "窗体名称和字段名 (列名) 不能为空, 字段名只能是字母、数字、下划线";
            }
            Hashtable ht = new Hashtable();
            ht["WindowName"] = WindowName;
            ht["wName"] = name;
            ht["WText"] = Request.Form["WText"] ?? name;
            ht["WType"] = string.IsNullOrEmpty(Request.Form["WType"]) ? "string" : Request.Form["WType"];
            ht["WUser"] = Request.Form["WUser"] ?? "";
            int sort;
            ht["WSort"] = int.TryParse(Request.Form["WSort"], out sort) ? sort : 0;
            ht["WRequired"] = Request.Form["WRequired"] == "0" ? 0 : 1;
            ht["WDisable"] = Request.Form["WDisable"] == "1" ? 1 : 0;
            ht["WDisplay"] = Request.Form["WDisplay"] == "1" ? 1 : 0;
            ht["WValue"] = Request.Form["WValue"] ?? "";
            ht["WStyle"] = Request.Form["WStyle"] ?? "";
            bool ok = DataFactory.SqlDataBase().Submit_AddOrEdit("Base_WindowsStyle", "ID", Request.Form["ID"] ?? "", ht);
            return ok ? "字段已保存" : "字段保存失败";
        }

        /// <summary>
        /// 保存列表定义 (按 SqlCode 新增或修改); SQL 留空时按表单字段生成
        /// </summary>
        private string SaveList()
        {
            string table = (Request.Form["TitleName"] ?? "").Trim();
            string key = (Request.Form["TitleKey"] ?? "").Trim();
            if (SqlCode == "" || !Regex.IsMatch(table, "^[A-Za-z_][A-Za-z0-9_]*$") || !Regex.IsMatch(key, "^[A-Za-z_][A-Za-z0-9_]*$"))
            {
                return "列表名、表名、主键列不能为空, 表名和主键列只能是字母、数字、下划线";
            }
            string countSql = (Request.Form["CountSql"] ?? "").Trim();
            string contentSql = (Request.Form["ContentSql"] ?? "").Trim();
            if (countSql == "")
            {
                countSql = "SELECT COUNT(1) FROM " + table + " WHERE 1=1 @SqlWhere";
            }
            if (contentSql == "")
            {
                contentSql = BuildContentSql(table, key);
                if (contentSql == "")
                {
                    return "表单 " + WindowName + " 还没有字段, 不能生成列表 SQL";
                }
            }
            Hashtable ht = new Hashtable();
            ht["SqlCode"] = SqlCode;
            ht["SqlName"] = Request.Form["SqlName"] ?? SqlCode;
            ht["TitleKey"] = key;
            ht["TitleName"] = table;
            ht["CountSql"] = countSql;
            ht["ContentSql"] = contentSql;
            ht["DeleteMark"] = 1;
            DataTable old = new GARMEREL.Busines.DAL.WinForms().GetWindowsSQL(SqlCode);
            string pk = old != null && old.Rows.Count > 0 ? old.Rows[0]["WindowsSQL_ID"].ToString() : "";
            if (pk == "")
            {
                ht["WindowsSQL_ID"] = CommonHelper.GetGuid;
            }
            bool ok = DataFactory.SqlDataBase().Submit_AddOrEdit("Base_WindowsSQL", "WindowsSQL_ID", pk, ht);
            return ok ? "列表已保存" : "列表保存失败";
        }

        /// <summary>
        /// 一页数据的 SQL: 主键为 [KEY], 各字段以标题为列名, 按主键分页
        /// </summary>
        private string BuildContentSql(string table, string key)
        {
            DataTable dt = GetFields();
            if (dt == null || dt.Rows.Count == 0)
            {
                return "";
            }
            DataRow[] rows = dt.Select("WDisplay=1", "WSort ASC");
            if (rows.Length == 0)
            {
                rows = dt.Select("", "WSort ASC");
            }
            StringBuilder outer = new StringBuilder("SELECT [KEY]");
            StringBuilder inner = new StringBuilder("SELECT ROW_NUMBER() OVER (ORDER BY " + key + ") AS RowNo, " + key + " AS [KEY]");
            foreach (DataRow dr in rows)
            {
                string title = "[" + dr["WText"].ToString().Replace("]", "]]") + "]";
                outer.Append(", " + title);
                inner.Append(", " + dr["wName"] + " AS " + title);
            }
            return outer + " FROM (" + inner + " FROM " + table + " WHERE 1=1 @SqlWhere) t WHERE RowNo BETWEEN (@PageIndex-1)*@PageSize+1 AND @PageIndex*@PageSize";
        }

        private DataTable GetFields()
        {
            StringBuilder sql = new StringBuilder("SELECT * FROM Base_WindowsStyle WHERE WindowName=@WindowName ORDER BY WSort ASC");
            return DataFactory.SqlDataBase().GetDataTableBySQL(sql, new SqlParam[] { new SqlParam("@WindowName", WindowName) });
        }

        private void BindFields()
        {
            if (WindowName == "")
            {
                return;
            }
            DataTable dt = GetFields();
            StringBuilder sb = new StringBuilder();
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    sb.Append("<tr><td>" + dr["WSort"] + "</td><td>" + H(dr["wName"]) + "</td><td>" + H(dr["WText"]) + "</td><td>" + H(dr["WType"]) + "</td><td>" + H(dr["WValue"]) + "</td><td>" + H(dr["WUser"]) + "</td>");
                    sb.Append("<td>" + (dr["WRequired"].ToString() == "0" ? "是" : "") + "</td><td>" + (dr["WDisplay"].ToString() == "1" ? "是" : "") + "</td>");
                    sb.Append("<td><form method=\"post\"><input type=\"hidden\" name=\"action\" value=\"delfield\" /><input type=\"hidden\" name=\"ID\" value=\"" + dr["ID"] + "\" /><button type=\"submit\">删除</button></form></td></tr>");
                }
            }
            FieldRows = sb.ToString();
        }

        private void BindList()
        {
            if (SqlCode == "")
            {
                return;
            }
            DataTable dt = new GARMEREL.Busines.DAL.WinForms().GetWindowsSQL(SqlCode);
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (string col in new string[] { "SqlName", "TitleKey", "TitleName", "CountSql", "ContentSql" })
                {
                    ListDef[col] = dt.Rows[0][col].ToString();
                }
            }
        }

        /// <summary>
        /// 列表定义的值 (HTML 编码)
        /// </summary>
        public string L(string col)
        {
            return H(ListDef[col]);
        }

        private static string H(object value)
        {
            return HttpUtility.HtmlEncode(value == null ? "" : value.ToString());
        }
    }
}
