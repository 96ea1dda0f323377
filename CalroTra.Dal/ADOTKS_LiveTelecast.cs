/*
 * Reads and updates live broadcasts in SQL Server. A single static IDbHelper serves both the
 * instance and the static methods. They build SQL on PRINOVIO_LiveTelecast rows with DeleteMark=1,
 * add optional keyword, day and caller conditions, and run list, page, count or update statements.
 * Viewing rights combine the public flag, the teacher, assistant and creator columns, and the
 * AuthorizedLives fragment, which needs @UserId and @OpenZu. DayWhere and the keyword branch add
 * to one parameter list, which becomes an array for paging.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using CalroTra.Models;
using RM.Common.DotNetCode;
using RM.DataBase;
using RM.DataBase.DataBase.SqlServer;

namespace CalroTra.Dal
{
    /// <summary>
    /// 数据访问类: 直播 PRINOVIO_LiveTelecast (DeleteMark=1 为有效)。
    /// 授权: PRINOVIO_LiveUserGoroup 里该直播的 LiveUserGoroup_ClassId 为用户本人、其部门/角色/用户组或外部用户组时有权观看。
    /// </summary>
    public class ADOTKS_LiveTelecast
    {
        /// <summary>
        /// The helper is static, so every instance and every static method uses this one object.
        /// </summary>
        static IDbHelper idb = new SqlServerHelper("");

        /// <summary>用户 @UserId (及外部用户组 @OpenZu) 被授权的直播 ID</summary>
        private const string AuthorizedLives = @" LiveTelecast_Id IN (SELECT LiveUserGoroup_TelecastId FROM PRINOVIO_LiveUserGoroup WHERE DeleteMark=1 AND LiveUserGoroup_ClassId IN (
 SELECT UserGroup_ID FROM Base_UserInfoUserGroup WHERE User_ID = @UserId
 UNION SELECT Organization_ID FROM Base_StaffOrganize WHERE User_ID = @UserId
 UNION SELECT Roles_ID FROM Base_UserRole WHERE User_ID = @UserId
 UNION SELECT @OpenZu UNION SELECT @UserId)) ";

        /// <summary>调用方的条件接在 "WHERE ..." 后面: 没有 and/or 开头的补上 AND</summary>
        private static string Where(string where)
        {
            if (string.IsNullOrEmpty(where) || where.Trim().Length == 0) return "";
            // Unlike the course class, a leading order by gets no special handling: only text
            // starting with and or or is kept as it is, and anything else is prefixed with AND.
            return Regex.IsMatch(where, @"^\s*(and|or)\b", RegexOptions.IgnoreCase) ? " " + where : " AND " + where;
        }

        /// <summary>开始日期在 date 那天的条件 (date 不是日期时不限), 参数加到 param</summary>
        private static string DayWhere(string date, List<SqlParam> param)
        {
            DateTime day;
            // An empty or unparseable date adds neither a condition nor parameters.
            if (string.IsNullOrEmpty(date) || !DateTime.TryParse(date, out day)) return "";
            // The range is half-open: any time on a given day becomes "from that day's midnight up
            // to, but not including, the next midnight". The time part of the input therefore does
            // not matter.
            param.Add(new SqlParam("@DayStart", day.Date));
            param.Add(new SqlParam("@DayEnd", day.Date.AddDays(1)));
            return " AND LiveTelecast_StartDate >= @DayStart AND LiveTelecast_StartDate < @DayEnd";
        }

        private static string Order(string orderField, string defaultField)
        {
            // The sort column is placed in the SQL text, so only a single word of letters, digits
            // and underscores is used. Anything else, or an empty value, falls back to the default
            // column, so "a desc" gives the default.
            return string.IsNullOrEmpty(orderField) || !Regex.IsMatch(orderField.Trim(), @"^\w+$") ? defaultField : orderField.Trim();
        }

        #region 实例方法
        /// <summary>
        /// 按主键取直播, 没有 (或已删除) 时 null
        /// </summary>
        public PRINOVIO_LiveTelecast GetByKey(string liveId)
        {
            // A deleted or unknown id returns null.
            StringBuilder sql = new StringBuilder("SELECT * FROM PRINOVIO_LiveTelecast WHERE DeleteMark=1 AND LiveTelecast_Id=@LiveTelecast_Id");
            SqlParam[] sp = { new SqlParam("@LiveTelecast_Id", liveId ?? "") };
            List<PRINOVIO_LiveTelecast> list = idb.GetDataListBySQL<PRINOVIO_LiveTelecast>(sql, sp);
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// 按条件分页取直播, count 返回总数
        /// </summary>
        public List<PRINOVIO_LiveTelecast> GetLiveByKemu(string where, int pageSize, int pageIndex, string orderField, string orderType, ref int count)
        {
            string sql = "SELECT * FROM PRINOVIO_LiveTelecast WHERE DeleteMark=1" + Where(where);
            // orderType goes to the pager exactly as the caller passes it.
            return idb.GetPageList<PRINOVIO_LiveTelecast>(sql, null, Order(orderField, "LiveTelecast_CreateDate"), orderType, pageIndex, pageSize, ref count);
        }

        /// <summary>
        /// 用户能看的直播 (公开的、被授权的、自己讲的或建的), 分页, 开始时间近的在前。
        /// keyword 按名称查; date 为开始日期 (空则不限); where 为附加条件 (类型、状态); openZu 为用户所属的外部用户组 (可空)
        /// </summary>
        public List<PRINOVIO_LiveTelecast> GetUserAuthorityList(string keyword, string date, string where, string userId, string openZu, int pageIndex, ref int count, int pageSize)
        {
            List<SqlParam> param = new List<SqlParam>();
            param.Add(new SqlParam("@UserId", userId ?? ""));
            param.Add(new SqlParam("@OpenZu", openZu ?? ""));
            StringBuilder sql = new StringBuilder("SELECT * FROM PRINOVIO_LiveTelecast WHERE DeleteMark=1");
            // A broadcast is visible if it is open, if the user teaches, assists or created it, or
            // if an authorization row names the user, one of their groups, departments or roles,
            // or openZu.
            sql.Append(" AND (LiveTelecast_IsOpen=1 OR LiveTelecast_TeacherId=@UserId OR LiveTelecast_AssTeacherid=@UserId OR LiveTelecast_CreateUserId=@UserId OR" + AuthorizedLives + ")");
            if (!string.IsNullOrEmpty(keyword))
            {
                // The keyword is passed as a parameter and wrapped in % on the server.
                sql.Append(" AND LiveTelecast_Name LIKE '%' + @Keyword + '%'");
                param.Add(new SqlParam("@Keyword", keyword));
            }
            // The day filter comes before the caller's condition, and both share the same
            // parameter list.
            sql.Append(DayWhere(date, param)).Append(Where(where));
            return idb.GetPageList<PRINOVIO_LiveTelecast>(sql.ToString(), param.ToArray(), "LiveTelecast_StartDate", "DESC", pageIndex, pageSize, ref count);
        }
        #endregion

        #region 静态方法
        /// <summary>
        /// 按条件取直播
        /// </summary>
        public static IList GetAll(string where)
        {
            // A fixed ORDER BY follows the caller's condition, so the condition should only
            // filter.
            StringBuilder sql = new StringBuilder("SELECT * FROM PRINOVIO_LiveTelecast WHERE DeleteMark=1" + Where(where) + " ORDER BY LiveTelecast_StartDate DESC");
            return idb.GetDataListBySQL<PRINOVIO_LiveTelecast>(sql);
        }

        /// <summary>
        /// 有直播的分类 (实体只有 LiveTelecast_InType 分类主键、LiveTelecast_TypeName 分类名)
        /// </summary>
        public static IList GetTypeList()
        {
            // Returns one row per category id. The name comes from the course category table when
            // a match exists, and otherwise from the broadcast's own stored type name. Broadcasts
            // with no category id are skipped.
            StringBuilder sql = new StringBuilder(@"SELECT l.LiveTelecast_InType, ISNULL(MAX(ct.CoursewareType_CtName), MAX(l.LiveTelecast_TypeName)) AS LiveTelecast_TypeName
 FROM PRINOVIO_LiveTelecast l LEFT JOIN PRINOVIO_CoursewareType ct ON l.LiveTelecast_InType = ct.CoursewareType_CtId
 WHERE l.DeleteMark=1 AND l.LiveTelecast_InType IS NOT NULL AND l.LiveTelecast_InType<>'' GROUP BY l.LiveTelecast_InType");
            return idb.GetDataListBySQL<PRINOVIO_LiveTelecast>(sql);
        }

        /// <summary>
        /// 有直播的日期 (去掉时间, 由早到晚)
        /// </summary>
        public static IList<DateTime> GetLiveDate()
        {
            StringBuilder sql = new StringBuilder("SELECT DISTINCT LiveTelecast_StartDate FROM PRINOVIO_LiveTelecast WHERE DeleteMark=1 AND LiveTelecast_StartDate IS NOT NULL");
            DataTable dt = idb.GetDataTableBySQL(sql);
            List<DateTime> dates = new List<DateTime>();
            foreach (DataRow dr in dt.Rows)
            {
                DateTime day;
                // Values may come back as DateTime or as text. Text that does not parse is
                // skipped, and the time part is dropped either way.
                if (dr[0] is DateTime) day = ((DateTime)dr[0]).Date;
                else if (DateTime.TryParse(Convert.ToString(dr[0]), out day)) day = day.Date;
                else continue;
                // Dropping the time turns several broadcasts on one day into one date, so repeats
                // are skipped here before sorting ascending.
                if (!dates.Contains(day)) dates.Add(day);
            }
            dates.Sort();
            return dates;
        }

        /// <summary>
        /// 直播列表, 分页, 按 orderField 倒序: keyword 按名称查, date 为开始日期 (空或不是日期时不限), where 为附加条件
        /// </summary>
        public static IList GetListDataByPage(string keyword, string date, string where, int pageIndex, ref int count, int pageSize, string orderField)
        {
            List<SqlParam> param = new List<SqlParam>();
            StringBuilder sql = new StringBuilder("SELECT * FROM PRINOVIO_LiveTelecast WHERE DeleteMark=1");
            if (!string.IsNullOrEmpty(keyword))
            {
                sql.Append(" AND LiveTelecast_Name LIKE '%' + @Keyword + '%'");
                param.Add(new SqlParam("@Keyword", keyword));
            }
            sql.Append(DayWhere(date, param)).Append(Where(where));
            // The sort direction is always DESC, and the column falls back to the creation date.
            return idb.GetPageList<PRINOVIO_LiveTelecast>(sql.ToString(), param.ToArray(), Order(orderField, "LiveTelecast_CreateDate"), "DESC", pageIndex, pageSize, ref count);
        }

        /// <summary>
        /// 删除直播 (置 DeleteMark=0), 返回受影响行数
        /// </summary>
        public static int Delete(string liveId)
        {
            // This is a soft delete: the row stays and is hidden from every query here.
            StringBuilder sql = new StringBuilder("UPDATE PRINOVIO_LiveTelecast SET DeleteMark=0 WHERE LiveTelecast_Id=@LiveTelecast_Id");
            SqlParam[] sp = { new SqlParam("@LiveTelecast_Id", liveId ?? "") };
            return idb.ExecuteBySql(sql, sp);
        }

        /// <summary>
        /// 用户是否有权看直播: 被授权 (本人、部门、角色、用户组、外部用户组 openZu), 或是直播的讲师、助教、创建人
        /// </summary>
        public static bool CheckUserIsAuthority(string liveId, string userId, string openZu)
        {
            // The open flag is not part of this check, unlike the visibility list, so the user
            // must be the teacher, assistant or creator, or hold an authorization row.
            StringBuilder sql = new StringBuilder("SELECT COUNT(1) FROM PRINOVIO_LiveTelecast WHERE DeleteMark=1 AND LiveTelecast_Id=@LiveId AND (LiveTelecast_TeacherId=@UserId OR LiveTelecast_AssTeacherid=@UserId OR LiveTelecast_CreateUserId=@UserId OR" + AuthorizedLives + ")");
            SqlParam[] sp = { new SqlParam("@LiveId", liveId ?? ""), new SqlParam("@UserId", userId ?? ""), new SqlParam("@OpenZu", openZu ?? "") };
            // The count is taken for a single id, and any positive value means the user may watch.
            return Convert.ToInt32(idb.GetObjectValue(sql, sp)) > 0;
        }

        /// <summary>
        /// 设置直播状态 (1 直播中, 0 未开始, 其它为已结束), 返回受影响行数
        /// </summary>
        public static int OpenOrCloseLiveTelecast(string liveId, int state)
        {
            // Also stamps the update time. Deleted broadcasts are not changed, and the call then
            // returns 0.
            StringBuilder sql = new StringBuilder("UPDATE PRINOVIO_LiveTelecast SET LiveTelecast_State=@State,LiveTelecast_UpdateDate=getdate() WHERE LiveTelecast_Id=@LiveTelecast_Id AND DeleteMark=1");
            SqlParam[] sp = { new SqlParam("@State", state), new SqlParam("@LiveTelecast_Id", liveId ?? "") };
            return idb.ExecuteBySql(sql, sp);
        }
        #endregion
    }
}
