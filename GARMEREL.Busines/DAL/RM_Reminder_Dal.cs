/*
 * Reads reminder definitions from Base_Reminder and turns query results into HTML fragments. The
 * list method appends a caller-supplied condition to a fixed select and pages it by ReminderID
 * descending. The other two methods run SQL the caller provides and render either a title with
 * highlighted values or an HTML table. Each database call gets its object from
 * DataFactory.SqlDataBase().
 */
using System.Data;

using System.Linq;

using RM.DataBase.DataBase.Oracle;

using RM.DataBase.DataBase.SqlServer;

using RM.Common.DotNetCode;

using System.Text;

using RM.Common.DotNetData;




namespace GARMEREL.Busines.DAL

{
    /// <summary>

    /// 代办管理    提醒内容

    /// </summary>

    public class RM_Reminder_Dal : GARMEREL.Busines.IDAO.RM_Reminder_IDAO

    {

       

        #region 获取提醒代办列表        

        /// <summary>

        /// 获取代办列表
        /// </summary>

        /// <param name="SqlWhere">查询条件</param>

        /// <param name="IList_param">参数集合</param>

        /// <param name="pageIndex">当前页索引</param>

        /// <param name="pageSize">每页数量,当小于0时为不分页</param>

        /// <param name="count">总数量</param>

        /// <returns></returns>

        public DataTable GetReminderList(StringBuilder SqlWhere, System.Collections.Generic.IList<SqlParam> IList_param, int pageIndex, int pageSize, ref int count)

        {

            StringBuilder sb_cx = new StringBuilder();

            // Only rows with DeleteMark=1 are listed. SqlWhere is appended as written, so it must
            // begin with a connector such as AND, and its parameters must be supplied in
            // IList_param.
            sb_cx.Append(@"SELECT [ReminderID],[Title],[Message],[CountSql] ,[ContentSql],[NavigateUrl],[Target] ,[Remark] ,[Allow],[GroupAndUsers],[LockState],[Orders]  FROM [Base_Reminder] where DeleteMark=1 ");

            sb_cx.Append(SqlWhere);

           



            return DataFactory.SqlDataBase().GetPageList(sb_cx.ToString(), IList_param.ToArray(), "ReminderID", "Desc", pageIndex, pageSize, ref count);

        }

        #endregion



        #region 获取提醒内容

        /// <summary>

        /// 获取提醒内容

        /// </summary>

        /// <param name="title"></param>

        /// <param name="sql"></param>

        /// <returns></returns>
        public string GetRemindertitle(string title, StringBuilder sql )
        {
            DataTable dt = DataFactory.SqlDataBase().GetDataTableBySQL(sql);

            if (dt != null)
            {

                if (dt.Rows.Count > 0)
                {

                    if (dt.Columns.Count > 0)
                    {
                        string[] strs = new string[dt.Columns.Count];

                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            // Only the first row is read. Each of its columns, in column order,
                            // becomes one format argument wrapped in red bold markup.
                            strs[i] = "<font color=red><strong> " + dt.Rows[0][i].ToString()+ " </strong></font>";

                        }

                        // Placeholders in title index those columns. With title "Pending {0}" and
                        // a first-row value 7, the result is "Pending <font color=red><strong> 7
                        // </strong></font>". A placeholder beyond the column count makes
                        // string.Format throw.
                        return string.Format(title, strs);
                    }
                    else
                    {
                        return "";

                    }
                }
                else
                {
                    // A result with no rows yields an empty string, the same as a null table.
                    return "";

                }
            }
            else { return "";
            }
        }

        #endregion



        #region 获取提醒内容

        /// <summary>

        /// 获取提醒内容

        /// </summary>

        /// <param name="tableid"></param>

        /// <param name="sql"></param>

        /// <returns></returns>

        public string GetReminContent(string tableid ,StringBuilder sql)

        {

            DataTable dt = DataFactory.SqlDataBase().GetDataTableBySQL(sql);

            if (dt != null)
            {

                if (dt.Rows.Count > 0)
                {

                    // Rows found are rendered by DataTableHelper, with tableid as the table's id.
                    return DataTableHelper.GetHTMLTable(dt, tableid);
                }
                else
                {

                    // An empty result still returns a grid table carrying the same id, with a
                    // single not-found message cell.
                    return "<table id='" + tableid + "' class='grid'><tr><td><center>未查询到任何信息</center></td></tr></table>";

                }
            }
            else
            {
                return "";
            }
        }

        #endregion

    }

}
