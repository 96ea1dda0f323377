/*
 * Generates HTML for configurable screens from two metadata tables: Base_WindowsStyle describes
 * input fields per window and user, and Base_WindowsSQL holds count and content SQL per screen
 * code. GetInput turns style rows into a form of three fields per row, calling Getupdownlist,
 * waijian or waijianduoxuan for list and foreign-key fields. GetListHTML loads a screen's SQL
 * through GetWindowsSQL and substitutes filters and paging. It counts rows with GetRowCount, runs
 * the content query with GetFromTable and renders it with DataTableToHTML. Window, user and screen
 * names pass through SqlText before being placed in quoted literals, while SQL read from the
 * metadata runs as stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GARMEREL.Busines.Model;
using System.Collections;
using RM.Common.DotNetData;
using System.Data;
using RM.Common.DotNetRedis;
using RM.Common.DotNetConfig;

namespace GARMEREL.Busines.DAL
{
    public class WinForms
    {
        HashOperator adoredis = new HashOperator();

        private static string SqlText(string value)
        {
            // Doubling each single quote keeps the value inside the quoted literal it is
            // concatenated into. A null value is returned as null, which concatenates as empty
            // text.
            return value == null ? null : value.Replace("'", "''");
        }

        #region 输入法

        public string GetInput(string windowsname, string user, out string windowstitle)
        {
            StringBuilder str = new StringBuilder();

            // The user match is a substring test, so a wuser value listing several users matches
            // each of them. Fields come back in wsort order, which is also their layout order.
            str.Append("select * from Base_WindowsStyle where WindowName='" + SqlText(windowsname) + "' and wuser like '%" + SqlText(user) + "%' order by wsort asc");

            try
            {
                // The out parameter is assigned before the query so it has a value on every normal
                // return path.
                windowstitle = "";


                IList list = DataFactory.SqlDataBase().GetDataListBySQL<WindowsStyle>(str);

                if (list.Count > 0)
                {
                    // A hidden input named i carries the window name along with the posted form.
                    string inputstr = "<input type=\"hidden\" name=\"i\" value=\"" + windowsname + "\" />";

                    inputstr += "<div class=\"winfrom\"><table id=\"" + windowsname + "\" class=\"frm\" >";

                    inputstr += "\r\n<tr>";

                    int i = 1;



                    foreach (WindowsStyle curr in list)
                    {
                        // Each field adds "WName as WText," to the title list, and the trailing
                        // comma is cut after the loop. For example, fields code/Code and qty/Qty
                        // give "code as Code,qty as Qty".
                        windowstitle += curr.WName + " as " + curr.WText + ",";


                        string widthHeight = "";
                        string disablestr = "";
                        if (curr.WDisable == 1)
                        {
                            disablestr = " disabled=\"disabled\"";

                        }
                        // A WRequired value of 0 marks the field as required: its label gets a red
                        // asterisk and its control gets the bitian class.
                        string xing = curr.WRequired == 0 ? "<span style=\"color:Red\">*</span>" : "";
                        string isbitian = curr.WRequired == 0 ? " bitian" : "";

                        // Each control is named i_ plus WName. A WType that matches none of the
                        // branches leaves the control cell empty while its label is still printed.
                        if (curr.WType == "string")
                        {
                            widthHeight = "<input id=\"i_" + curr.WName + "\" name='i_" + curr.WName + "' class='string " + isbitian + "' value=\"" + curr.WValue + "\"  " + disablestr + " />";

                        }
                        else if (curr.WType == "int")
                        {
                            widthHeight = "<input id=\"i_" + curr.WName + "\" name='i_" + curr.WName + "' class='int " + isbitian + "' value=\"" + curr.WValue + "\"  " + disablestr + "  />";
                        }
                        else if (curr.WType == "datetime")
                        {
                            widthHeight = "<input id=\"i_" + curr.WName + "\" name='i_" + curr.WName + "' class='datetime " + isbitian + "' type=\"text\"  value=\"" + curr.WValue + "\"   onClick=\"WdatePicker()\" " + disablestr + "  />";

                        }
                        else if (curr.WType == "下拉菜单")
                        {
                            // For 下拉菜单, WValue is a pipe-separated list whose items serve as both
                            // option value and text.
                            string value = curr.WValue;

                            widthHeight = "<select id=\"i_" + curr.WName + "\" name='i_" + curr.WName + "' " + disablestr + " >" + Getupdownlist(value) + "</select>";
                        }
                        else if (curr.WType == "外键")
                        {
                            // For 外键, WValue is itself a SQL query. Its first column becomes each
                            // option value and its second column the shown text.
                            string sqlstr = curr.WValue;

                            widthHeight = "<select id=\"i_" + curr.WName + "\" name='i_" + curr.WName + "' " + disablestr + " >" + waijian(sqlstr) + "</select>";

                        }
                        else if (curr.WType == "外键多选")
                        {
                            string sqlstr = curr.WValue;

                            // For 外键多选, the same kind of query yields checkboxes instead of a
                            // select, with the disabled attribute repeated on every box.
                            widthHeight = waijianduoxuan(sqlstr, curr.WName, disablestr);
                        }

                        inputstr += "<td style=\"" + curr.WStyle + "\" class='winfrom_title'>" + xing + curr.WText + "</td>" + "<td>" + widthHeight + "</td>";

                        // i counts fields from 1, so the row closes after every third
                        // label/control pair. For example, five fields produce a row of three
                        // pairs and a row of two.
                        if (i != 0 && i % 3 == 0)
                        {

                            inputstr += "</tr>" + "<tr>";
                        }


                        i++;
                    }

                    // The list is non-empty here, so at least one comma was appended and the cut
                    // stays in range.
                    windowstitle = windowstitle.Substring(0, windowstitle.Length - 1);

                    return inputstr + "</tr></table></div>";
                }
                else
                {
                    // When no field matches this window and user, the localized WinForm_wqx text
                    // is returned, or an empty string when that key yields null.
                    return LanguageHelper.GetKey("WinForm_wqx") ?? "";
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
            }
        }
        #endregion



        #region 列表窗体
        /// <summary>
        /// 获取列表页面HTML
        /// </summary>
        /// <param name="windowsname">窗体名称</param>
        /// <param name="strwhere">where条件  多个条件用“|”分割好</param>
        /// <param name="PageIndex">页面数</param>
        /// <param name="PageSize">列表显示行数</param>
        /// <param name="key">主键</param>
        /// <param name="tablename">标识 有此表示可以修改和删除</param>
        /// <param name="count">总行数</param>
        /// <returns></returns>
        public string GetListHTML(string windowsname, string strwhere, int PageIndex, int PageSize, out string key, out string tablename, out int count, bool isTags = false)
        {

            DataTable dt = new System.Data.DataTable();
            string newname = windowsname;
            // When the browser language differs from the configured default, the screen code with
            // a _language suffix is tried first. The plain code is used if that lookup finds no
            // row.
            string Language = LanguageHelper.GetIElangage();
            if (Language != ConfigHelper.GetAppSettings("Language"))
            {
                newname = windowsname + "_" + Language;
            }
            dt = GetWindowsSQL(newname);

            if (dt.Rows.Count == 0)
            {
                dt = GetWindowsSQL(windowsname);
            }
            if (dt != null && dt.Rows.Count > 0)
            {
                int k = 0;

                // Only the first metadata row is used. TitleKey and TitleName are handed back to
                // the caller as the key column and table name.
                key = dt.Rows[k]["TitleKey"].ToString();

                tablename = dt.Rows[k]["TitleName"].ToString();

                // Split always yields at least one part, so a filter without | takes the
                // single-part branches below.
                string[] strs = strwhere.Split('|');


                if (dt.Rows[k]["CountSql"] != null && dt.Rows[k]["CountSql"].ToString() != "")
                {
                    string sqlstr_count = dt.Rows[k]["CountSql"].ToString();
                    if (strs.Length == 1)
                    {
                        sqlstr_count = sqlstr_count.Replace("@SqlWhere", strwhere);
                    }
                    else
                    {
                        // Tokens are replaced from the highest index down, so @SqlWhere1 is
                        // replaced before @SqlWhere, which would otherwise also match its prefix.
                        // For "a=1|b=2", @SqlWhere1 becomes "b=2 " and then @SqlWhere becomes "a=1
                        // ".
                        for (int i = strs.Length - 1; i > -1; i--)
                        {
                            sqlstr_count = sqlstr_count.Replace("@SqlWhere" + (i == 0 ? "" : i.ToString()), strs[i] + " ");
                        }
                    }
                    // Without CountSql the total is reported as 0.
                    count = GetRowCount(sqlstr_count);
                }
                else
                {
                    count = 0;
                }



                string sqlstr = dt.Rows[k]["ContentSql"].ToString();

                if (strs.Length == 1)
                {
                    // With a single filter, a leftover @SqlWhere1 is removed first; otherwise
                    // replacing @SqlWhere would turn it into the filter followed by 1. The test is
                    // > 0, so a token at position 0 is not removed here.
                    if (sqlstr.IndexOf("@SqlWhere1") > 0)
                    {
                        sqlstr = sqlstr.Replace("@SqlWhere1", "");
                    }
                    sqlstr = sqlstr.Replace("@SqlWhere", strwhere);

                }
                else
                {


                    for (int i = 0; i < strs.Length; i++)
                    {

                        // In this branch each token must be followed by a space to match. That
                        // keeps @SqlWhere from matching the start of @SqlWhere1 even though the
                        // loop runs upward.
                        sqlstr = sqlstr.Replace("@SqlWhere" + (i == 0 ? "" : i.ToString()) + " ", strs[i] + " ");

                    }
                }
                // Paging values are inserted as plain numbers wherever the content SQL contains
                // these tokens.
                sqlstr = sqlstr.Replace("@PageIndex", PageIndex.ToString());

                sqlstr = sqlstr.Replace("@PageSize", PageSize.ToString());


                // The grid is followed by a script defining Mywindows with the requested name, not
                // the language-suffixed one.
                string inputstr = DataTableToHTML(GetFromTable(sqlstr), key, tablename, isTags) + "<script>var Mywindows = '" + windowsname + "';</script>";





                return inputstr;
            }
            else
            {
                key = "";
                tablename = "";
                count = 0;
                // When the screen has no metadata, the caller gets an empty key and table name, a
                // zero count and a one-row message table.
                return "<table id=\"table1\" class=\"grid\"><tr><td colspan='6' style='color:red;text-align:center'>" + LanguageHelper.GetKey("Null") + "</td></tr></table>";
            }


        }

        #endregion


        public DataTable GetWindowsSQL(string newname)
        {
            DataTable count = new DataTable();
            StringBuilder ddl = new StringBuilder();

            // Only undeleted rows for the given SqlCode are selected, with the code passed through
            // SqlText before being placed inside the quotes.
            ddl.Append("SELECT * FROM Base_WindowsSQL WHERE DeleteMark=1 AND SqlCode='");
            ddl.Append(SqlText(newname));
            ddl.Append("'");


            count = DataFactory.SqlDataBase().GetDataTableBySQL(ddl);
            return count;

        }


        #region 外键
        /// <summary>
        /// 外键
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <returns></returns>
        public string waijian(string sql)
        {
            StringBuilder sb_cx = new StringBuilder();

            sb_cx.Append(sql);


            try
            {
                // The query comes from field metadata and runs unchanged. Only the first result
                // table is read, and it needs at least two columns.
                DataSet ds = DataFactory.SqlDataBase().GetDataSetBySQL(sb_cx);

                if (ds.Tables[0].Rows.Count > 0)
                {



                    string sbtable = "";


                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // Column 0 becomes the option value and column 1 the displayed text, in
                        // result order.
                        sbtable += "<option value=\"" + ds.Tables[0].Rows[i][0] + "\">" + ds.Tables[0].Rows[i][1] + "</option>";

                    }
                    return sbtable;
                }
                else
                {

                    return "";
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {

            }
        }
        public string waijianduoxuan(string sql, string boxname, string qita)
        {
            StringBuilder sb_cx = new StringBuilder();

            sb_cx.Append(sql);


            try
            {
                DataSet ds = DataFactory.SqlDataBase().GetDataSetBySQL(sb_cx);

                if (ds.Tables[0].Rows.Count > 0)
                {

                    string sbtable = "";


                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // All boxes share the name box_ plus boxname, so a post carries every
                        // checked value under one name. qita is inserted into each input as extra
                        // attributes.
                        sbtable += "<input type=\"checkbox\" name=\"box_" + boxname + "\" value=\"" + ds.Tables[0].Rows[i][0] + "\" " + qita + " /> " + ds.Tables[0].Rows[i][1] + " ";


                    }
                    return sbtable;
                }
                else
                {

                    return "";
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {

            }
        }
        #endregion


        /// <summary>
        /// 下拉菜单
        /// </summary>
        /// <param name="wvalue">字符串</param>

        /// <returns></returns>
        private string Getupdownlist(string wvalue)
        {
            try
            {


                // Split always returns at least one element, so the else branch is not reached and
                // an empty wvalue yields one empty option. A null wvalue throws, and the exception
                // is rethrown.
                string[] strs = wvalue.Split('|');

                if (strs.Length > 0)
                {

                    string sbtable = "";


                    for (int i = 0; i < strs.Length; i++)
                    {
                        // Each item is both value and text; for example, "Yes|No" gives two
                        // options, Yes and No.
                        sbtable += "<option value=\"" + strs[i] + "\">" + strs[i] + "</option>";

                    }
                    return sbtable;
                }
                else
                {

                    return "";
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
            }

        }



        public DataTable GetFromTable(string sql)
        {
            try
            {
                // The SQL is wrapped in a StringBuilder because the data layer takes that type.
                // Any exception is rethrown to the caller.
                StringBuilder sb_cx = new StringBuilder();

                sb_cx.Append(sql);

                DataTable DT = DataFactory.SqlDataBase().GetDataTableBySQL(sb_cx);

                return DT;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
            }
        }


        /// <summary>
        /// 将datatable转换成html table
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="tablekey"></param>
        /// <param name="redisname">redis缓存的主表name</param>
        /// <param name="isTags">是否需要有标签功能</param>
        /// <returns></returns>
        public string DataTableToHTML(DataTable dt, string tablekey, string tableName, bool isTags = false, string redisname = "")
        {
            // The body is built first and the header afterwards, because the header needs
            // hiddenlist, which is filled while reading the first row. The returned string is the
            // header followed by the body, and the body closes the table and adds two script
            // includes.
            if (dt != null && dt.Rows.Count > 0)
            {
                StringBuilder strHTML = new StringBuilder();

                string hiddenlist = "";

                strHTML.Append("<tbody>");

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    strHTML.Append("<tr>");

                    string key = "";
                    // Reading KEY throws when the result has no such column. The empty catch
                    // leaves key empty, so the tag lookup still runs, with an empty id.
                    try
                    {
                        key = dt.Rows[i]["KEY"].ToString();
                    }
                    catch { }



                    for (int j = 0; j < dt.Columns.Count; j++)
                    {

                        if (dt.Columns[j].ColumnName != "KEY")
                        {
                            // Only the first row decides charting. Any column whose first value is
                            // not an integer is recorded as "index|", so columns 1 and 3 give
                            // "1|3|", and its header later gets data-graph-hidden.
                            if (i == 0)
                            {
                                int n = 0;
                                if (!int.TryParse(dt.Rows[i][j].ToString(), out n))
                                {
                                    hiddenlist += j + "|";
                                }

                            }

                            // A cell containing getprogress(v1,v2[,color]) is drawn as a progress
                            // bar. The text between the first ( and the last ) is split on commas,
                            // and the first two parts must parse as integers.
                            if (dt.Rows[i][j].ToString().Contains("<script>getprogress("))
                            {
                                string tmpstr = dt.Rows[i][j].ToString();
                                int bili = 0;
                                int v1 = 0;
                                int v2 = 0;
                                string script = tmpstr.Substring(tmpstr.IndexOf('(') + 1);
                                script = script.Substring(0, script.LastIndexOf(')'));
                                v1 = Convert.ToInt32(script.Split(',')[0]);
                                v2 = Convert.ToInt32(script.Split(',')[1]);

                                // The percentage is 0 when v2 is below 0, 100 when v2 is 0, and
                                // otherwise integer v1*100/v2; v1 above v2 then forces 100. For
                                // example, (3,4) gives 75, (1,3) gives 33 and (5,4) gives 100.
                                if (v2 < 0)
                                {
                                    bili = 0;
                                }
                                else if (v2 == 0)
                                {
                                    bili = 100;
                                }
                                else
                                {
                                    bili = v1 * 100 / v2;
                                }

                                if (v1 > v2)
                                {
                                    bili = 100;
                                }

                                string addstr = "";
                                // A third part sets the bar's background color; for example,
                                // (3,4,green) gives a green bar at 75%.
                                if (script.Split(',').Length == 3)
                                {
                                    addstr = " background-color:" + script.Split(',')[2] + ";";
                                }

                                strHTML.Append("<td><div class=\"process-bar\"><div class=\"pb-wrapper\"><div class=\"pb-container\"><div class=\"pb-text\"> " + v1 + " -- " + v2 + "</div><div class=\"pb-value\" style=\"width: " + bili + "%;" + addstr + "\"></div></div></div></div></td>");

                            }
                            else
                            {
                                strHTML.Append("<td>" + dt.Rows[i][j] + "</td>");
                            }



                        }
                        else
                        {
                            // The KEY column is not shown as data. Its cell holds the 1-based row
                            // number and a checkbox named checkbox whose value is the key,
                            // matching the select-all header cell.
                            strHTML.Append(" <td style=\"width: 35px; text-align: right;\">" + (i + 1).ToString() + "<input type=\"checkbox\" value=\"" + dt.Rows[i][j] + "\" name=\"checkbox\" /></td>");
                        }


                    }

                    if (isTags)
                    {
                        //添加标签
                        strHTML.Append("<td class='tagsContainer'>");
                        //根据tableName、tablekey和key获取标签


                        IList ls = ADOTKS_Tags.GetListByDataId(tableName, tablekey, key);
                        // With isTags each row gets an extra cell holding one colored span per tag
                        // returned for this table name, key column and row key. The cell is left
                        // empty when no tags come back.
                        if (ls != null && ls.Count > 0)
                        {


                            foreach (PRINOVIO_Tags tag in ls)
                            {
                                strHTML.AppendFormat("<span style='background-color:{0};' id='{1}'>{2}</span>", tag.Tags_Color, tag.Tags_Id, tag.Tags_Name);
                            }
                        }


                        strHTML.Append("</td>");
                    }

                    strHTML.Append("</tr>");
                }

                strHTML.Append("</tbody></table>");
                strHTML.Append("<script src=\"/Themes/Scripts/jQuery.lightMenu-1.0.0.min.js\" type=\"text/javascript\"></script>");
                strHTML.Append("<script src=\"/Themes/Scripts/CreateContextJs.js\" type=\"text/javascript\"></script>");

               

                StringBuilder inputstr = new StringBuilder();

                // The table opens with id table1 and data-graph attributes pointing at the empty
                // #container div, so a column chart can be drawn from the grid.
                inputstr.Append("<div id=\"container\"></div> <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"grid\" id =\"table1\" data-graph-container=\"#container\" data-graph-type=\"column\">");

                inputstr.Append("<thead><tr>");
                for (int j = 0; j < dt.Columns.Count; j++)
                {

                    if (dt.Columns[j].ColumnName != "KEY")
                    {
                        string issetattr = "";
                        // A column's header is marked hidden when its index appears among the
                        // recorded parts. The empty part after the final | matches no index.
                        string[] strar = hiddenlist.Split('|');
                        for (int n = 0; n < strar.Length; n++)
                        {
                            if (j.ToString() == strar[n])
                            {
                                issetattr = "data-graph-hidden=\"1\"";
                            }
                        }

                        inputstr.Append("<th title=\"" + dt.Columns[j].ColumnName + "\" " + issetattr + ">" + dt.Columns[j].ColumnName + "</th>");
                    }
                    else
                    {
                        inputstr.Append("<th style=\"width: 35px; text-align: center;\" data-graph-hidden=\"1\"><label id=\"checkAllOff\" onclick=\"CheckAllLine()\" title=\"" + LanguageHelper.GetKey("Quanxuan") + "\"> &nbsp;</label></th>");
                    }
                }

                // The tags header is added only with isTags, so header and body column counts stay
                // equal.
                if (isTags)
                {
                    inputstr.Append("<th title='" + LanguageHelper.GetKey("Tags") + "' data-graph-hidden=\"1\">" + LanguageHelper.GetKey("Tags") + "</th>");
                }
                inputstr.Append("</tr></thead>");

                return inputstr.Append(strHTML).ToString();
            }
            else
            {
                // A null or empty table returns only the localized Null message, without table
                // markup.
                return "<center>" + LanguageHelper.GetKey("Null") + "</center>";
            }
        }



        #region 分页统计行数        

        /// <summary>

        /// 获取行数

        /// </summary>

        /// <returns></returns>

        public int GetRowCount(string sql)
        {
            try
            {
                StringBuilder sb_cx = new StringBuilder();

                sb_cx.Append(sql);

                DataTable DT = DataFactory.SqlDataBase().GetDataTableBySQL(sb_cx);

                // A null or empty result counts as 0.
                if (DT == null || DT.Rows.Count == 0)
                {
                    return 0;
                }
                else
                {

                    // The first cell is unboxed as int, so the count SQL must return an Int32. A
                    // bigint, decimal or DBNull value there throws InvalidCastException, which is
                    // rethrown.
                    return (int)DT.Rows[0][0];
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {

            }
        }

        #endregion


        #region 执行SQL

        public bool ZhixingSQL(string sql)
        {
            try
            {
                StringBuilder sb_cx = new StringBuilder();

                sb_cx.Append(sql);

                int k = DataFactory.SqlDataBase().ExecuteBySql(sb_cx);
                // Returns true only when at least one row was affected. A statement that affects
                // no rows and one that throws both give false, since the catch swallows every
                // exception.
                if (k > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {

                return false;
            }
            finally
            {

            }
        }

        #endregion

        public string GetInputName(string windowsname, string user)
        {
            StringBuilder str = new StringBuilder();

            // Uses the same window and user filter and the same wsort order as GetInput, so the
            // names come back in the form's field order.
            str.Append("select wName from Base_WindowsStyle where WindowName='" + SqlText(windowsname) + "' and wuser like '%" + SqlText(user) + "%' order by wsort asc");

            try
            {


                string name = "";

                IList list = DataFactory.SqlDataBase().GetDataListBySQL<WindowsStyle>(str);

                if (list.Count > 0)
                {
                    foreach (WindowsStyle curr in list)
                    {
                        name += curr.WName + ",";
                    }

                    // Names are joined with commas, as in code,qty. When no field matches, the
                    // result is an empty string.
                    name = name.Substring(0, name.Length - 1);

                    return name;
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {

            }
        }
    }
}
