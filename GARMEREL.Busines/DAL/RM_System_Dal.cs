/*
 * Deletes rows by key from any named table, either for real or by setting DeleteMark to 0, reads
 * roles and a user's menus, and stores per-record values of configurable form fields. In the two
 * delete methods, key values go through NotEmpty and become SQL parameters. In Virtualdelete the
 * table and column names also pass through CheckName, which allows only identifier characters. For
 * the additional-property fields, AppendProperty_Html renders rows from AppendProperty_List.
 * GetPropertyInstancepk joins fields with their stored values into "id|value;..." text. Both save
 * methods parse "id|value" items in SavePropertyInstance and hand the delete and insert statements
 * to one BatchExecuteBySql call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using RM.Common.DotNetCode;
using RM.Common.DotNetUI;
using GARMEREL.Busines.IDAO;

namespace GARMEREL.Busines.DAL
{
    /// <summary>
    /// 系统: 通用删除, 角色, 菜单, 附加属性 (Base_AppendProperty 自定义表单字段 及 Base_AppendPropertyInstance 字段值)。
    /// 附加属性值的格式: "控件ID|值;控件ID|值"
    /// </summary>
    public class RM_System_Dal : IRM_System
    {
        #region 删除

        /// <summary>
        /// 按主键删除多行 (空值跳过), 返回删除行数
        /// </summary>
        public int DeleteData_Base(string tableName, string pkName, string[] pkValues)
        {
            // Null and blank keys are dropped and the rest are trimmed, so { " a ", "", null }
            // deletes only the row whose key is "a".
            object[] values = NotEmpty(pkValues);
            if (values.Length == 0)
            {
                // With nothing left, including when pkValues is null, the database is never
                // called.
                return 0;
            }
            // The result is the row count reported by BatchDeleteData.
            return DataFactory.SqlDataBase().BatchDeleteData(tableName, pkName, values);
        }

        /// <summary>
        /// 虚拟删除: 把多行的 DeleteMark 置 0, 返回行数
        /// </summary>
        /// <param name="module">操作所在模块</param>
        public int Virtualdelete(string module, string tableName, string pkName, string[] pkValues)
        {
            // Keys are filtered exactly as in DeleteData_Base.
            object[] values = NotEmpty(pkValues);
            if (values.Length == 0)
            {
                return 0;
            }
            StringBuilder strSql = new StringBuilder();
            // Identifiers cannot be SQL parameters, so CheckName validates and brackets them. A
            // name such as "a;b" throws ArgumentException before any SQL is built or run.
            strSql.Append("UPDATE " + CheckName(tableName) + " SET DeleteMark=0 WHERE " + CheckName(pkName) + " IN (");
            SqlParam[] parameters = new SqlParam[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                // Each key gets its own numbered parameter, so three keys produce "IN
                // (@pk0,@pk1,@pk2)", with values[i] bound to @pki.
                strSql.Append(i > 0 ? "," : "").Append("@pk" + i);
                parameters[i] = new SqlParam("@pk" + i, values[i]);
            }
            strSql.Append(")");
            return DataFactory.SqlDataBase().ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// Keeps input order and duplicates, and returns objects so that each item can be used
        /// directly as a SqlParam value.
        /// </summary>
        private static object[] NotEmpty(string[] pkValues)
        {
            List<object> list = new List<object>();
            if (pkValues != null)
            {
                foreach (string value in pkValues)
                {
                    if (value != null && value.Trim() != "")
                    {
                        list.Add(value.Trim());
                    }
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// 表名、列名 (来自请求) 只许字母、数字、下划线
        /// </summary>
        private static string CheckName(string name)
        {
            // The first character must be a letter or underscore and the rest letters, digits or
            // underscores. "Base_Roles" passes, while "1abc", "dbo.T", "" and null all throw.
            if (name == null || !Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_]*$"))
            {
                throw new ArgumentException("非法的表名或列名: " + name);
            }
            // The square brackets let names that are SQL keywords still work as identifiers.
            return "[" + name + "]";
        }

        #endregion

        #region 角色、菜单

        /// <summary>
        /// 全部角色 (Base_Roles, 含 ParentId)
        /// </summary>
        public DataTable InitRoleList()
        {
            StringBuilder strSql = new StringBuilder();
            // Soft-deleted roles (DeleteMark 0) are left out, and the rows come back in SortCode
            // order.
            strSql.Append("SELECT * FROM Base_Roles WHERE DeleteMark=1 ORDER BY SortCode ASC");
            return DataFactory.SqlDataBase().GetDataTableBySQL(strSql);
        }

        /// <summary>
        /// 用户可用的主框架菜单 (Base_SysMenu): 用户权限 (Base_UserRight) 加其角色权限 (Base_RoleRight)
        /// </summary>
        public DataTable GetMenuHtml(string userId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM Base_SysMenu WHERE DeleteMark=1 AND Menu_Id IN (");
            strSql.Append("SELECT Menu_Id FROM Base_UserRight WHERE User_ID=@User_ID");
            // UNION merges menu ids from direct user rights and from every role the user holds,
            // and removes duplicates, so a menu granted both ways comes back once. The single
            // @User_ID parameter is used in both branches.
            strSql.Append(" UNION SELECT rr.Menu_Id FROM Base_RoleRight rr INNER JOIN Base_UserRole ur ON ur.Roles_ID=rr.Roles_ID WHERE ur.User_ID=@User_ID");
            strSql.Append(") ORDER BY SortCode ASC");
            return DataFactory.SqlDataBase().GetDataTableBySQL(strSql, new SqlParam[] { new SqlParam("@User_ID", userId) });
        }

        #endregion

        #region 附加属性

        /// <summary>
        /// 某功能 (Property_Function) 的附加属性字段, 按 SortCode
        /// </summary>
        public DataTable AppendProperty_List(string propertyFunction)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM Base_AppendProperty WHERE Property_Function=@Property_Function AND DeleteMark=1 ORDER BY SortCode ASC");
            return DataFactory.SqlDataBase().GetDataTableBySQL(strSql, new SqlParam[] { new SqlParam("@Property_Function", propertyFunction) });
        }

        /// <summary>
        /// 某功能的附加属性字段做成表单行 HTML, 每行两个字段 (Property_Colspan 不为 0 的独占一行); 控件名 "z_控件ID"
        /// </summary>
        public string AppendProperty_Html(string propertyFunction)
        {
            StringBuilder html = new StringBuilder();
            // Goes through AppendProperty_List, so the fields have the same live-only filter and
            // SortCode order.
            DataTable dt = AppendProperty_List(propertyFunction);
            if (dt == null)
            {
                return "";
            }
            // index is the field's place in the current two-field row: 0 means the field starts a
            // row, and 1 means one field is already waiting in the row.
            int index = 0;
            foreach (DataRow dr in dt.Rows)
            {
                string name = dr["Property_Name"].ToString();
                string check = dr["Property_Control_Validator"].ToString();
                if (check != "")
                {
                    // The validator attributes are added only when a validator expression is set,
                    // and the field name is used in the err attribute.
                    check = " datacol=\"yes\" err=\"" + name + "\" checkexpession=\"" + check + "\"";
                }
                string colspan = dr["Property_Colspan"].ToString();
                // An empty or "0" colspan means normal width. Any other value, such as "3",
                // becomes the text "colspan=3".
                colspan = (colspan == "" || colspan == "0") ? "" : "colspan=" + colspan;
                // A wide field cannot share a row. If a row is half filled, an empty th/td pair
                // closes it and index goes back to 0 first.
                if (colspan != "" && index == 1)
                {
                    html.Append("<th></th><td></td></tr>");//上一行只有一个字段
                    index = 0;
                }
                // Each column is passed as a string; a DBNull column becomes "" through ToString.
                html.Append(ControlBindHelper.GetControlProperty(dr["Property_Control_Type"].ToString(), name, dr["Property_Control_ID"].ToString(),
                    dr["Property_Control_Style"].ToString(), dr["Property_Control_Length"].ToString(), check, index, colspan,
                    dr["Property_Control_DataSource"].ToString(), dr["Property_Event"].ToString(), dr["Property_Control_Maxlength"].ToString()));
                // Only normal-width fields flip index, so the next field always starts a new row
                // after a wide one. Example: for fields A, B, C (wide), D, A is at 0 and B at 1, C
                // is at 0, and D is at 0 and leaves index at 1.
                if (colspan == "")
                {
                    index = index == 0 ? 1 : 0;
                }
            }
            // An odd number of normal fields after the last wide field leaves the final row half
            // filled. Here it is padded and closed, as for D in the example above.
            if (index == 1)
            {
                html.Append("<th></th><td></td></tr>");
            }
            return html.ToString();
        }

        /// <summary>
        /// 某数据 (key) 的附加属性值: Property_Control_ID, PropertyInstance_Value
        /// </summary>
        public DataTable AppendProperty_Function(string key)
        {
            StringBuilder strSql = new StringBuilder();
            // Returns every stored value for the key, whatever function its field belongs to, and
            // without checking the field's DeleteMark.
            strSql.Append("SELECT Property_Control_ID,PropertyInstance_Value FROM Base_AppendPropertyInstance WHERE PropertyInstance_Key=@PropertyInstance_Key");
            return DataFactory.SqlDataBase().GetDataTableBySQL(strSql, new SqlParam[] { new SqlParam("@PropertyInstance_Key", key) });
        }

        /// <summary>
        /// 某功能的字段在某数据 (key) 上的值, 拼成 "控件ID|值;控件ID|值" (按字段顺序, 没有值的字段值为空); 没有任何值时为 ""
        /// </summary>
        public string GetPropertyInstancepk(string propertyFunction, string key)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT p.Property_Control_ID,i.PropertyInstance_Value FROM Base_AppendProperty p");
            // The key condition sits in the ON clause rather than WHERE, so every live field of
            // the function appears even when it has no value for this key, with NULL in that case.
            // In WHERE it would drop those fields.
            strSql.Append(" LEFT JOIN Base_AppendPropertyInstance i ON i.Property_Control_ID=p.Property_Control_ID AND i.PropertyInstance_Key=@PropertyInstance_Key");
            strSql.Append(" WHERE p.Property_Function=@Property_Function AND p.DeleteMark=1 ORDER BY p.SortCode ASC");
            SqlParam[] parameters = {
                new SqlParam("@PropertyInstance_Key", key),
                new SqlParam("@Property_Function", propertyFunction) };
            DataTable dt = DataFactory.SqlDataBase().GetDataTableBySQL(strSql, parameters);
            if (dt == null)
            {
                return "";
            }
            StringBuilder value = new StringBuilder();
            bool hasValue = false;
            foreach (DataRow dr in dt.Rows)
            {
                // A single stored value anywhere in the list is enough to return the joined text.
                if (dr["PropertyInstance_Value"] != DBNull.Value)
                {
                    hasValue = true;
                }
                // A NULL value appends as an empty string. With fields a and b where only b has
                // "x", the result is "a|;b|x".
                value.Append(value.Length > 0 ? ";" : "").Append(dr["Property_Control_ID"]).Append("|").Append(dr["PropertyInstance_Value"]);
            }
            // When no field has a value, "" is returned instead of text such as "a|;b|".
            return hasValue ? value.ToString() : "";
        }

        /// <summary>
        /// 保存某数据 (key) 的附加属性值: 先删该 key 的全部值, 再写入 values ("控件ID|值")
        /// </summary>
        public bool Add_AppendPropertyInstance(string key, string[] values)
        {
            return SavePropertyInstance(key, values, false);
        }

        /// <summary>
        /// 保存某数据 (key) 的附加属性值: 只替换 values 里出现的字段, 其他字段的值保留
        /// </summary>
        public bool Add_AppendPropertyInstance2(string key, string[] values)
        {
            return SavePropertyInstance(key, values, true);
        }

        private bool SavePropertyInstance(string key, string[] values, bool onlyGiven)
        {
            // sqls and param are parallel lists: param[i] holds the SqlParam[] for sqls[i], so
            // each statement must be added together with its parameters.
            List<StringBuilder> sqls = new List<StringBuilder>();
            List<object> param = new List<object>();
            if (!onlyGiven)
            {
                // A full save first removes every stored value for the key, so fields missing from
                // values end up with no value.
                sqls.Add(new StringBuilder("DELETE FROM Base_AppendPropertyInstance WHERE PropertyInstance_Key=@PropertyInstance_Key"));
                param.Add(new SqlParam[] { new SqlParam("@PropertyInstance_Key", key) });
            }
            if (values != null)
            {
                foreach (string item in values)
                {
                    // Null items, items without '|' and items that start with '|' (no control id,
                    // as in "|x") are skipped.
                    if (item == null || item.IndexOf('|') <= 0)
                    {
                        continue;
                    }
                    string controlId = item.Substring(0, item.IndexOf('|')).Trim();
                    // The item is split at the first '|'. The id is trimmed, and the value keeps
                    // the rest as is, so "c1 |a|b" gives id "c1" and value "a|b".
                    string value = item.Substring(item.IndexOf('|') + 1);
                    if (onlyGiven)
                    {
                        // In partial mode, only this field's stored row for the key is deleted
                        // before the insert, so the values of other fields stay.
                        sqls.Add(new StringBuilder("DELETE FROM Base_AppendPropertyInstance WHERE PropertyInstance_Key=@PropertyInstance_Key AND Property_Control_ID=@Property_Control_ID"));
                        param.Add(new SqlParam[] { new SqlParam("@PropertyInstance_Key", key), new SqlParam("@Property_Control_ID", controlId) });
                    }
                    StringBuilder strSql = new StringBuilder();
                    strSql.Append("INSERT INTO Base_AppendPropertyInstance (PropertyInstance_ID,Property_Control_ID,PropertyInstance_Key,PropertyInstance_Value)");
                    strSql.Append(" VALUES (@PropertyInstance_ID,@Property_Control_ID,@PropertyInstance_Key,@PropertyInstance_Value)");
                    sqls.Add(strSql);
                    param.Add(new SqlParam[] {
                        new SqlParam("@PropertyInstance_ID", CommonHelper.GetGuid),
                        new SqlParam("@Property_Control_ID", controlId),
                        new SqlParam("@PropertyInstance_Key", key),
                        new SqlParam("@PropertyInstance_Value", value) });
                }
            }
            // Only reachable in partial mode with no usable items, because a full save always
            // queues its DELETE. It then reports success without calling the database.
            if (sqls.Count == 0)
            {
                return true;
            }
            // Only a negative result from BatchExecuteBySql counts as failure.
            return DataFactory.SqlDataBase().BatchExecuteBySql(sqls.ToArray(), param.ToArray()) >= 0;
        }

        #endregion
    }
}
