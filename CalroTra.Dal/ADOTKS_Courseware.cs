/*
 * Reads and writes courses in SQL Server. Most listing methods build SQL around the CsTable or
 * CsProcessTable derived tables and attach caller conditions through Where. They add an
 * upload-date sort unless the caller's text already holds ORDER BY, then pass the SQL and SqlParam
 * arrays to the shared IDbHelper for lists, DataTables or paged results. The UserOrderCs and
 * UserPlans fragments read @UserId, @Date and @OpenZu, and each caller must supply whichever of
 * these the fragment uses. The paging overloads all end in CsPage, and the static extension class
 * lets callers that pass the count by out reach the ref-count methods.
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
    /// 数据访问类: 课程 (课件) PRINOVIO_Courseware
    /// 列表查询都从 CsTable 取数: 课程表连上课程分类名 (CoursewareType_CtName), 仍叫 PRINOVIO_Courseware,
    /// 调用方拼的条件 (" and Courseware_CtId=..."、"PRINOVIO_Courseware.Courseware_CsTeacherId"、"CoursewareType_CtName like ...") 都能直接用。
    /// DeleteMark=1 为有效数据。
    /// </summary>
    public class ADOTKS_Courseware
    {
        /// <summary>
        /// The helper is created with an empty string argument, and each instance has its own.
        /// Every query and update in the class goes through it.
        /// </summary>
        private IDbHelper idb = new SqlServerHelper("");

        /// <summary>课程 + 分类名</summary>
        private const string CsTable = "(SELECT PRINOVIO_Courseware.*, PRINOVIO_CoursewareType.CoursewareType_CtName FROM PRINOVIO_Courseware LEFT JOIN PRINOVIO_CoursewareType ON PRINOVIO_Courseware.Courseware_CtId = PRINOVIO_CoursewareType.CoursewareType_CtId) PRINOVIO_Courseware";

        /// <summary>课程 + 分类名 + 用户 @UserId 的学习进度 (Schedule_Process "已学,总数"、Schedule_LastDate) + 课程的试卷数 Exacount</summary>
        private const string CsProcessTable = @"(SELECT cs.*, ct.CoursewareType_CtName,
 (SELECT TOP 1 Schedule_Process FROM PRINOVIO_Schedule WHERE USER_ID = @UserId AND Courseware_CsID = cs.Courseware_CsID ORDER BY Schedule_LastDate DESC) AS Schedule_Process,
 (SELECT TOP 1 Schedule_LastDate FROM PRINOVIO_Schedule WHERE USER_ID = @UserId AND Courseware_CsID = cs.Courseware_CsID ORDER BY Schedule_LastDate DESC) AS Schedule_LastDate,
 (SELECT COUNT(1) FROM PRINOVIO_ExaminationPaper WHERE Examination_CsId = cs.Courseware_CsID AND DeleteMark = 1) AS Exacount
 FROM PRINOVIO_Courseware cs LEFT JOIN PRINOVIO_CoursewareType ct ON cs.Courseware_CtId = ct.CoursewareType_CtId) PRINOVIO_Courseware";

        /// <summary>用户 @UserId 已选 (订单完成、未过期 @Date) 的课程 ID</summary>
        private const string UserOrderCs = @" Courseware_CsID IN (SELECT oi.Product_ID FROM Finance_OrderInfo oi INNER JOIN Finance_Order o ON oi.Order_ID = o.Order_ID
 WHERE o.Order_UserID = @UserId AND o.Order_Complete = 1 AND o.DeleteMark = 1 AND oi.DeleteMark = 1 AND (oi.Order_EndTime IS NULL OR oi.Order_EndTime >= @Date)) ";

        /// <summary>用户 @UserId 所在的 (用户组、部门、角色、外部用户组 @OpenZu、本人) 当前有效的培训计划</summary>
        private const string UserPlans = @" PlanID IN (SELECT PlanID FROM PRINOVIO_TrainingPlanUser WHERE PUserClassID IN (
 SELECT UserGroup_ID FROM Base_UserInfoUserGroup WHERE User_ID = @UserId
 UNION SELECT Organization_ID FROM Base_StaffOrganize WHERE User_ID = @UserId
 UNION SELECT Roles_ID FROM Base_UserRole WHERE User_ID = @UserId
 UNION SELECT @OpenZu UNION SELECT @UserId))
 AND DeleteMark = 1 AND (PlanStarData IS NULL OR getdate() >= PlanStarData) AND (PlanEndData IS NULL OR getdate() <= PlanEndData) ";

        /// <summary>培训计划 @PlanId 的课程, 带计划里的学分/类型/学时和用户 @UserId 的进度</summary>
        private const string PlanCsSql = @"SELECT cs.*, ct.CoursewareType_CtName, pcs.PCScredit, pcs.PCStype, pcs.PCSperiod,
 (SELECT TOP 1 Schedule_Process FROM PRINOVIO_Schedule WHERE USER_ID = @UserId AND Courseware_CsID = cs.Courseware_CsID ORDER BY Schedule_LastDate DESC) AS Schedule_Process,
 (SELECT TOP 1 Schedule_LastDate FROM PRINOVIO_Schedule WHERE USER_ID = @UserId AND Courseware_CsID = cs.Courseware_CsID ORDER BY Schedule_LastDate DESC) AS Schedule_LastDate,
 (SELECT COUNT(1) FROM PRINOVIO_ExaminationPaper WHERE Examination_CsId = cs.Courseware_CsID AND DeleteMark = 1) AS Exacount
 FROM PRINOVIO_TrainingPlanCS pcs INNER JOIN PRINOVIO_Courseware cs ON pcs.Courseware_CsID = cs.Courseware_CsID
 LEFT JOIN PRINOVIO_CoursewareType ct ON cs.Courseware_CtId = ct.CoursewareType_CtId
 WHERE pcs.PlanID = @PlanId AND cs.DeleteMark = 1";

        public ADOTKS_Courseware()
        { }

        #region 条件
        /// <summary>调用方的条件接在 "WHERE ..." 后面: 没有 and/or/order by 开头的补上 AND</summary>
        private static string Where(string where)
        {
            // Null, empty or whitespace-only conditions add nothing, so the WHERE clause ends at
            // DeleteMark=1.
            if (string.IsNullOrEmpty(where) || where.Trim().Length == 0) return "";
            // Text that already starts with and, or, or order by is kept after one space. For
            // example, "Courseware_CtId='5'" becomes " AND Courseware_CtId='5'", and "order by
            // newid()" stays as it is. The \b stops a word such as "orders" from counting as "or".
            if (Regex.IsMatch(where, @"^\s*(and|or)\b|^\s*order\s+by\b", RegexOptions.IgnoreCase)) return " " + where;
            return " AND " + where;
        }

        /// <summary>
        /// Returns true when order by appears anywhere in the condition, not only at its start.
        /// Callers then leave out the default ORDER BY so that the statement never gets two sort
        /// clauses.
        /// </summary>
        private static bool HasOrderBy(string where)
        {
            return !string.IsNullOrEmpty(where) && Regex.IsMatch(where, @"\border\s+by\b", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// A positive top gives "TOP n " with a trailing space, so it can sit directly before the
        /// column list. For example, Top(5) is "TOP 5 ", while Top(0) and negative values give ""
        /// and mean no limit.
        /// </summary>
        private static string Top(int top)
        {
            return top > 0 ? "TOP " + top + " " : "";
        }
        #endregion

        #region 增删改
        /// <summary>
        /// 增加一条课程 (没有主键时生成; DeleteMark 为 0 时按有效 1 存; 上传时间为空时取当前时间)
        /// </summary>
        public int Add(PRINOVIO_Courseware model)
        {
            // A missing key gets a new GUID string. It is written back into the model, so the
            // caller can read the new id after the insert.
            if (string.IsNullOrEmpty(model.Courseware_CsID)) model.Courseware_CsID = CommonHelper.GetGuid;
            // A DeleteMark of 0 is treated as unset, so a course inserted here is always stored as
            // valid.
            if (model.DeleteMark == 0) model.DeleteMark = 1;
            // DateTime.MinValue is the default of an unset DateTime field, and it is replaced by
            // the current time.
            if (model.Courseware_CsUploadDate == DateTime.MinValue) model.Courseware_CsUploadDate = DateTime.Now;
            DateTime lastUpdate;
            // The last-update date arrives as text. Empty or unparseable text is stored as
            // DBNull.Value instead of failing the insert.
            object lastUpdateValue = DateTime.TryParse(model.Courseware_CsLastUpdateDate, out lastUpdate) ? (object)lastUpdate : DBNull.Value;
            int sortNo, recommended;
            // The sort number and the recommended flag are also text on the model. Text that does
            // not parse leaves the value at 0, which is then stored.
            int.TryParse(model.Courseware_SortNo, out sortNo);
            int.TryParse(model.Courseware_recommended, out recommended);

            StringBuilder sql = new StringBuilder();
            sql.Append("INSERT INTO PRINOVIO_Courseware (");
            sql.Append("Courseware_CsID,DeleteMark,Courseware_CsName,Courseware_CsDiscription,Courseware_CsTeacherId,Courseware_CsUploadDate,Courseware_CsPySimple,Courseware_SumDate,Courseware_CsTeacher,Courseware_Price,");
            sql.Append("Courseware_CtId,Courseware_Pattern,Courseware_State,Courseware_Unit,Courseware_Url,Courseware_CsLastUpdateDate,Courseware_Xuefen,Courseware_SortNo,Courseware_recommended,Courseware_CsTeachingCount,");
            sql.Append("Courseware_CsShareCount,Courseware_CsTeachingDate,Courseware_CsInteractCount,Courseware_CsAttention,Courseware_CsIsShare,Courseware_LastAsDate,Courseware_LastAsName,Courseware_DevelopPeople,Courseware_ClassTypeTwo,Courseware_OutSide,Courseware_OldPrice");
            sql.Append(") VALUES (");
            sql.Append("@Courseware_CsID,@DeleteMark,@Courseware_CsName,@Courseware_CsDiscription,@Courseware_CsTeacherId,@Courseware_CsUploadDate,@Courseware_CsPySimple,@Courseware_SumDate,@Courseware_CsTeacher,@Courseware_Price,");
            sql.Append("@Courseware_CtId,@Courseware_Pattern,@Courseware_State,@Courseware_Unit,@Courseware_Url,@Courseware_CsLastUpdateDate,@Courseware_Xuefen,@Courseware_SortNo,@Courseware_recommended,@Courseware_CsTeachingCount,");
            sql.Append("@Courseware_CsShareCount,@Courseware_CsTeachingDate,@Courseware_CsInteractCount,@Courseware_CsAttention,@Courseware_CsIsShare,@Courseware_LastAsDate,@Courseware_LastAsName,@Courseware_DevelopPeople,@Courseware_ClassTypeTwo,@Courseware_OutSide,@Courseware_OldPrice");
            sql.Append(")");
            // Each parameter name must match a placeholder in the VALUES list. Adding a column
            // means adding it to the column list, to the VALUES list and to this array.
            SqlParam[] sp = new SqlParam[]{
               new SqlParam("@Courseware_CsID", model.Courseware_CsID),
               new SqlParam("@DeleteMark", model.DeleteMark),
               new SqlParam("@Courseware_CsName", model.Courseware_CsName),
               new SqlParam("@Courseware_CsDiscription", model.Courseware_CsDiscription),
               new SqlParam("@Courseware_CsTeacherId", model.Courseware_CsTeacherId),
               new SqlParam("@Courseware_CsUploadDate", model.Courseware_CsUploadDate),
               new SqlParam("@Courseware_CsPySimple", model.Courseware_CsPySimple),
               new SqlParam("@Courseware_SumDate", model.Courseware_SumDate),
               new SqlParam("@Courseware_CsTeacher", model.Courseware_CsTeacher),
               new SqlParam("@Courseware_Price", model.Courseware_Price),
               new SqlParam("@Courseware_CtId", model.Courseware_CtId),
               new SqlParam("@Courseware_Pattern", model.Courseware_Pattern),
               new SqlParam("@Courseware_State", model.Courseware_State),
               new SqlParam("@Courseware_Unit", model.Courseware_Unit),
               new SqlParam("@Courseware_Url", model.Courseware_Url),
               new SqlParam("@Courseware_CsLastUpdateDate", lastUpdateValue),
               new SqlParam("@Courseware_Xuefen", model.Courseware_Xuefen),
               new SqlParam("@Courseware_SortNo", sortNo),
               new SqlParam("@Courseware_recommended", recommended),
               new SqlParam("@Courseware_CsTeachingCount", model.Courseware_CsTeachingCount),
               new SqlParam("@Courseware_CsShareCount", model.Courseware_CsShareCount),
               new SqlParam("@Courseware_CsTeachingDate", model.Courseware_CsTeachingDate),
               new SqlParam("@Courseware_CsInteractCount", model.Courseware_CsInteractCount),
               new SqlParam("@Courseware_CsAttention", model.Courseware_CsAttention),
               new SqlParam("@Courseware_CsIsShare", model.Courseware_CsIsShare),
               new SqlParam("@Courseware_LastAsDate", model.Courseware_LastAsDate),
               new SqlParam("@Courseware_LastAsName", model.Courseware_LastAsName),
               new SqlParam("@Courseware_DevelopPeople", model.Courseware_DevelopPeople),
               new SqlParam("@Courseware_ClassTypeTwo", model.Courseware_ClassTypeTwo),
               new SqlParam("@Courseware_OutSide", model.Courseware_OutSide),
               new SqlParam("@Courseware_OldPrice", model.Courseware_OldPrice)};
            return idb.ExecuteBySql(sql, sp);
        }

        /// <summary>
        /// 删除课程 (置 DeleteMark=0)
        /// </summary>
        public int Delete(string csid)
        {
            // This is a soft delete: the row stays in the table, and every listing here filters it
            // out through DeleteMark=1.
            StringBuilder sql = new StringBuilder("UPDATE PRINOVIO_Courseware SET DeleteMark=0 WHERE Courseware_CsID=@Courseware_CsID");
            SqlParam[] sp = { new SqlParam("@Courseware_CsID", csid) };
            return idb.ExecuteBySql(sql, sp);
        }

        /// <summary>
        /// 清空课程表 (同步外部课程前, 之后按原主键重新加入)
        /// </summary>
        public int DeleteAll()
        {
            // Removes every row, whether or not it is marked deleted, with no condition. Rows
            // re-added afterwards keep their ids only if the models still carry them, because Add
            // generates a GUID only for an empty key.
            return idb.ExecuteBySql(new StringBuilder("DELETE PRINOVIO_Courseware"));
        }

        /// <summary>
        /// 课程的学习/互动/分享次数加 1 (column: Courseware_CsTeachingCount、Courseware_CsInteractCount、Courseware_CsShareCount)
        /// </summary>
        public int UpSeeNumber(string csid, string column)
        {
            // The column name is pasted into the SQL text. Null becomes an empty string here and
            // then fails the pattern check below.
            string col = (column ?? "").Trim();
            // Only the three counter columns pass, with case ignored. Any other name returns 0
            // without running a statement.
            if (!Regex.IsMatch(col, "^(Courseware_CsTeachingCount|Courseware_CsInteractCount|Courseware_CsShareCount)$", RegexOptions.IgnoreCase)) return 0;
            // ISNULL treats a NULL counter as 0, so the first increment stores 1.
            StringBuilder sql = new StringBuilder("UPDATE PRINOVIO_Courseware SET " + col + "=ISNULL(" + col + ",0)+1 WHERE Courseware_CsID=@Courseware_CsID");
            SqlParam[] sp = { new SqlParam("@Courseware_CsID", csid) };
            return idb.ExecuteBySql(sql, sp);
        }
        #endregion

        #region 课程
        /// <summary>
        /// 按主键取课程 (含分类名), 没有时 null
        /// </summary>
        public PRINOVIO_Courseware GetByKey(string csid)
        {
            // This query has no DeleteMark filter, so a soft-deleted course is still found by its
            // key.
            StringBuilder sql = new StringBuilder("SELECT * FROM " + CsTable + " WHERE Courseware_CsID=@Courseware_CsID");
            SqlParam[] sp = { new SqlParam("@Courseware_CsID", csid) };
            List<PRINOVIO_Courseware> list = idb.GetDataListBySQL<PRINOVIO_Courseware>(sql, sp);
            // Returns the first matching row, or null when the key matches nothing.
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// 全部有效课程
        /// </summary>
        public List<PRINOVIO_Courseware> GetAll()
        {
            return GetAll("");
        }

        /// <summary>
        /// 按条件取有效课程 (条件可带 order by)
        /// </summary>
        public List<PRINOVIO_Courseware> GetAll(string where)
        {
            // Where keeps a caller's order by text at the end of the statement. The default
            // newest-upload-first sort is appended only when HasOrderBy finds no sort in the
            // condition.
            StringBuilder sql = new StringBuilder("SELECT * FROM " + CsTable + " WHERE DeleteMark=1" + Where(where));
            if (!HasOrderBy(where)) sql.Append(" ORDER BY Courseware_CsUploadDate DESC");
            return idb.GetDataListBySQL<PRINOVIO_Courseware>(sql);
        }

        /// <summary>
        /// 按条件取前 top 条课程, 默认最新的在前 (条件可带 order by, 如 "order by newid()")
        /// </summary>
        public List<PRINOVIO_Courseware> GetAllNewId(int top, string where)
        {
            // Example: top 3 with "order by newid()" gives "SELECT TOP 3 * FROM ... WHERE
            // DeleteMark=1 order by newid()", which returns three random valid courses.
            StringBuilder sql = new StringBuilder("SELECT " + Top(top) + "* FROM " + CsTable + " WHERE DeleteMark=1" + Where(where));
            if (!HasOrderBy(where)) sql.Append(" ORDER BY Courseware_CsUploadDate DESC");
            return idb.GetDataListBySQL<PRINOVIO_Courseware>(sql);
        }

        /// <summary>
        /// 按条件分页取课程, count 返回总数; 排序字段为空时按上传时间
        /// </summary>
        public List<PRINOVIO_Courseware> GetAllNewId(string where, int pageIndex, int pageSize, ref int count, string orderField, string orderType)
        {
            // Both paged overloads only reorder the arguments and hand them to GetUserCSList
            // unchanged.
            return GetUserCSList(pageIndex, pageSize, where, ref count, orderField, orderType);
        }

        /// <summary>
        /// 按条件分页取课程 (排序字段、方向在前)
        /// </summary>
        public List<PRINOVIO_Courseware> GetAllNewId(string where, string orderField, string orderType, int pageIndex, int pageSize, ref int count)
        {
            return GetUserCSList(pageIndex, pageSize, where, ref count, orderField, orderType);
        }

        /// <summary>
        /// 同一分类下的前 top 条课程
        /// </summary>
        public List<PRINOVIO_Courseware> GetAllNewIdByTypeId(int top, string ctId)
        {
            // The category id is passed as a parameter. The newest uploads come first, and a top
            // of 0 or less returns the whole category.
            StringBuilder sql = new StringBuilder("SELECT " + Top(top) + "* FROM " + CsTable + " WHERE DeleteMark=1 AND Courseware_CtId=@Courseware_CtId ORDER BY Courseware_CsUploadDate DESC");
            SqlParam[] sp = { new SqlParam("@Courseware_CtId", ctId) };
            return idb.GetDataListBySQL<PRINOVIO_Courseware>(sql, sp);
        }

        /// <summary>
        /// 按名称模糊查找课程 (取前 top 条, 提示框用)
        /// </summary>
        public IList GetSelect(string key, int top)
        {
            // Reads the bare course table, so only the id and name are filled in. The key is
            // wrapped in % on the server, so an empty or null key matches every non-null name.
            StringBuilder sql = new StringBuilder("SELECT " + Top(top) + "Courseware_CsID,Courseware_CsName FROM PRINOVIO_Courseware WHERE DeleteMark=1 AND Courseware_CsName LIKE '%' + @key + '%' ORDER BY Courseware_CsName ASC");
            SqlParam[] sp = { new SqlParam("@key", key ?? "") };
            return idb.GetDataListBySQL<PRINOVIO_Courseware>(sql, sp);
        }

        /// <summary>
        /// 按条件取前 5 条课程
        /// </summary>
        public IList GetSelectTOP5(string where)
        {
            // The limit is fixed at 5, with the newest first unless the condition carries its own
            // ORDER BY.
            return GetAllNewId(5, where);
        }

        /// <summary>
        /// 按主键串取课程 (keys: "'id1','id2',''"), 按 keys 里的先后排
        /// </summary>
        public List<PRINOVIO_Courseware> GetCwByKey(string keys)
        {
            List<string> ids = new List<string>();
            // Splits on commas and strips spaces and single quotes from each piece. Empty pieces
            // and repeats are dropped, so "'a','b','a',''" yields [a, b].
            foreach (string item in (keys ?? "").Split(','))
            {
                string id = item.Trim().Trim('\'').Trim();
                if (id.Length > 0 && !ids.Contains(id)) ids.Add(id);
            }
            List<PRINOVIO_Courseware> result = new List<PRINOVIO_Courseware>();
            // An empty id list returns an empty result without querying the database.
            if (ids.Count == 0) return result;
            StringBuilder sql = new StringBuilder("SELECT * FROM " + CsTable + " WHERE DeleteMark=1 AND Courseware_CsID IN (");
            SqlParam[] sp = new SqlParam[ids.Count];
            // Each id gets a numbered parameter (@id0, @id1, and so on), so no id text enters the
            // SQL itself.
            for (int i = 0; i < ids.Count; i++)
            {
                sql.Append(i == 0 ? "" : ",").Append("@id" + i);
                sp[i] = new SqlParam("@id" + i, ids[i]);
            }
            sql.Append(")");
            List<PRINOVIO_Courseware> list = idb.GetDataListBySQL<PRINOVIO_Courseware>(sql, sp);
            // Rows are rebuilt in the order of the ids, because IN returns them in no fixed order.
            // Ids that have no valid course are skipped, and ids are compared without regard to
            // case.
            foreach (string id in ids)
            {
                PRINOVIO_Courseware cs = list.Find(p => string.Equals(p.Courseware_CsID, id, StringComparison.OrdinalIgnoreCase));
                if (cs != null) result.Add(cs);
            }
            return result;
        }

        /// <summary>
        /// 用户购物车里的课程 (Order_Complete=3 的订单)
        /// </summary>
        public List<PRINOVIO_Courseware> GetUserCwByKey(string userId)
        {
            // Cart items are order lines with no appended product, whose order has
            // Order_Complete=3 and belongs to the user. Deleted lines and deleted courses are
            // excluded.
            StringBuilder sql = new StringBuilder("SELECT * FROM " + CsTable + @" WHERE DeleteMark=1 AND Courseware_CsID IN (SELECT Product_ID FROM Finance_OrderInfo WHERE DeleteMark=1 AND (Append_ProductID='' OR Append_ProductID IS NULL)
 AND Order_ID IN (SELECT Order_ID FROM Finance_Order WHERE Order_Complete=3 AND Order_UserID=@Order_UserID))");
            SqlParam[] sp = { new SqlParam("@Order_UserID", userId ?? "") };
            return idb.GetDataListBySQL<PRINOVIO_Courseware>(sql, sp);
        }

        /// <summary>
        /// 分页取课程 (商城列表), 默认按上传时间倒序
        /// </summary>
        public List<PRINOVIO_Courseware> GetUserCSList(int pageIndex, int pageSize, string where, ref int count)
        {
            // Empty sort text makes CsPage fall back to the upload date, descending.
            return GetUserCSList(pageIndex, pageSize, where, ref count, "", "");
        }

        /// <summary>
        /// 分页取课程, count 返回总数
        /// </summary>
        public List<PRINOVIO_Courseware> GetUserCSList(int pageIndex, int pageSize, string where, ref int count, string orderField, string orderType)
        {
            return CsPage(where, null, pageIndex, pageSize, ref count, orderField, orderType);
        }

        /// <summary>
        /// 分页取课程, 条件里的参数由 param 给出
        /// </summary>
        public List<PRINOVIO_Courseware> GetUserCSList(int pageIndex, int pageSize, string where, ref int count, SqlParam[] param)
        {
            // param carries the values for named placeholders that the caller writes into the
            // where text.
            return CsPage(where, param, pageIndex, pageSize, ref count, "", "");
        }

        /// <summary>
        /// Every paged course listing ends here. It builds the filtered CsTable query and leaves
        /// the slicing and the total count to GetPageList.
        /// </summary>
        private List<PRINOVIO_Courseware> CsPage(string where, SqlParam[] param, int pageIndex, int pageSize, ref int count, string orderField, string orderType)
        {
            // An empty or whitespace sort field resets both the field and the direction to the
            // upload date, descending. A non-empty field keeps whatever direction the caller
            // passed, even an empty one.
            if (string.IsNullOrEmpty(orderField) || orderField.Trim().Length == 0)
            {
                orderField = "Courseware_CsUploadDate";
                orderType = "DESC";
            }
            string sql = "SELECT * FROM " + CsTable + " WHERE DeleteMark=1" + Where(where);
            // The total number of matching rows comes back through count.
            return idb.GetPageList<PRINOVIO_Courseware>(sql, param, orderField, orderType, pageIndex, pageSize, ref count);
        }

        /// <summary>
        /// 用户能学的课程: 已选 (订单有效) 的和所在培训计划里的
        /// </summary>
        public List<PRINOVIO_Courseware> GetUserCSList(string userId, string where)
        {
            // A course counts if an order line covers it: the order belongs to the user, is
            // complete and not deleted, and the line is still in date. It also counts if the
            // course belongs to a current training plan that reaches the user through a group,
            // department or role, or through their own id.
            StringBuilder sql = new StringBuilder("SELECT * FROM " + CsTable + " WHERE DeleteMark=1 AND (" + UserOrderCs
                + " OR Courseware_CsID IN (SELECT Courseware_CsID FROM PRINOVIO_TrainingPlanCS WHERE PlanID IN (SELECT PlanID FROM PRINOVIO_TrainingPlan WHERE " + UserPlans + ")))"
                + Where(where));
            if (!HasOrderBy(where)) sql.Append(" ORDER BY Courseware_CsUploadDate DESC");
            // UserPlans needs @OpenZu, which is passed here as empty text. @Date is the current
            // time, so order lines whose Order_EndTime has passed no longer count.
            SqlParam[] sp = { new SqlParam("@UserId", userId ?? ""), new SqlParam("@Date", DateTime.Now), new SqlParam("@OpenZu", "") };
            return idb.GetDataListBySQL<PRINOVIO_Courseware>(sql, sp);
        }
        #endregion

        #region 用户的课程和进度
        /// <summary>
        /// 用户已选的课程 (订单完成且 date 时未过期) 和学习进度, 分页; 列: 课程各列、CoursewareType_CtName、Schedule_Process、Schedule_LastDate、Exacount
        /// </summary>
        public DataTable GetUserCSProcess(string userId, DateTime date, int pageIndex, int pageSize, string where, ref int count)
        {
            // "AND" is followed directly by UserOrderCs, whose leading space separates the two.
            // Expiry is judged at the date the caller passes, not at the current time.
            string sql = "SELECT * FROM " + CsProcessTable + " WHERE DeleteMark=1 AND" + UserOrderCs + Where(where);
            SqlParam[] sp = { new SqlParam("@UserId", userId ?? ""), new SqlParam("@Date", date) };
            // The rows are paged by upload date, newest first, and the progress columns come from
            // the latest schedule row for the user.
            return idb.GetPageList(sql, sp, "Courseware_CsUploadDate", "DESC", pageIndex, pageSize, ref count);
        }

        /// <summary>
        /// 用户已选的全部课程和学习进度 (不分页)
        /// </summary>
        public DataTable GetUserCsProcessAll(string where, string userId)
        {
            // This works like the paged version, but expiry is judged at the current time and
            // every row is returned in one table.
            StringBuilder sql = new StringBuilder("SELECT * FROM " + CsProcessTable + " WHERE DeleteMark=1 AND" + UserOrderCs + Where(where));
            if (!HasOrderBy(where)) sql.Append(" ORDER BY Courseware_CsUploadDate DESC");
            SqlParam[] sp = { new SqlParam("@UserId", userId ?? ""), new SqlParam("@Date", DateTime.Now) };
            return idb.GetDataTableBySQL(sql, sp);
        }

        /// <summary>
        /// T1 学生的课程 (按条件, 如专业对应的分类) 和学习进度, 分页
        /// </summary>
        public DataTable GetUserCsProcessT1(string where, string userCode, int pageIndex, int pageSize, out int count)
        {
            // An out parameter must be assigned before it can be passed by ref, so count is set to
            // 0 first and then filled by the pager.
            count = 0;
            // This query has no order check: every course that meets the condition is listed.
            // userCode is passed as @UserId, so progress is looked up under that value.
            string sql = "SELECT * FROM " + CsProcessTable + " WHERE DeleteMark=1" + Where(where);
            SqlParam[] sp = { new SqlParam("@UserId", userCode ?? "") };
            return idb.GetPageList(sql, sp, "Courseware_CsUploadDate", "DESC", pageIndex, pageSize, ref count);
        }

        /// <summary>
        /// 用户最近学习的课程 (有学习记录的, 最近学的在前), 分页; pageSize 为每页条数, rows 为栏目数 (pageSize 不大于 0 时用它)
        /// </summary>
        public DataTable ZJXXLB(string userId, int pageSize, int pageIndex, int rows, ref int count)
        {
            // Lists courses that have at least one schedule row for the user. The sort uses
            // Schedule_LastDate, which CsProcessTable exposes as the user's latest row for each
            // course.
            string sql = "SELECT * FROM " + CsProcessTable + " WHERE DeleteMark=1 AND Courseware_CsID IN (SELECT Courseware_CsID FROM PRINOVIO_Schedule WHERE USER_ID=@UserId)";
            SqlParam[] sp = { new SqlParam("@UserId", userId ?? "") };
            // A positive pageSize wins; otherwise rows sets the page size. For example, pageSize 0
            // with rows 8 gives 8 courses per page.
            return idb.GetPageList(sql, sp, "Schedule_LastDate", "DESC", pageIndex, pageSize > 0 ? pageSize : rows, ref count);
        }

        /// <summary>
        /// 大家都在学: 学习人数最多的前 top 条课程 (列: 课程各列、LearnCount)
        /// </summary>
        public DataTable DJDZX(int top)
        {
            // A top of 0 or less defaults to 10. The learner count is the number of distinct users
            // with any schedule row, and ties are broken by the teaching counter.
            StringBuilder sql = new StringBuilder("SELECT " + Top(top > 0 ? top : 10) + @"cs.*, ISNULL(s.LearnCount,0) AS LearnCount FROM PRINOVIO_Courseware cs
 LEFT JOIN (SELECT Courseware_CsID, COUNT(DISTINCT USER_ID) AS LearnCount FROM PRINOVIO_Schedule GROUP BY Courseware_CsID) s ON cs.Courseware_CsID = s.Courseware_CsID
 WHERE cs.DeleteMark=1 ORDER BY ISNULL(s.LearnCount,0) DESC, cs.Courseware_CsTeachingCount DESC");
            return idb.GetDataTableBySQL(sql);
        }

        /// <summary>
        /// 学习进度 "已学,总数" 的百分比 (0-100)
        /// </summary>
        public int GetSchPross(string process)
        {
            // Expects "done,total". For example, "3,4" gives 75, "5,4" is capped at 100, and
            // "x,4", a single number, null or empty text all give 0.
            if (string.IsNullOrEmpty(process)) return 0;
            string[] parts = process.Split(',');
            double done, sum;
            if (parts.Length < 2 || !double.TryParse(parts[0], out done) || !double.TryParse(parts[1], out sum)) return 0;
            if (sum < 0) return 0;
            // A total of 0 counts as finished and gives 100, while a negative total gives 0.
            if (sum == 0) return 100;
            // The cast truncates the fraction, so "1,3" gives 33 rather than 33.3.
            return (int)Math.Max(0, Math.Min(100, done * 100 / sum));
        }

        /// <summary>
        /// 去掉 HTML 后截取前 length 个字, 超出的加 "..."
        /// </summary>
        public string checkStr(string str, int length)
        {
            if (string.IsNullOrEmpty(str)) return "";
            // Removes everything between < and >, turns &nbsp; into a space and trims the result.
            // For example, "<p>Hi&nbsp;there</p>" becomes "Hi there".
            string text = Regex.Replace(str, "<[^>]*>", "").Replace("&nbsp;", " ").Trim();
            // The length counts characters of the stripped text. A length of 0 or less returns the
            // whole text, and a length of 2 on "Hi there" gives "Hi...".
            return length > 0 && text.Length > length ? text.Substring(0, length) + "..." : text;
        }
        #endregion

        #region 培训计划
        /// <summary>
        /// 当前有效的全部培训计划
        /// </summary>
        public IList GetTrainingPlanByWhere()
        {
            // A plan is current when it is not deleted and getdate() lies between its start and
            // end dates. A NULL date leaves that side of the range open.
            StringBuilder sql = new StringBuilder("SELECT * FROM PRINOVIO_TrainingPlan WHERE DeleteMark=1 AND (PlanStarData IS NULL OR getdate() >= PlanStarData) AND (PlanEndData IS NULL OR getdate() <= PlanEndData) ORDER BY PlanAddData DESC");
            return idb.GetDataListBySQL<PRINOVIO_TrainingPlan>(sql);
        }

        /// <summary>
        /// 用户的培训计划 (所在用户组/部门/角色/外部用户组 openZu/本人), 分页
        /// </summary>
        public IList GetTrainingPlanListByPage(string userId, string openZu, int pageIndex, ref int count, int pageSize)
        {
            SqlParam[] sp = { new SqlParam("@UserId", userId ?? ""), new SqlParam("@OpenZu", openZu ?? "") };
            // UserPlans begins with a space, so appending it to "WHERE" still gives valid SQL.
            // Plans are paged newest-added first.
            return idb.GetPageList<PRINOVIO_TrainingPlan>("SELECT * FROM PRINOVIO_TrainingPlan WHERE" + UserPlans, sp, "PlanAddData", "DESC", pageIndex, pageSize, ref count);
        }

        /// <summary>
        /// 用户的全部培训计划
        /// </summary>
        public IList GetTrainingPlanListByUser(string userId, string openZu)
        {
            StringBuilder sql = new StringBuilder("SELECT * FROM PRINOVIO_TrainingPlan WHERE" + UserPlans + " ORDER BY PlanAddData DESC");
            SqlParam[] sp = { new SqlParam("@UserId", userId ?? ""), new SqlParam("@OpenZu", openZu ?? "") };
            return idb.GetDataListBySQL<PRINOVIO_TrainingPlan>(sql, sp);
        }

        /// <summary>
        /// 用户的培训计划表 (列: 计划各列、Schedule_Process 空串, 由调用方算进度)
        /// </summary>
        public DataTable GetTrainingPlanDataByUser(string userId, string where)
        {
            // Schedule_Process is an empty placeholder column for the caller to fill in. The
            // caller's condition follows the plan filter, and @OpenZu is fixed to empty text.
            StringBuilder sql = new StringBuilder("SELECT PlanID,PlanName,PlanDescribe,PlanAddData,PlanStarData,PlanEndData,PlanState,User_ID,User_Name,PlanAssessment,Plan_ExamCredit,'' AS Schedule_Process FROM PRINOVIO_TrainingPlan WHERE" + UserPlans + Where(where));
            if (!HasOrderBy(where)) sql.Append(" ORDER BY PlanAddData DESC");
            SqlParam[] sp = { new SqlParam("@UserId", userId ?? ""), new SqlParam("@OpenZu", "") };
            return idb.GetDataTableBySQL(sql, sp);
        }

        /// <summary>
        /// 培训计划的课程和用户的进度 (实体带 PCScredit/PCStype/PCSperiod/Schedule_Process/Exacount)
        /// </summary>
        public IList GetUserCSListByPage(string userId, string planId)
        {
            // PlanCsSql has no ORDER BY of its own, so each caller adds one or leaves the sorting
            // to the pager. Here courses follow PCSperiod ascending.
            StringBuilder sql = new StringBuilder(PlanCsSql + " ORDER BY pcs.PCSperiod ASC");
            return idb.GetDataListBySQL<PRINOVIO_Courseware>(sql, PlanParams(userId, planId));
        }

        /// <summary>
        /// 培训计划的课程和用户的进度, 分页
        /// </summary>
        public IList GetUserCSListByPage(string userId, string planId, int pageIndex, ref int count, int pageSize)
        {
            // This is the same plan query, paged by PCSperiod ascending, with the total returned
            // through count.
            return idb.GetPageList<PRINOVIO_Courseware>(PlanCsSql, PlanParams(userId, planId), "PCSperiod", "ASC", pageIndex, pageSize, ref count);
        }

        /// <summary>
        /// 培训计划的课程和用户的进度 (表)
        /// </summary>
        public DataTable GetUserCSListDT(string userId, string planId)
        {
            return idb.GetDataTableBySQL(new StringBuilder(PlanCsSql + " ORDER BY pcs.PCSperiod ASC"), PlanParams(userId, planId));
        }

        /// <summary>
        /// Every PlanCsSql query takes exactly these two parameters, and null values become empty
        /// text.
        /// </summary>
        private static SqlParam[] PlanParams(string userId, string planId)
        {
            return new SqlParam[] { new SqlParam("@UserId", userId ?? ""), new SqlParam("@PlanId", planId ?? "") };
        }
        #endregion

        #region 学员
        /// <summary>
        /// 买了 (选了) 课程的学员, 每人一条, 最近的在前
        /// </summary>
        public List<Finance_Order> GetStudengByTCID(string csid)
        {
            // A top of 0 passes through Top as no limit, so every learner is returned.
            return GetStudengByCsID(csid, 0);
        }

        /// <summary>
        /// 买了 (选了) 课程的前 top 个学员 (top 不大于 0 时全部)
        /// </summary>
        public List<Finance_Order> GetStudengByCsID(string csid, int top)
        {
            // Finds completed, non-deleted orders that contain the course and groups them by user.
            // A user who bought the course twice appears once, with the name taken through MAX and
            // the latest order date.
            StringBuilder sql = new StringBuilder("SELECT " + Top(top) + @"Order_UserID, MAX(Order_UserName) AS Order_UserName, MAX(Order_Date) AS Order_Date FROM Finance_Order
 WHERE DeleteMark=1 AND Order_Complete=1 AND Order_ID IN (SELECT Order_ID FROM Finance_OrderInfo WHERE Product_ID=@Product_ID AND DeleteMark=1)
 GROUP BY Order_UserID ORDER BY MAX(Order_Date) DESC");
            SqlParam[] sp = { new SqlParam("@Product_ID", csid ?? "") };
            return idb.GetDataListBySQL<Finance_Order>(sql, sp);
        }

        /// <summary>
        /// 学员列表 (学员角色 User_RoleType=3、未删除), 分页; 列 KEY 为用户主键
        /// </summary>
        public DataTable GetStuList(StringBuilder where, int pageSize, int pageIndex, ref int count)
        {
            // Columns are aliased to Chinese display headings, with the user id renamed to KEY. A
            // NULL DeleteMark counts as not deleted, and a null builder adds no condition.
            string sql = "SELECT User_ID AS [KEY],User_Code AS [学号],User_Account AS [账号],User_Name AS [姓名],User_Sex AS [性别],Phone AS [电话],Email AS [邮箱],CreateDate FROM Base_UserInfo WHERE User_RoleType=3 AND ISNULL(DeleteMark,1)<>0"
                + Where(where == null ? "" : where.ToString());
            // No parameter array is passed, so any values in the condition must already be written
            // into its text.
            return idb.GetPageList(sql, null, "CreateDate", "DESC", pageIndex, pageSize, ref count);
        }

        /// <summary>
        /// 搜索: 名称含关键字的课程按分类统计 (Type="课程")、按讲师统计 (Type="教师"); 列 Type、Name、Count
        /// </summary>
        public DataTable GetCoursewareBySearch(string keyword)
        {
            // Two grouped results are joined with UNION ALL. The first counts courses whose name
            // matches, per category; its inner join drops courses that have no category. The
            // second counts courses whose name or teacher matches, per non-empty teacher name.
            StringBuilder sql = new StringBuilder(@"SELECT N'课程' AS Type, ct.CoursewareType_CtName AS Name, COUNT(1) AS [Count]
 FROM PRINOVIO_Courseware cs INNER JOIN PRINOVIO_CoursewareType ct ON cs.Courseware_CtId = ct.CoursewareType_CtId
 WHERE cs.DeleteMark=1 AND cs.Courseware_CsName LIKE '%' + @key + '%' GROUP BY ct.CoursewareType_CtName
 UNION ALL
 SELECT N'教师' AS Type, Courseware_CsTeacher AS Name, COUNT(1) AS [Count] FROM PRINOVIO_Courseware
 WHERE DeleteMark=1 AND Courseware_CsTeacher IS NOT NULL AND Courseware_CsTeacher<>'' AND (Courseware_CsName LIKE '%' + @key + '%' OR Courseware_CsTeacher LIKE '%' + @key + '%')
 GROUP BY Courseware_CsTeacher");
            // A null keyword becomes empty text, which matches every non-null name and teacher.
            SqlParam[] sp = { new SqlParam("@key", keyword ?? "") };
            return idb.GetDataTableBySQL(sql, sp);
        }
        #endregion
    }

    /// <summary>
    /// ADOTKS_Courseware 的 out 版本: 有的调用方把总数用 out 传 (其余用 ref), C# 不能只按 ref/out 重载, 故在这里补上
    /// </summary>
    public static class ADOTKS_CoursewareOutExtensions
    {
        /// <summary>分页取课程, count 返回总数</summary>
        public static List<PRINOVIO_Courseware> GetUserCSList(this ADOTKS_Courseware dal, int pageIndex, int pageSize, string where, out int count, string orderField, string orderType)
        {
            // The count is set to 0 to satisfy out before it is passed by ref, and the ref
            // overload then fills in the real total.
            count = 0;
            return dal.GetUserCSList(pageIndex, pageSize, where, ref count, orderField, orderType);
        }

        /// <summary>用户已选的课程和学习进度, 分页</summary>
        public static DataTable GetUserCSProcess(this ADOTKS_Courseware dal, string userId, DateTime date, int pageIndex, int pageSize, string where, out int count)
        {
            // This follows the same out-to-ref pattern for the progress listing of the user's
            // chosen courses.
            count = 0;
            return dal.GetUserCSProcess(userId, date, pageIndex, pageSize, where, ref count);
        }
    }
}
