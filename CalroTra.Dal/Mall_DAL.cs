/*
 * Serves the mall front end: news lists and pages, site search across four sources, teacher lists,
 * and a user's departments, roles, login and study figures. Every method builds SQL text, binds
 * values with SqlParam where it has them, and runs it through the one shared idb helper. The small
 * static helpers turn caller input into SQL fragments: Where and Cond add filters, Top caps row
 * counts, and NewsTypeWhere adds a category filter. The paged queries go through GetPageList with
 * a fixed DESC order. Reads mostly keep to rows with DeleteMark=1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using RM.Common.DotNetCode;
using RM.DataBase;
using RM.DataBase.DataBase.SqlServer;

namespace CalroTra.Dal
{
    /// <summary>
    /// 商城前台数据访问: 资讯 (Mall_News/Mall_NewType/Mall_Other)、站内搜索、讲师、用户的部门/角色/登录统计。
    /// DeleteMark=1 为有效数据。
    /// </summary>
    public class Mall_DAL
    {
        /// <summary>
        /// Every query in this class goes through this one helper, which each Mall_DAL instance
        /// creates for itself.
        /// </summary>
        private IDbHelper idb = new SqlServerHelper("");

        public Mall_DAL()
        { }

        /// <summary>调用方的条件接在 "WHERE ..." 后面: 没有 and/or 开头的补上 AND</summary>
        private static string Where(string where)
        {
            // Null, empty or blank input adds nothing, so the base query runs unfiltered.
            if (string.IsNullOrEmpty(where) || where.Trim().Length == 0) return "";
            // Text that already starts with a whole word "and" or "or" is kept and only gets a
            // leading space. Anything else gets " AND " in front. For example, "type=1" becomes "
            // AND type=1", but "order_no=2" also gets AND, because \b rejects the "or" inside
            // "order".
            return Regex.IsMatch(where, @"^\s*(and|or)\b", RegexOptions.IgnoreCase) ? " " + where : " AND " + where;
        }

        private static string Top(int top)
        {
            // Zero or a negative value means no row limit; 5 gives "TOP 5 ".
            return top > 0 ? "TOP " + top + " " : "";
        }

        #region 资讯
        /// <summary>资讯分类 typeId 及其子分类的条件 (typeId 不大于 0 时不限)</summary>
        private static string NewsTypeWhere(int typeId)
        {
            // The subquery matches only direct children (T_FID equal to the type), not deeper
            // descendants. Every caller binds @T_ID even when typeId is 0 or less and the fragment
            // is empty.
            return typeId > 0 ? " AND (N_type=@T_ID OR N_type IN (SELECT T_ID FROM Mall_NewType WHERE T_FID=@T_ID AND DeleteMark=1))" : "";
        }

        /// <summary>
        /// 资讯分类名称
        /// </summary>
        public string GetNewType(int id)
        {
            StringBuilder sql = new StringBuilder("SELECT T_TypeName FROM Mall_NewType WHERE T_ID=@T_ID");
            SqlParam[] sp = { new SqlParam("@T_ID", id) };
            object name = idb.GetObjectValue(sql, sp);
            // No matching row yields null and a NULL column yields DBNull; both come back as an
            // empty string.
            return name == null || name == DBNull.Value ? "" : name.ToString();
        }

        /// <summary>
        /// 全部资讯分类 (T_ID、T_FID、T_TypeName、Sort), 按 Sort 排
        /// </summary>
        public DataSet GetNewType()
        {
            StringBuilder sql = new StringBuilder("SELECT T_ID,T_FID,T_TypeName,Sort FROM Mall_NewType WHERE DeleteMark=1 ORDER BY Sort ASC,T_ID ASC");
            return idb.GetDataSetBySQL(sql);
        }

        /// <summary>
        /// 分类 (含子分类) 下的资讯数
        /// </summary>
        public int GetRecordCount(int typeId)
        {
            StringBuilder sql = new StringBuilder("SELECT COUNT(1) FROM Mall_News WHERE DeleteMark=1" + NewsTypeWhere(typeId));
            SqlParam[] sp = { new SqlParam("@T_ID", typeId) };
            // COUNT always returns one row, so the conversion gets a number even when there are no
            // matches.
            return Convert.ToInt32(idb.GetObjectValue(sql, sp));
        }

        /// <summary>
        /// 分类 (含子分类) 下一页资讯的 HTML: 每条按 format 输出, 其中
        /// [ID] [NAME]/[TITLE] [URL] [Date]/[DATE] [Author] [Count] [Dis] [Img] 换成资讯的值
        /// (前 imgCount 条才有 [Img], imgCount 为 0 时每条都有); format 为空时输出 li 链接。
        /// where 为附加条件, order 为排序列 (N_date、N_Number、N_Recommend ..., 默认最新的在前)。没有资讯时返回空串。
        /// </summary>
        public string GetNewlistHTML(int typeId, string pageIndex, int pageSize, string format, int imgCount = 0, string where = null, string order = null)
        {
            int page;
            // A missing, non-numeric, zero or negative page falls back to 1, so "abc" and "0" both
            // give page 1.
            if (!int.TryParse(pageIndex, out page) || page < 1) page = 1;
            string orderField = "N_date";
            // The sort column must exactly match one of the listed names, ignoring case. Anything
            // else, including text with extra SQL, leaves the default N_date, so the newest news
            // comes first.
            if (!string.IsNullOrEmpty(order) && Regex.IsMatch(order.Trim(), "^(N_ID|N_title|N_date|N_Number|N_Recommend|N_Author|N_Source)$", RegexOptions.IgnoreCase))
            {
                orderField = order.Trim();
            }
            string sql = "SELECT N_ID,N_title,N_cantent,N_date,N_Author,N_Source,N_Number,N_type,N_img,N_Recommend,url FROM Mall_News WHERE DeleteMark=1" + NewsTypeWhere(typeId) + Where(where);
            SqlParam[] sp = { new SqlParam("@T_ID", typeId) };
            int count = 0;
            // The sort direction is always DESC. GetPageList fills the total in count, but this
            // method does not use it.
            DataTable dt = idb.GetPageList(sql, sp, orderField, "DESC", page, pageSize, ref count);
            if (dt == null || dt.Rows.Count == 0) return "";

            StringBuilder html = new StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                string id = dr["N_ID"].ToString();
                string title = System.Net.WebUtility.HtmlEncode(dr["N_title"].ToString());
                // An empty url column links to the detail page by N_ID. The link is HTML-encoded
                // because it goes into an href attribute.
                string link = System.Net.WebUtility.HtmlEncode(string.IsNullOrEmpty(dr["url"].ToString()) ? "/Mall/Ninfo.aspx?nid=" + id : dr["url"].ToString());
                // A NULL date gives an empty string instead of throwing in Convert.ToDateTime.
                string date = dr["N_date"] == DBNull.Value ? "" : Convert.ToDateTime(dr["N_date"]).ToString("yyyy-MM-dd");
                if (string.IsNullOrEmpty(format))
                {
                    // When there is no format, each row becomes a plain li whose encoded title is
                    // both the tooltip and the link text.
                    html.Append("<li><a href='" + link + "' target='_blank' title='" + title + "'>" + title + "</a><span>" + date + "</span></li>");
                    continue;
                }
                // Only the first imgCount rows get an image. With imgCount 2, rows 0 and 1 get
                // N_img and row 2 gets "". With 0 or less, every row gets it.
                string img = imgCount <= 0 || i < imgCount ? dr["N_img"].ToString() : "";
                // The summary removes tags, turns &nbsp; into spaces and cuts to 100 characters
                // plus "...". A 150-character text becomes 103 characters.
                string dis = Regex.Replace(dr["N_cantent"].ToString(), "<[^>]*>", "").Replace("&nbsp;", " ").Trim();
                if (dis.Length > 100) dis = dis.Substring(0, 100) + "...";
                // String.Replace is case-sensitive, so both [Date]/[DATE] and [NAME]/[TITLE] are
                // listed. Tokens in any other case stay in the output.
                html.Append(format.Replace("[ID]", id).Replace("[NAME]", title).Replace("[TITLE]", title).Replace("[URL]", link)
                    .Replace("[Date]", date).Replace("[DATE]", date).Replace("[Author]", dr["N_Author"].ToString())
                    .Replace("[Count]", dr["N_Number"].ToString()).Replace("[Dis]", dis).Replace("[Img]", img));
            }
            return html.ToString();
        }

        /// <summary>
        /// 一条资讯 (资讯各列和分类名 T_TypeName)
        /// </summary>
        public DataSet GetNewInfo(int nid)
        {
            // The LEFT JOIN keeps news whose type row is missing; T_TypeName is then NULL.
            StringBuilder sql = new StringBuilder("SELECT n.*,t.T_TypeName FROM Mall_News n LEFT JOIN Mall_NewType t ON n.N_type=t.T_ID WHERE n.DeleteMark=1 AND n.N_ID=@N_ID");
            SqlParam[] sp = { new SqlParam("@N_ID", nid) };
            return idb.GetDataSetBySQL(sql, sp);
        }

        /// <summary>
        /// 分类下最新的 top 条资讯 (列: N_ID、N_title、url、N_date)
        /// </summary>
        public DataSet GetNewList(int top, int typeId)
        {
            // This matches N_type exactly, so unlike GetRecordCount and GetNewlistHTML it leaves
            // out subcategories. A top of zero or less returns every row.
            StringBuilder sql = new StringBuilder("SELECT " + Top(top) + "N_ID,N_title,url,N_date FROM Mall_News WHERE DeleteMark=1 AND N_type=@N_type ORDER BY N_date DESC");
            SqlParam[] sp = { new SqlParam("@N_type", typeId) };
            return idb.GetDataSetBySQL(sql, sp);
        }

        /// <summary>
        /// 资讯点击数加 1
        /// </summary>
        public int UpLookCount(int nid)
        {
            // ISNULL makes a NULL counter become 1. This update does not check DeleteMark. The
            // return value is the number of affected rows, so 0 means no such N_ID.
            StringBuilder sql = new StringBuilder("UPDATE Mall_News SET N_Number=ISNULL(N_Number,0)+1 WHERE N_ID=@N_ID");
            SqlParam[] sp = { new SqlParam("@N_ID", nid) };
            return idb.ExecuteBySql(sql, sp);
        }

        /// <summary>
        /// 分类下内容里有图片的前 top 条资讯 (轮播用; 列: id、title、text、img), 推荐的、最新的在前
        /// </summary>
        public DataTable GetNewListByN_Type(int type, int top)
        {
            // The LIKE test keeps only news whose content holds an <img tag. Recommended items
            // sort before newer ones.
            StringBuilder sql = new StringBuilder("SELECT " + Top(top) + "N_ID AS id,N_title AS title,N_cantent AS text,N_img AS img,N_date FROM Mall_News WHERE DeleteMark=1 AND N_type=@N_type AND N_cantent LIKE '%<img%' ORDER BY N_Recommend DESC,N_date DESC");
            SqlParam[] sp = { new SqlParam("@N_type", type) };
            return idb.GetDataTableBySQL(sql, sp);
        }

        /// <summary>
        /// 单页内容 (Mall_Other: O_type 标题、O_content 内容、mate、url); N_type 列恒为 0 (单页不属于资讯分类)
        /// </summary>
        public DataSet GetOtherInfo(int id)
        {
            // The constant 0 gives single pages the same N_type column as news rows, so shared
            // page code can read it.
            StringBuilder sql = new StringBuilder("SELECT O_id,O_type,O_content,mate,url,0 AS N_type FROM Mall_Other WHERE DeleteMark=1 AND O_id=@O_id");
            SqlParam[] sp = { new SqlParam("@O_id", id) };
            return idb.GetDataSetBySQL(sql, sp);
        }

        /// <summary>
        /// 新增一条资讯
        /// </summary>
        public bool Add_News(string title, string content, string author, string source, int type, string mate, int recommend, int number, string img)
        {
            // getdate() stamps the database server's time. DeleteMark is set to 1, so the new row
            // shows in every list at once.
            StringBuilder sql = new StringBuilder("INSERT INTO Mall_News (N_title,N_cantent,N_date,N_Author,N_Source,N_Number,N_type,mate,N_Recommend,N_img,DeleteMark) VALUES (@N_title,@N_cantent,getdate(),@N_Author,@N_Source,@N_Number,@N_type,@mate,@N_Recommend,@N_img,1)");
            SqlParam[] sp = {
                new SqlParam("@N_title", title),
                new SqlParam("@N_cantent", content),
                new SqlParam("@N_Author", author),
                new SqlParam("@N_Source", source),
                new SqlParam("@N_Number", number),
                new SqlParam("@N_type", type),
                new SqlParam("@mate", mate),
                new SqlParam("@N_Recommend", recommend),
                new SqlParam("@N_img", img) };
            return idb.ExecuteBySql(sql, sp) > 0;
        }
        #endregion

        #region 站内搜索
        /// <summary>
        /// 名称含 @key 的: 1 课程、2 资讯、3 商品、4 讲师 (列: type、id、name、content、createdate)
        /// </summary>
        private const string SearchSql = @"SELECT 1 AS type, Courseware_CsID AS id, Courseware_CsName AS name, Courseware_CsDiscription AS content, Courseware_CsUploadDate AS createdate
 FROM PRINOVIO_Courseware WHERE DeleteMark=1 AND Courseware_CsName LIKE '%' + @key + '%'
 UNION ALL SELECT 2, CONVERT(nvarchar(50), N_ID), N_title, N_cantent, N_date FROM Mall_News WHERE DeleteMark=1 AND N_title LIKE '%' + @key + '%'
 UNION ALL SELECT 3, ShopWare_ID, ShopWare_Name, ShopWare_Discription, ShopWare_CreateDate FROM Base_AppendShopWare WHERE DeleteMark=1 AND ShopWare_Name LIKE '%' + @key + '%'
 UNION ALL SELECT 4, User_ID, User_Name, User_Remark, CreateDate FROM Base_UserInfo WHERE DeleteMark=1 AND User_RoleType=2 AND User_Name LIKE '%' + @key + '%'";

        /// <summary>
        /// 站内搜索, 分页, 最新的在前; where 为 " where type=1" 形式的条件, where2 为同一条件的 " and type=1" 形式 (给了 where2 时用 where2)
        /// </summary>
        public DataTable GetAll(string keyword, int pageSize, int pageIndex, string where, string where2)
        {
            // A non-empty where2 wins. Otherwise a leading "where" in where is replaced, so "
            // where type=1" becomes " AND  type=1". Where then passes that on as is, because it
            // already starts with AND.
            string condition = where2;
            if (string.IsNullOrEmpty(condition) && !string.IsNullOrEmpty(where))
            {
                condition = Regex.Replace(where, @"^\s*where\b", " AND ", RegexOptions.IgnoreCase);
            }
            // Wrapping the UNION in the derived table t lets the condition use the unified column
            // names (type, name, createdate). WHERE 1=1 gives the appended AND something to
            // follow.
            string sql = "SELECT * FROM (" + SearchSql + ") t WHERE 1=1" + Where(condition);
            // A null keyword becomes "". Then LIKE '%%' matches every non-NULL name in all four
            // sources.
            SqlParam[] sp = { new SqlParam("@key", keyword ?? "") };
            int count = 0;
            // Results are newest first across all sources. The total computed here is discarded;
            // GetAllCount supplies it.
            return idb.GetPageList(sql, sp, "createdate", "DESC", pageIndex, pageSize, ref count);
        }

        /// <summary>
        /// 站内搜索结果总数
        /// </summary>
        public int GetAllCount(string keyword)
        {
            // This total covers all four categories and takes no type condition, so it stays the
            // same whichever tab GetAll is filtering.
            StringBuilder sql = new StringBuilder("SELECT COUNT(1) FROM (" + SearchSql + ") t");
            SqlParam[] sp = { new SqlParam("@key", keyword ?? "") };
            return Convert.ToInt32(idb.GetObjectValue(sql, sp));
        }

        /// <summary>
        /// 站内搜索结果按类别的条数 (列: type、TypeName、Count)
        /// </summary>
        public DataTable GetAllTypeCount(string keyword)
        {
            // Codes 1–3 get their own labels, and every other code shows as 讲师. Only 1–4 come out
            // of SearchSql.
            StringBuilder sql = new StringBuilder("SELECT type, CASE type WHEN 1 THEN N'课程' WHEN 2 THEN N'资讯' WHEN 3 THEN N'商品' ELSE N'讲师' END AS TypeName, COUNT(1) AS [Count] FROM ("
                + SearchSql + ") t GROUP BY type ORDER BY type");
            SqlParam[] sp = { new SqlParam("@key", keyword ?? "") };
            return idb.GetDataTableBySQL(sql, sp);
        }
        #endregion

        #region 讲师
        /// <summary>
        /// 讲师 (User_RoleType=2) 分页 (列: User_ID、User_Name、User_Remark、User_Photo、xxrs 学习人数、kcs 课程数); orderField 为空时按课程数
        /// </summary>
        public DataTable GetTeacherList(string where, int pageIndex, int pageSize, out int count, string orderField)
        {
            count = 0;
            // xxrs counts distinct learners with schedule rows on any of the teacher's live
            // courses. kcs counts those courses.
            string sql = @"SELECT u.User_ID, u.User_Name, u.User_Remark, u.User_Photo,
 (SELECT COUNT(DISTINCT s.USER_ID) FROM PRINOVIO_Schedule s INNER JOIN PRINOVIO_Courseware c ON s.Courseware_CsID = c.Courseware_CsID WHERE c.Courseware_CsTeacherId = u.User_ID AND c.DeleteMark = 1) AS xxrs,
 (SELECT COUNT(1) FROM PRINOVIO_Courseware c WHERE c.Courseware_CsTeacherId = u.User_ID AND c.DeleteMark = 1) AS kcs
 FROM Base_UserInfo u WHERE u.DeleteMark=1 AND u.User_RoleType=2" + Where(where);
            // Only a single run of word characters is accepted as the sort column. "xxrs" passes,
            // but "kcs desc" or an empty value falls back to kcs.
            if (string.IsNullOrEmpty(orderField) || !Regex.IsMatch(orderField.Trim(), @"^\w+$")) orderField = "kcs";
            // This query has no bound parameters; every filter comes from the concatenated where
            // text.
            return idb.GetPageList(sql, null, orderField.Trim(), "DESC", pageIndex, pageSize, ref count);
        }

        /// <summary>
        /// 讲师页的课程大类 (列: CoursewareType_CtId、CoursewareType_CtName)
        /// </summary>
        public DataTable GetTeacherCS()
        {
            // ParentId '0' marks the top-level course categories.
            StringBuilder sql = new StringBuilder("SELECT CoursewareType_CtId,CoursewareType_CtName FROM PRINOVIO_CoursewareType WHERE DeleteMark=1 AND CoursewareType_ParentId='0' ORDER BY CoursewareType_SortCode ASC");
            return idb.GetDataTableBySQL(sql);
        }
        #endregion

        #region 用户的部门、角色、登录
        /// <summary>
        /// 用户所在的部门 (Organization_ID、Organization_Name)
        /// </summary>
        public DataTable GetUserInfoOrg(string userId)
        {
            StringBuilder sql = new StringBuilder("SELECT o.Organization_ID,o.Organization_Name FROM Base_Organization o INNER JOIN Base_StaffOrganize s ON o.Organization_ID=s.Organization_ID WHERE o.DeleteMark=1 AND s.User_ID=@User_ID ORDER BY o.SortCode");
            // A null user ID is bound as "". That matches only rows whose User_ID is empty.
            SqlParam[] sp = { new SqlParam("@User_ID", userId ?? "") };
            return idb.GetDataTableBySQL(sql, sp);
        }

        /// <summary>
        /// 用户的角色 (Roles_ID、Roles_Name)
        /// </summary>
        public DataTable GetUserInfoRole(string userId)
        {
            StringBuilder sql = new StringBuilder("SELECT r.Roles_ID,r.Roles_Name FROM Base_Roles r INNER JOIN Base_UserRole ur ON r.Roles_ID=ur.Roles_ID WHERE r.DeleteMark=1 AND ur.User_ID=@User_ID ORDER BY r.SortCode");
            SqlParam[] sp = { new SqlParam("@User_ID", userId ?? "") };
            return idb.GetDataTableBySQL(sql, sp);
        }

        /// <summary>
        /// 用户所在部门的主键串, 给 "Organization_ID in (...)" 用: "'部门1','部门2',''" (末尾的 '' 让空串和逗号都合法)
        /// </summary>
        public string GetUserOrg(string userId)
        {
            StringBuilder result = new StringBuilder();
            DataTable dt = GetUserInfoOrg(userId);
            foreach (DataRow dr in dt.Rows)
            {
                // Each ID is quoted, and any single quote inside it is doubled, so the list stays
                // valid SQL literals.
                result.Append("'").Append(dr["Organization_ID"].ToString().Replace("'", "''")).Append("',");
            }
            // The trailing '' takes the last comma. Two departments give "'a','b',''", and no
            // departments give "''", which is still a valid IN list.
            return result.Append("''").ToString();
        }

        /// <summary>
        /// 部门列表 (Organization_ID、Organization_Name、ParentId、Organization_Code、SortCode), 可加条件
        /// </summary>
        public DataTable GetOrganizeList(string where)
        {
            StringBuilder sql = new StringBuilder("SELECT Organization_ID,Organization_Name,ParentId,Organization_Code,SortCode FROM Base_Organization WHERE DeleteMark=1" + Where(where) + " ORDER BY SortCode ASC");
            return idb.GetDataTableBySQL(sql);
        }

        /// <summary>
        /// 账号最近一次登录成功的时间, 没有时 null
        /// </summary>
        public object GetUserBase_SysLoginlog(string account)
        {
            // Only rows with status '1' count. MAX returns one row that is NULL when there are
            // none.
            StringBuilder sql = new StringBuilder("SELECT MAX(SYS_LOGINLOG_TIME) FROM Base_SysLoginlog WHERE User_Account=@User_Account AND SYS_LOGINLOG_STATUS='1'");
            SqlParam[] sp = { new SqlParam("@User_Account", account ?? "") };
            object time = idb.GetObjectValue(sql, sp);
            // A NULL maximum becomes null, so callers test for null rather than DBNull.
            return time == DBNull.Value ? null : time;
        }

        /// <summary>
        /// 用户学习状态统计, 分页 (列: KEY 用户主键、User_Name、User_Account、ScheduleTime 学习时长、credit 学分、Logintime 最后登录、logincount 登录次数)。
        /// loginWhere / scheduleWhere / creditWhere 分别限定登录日志 (SYS_LOGINLOG_TIME)、学习记录 (Schedule_LastDate)、学分 (Credit_date);
        /// where 为用户条件 (用户表别名 aa)
        /// </summary>
        public DataTable GetUserInfoByStatus(int pageIndex, int pageSize, ref int count, string loginWhere, string scheduleWhere, string creditWhere, string where)
        {
            // Each subquery is correlated to the outer user aa. loginWhere filters both login
            // subqueries, so Logintime and logincount use the same time window.
            string sql = @"SELECT aa.User_ID AS [KEY], aa.User_Name, aa.User_Account,
 (SELECT ISNULL(SUM(Schedule_Time),0) FROM PRINOVIO_Schedule WHERE USER_ID = aa.User_ID" + Cond(scheduleWhere) + @") AS ScheduleTime,
 (SELECT ISNULL(SUM(Credit),0) FROM PRINOVIO_Credit WHERE User_ID = aa.User_ID AND DeleteMark = 1" + Cond(creditWhere) + @") AS credit,
 (SELECT MAX(SYS_LOGINLOG_TIME) FROM Base_SysLoginlog WHERE User_Account = aa.User_Account" + Cond(loginWhere) + @") AS Logintime,
 (SELECT COUNT(1) FROM Base_SysLoginlog WHERE User_Account = aa.User_Account" + Cond(loginWhere) + @") AS logincount
 FROM Base_UserInfo aa WHERE aa.DeleteMark=1" + Where(where);
            // Users with the most study time come first.
            return idb.GetPageList(sql, null, "ScheduleTime", "DESC", pageIndex, pageSize, ref count);
        }

        private static string Cond(string condition)
        {
            // Unlike Where, this always adds AND and wraps the text in parentheses. A caller's "a
            // OR b" then stays limited to the subquery's own user match.
            return string.IsNullOrEmpty(condition) || condition.Trim().Length == 0 ? "" : " AND (" + condition + ")";
        }
        #endregion
    }
}
