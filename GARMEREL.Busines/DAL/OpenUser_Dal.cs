/*
 * Reads user data from an external database described by app settings: OpenSql_Type picks the SQL
 * Server or Oracle helper from DataFactory, OpenSql_Server is passed to that helper, OpenSql is a
 * base query wrapped as the derived table mytable, and OpenSql_pwd decides whether passwords are
 * hashed. Each method re-reads the settings on every call and keeps no state, so a changed setting
 * applies from the next call. The base query must expose the columns the methods name, such as
 * 登录账号, 登录密码, 人员编号, 人员姓名 and 分组. Methods check a login, look up a name, render a paged HTML grid
 * with checkboxes, or select and count users by a caller-built filter.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using RM.DataBase;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetEncrypt;
using System.Linq;

namespace GARMEREL.Busines.DAL
{
    /// <summary>
    /// 开放用户信息数据访问类
    /// </summary>
    public class OpenUser_Dal
    {
        /// <summary>
        /// 开放用户登录
        /// </summary>
        /// <returns></returns>
        public DataTable OpenUserLogin(string name, string pwd)
        {
            string openType = ConfigHelper.GetAppSettings("OpenSql_Type");
            string opsql = ConfigHelper.GetAppSettings("OpenSql");
            string myConnStr = ConfigHelper.GetAppSettings("OpenSql_Server");
            string m_pwd = ConfigHelper.GetAppSettings("OpenSql_pwd");
            // Both the base query and the server setting must be non-empty; otherwise null is
            // returned, which callers must tell apart from an empty table meaning no match.
            if (opsql != "" && myConnStr != "")
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("select * from (" + opsql + ") mytable");
                strSql.Append(" where ");
                strSql.Append("登录账号=@User_Account ");
                strSql.Append("and 登录密码=@User_Pwd ");
                // When OpenSql_pwd is "MD5" the password is hashed with Md5Helper.MD5(pwd, 32)
                // before comparison, so the stored column must hold that hash; any other setting
                // compares the text as given.
                SqlParam[] parameters = {
					new SqlParam("@User_Account", name),
					new SqlParam("@User_Pwd",m_pwd=="MD5"?Md5Helper.MD5(pwd,32):pwd)};
                DataTable g_table = new DataTable();
                // An OpenSql_Type other than SqlServer or Oracle runs no query and returns the
                // empty table created above, which reads as a failed login.
                if (openType == "SqlServer")
                {
                    g_table = DataFactory.SqlDataBase(myConnStr).GetDataTableBySQL(strSql, parameters);
                }
                else if (openType == "Oracle")
                {
                    g_table = DataFactory.OracleDataBase(myConnStr).GetDataTableBySQL(strSql, parameters);
                }
                return g_table;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 开放接口通过用户号获取用户姓名
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public string GetUserName(string uid)
        {
            string openType = ConfigHelper.GetAppSettings("OpenSql_Type");
            string opsql = ConfigHelper.GetAppSettings("OpenSql");
            string myConnStr = ConfigHelper.GetAppSettings("OpenSql_Server");
            string m_pwd = ConfigHelper.GetAppSettings("OpenSql_pwd");
            StringBuilder strSql = new StringBuilder();
            // Unlike the login there is no check for empty settings; an unknown type and a missing
            // row both give an empty string.
            strSql.Append("select 人员姓名 from (" + opsql + ") mytable " + " where 人员编号 =@User_Code");
            SqlParam[] parameters = { new SqlParam("@User_Code", uid) };
            string username = "";
            if (openType == "SqlServer")
            {
                object userName = DataFactory.SqlDataBase(myConnStr).GetObjectValue(strSql, parameters);
                username = userName == null ? "" : userName.ToString();
            }
            else if (openType == "Oracle")
            {
                object userName = DataFactory.OracleDataBase(myConnStr).GetObjectValue(strSql, parameters);
                username = userName == null ? "" : userName.ToString();
            }
            return username;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public string GetListHTML(string strwhere, int PageIndex, int PageSize, ref int count)
        {
            string openType = ConfigHelper.GetAppSettings("OpenSql_Type");
            string opsql = ConfigHelper.GetAppSettings("OpenSql");
            string myConnStr = ConfigHelper.GetAppSettings("OpenSql_Server");
            StringBuilder strSql = new StringBuilder();
            // strwhere is appended after WHERE 1=1 as raw SQL, so it must be empty or begin with
            // AND, e.g. " and 人员姓名 like '%x%'". 人员编号 is also exposed as KEY, which DataTableToHTML
            // turns into the checkbox column.
            strSql.Append("select 人员编号 as [KEY],* from (" + opsql + ") mytable where 1=1 " + strwhere);
            DataTable table = new DataTable();
            if (openType == "SqlServer")
            {
                // Rows are paged in ascending 人员编号 order, and count receives through ref the total
                // the helper reports.
                table = DataFactory.SqlDataBase(myConnStr).GetPageList(strSql.ToString(), null, "人员编号", "ASC", PageIndex, PageSize, ref count);
            }
            else if (openType == "Oracle")
            {
                table = DataFactory.OracleDataBase(myConnStr).GetPageList(strSql.ToString(), null, "人员编号", "ASC", PageIndex, PageSize, ref count);
            }
            if (table != null)
            {
                if (table.Rows.Count > 0)
                {
                    return DataTableToHTML(table);
                }
                else
                {
                    return "为查询到任何信息，请确认查询OpenSql参数是否正确";
                }
            }
            else
            {
                // count is reset to 0 only on this path; on the other paths it keeps the value
                // GetPageList set.
                count = 0;
                return "OpenSql_Type参数错误";
            }
        }

        /// <summary>
        /// 开放用户查看分组下拉菜单
        /// </summary>
        /// <returns></returns>
        public string GetZUhtml()
        {
            return null;
        }

        /// <summary>
        /// 开放用户查看分组下拉菜单
        /// </summary>
        /// <returns></returns>
        public DataTable GetZUdatatable()
        {
            return null;
        }

        /// <summary>
        /// 根据原分组搜索完毕的SQL WHERE 加参数，获取DataTable 对用户的 账号 、姓名、编号
        /// </summary>
        /// <param name="zu">原搜素组限制的 SQL Where 语句</param>
        /// <returns></returns>
        public DataTable GetZUUSERdatatable(string zu)
        {
            string openType = ConfigHelper.GetAppSettings("OpenSql_Type");
            string opsql_zu = ConfigHelper.GetAppSettings("OpenSql");
            string myConnStr = ConfigHelper.GetAppSettings("OpenSql_Server");
            StringBuilder strSql = new StringBuilder();
            // zu is appended after WHERE 1=1 as raw SQL and must be empty or start with AND; the
            // aliases give callers the fixed names User_Code, User_Name and User_Account. An
            // unknown type returns an empty table.
            strSql.Append("select 人员编号 AS User_Code, 人员姓名 AS User_Name,登录账号 AS User_Account from (" + opsql_zu + ") mytable WHERE 1=1 " + zu);
            DataTable table = new DataTable();
            if (openType == "SqlServer")
            {
                table = DataFactory.SqlDataBase(myConnStr).GetDataTableBySQL(strSql);
            }
            else if (openType == "Oracle")
            {
                table = DataFactory.OracleDataBase(myConnStr).GetDataTableBySQL(strSql);
            }
            return table;
        }

        /// <summary>
        /// 根据原分组搜索完毕的SQL WHERE 加参数，获取该分组下符合条件的人数
        /// </summary>
        /// <param name="openZu">原搜素组先之前限制的 SQL Where 语句</param>
        /// <returns></returns>
        public int GetUserCountByZu(string openZu)
        {
            string openType = ConfigHelper.GetAppSettings("OpenSql_Type");
            string opsql = ConfigHelper.GetAppSettings("OpenSql");
            string myConnStr = ConfigHelper.GetAppSettings("OpenSql_Server");
            StringBuilder strSql = new StringBuilder();
            // openZu is placed inside IN ( ), so it must be a list of already quoted values:
            // "'A','B'" yields ... and 分组 IN ( 'A','B' ).
            strSql.Append("select Count(1) from (" + opsql + ") mytable WHERE 1=1 " + " and 分组 IN ( " + openZu + " )");
            object count = null;
            if (openType == "SqlServer")
                count = DataFactory.SqlDataBase(myConnStr).GetObjectValue(strSql);
            else if (openType == "Oracle")
                count = DataFactory.OracleDataBase(myConnStr).GetObjectValue(strSql);
            // A null scalar or an unknown type gives 0.
            return count == null ? 0 : Convert.ToInt32(count);
        }

        /// <summary>
        /// 将DataTable转换成HTML Table
        /// </summary>
        /// <param name="dt">需要转换的DataTable</param>
        /// <returns></returns>
        private string DataTableToHTML(DataTable dt)
        {
            // Header and body walk the same columns and apply the same two rules, skipping rowNum
            // and rendering KEY as a checkbox cell, so header and body cells stay aligned.
            // Example: columns KEY, 人员编号, 人员姓名, rowNum give three cells per row: a checkbox, then
            // the two values.
            if (dt.Rows.Count > 0)
            {
                StringBuilder table = new StringBuilder();
                table.Append(" <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"grid\"><thead><tr>");
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    if (dt.Columns[i].ColumnName != "KEY")
                    {
                        if (dt.Columns[i].ColumnName != "rowNum")
                        {
                            table.Append("<td title=\"" + dt.Columns[i].ColumnName + "\">" + dt.Columns[i].ColumnName + "</td>");
                        }
                    }
                    else
                    {
                        // The KEY header holds a select-all label whose click calls CheckAllLine()
                        // in the page script.
                        table.Append("<td style=\"width: 20px; text-align: left;\"><label id=\"checkAllOff\" onclick=\"CheckAllLine()\" title=\"全选\"> &nbsp;</label></td>");
                    }
                }
                table.Append("</tr></thead><tbody>");
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    table.Append("<tr>");
                    // Reading KEY by name throws if the table has no such column; the query in
                    // GetListHTML always provides it.
                    string id = dt.Rows[j]["KEY"].ToString();
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        if (dt.Columns[i].ColumnName != "KEY")
                        {
                            if (dt.Columns[i].ColumnName != "rowNum")
                            {
                                // Values are HTML-encoded, and Convert.ToString turns DBNull into
                                // an empty string.
                                table.Append("<td>" + System.Net.WebUtility.HtmlEncode(Convert.ToString(dt.Rows[j][i])) + "</td>");
                            }
                        }
                        else
                        {
                            // Each checkbox carries the row's KEY value and shares the name
                            // checkbox, so the page can collect the ticked ids under that name.
                            table.Append(" <td style=\"width: 20px; text-align: left;\"><input type=\"checkbox\" value=\"" + dt.Rows[j][i] + "\" name=\"checkbox\" /></td>");
                        }
                    }
                    table.Append("</tr>");
                }
                table.Append("</tbody></table>");
                return table.ToString();
            }
            else
            {
                // GetListHTML returns its own message for an empty table before calling here, so
                // this branch serves other callers.
                return "<center>未找到任何信息</center>";
            }
        }
    }
}
