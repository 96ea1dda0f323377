using System.Collections.Generic;
using System.Data;
using System.Text;
using RM.Common.DotNetCode;

namespace GARMEREL.Busines.IDAO
{
    /// <summary>
    /// 代办管理 提醒内容 (实现: GARMEREL.Busines.DAL.RM_Reminder_Dal)
    /// </summary>
    public interface RM_Reminder_IDAO
    {
        /// <summary>代办列表 (Base_Reminder), pageIndex 从 1 起, count 返回总数</summary>
        DataTable GetReminderList(StringBuilder SqlWhere, IList<SqlParam> IList_param, int pageIndex, int pageSize, ref int count);

        /// <summary>执行 sql, 把第一行的各列填进 title 的 {0},{1}...</summary>
        string GetRemindertitle(string title, StringBuilder sql);

        /// <summary>执行 sql, 结果做成 id 为 tableid 的 HTML 表格</summary>
        string GetReminContent(string tableid, StringBuilder sql);
    }
}
