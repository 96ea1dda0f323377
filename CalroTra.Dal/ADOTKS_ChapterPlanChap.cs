/*
 * Reads and writes the PRINOVIO_ChapterPlanChap rows that link a chapter plan (CP_id) to
 * courseware types (CoursewareType_CtId/CtName), and returns them as model lists or DataTables.
 * Every query goes through the shared idb helper. The user-facing queries all use the same rule to
 * decide which plans a user can see: a plan's CP_id must appear in PRINOVIO_ChapterPlanUser under
 * an id from the user's groups, organizations or roles, or under one extra id. The plan must also
 * have DeleteMark=1 and fall inside its optional start/end dates.
 */
namespace CalroTra.Dal
{
	/// <summary>
	/// 表数据访问类
	/// </summary>
	public class ADOTKS_ChapterPlanChap
	{
        /// <summary>
        /// Shared helper that runs every statement in this class; each method builds its SQL text
        /// and parameters, then hands them to it.
        /// </summary>
        private RM.DataBase.IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");
        private RM.Common.DotNetRedis.HashOperator adoredis = new RM.Common.DotNetRedis.HashOperator();

		/// <summary>
		/// 添加TKS_ChapterPlanChap新记录
		/// </summary>

         public int Add(CalroTra.Models.PRINOVIO_ChapterPlanChap prinoVio_ChapterPlanChap)
		{
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
                strSql.Append("INSERT INTO PRINOVIO_ChapterPlanChap (CPC_id,CP_id,CoursewareType_CtId,CoursewareType_CtName) VALUES (@CPC_id,@CP_id,@CoursewareType_CtId,@CoursewareType_CtName)");
            RM.Common.DotNetCode.SqlParam[] param ={
                                           new RM.Common.DotNetCode.SqlParam("@CPC_id",prinoVio_ChapterPlanChap.CPC_id),
                                           new RM.Common.DotNetCode.SqlParam("@CP_id",prinoVio_ChapterPlanChap.CP_id),
                                           new RM.Common.DotNetCode.SqlParam("@CoursewareType_CtId",prinoVio_ChapterPlanChap.CoursewareType_CtId),
                                           new RM.Common.DotNetCode.SqlParam("@CoursewareType_CtName",prinoVio_ChapterPlanChap.CoursewareType_CtName)                   
             };

             return idb.ExecuteBySql(strSql, param);
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(CalroTra.Models.PRINOVIO_ChapterPlanChap prinoVio_ChapterPlanChap)
		{
			System.Text.StringBuilder strSql= new System.Text.StringBuilder();
			// CPC_id is both set and matched with the same parameter, so the key cannot be changed
			// through this method. All three other columns are overwritten, including with
			// whatever nulls the model holds.
			strSql.Append("UPDATE PRINOVIO_ChapterPlanChap SET CPC_id=@CPC_id,CP_id=@CP_id,CoursewareType_CtId=@CoursewareType_CtId,CoursewareType_CtName=@CoursewareType_CtName WHERE 1=1  AND CPC_id=@CPC_id ");

			RM.Common.DotNetCode.SqlParam[] param ={
                                           new RM.Common.DotNetCode.SqlParam("@CPC_id",prinoVio_ChapterPlanChap.CPC_id),
                                           new RM.Common.DotNetCode.SqlParam("@CP_id",prinoVio_ChapterPlanChap.CP_id),
                                           new RM.Common.DotNetCode.SqlParam("@CoursewareType_CtId",prinoVio_ChapterPlanChap.CoursewareType_CtId),
                                           new RM.Common.DotNetCode.SqlParam("@CoursewareType_CtName",prinoVio_ChapterPlanChap.CoursewareType_CtName)                   
             };

			return idb.ExecuteBySql(strSql,param);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
        public int Delete(string cPC_id)
		{
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // Removes the row outright rather than setting DeleteMark, so it is gone for every
            // query, including the unfiltered GetAll.
            strSql.Append("DELETE PRINOVIO_ChapterPlanChap WHERE 1=1  AND CPC_id=@CPC_id ");
            RM.Common.DotNetCode.SqlParam[] param ={
                                        new RM.Common.DotNetCode.SqlParam("@CPC_id",cPC_id)
                                    };
            return idb.ExecuteBySql(strSql, param);
		}

        /// <summary>
        /// Removes every chapter link of one plan at once, since CP_id is not unique here; for
        /// example, a plan with three chapters loses all three rows.
        /// </summary>
        public int Delete2(string CP_id)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("DELETE PRINOVIO_ChapterPlanChap WHERE 1=1  AND CP_id=@CP_id ");
            RM.Common.DotNetCode.SqlParam[] param ={
                                        new RM.Common.DotNetCode.SqlParam("@CP_id",CP_id)
                                    };
            return idb.ExecuteBySql(strSql, param);
        }


		 /// <summary>
		/// 得到实体对象通过CPC_id
		/// </summary>
		public CalroTra.Models.PRINOVIO_ChapterPlanChap GetByKey(string cPC_id)
		{
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // Only rows with DeleteMark=1 are found, so an existing row with any other mark makes
            // this return null just like a missing key.
            strSql.Append("SELECT  CPC_id,CP_id,CoursewareType_CtId,CoursewareType_CtName FROM PRINOVIO_ChapterPlanChap WHERE DeleteMark=1  AND CPC_id=@CPC_id ");
            RM.Common.DotNetCode.SqlParam[] param ={
                                                   new RM.Common.DotNetCode.SqlParam("@CPC_id",cPC_id)                                   
                                               };
            System.Collections.IList list = idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_ChapterPlanChap>(strSql, param);
            // At most the first row is used; the result is null when nothing matched.
            if (list.Count > 0)
            {
                return (CalroTra.Models.PRINOVIO_ChapterPlanChap)list[0];
            }
            else
            {
                return null;
            }
		}

        public System.Data.DataTable getuserplan()
        {
            // The plan list is always for the user in the current session, not one passed in; the
            // id is placed straight into the SQL text below.
            string userid = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString();
            // A plan is listed if any id in the union matches one of its PRINOVIO_ChapterPlanUser
            // rows; the user's own id is part of that union. A null start or end date leaves that
            // side open, so a plan with both dates null is always shown, while one whose
            // PlanEndData is already past is not. Newest plans come first.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder(@"select CP_id,CP_name,CP_Describe,CP_addDate,PlanStarData,PlanEndData,CP_ico from prinovio_chapterplan where CP_id in (SELECT cp_id FROM PRINOVIO_ChapterPlanUser WHERE PUserClassId IN (
            SELECT USERGROUP_ID AS ID FROM Base_UserInfoUserGroup where User_ID ='" + userid + @"'
            UNION
            SELECT Organization_ID AS ID FROM dbo.Base_StaffOrganize where User_ID ='" + userid + @"'
            UNION
            SELECT Roles_ID as ID FROM dbo.Base_UserRole where User_ID ='" + userid + @"'
           UNION
            SELECT  '" + userid + @"'  AS ID
        ) )and  DELETEMARK=1 AND (PlanStarData IS NULL OR getdate() >= PlanStarData) AND (PlanEndData IS NULL OR getdate() <= PlanEndData ) order by CP_addDate desc ");
            return idb.GetDataTableBySQL(strSql, "Que_homeGetCustomExamGetDataTableBySQL", strSql.ToString());
        }


        /// <summary>
        /// 得到所有数据by table
        /// </summary>
        public System.Collections.IList GetAll(string sqlwhre)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // The filter text is appended after "WHERE 1=1 ", so callers must pass an empty string
            // or text beginning with AND. No DeleteMark filter is applied here.
            strSql.Append("SELECT  CPC_id,CP_id,CoursewareType_CtId,CoursewareType_CtName FROM PRINOVIO_ChapterPlanChap WHERE 1=1 " + sqlwhre);
            return idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_ChapterPlanChap>(strSql);
        }


        /// <summary>
        /// 得到分页数据 by table
        /// </summary>
        public System.Collections.IList GetAll(string whereStr, int pageIndex, int pageSize, string orderkey, string Sort, ref int count) 
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // Unlike the unpaged overload, this one is limited to DeleteMark=1; whereStr follows
            // that condition, so it must also begin with AND.
            strSql.Append("SELECT  CPC_id,CP_id,CoursewareType_CtId,CoursewareType_CtName FROM PRINOVIO_ChapterPlanChap WHERE DeleteMark=1 ");
            strSql.Append(whereStr);
            // The query runs with no parameters. count is passed by reference so the paging helper
            // can hand back a total alongside the page.
            return idb.GetPageList<CalroTra.Models.PRINOVIO_ChapterPlanChap>(strSql.ToString(), null, orderkey, Sort, pageIndex, pageSize, ref count);
        }

        /// <summary>
        /// 得到知识点信息
        /// </summary>
        /// <param name="userid">用户ID</param>
        public System.Collections.IList GetByKey(string userid, string openzu)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            //用户能看到的学习计划内容
            strSql.Append(@"SELECT aa.*,ISNULL(bb.Qcount,0) as Qcount FROM dbo.PRINOVIO_ChapterPlanChap aa
left join (select Questions_ReferencePoint,count(*) as Qcount from PRINOVIO_Questions where Questions_ReferencePoint <>'' and Questions_ReferencePoint is not null  group by Questions_ReferencePoint
)  bb on aa.CoursewareType_CtId = bb.Questions_ReferencePoint
where  aa.CP_id IN (
	SELECT CP_id FROM dbo.PRINOVIO_ChapterPlanUser WHERE PUserClassID IN (
			            SELECT USERGROUP_ID AS ID FROM Base_UserInfoUserGroup where User_ID =@userid --查询用户组ID
			            UNION
			            SELECT Organization_ID AS ID FROM dbo.Base_StaffOrganize where User_ID =@userid  --查询组织架构ID
			            UNION
			            SELECT Roles_ID as ID FROM dbo.Base_UserRole where User_ID =@userid  --查询用户角色ID
			            UNION
			            SELECT @openzu AS ID
		            ) AND CP_id IN (
			            SELECT CP_id FROM PRINOVIO_ChapterPlan WHERE DeleteMark =1 AND (PlanStarData IS NULL OR getdate() >= PlanStarData) AND (PlanEndData IS NULL OR getdate() <= PlanEndData )--限制在某时间段内学习
		            )
)");
            RM.Common.DotNetCode.SqlParam[] param ={
                                                    new RM.Common.DotNetCode.SqlParam("@userid",userid),
                                                    new RM.Common.DotNetCode.SqlParam("@openzu",openzu)
                                               };
            System.Collections.IList list = idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_ChapterPlanChap>(strSql, param);
            return list;
        }

        public System.Data.DataTable GeybyCpid(string cp_id)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // The parameter is bound as a single value, so the IN list matches exactly one plan
            // id. Grouping on id and name yields each courseware type once, sorted by name.
            strSql.Append(@"select coursewaretype_ctid,coursewaretype_ctname from PRINOVIO_ChapterPlanChap
where cp_id in (  select cp_id from PRINOVIO_ChapterPlan
    where cp_id in (@cp_id) and DeleteMark =1 AND (PlanStarData IS NULL OR getdate() >= PlanStarData) AND (PlanEndData IS NULL OR getdate() <= PlanEndData )) group by coursewaretype_ctid,coursewaretype_ctname order by coursewaretype_ctname asc ");
            RM.Common.DotNetCode.SqlParam[] param ={
                                                    new RM.Common.DotNetCode.SqlParam("@cp_id",cp_id)
                                               };
            // The cast requires the helper to return a List of the model; any other IList type
            // throws InvalidCastException here. The list is then turned into a DataTable for the
            // caller.
            var list = (System.Collections.Generic.List<CalroTra.Models.PRINOVIO_ChapterPlanChap>)idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_ChapterPlanChap>(strSql, param);
            return new RM.Common.DotNetData.DataTableHelper().ConvertToDataTable<CalroTra.Models.PRINOVIO_ChapterPlanChap>(list);
        }

        public System.Data.DataTable GetUserCourseTypeName(string userid, string openzu)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // Distinct courseware types across all plans the user can currently see. Both openzu
            // and the user id are added to the id union, so plans assigned directly to the user
            // also count. Only active plans inside their date window contribute, and results are
            // sorted by name.
            strSql.Append(@"select coursewaretype_ctid,coursewaretype_ctname from PRINOVIO_ChapterPlanChap
where cp_id in (
    select cp_id from PRINOVIO_ChapterPlan
    where cp_id in (
         SELECT cp_id FROM PRINOVIO_ChapterPlanUser WHERE PUserClassId IN (
            SELECT USERGROUP_ID AS ID FROM Base_UserInfoUserGroup where User_ID =@userid
            UNION
            SELECT Organization_ID AS ID FROM dbo.Base_StaffOrganize where User_ID =@userid
            UNION
            SELECT Roles_ID as ID FROM dbo.Base_UserRole where User_ID =@userid
            UNION
            SELECT @openzu AS ID
            UNION
            SELECT @userid AS ID
        )
    ) and DeleteMark =1 AND (PlanStarData IS NULL OR getdate() >= PlanStarData) AND (PlanEndData IS NULL OR getdate() <= PlanEndData )) group by coursewaretype_ctid,coursewaretype_ctname order by coursewaretype_ctname asc ");
            RM.Common.DotNetCode.SqlParam[] param ={
                                                    new RM.Common.DotNetCode.SqlParam("@userid",userid),
                                                    new RM.Common.DotNetCode.SqlParam("@openzu",openzu)
                                               };
            var list = (System.Collections.Generic.List<CalroTra.Models.PRINOVIO_ChapterPlanChap>)idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_ChapterPlanChap>(strSql, param);
            return new RM.Common.DotNetData.DataTableHelper().ConvertToDataTable<CalroTra.Models.PRINOVIO_ChapterPlanChap>(list);
        }

        public System.Collections.IList GetByKeMu(string kemu)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            System.Collections.IList list = new System.Collections.Generic.List<CalroTra.Models.PRINOVIO_ChapterPlanChap>();
            // A null or empty kemu returns the empty list without touching the database.
            if (!string.IsNullOrEmpty(kemu))
            {
                // This reads PRINOVIO_CoursewareType rather than the link table, and only rows
                // with isChapter=1. Its question count covers only questions with DeleteMark=1.
                // kemu is pasted as the body of IN (...), so it must already be a comma-separated
                // list of SQL values, for example 1,2.
                strSql.Append(@"SELECT aa.CoursewareType_CtName,aa.kemu,aa.CoursewareType_CtId,ISNULL(bb.Qcount,0) as Qcount FROM dbo.PRINOVIO_CoursewareType aa
left join (select Questions_ReferencePoint,count(*) as Qcount 
from PRINOVIO_Questions where DeleteMark=1 and Questions_ReferencePoint <>'' and Questions_ReferencePoint is not null  group by Questions_ReferencePoint
)  bb on aa.CoursewareType_CtId = bb.Questions_ReferencePoint
where aa.isChapter=1 and aa.kemu in (" + kemu + ")");
                list = idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_ChapterPlanChap>(strSql);
            }
            return list;
        }

    }
}
