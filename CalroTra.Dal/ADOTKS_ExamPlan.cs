/*
 * Reads and writes exam plan rows in PRINOVIO_ExamPlan through the one IDbHelper field, and joins
 * them to users, groups, organizations, roles and results. Write methods build SQL in a
 * StringBuilder, bind values as SqlParam objects and hand both to the helper. Some readers and one
 * counter splice caller-supplied text into the SQL. GetPlanExamStr turns a comma-separated id list
 * into quoted IN-list text of the form GetExamPlanUserCountByUserGroup places in its IN clauses.
 * GetUserList and UpdateAutoAddExam depend on a plan already existing, because they look it up or
 * match it by ExamPlan_Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Collections;
using CalroTra.Models;
using RM.DataBase;
using RM.Common.DotNetCode;
using System.Data;

namespace CalroTra.Dal
{
    /// <summary>
    /// 考试计划表数据访问
    /// </summary>
    public class ADOTKS_ExamPlan
    {
        /// <summary>
        /// Every query in the class runs through this single helper, created once per instance of
        /// the class.
        /// </summary>
        IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");
        /// <summary>
        ///  插入 考试计划表
        /// </summary>

        public int Add(PRINOVIO_ExamPlan prinoVio_ExamPlan)
        {
            // Writes all fifteen columns, ExamPlan_Id included, so the caller must fill in the key
            // and every value before calling; nothing here generates an id or a default.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_ExamPlan (");
            strSql.Append("ExamPlan_Id,ExamPlan_Name,ExamPlan_Description,Exam_Plan_ExamName,ExamPlan_PlanDate,ExamPlan_PlanStart,ExamPlan_PlanEnd,ExamPlan_State,ExamPlan_UserId,ExamPlan_Username,ExamPlan_SumUserCount,ExamPlan_EndUserCount,ExamPlan_ExamId,DeleteMark,ExamPlan_XueFen");
            strSql.Append(") VALUES (");
            strSql.Append("@ExamPlan_Id,@ExamPlan_Name,@ExamPlan_Description,@Exam_Plan_ExamName,@ExamPlan_PlanDate,@ExamPlan_PlanStart,@ExamPlan_PlanEnd,@ExamPlan_State,@ExamPlan_UserId,@ExamPlan_Username,@ExamPlan_SumUserCount,@ExamPlan_EndUserCount,@ExamPlan_ExamId,@DeleteMark,@ExamPlan_XueFen");

            strSql.Append(")");
            SqlParam[] pars ={
                 new SqlParam("@ExamPlan_Id",prinoVio_ExamPlan.ExamPlan_Id),//考试计划编号 4b287c71-6213-4cb2-a118-e67c53bbcf48
                 new SqlParam("@Exam_Plan_ExamName",prinoVio_ExamPlan.Exam_Plan_ExamName),//考试计划考试名称 
                 new SqlParam("@ExamPlan_Name",prinoVio_ExamPlan.ExamPlan_Name),//计划名称 
                 new SqlParam("@ExamPlan_Description",prinoVio_ExamPlan.ExamPlan_Description),//计划描述 
                 new SqlParam("@ExamPlan_PlanDate",prinoVio_ExamPlan.ExamPlan_PlanDate),//计划日期 
                 new SqlParam("@ExamPlan_PlanStart",prinoVio_ExamPlan.ExamPlan_PlanStart),//计划开始日期 
                 new SqlParam("@ExamPlan_PlanEnd",prinoVio_ExamPlan.ExamPlan_PlanEnd),//计划截止日期 
                 new SqlParam("@ExamPlan_State",prinoVio_ExamPlan.ExamPlan_State),//计划状态 
                 new SqlParam("@ExamPlan_UserId",prinoVio_ExamPlan.ExamPlan_UserId),//创建人员 
                 new SqlParam("@ExamPlan_Username",prinoVio_ExamPlan.ExamPlan_Username),//创建人员姓名 
                 new SqlParam("@ExamPlan_SumUserCount",prinoVio_ExamPlan.ExamPlan_SumUserCount),//人员总量 
                 new SqlParam("@ExamPlan_EndUserCount",prinoVio_ExamPlan.ExamPlan_EndUserCount),//完成总量 
                 new SqlParam("@ExamPlan_ExamId",prinoVio_ExamPlan.ExamPlan_ExamId),//关联试卷 
                 new SqlParam("@DeleteMark",prinoVio_ExamPlan.DeleteMark),//删除标识 
                 new SqlParam("@ExamPlan_XueFen",prinoVio_ExamPlan.ExamPlan_XueFen),//学分
             };
            return idb.ExecuteBySql(strSql, pars);

        }

        /// <summary>
        ///  更新 考试计划表
        /// </summary>
        public int Update(PRINOVIO_ExamPlan prinoVio_ExamPlan)
        {
            StringBuilder strSql = new StringBuilder();
            // Every column is overwritten, so an object whose fields were not loaded first (for
            // example through GetByKey) would write its empty values over stored data; ExamPlan_Id
            // is set to itself because the same value is also the WHERE key.
            strSql.Append(@"UPDATE PRINOVIO_ExamPlan SET ExamPlan_Id=@ExamPlan_Id,ExamPlan_Name=@ExamPlan_Name,Exam_Plan_ExamName=@Exam_Plan_ExamName,ExamPlan_Description=@ExamPlan_Description,ExamPlan_PlanDate=@ExamPlan_PlanDate,ExamPlan_PlanStart=@ExamPlan_PlanStart,ExamPlan_PlanEnd=@ExamPlan_PlanEnd,ExamPlan_State=@ExamPlan_State,ExamPlan_UserId=@ExamPlan_UserId,ExamPlan_Username=@ExamPlan_Username,ExamPlan_XueFen=@ExamPlan_XueFen,ExamPlan_SumUserCount=@ExamPlan_SumUserCount,ExamPlan_EndUserCount=@ExamPlan_EndUserCount,ExamPlan_ExamId=@ExamPlan_ExamId,DeleteMark=@DeleteMark WHERE 1=1 ");
            // The 1=1 in the base text lets this key filter be appended as a plain AND clause.
            strSql.Append(" AND ExamPlan_Id=@ExamPlan_Id ");
            SqlParam[] pars ={
                 new SqlParam("@ExamPlan_Id",prinoVio_ExamPlan.ExamPlan_Id),//考试计划编号 4b287c71-6213-4cb2-a118-e67c53bbcf48
                 new SqlParam("@ExamPlan_Name",prinoVio_ExamPlan.ExamPlan_Name),//计划名称 
                 new SqlParam("@Exam_Plan_ExamName",prinoVio_ExamPlan.Exam_Plan_ExamName),//考试计划考试名称 
                 new SqlParam("@ExamPlan_Description",prinoVio_ExamPlan.ExamPlan_Description),//计划描述 
                 new SqlParam("@ExamPlan_PlanDate",prinoVio_ExamPlan.ExamPlan_PlanDate),//计划日期 
                 new SqlParam("@ExamPlan_PlanStart",prinoVio_ExamPlan.ExamPlan_PlanStart),//计划开始日期 
                 new SqlParam("@ExamPlan_PlanEnd",prinoVio_ExamPlan.ExamPlan_PlanEnd),//计划截止日期 
                 new SqlParam("@ExamPlan_State",prinoVio_ExamPlan.ExamPlan_State),//计划状态 
                 new SqlParam("@ExamPlan_UserId",prinoVio_ExamPlan.ExamPlan_UserId),//创建人员 
                 new SqlParam("@ExamPlan_Username",prinoVio_ExamPlan.ExamPlan_Username),//创建人员姓名 
                 new SqlParam("@ExamPlan_SumUserCount",prinoVio_ExamPlan.ExamPlan_SumUserCount),//人员总量 
                 new SqlParam("@ExamPlan_EndUserCount",prinoVio_ExamPlan.ExamPlan_EndUserCount),//完成总量 
                 new SqlParam("@ExamPlan_ExamId",prinoVio_ExamPlan.ExamPlan_ExamId),//关联试卷 
                 new SqlParam("@DeleteMark",prinoVio_ExamPlan.DeleteMark),//删除标识 
                 new SqlParam("@ExamPlan_XueFen",prinoVio_ExamPlan.ExamPlan_XueFen),//学分
             };
            return idb.ExecuteBySql(strSql, pars);

        }
        //更新考试计划，自动关联试卷
        public int UpdateAutoAddExam(PRINOVIO_ExamPlan prinoVio_ExamPlan)
        {
            StringBuilder strSql = new StringBuilder();
            // Changes only the linked paper id and its display name, keyed by ExamPlan_Id, so the
            // other plan fields stay as stored.
            strSql.Append(@"UPDATE PRINOVIO_ExamPlan SET Exam_Plan_ExamName=@Exam_Plan_ExamName,ExamPlan_ExamId=@ExamPlan_ExamId WHERE ExamPlan_Id=@ExamPlan_Id ");
            SqlParam[] pars ={
                                 new SqlParam("@ExamPlan_Id",prinoVio_ExamPlan.ExamPlan_Id),
                                 new SqlParam("@Exam_Plan_ExamName",prinoVio_ExamPlan.Exam_Plan_ExamName),
                                 new SqlParam("@ExamPlan_ExamId",prinoVio_ExamPlan.ExamPlan_ExamId)
                             };
            return idb.ExecuteBySql(strSql, pars);
        
        }

       /// <summary>
       /// Removes the row outright, unlike DelExamPlanById, which only clears DeleteMark; plan
       /// users and results for the plan are not touched here.
       /// </summary>
       public int Delete(string examPlan_Id)
        {
           StringBuilder strSql = new StringBuilder();
            strSql.Append("DELETE PRINOVIO_ExamPlan WHERE 1=1  AND ExamPlan_Id=@ExamPlan_Id ");
            
            SqlParam[] pars ={
         new SqlParam("@ExamPlan_Id",examPlan_Id)};
            return idb.ExecuteBySql(strSql, pars);

        }

        /// <summary>
        ///  查询 考试计划表 根据主键
        /// </summary>
        public PRINOVIO_ExamPlan GetByKey(string examPlan_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // Unlike GetAll, this read does not filter on DeleteMark, so a plan already marked
            // deleted is still returned by its key.
            strSql.Append("SELECT  ExamPlan_Id,ExamPlan_Name,Exam_Plan_ExamName,ExamPlan_Description,ExamPlan_PlanDate,ExamPlan_PlanStart,ExamPlan_PlanEnd,ExamPlan_State,ExamPlan_UserId,ExamPlan_Username,ExamPlan_SumUserCount,ExamPlan_EndUserCount,ExamPlan_ExamId,ExamPlan_XueFen,DeleteMark FROM PRINOVIO_ExamPlan WHERE 1=1 ");
            strSql.Append(" AND ExamPlan_Id=@ExamPlan_Id ");
            SqlParam[] pars ={
         new SqlParam("@ExamPlan_Id",examPlan_Id)        };
            List<PRINOVIO_ExamPlan> lists = (List<PRINOVIO_ExamPlan>)idb.GetDataListBySQL<PRINOVIO_ExamPlan>(strSql, pars, "ADOTKS_ExamPlanGetByKey", examPlan_Id);
            // A missing key gives null rather than an empty object, and GetUserList depends on
            // that null to stop early.
            return lists.Count > 0 ? lists[0] : null;
        }

        /// <summary>
        /// 根据选择条件获取总列表
        /// </summary>
        public List<PRINOVIO_ExamPlan> GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            List<PRINOVIO_ExamPlan> lists = new List<PRINOVIO_ExamPlan>();
            // Only rows with deletemark=1 are listed; ExamPlan_XueFen is not in the select list,
            // so objects from here keep whatever default the model gives that property.
            strSql.Append(@"SELECT  ExamPlan_Id,ExamPlan_Name,ExamPlan_Description,
                        Exam_Plan_ExamName,ExamPlan_PlanDate,ExamPlan_PlanStart,ExamPlan_PlanEnd,ExamPlan_State,
                        ExamPlan_UserId,ExamPlan_Username,ExamPlan_SumUserCount,ExamPlan_EndUserCount,ExamPlan_ExamId,DeleteMark FROM PRINOVIO_ExamPlan where deletemark=1");
            return (List<PRINOVIO_ExamPlan>)idb.GetDataListBySQL<PRINOVIO_ExamPlan>(strSql, "ADOTKS_ExamPlanGetAll");
        }

        /// <summary>
        /// 获取某个计划的用户列表
        /// </summary>
        /// <param name="planId">计划ID</param>
        /// <returns></returns>
        public List<PRINOVIO_Result> GetUserList(string planId)
        {
            // The plan is loaded first because its ExamPlan_ExamId is needed as @examID; an
            // unknown plan id returns null, not an empty list.
            PRINOVIO_ExamPlan plan = this.GetByKey(planId);
            if (plan == null)
                return null;
            List<PRINOVIO_Result> list = new List<PRINOVIO_Result>();
            StringBuilder SB = new StringBuilder();
            // The batch first collects into @t the class ids (group, organization or role ids)
            // assigned to the plan, leaving out rows whose ExamPlanUsers_UserClass equals the
            // literal shown. Users in any of those groups, organizations or roles are then
            // left-joined to at most one result each. For every member and exam, the derived table
            // keeps only the Result_Id of the highest-scoring row with RESULT_STATE=0. For
            // example, state-0 scores of 60 and 85 give one row with 85. The DeleteMark and exam
            // conditions are repeated in the outer WHERE with an IS NULL branch, so users with no
            // result still appear, with null result columns.
            SB.Append(@"declare @t table(id nvarchar(50) ) 
                            insert into @t(id) 
                            (SELECT ExamPlanUsers_ClassId FROM dbo.PRINOVIO_ExamPlanUsers 
                            WHERE ExamPlanUsers_UserClass <>'外部用户' 
                            AND ExamPlanUsers_PlanId=@PlanID) 
                            --select * from @t 
                            SELECT Base_UserInfo.User_Id,Base_UserInfo.User_Code,Base_UserInfo.User_Account,Base_UserInfo.User_Name,
                            PRINOVIO_Result.Result_Id,PRINOVIO_Result.Result_IsThrough,PRINOVIO_Result.Result_SumScore
                            FROM dbo.Base_UserInfo 
                            LEFT JOIN (
	                            --成绩数据去重，并且只提取最高数据（根据用户和考试去重）
	                            SELECT * FROM PRINOVIO_RESULT 
	                            WHERE PRINOVIO_RESULT.Result_Id=(
		                            SELECT TOP 1 TEMP.Result_Id FROM PRINOVIO_RESULT AS TEMP WHERE TEMP.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
                                    AND TEMP.Result_ExamId=PRINOVIO_RESULT.Result_ExamId
		                            AND TEMP.RESULT_STATE=0
		                            ORDER BY TEMP.RESULT_SUMSCORE DESC
	                            )
                            ) as PRINOVIO_RESULT ON Base_UserInfo.User_ID=PRINOVIO_Result.Result_ResultToMember	
                                AND (PRINOVIO_RESULT.DELETEMARK=1 OR PRINOVIO_RESULT.DELETEMARK IS NULL) AND PRINOVIO_RESULT.Result_ExamId=@examID
                            WHERE Base_UserInfo.User_ID IN(
                                SELECT aa.User_ID FROM dbo.Base_UserInfo aa
                                LEFT JOIN dbo.Base_UserInfoUserGroup bb on aa.User_ID = bb.User_ID
                                LEFT JOIN Base_StaffOrganize cc on  aa.User_ID = cc.User_ID
                                LEFT JOIN Base_UserRole dd on  aa.User_ID = dd.User_ID
                                where UserGroup_ID in (select id from @t)
                                or Organization_ID in (select id from @t)
                                or Roles_ID in (select id from @t) 
                                GROUP BY aa.User_ID 
                            )
                            AND (PRINOVIO_RESULT.DELETEMARK=1 OR PRINOVIO_RESULT.DELETEMARK IS NULL)
                            AND (PRINOVIO_RESULT.Result_ExamId=@examID OR PRINOVIO_RESULT.Result_ExamId IS NULL) ");
            // @examID comes from the plan row, so results are matched to the plan's linked paper
            // rather than to the plan id itself.
            SqlParam[] p ={new SqlParam("@PlanID", planId), new SqlParam("@examID", plan.ExamPlan_ExamId)};
            DataTable dt = idb.GetDataTableBySQL(SB, p);
            foreach (DataRow r in dt.Rows)
            {
                PRINOVIO_Result result = new PRINOVIO_Result();
                // A user with no result gets Result_SumScore = -1, which lets callers tell "no
                // attempt" apart from a real score of 0; Result_Id stays at its default in that
                // case.
                if (r["Result_Id"] != DBNull.Value)
                    result.Result_Id = Convert.ToString(r["Result_Id"]);
                //Result_SumScore,Result_IsThrough,User_Id,User_Code,User_Account,User_Name
                if (r["Result_SumScore"] != DBNull.Value)
                    result.Result_SumScore = (float)Convert.ToDouble(r["Result_SumScore"]);
                else
                    result.Result_SumScore = -1;

                // Result_IsThrough is set only when a result exists, so for users without a result
                // it keeps the model's default value.
                if (r["Result_IsThrough"] != DBNull.Value)
                    result.Result_IsThrough = Convert.ToInt32(r["Result_IsThrough"]);
                // User_Id comes from the base table in the select, so this branch is taken for
                // each row; string.Concat turns a DBNull code, account or name into an empty
                // string instead of throwing.
                if (r["User_Id"] != DBNull.Value)
                {
                    result.Result_ResultToMember = r["User_Id"].ToString();
                    SiteUser sUser = new SiteUser { User_ID = string.Concat(r["User_Id"]), User_Code = string.Concat(r["User_Code"]), User_Account = string.Concat(r["User_Account"]), User_Name = string.Concat(r["User_Name"]) };
                    result.SiteUser = sUser;
                }
                list.Add(result);
            }
            return list;
        }

        //根据某个考试计划获取考试计划中的人员（一个sql实现，效率高）
        /// <summary>
        /// 获取某个计划的用户列表（通过指定的用户查询条件)
        /// </summary>
        /// <param name="planId">计划ID</param>
        /// <param name="sqlWhere">用户ID查询语句</param>
        /// <returns></returns>
        public List<PRINOVIO_Result> GetUserList(string planId,string sqlWhere)
        {
            // Same flow as the one-argument overload: null for an unknown plan, otherwise one
            // entry per matched user.
            PRINOVIO_ExamPlan plan = this.GetByKey(planId);
            if (plan == null)
                return null;
            List<PRINOVIO_Result> list = new List<PRINOVIO_Result>();
            StringBuilder SB = new StringBuilder();
            // The user set comes from sqlWhere, which is pasted as-is inside IN( ), so it must be
            // a complete SELECT returning a single user-id column. The @t block is still filled
            // from @PlanID, and the result join and the -1 score rule are the same as in the other
            // overload.
            SB.Append(@"declare @t table(id nvarchar(50) ) 
                            insert into @t(id) 
                            (SELECT ExamPlanUsers_ClassId FROM dbo.PRINOVIO_ExamPlanUsers 
                            WHERE ExamPlanUsers_UserClass <>'外部用户' 
                            AND ExamPlanUsers_PlanId=@PlanID) 
                            --select * from @t 
                            SELECT Base_UserInfo.User_Id,Base_UserInfo.User_Code,Base_UserInfo.User_Account,Base_UserInfo.User_Name,
                            PRINOVIO_Result.Result_Id,PRINOVIO_Result.Result_IsThrough,PRINOVIO_Result.Result_SumScore
                            FROM dbo.Base_UserInfo 
                            LEFT JOIN (
	                            --成绩数据去重，并且只提取最高数据（根据用户和考试去重）
	                            SELECT * FROM PRINOVIO_RESULT 
	                            WHERE PRINOVIO_RESULT.Result_Id=(
		                            SELECT TOP 1 TEMP.Result_Id FROM PRINOVIO_RESULT AS TEMP WHERE TEMP.Result_ResultToMember=PRINOVIO_RESULT.Result_ResultToMember
                                    AND TEMP.Result_ExamId=PRINOVIO_RESULT.Result_ExamId
		                            AND TEMP.RESULT_STATE=0
		                            ORDER BY TEMP.RESULT_SUMSCORE DESC
	                            )
                            ) as PRINOVIO_RESULT ON Base_UserInfo.User_ID=PRINOVIO_Result.Result_ResultToMember	
                                AND (PRINOVIO_RESULT.DELETEMARK=1 OR PRINOVIO_RESULT.DELETEMARK IS NULL) AND PRINOVIO_RESULT.Result_ExamId=@examID
                            WHERE Base_UserInfo.User_ID IN(
                                 " + sqlWhere + @"
                            )
                            AND (PRINOVIO_RESULT.DELETEMARK=1 OR PRINOVIO_RESULT.DELETEMARK IS NULL)
                            AND (PRINOVIO_RESULT.Result_ExamId=@examID OR PRINOVIO_RESULT.Result_ExamId IS NULL) ");
            // Only @PlanID and @examID are bound; any values inside sqlWhere must already be
            // written into that text.
            SqlParam[] p ={new SqlParam("@PlanID", planId), new SqlParam("@examID", plan.ExamPlan_ExamId)};
            DataTable dt = idb.GetDataTableBySQL(SB, p);
            foreach (DataRow r in dt.Rows)
            {
                PRINOVIO_Result result = new PRINOVIO_Result();
                if (r["Result_Id"] != DBNull.Value)
                    result.Result_Id = Convert.ToString(r["Result_Id"]);
                //Result_SumScore,Result_IsThrough,User_Id,User_Code,User_Account,User_Name
                if (r["Result_SumScore"] != DBNull.Value)
                    result.Result_SumScore = (float)Convert.ToDouble(r["Result_SumScore"]);
                else
                    result.Result_SumScore = -1;

                if (r["Result_IsThrough"] != DBNull.Value)
                    result.Result_IsThrough = Convert.ToInt32(r["Result_IsThrough"]);
                // Row mapping matches the other overload, so both return lists of the same shape
                // for the same users.
                if (r["User_Id"] != DBNull.Value)
                {
                    result.Result_ResultToMember = r["User_Id"].ToString();
                    SiteUser sUser = new SiteUser { User_ID = string.Concat(r["User_Id"]), User_Code = string.Concat(r["User_Code"]), User_Account = string.Concat(r["User_Account"]), User_Name = string.Concat(r["User_Name"]) };
                    result.SiteUser = sUser;
                }
                list.Add(result);
            }
            return list;
        }

        //修改完成考试人数
        public int UpdateExamPlanSchedule(string examPlanId, int mancount)
        {
           
            StringBuilder strSql = new StringBuilder();
            // The completed count is written only while the plan is not soft-deleted
            // (DeleteMark=1); a plan marked deleted is left unchanged.
            strSql.Append("UPDATE PRINOVIO_ExamPlan SET ExamPlan_EndUserCount=@ExamPlan_EndUserCount WHERE DeleteMark=1 AND ExamPlan_Id=@ExamPlan_Id ");
            SqlParam[] pars =
                             {
                                  new SqlParam("@ExamPlan_Id",examPlanId),
                                  new SqlParam("@ExamPlan_EndUserCount",Convert.ToInt32(mancount))
                              };
            return idb.ExecuteBySql(strSql, pars);
           
        }

        //通过分组id获取的人数
        public int GetExamPlanUserCountByUserGroup(string groupId)
        {
            //table 从user表获取
            StringBuilder strSql = new StringBuilder();
            // groupId is substituted four times into IN lists, so it must be ready-made SQL list
            // text such as "'g1','o2','u3'", the form GetPlanExamStr produces. One list can mix
            // group, organization, role and user ids. UNION removes duplicates, so a user reached
            // through both a group and a role is counted once, and users with deletemark 0 are
            // excluded.
            strSql.AppendFormat(@"select count(user_id) from base_userinfo where user_id in
                                (
	                                SELECT [USER_ID] AS ID FROM Base_UserInfoUserGroup where USERGROUP_ID IN ({0})  --查询用户组ID
	                                UNION 
	                                SELECT [USER_ID] AS ID FROM dbo.Base_StaffOrganize where Organization_ID IN({0})  --查询组织架构ID
	                                UNION 
	                                SELECT [USER_ID] as ID FROM dbo.Base_UserRole where Roles_ID IN ({0})  --查询用户角色ID
                                    UNION
                                    select [user_id] as ID from dbo.base_userinfo where user_id IN ({0}) --指定用户
                                )  and deletemark <>0 ", groupId);
            // A null scalar is mapped to 0; any other value is converted to int.
            var o = idb.GetObjectValue(strSql,"");
            return o == null ? 0 : Convert.ToInt32(o);
        }

        //模糊查询试卷名称
        public DataTable GetExamPlanByName(string name)
        {
            // Returns at most the five newest non-deleted papers whose name contains the text;
            // name is bound as a parameter, and LIKE still treats % or _ inside it as wildcards.
            StringBuilder strSql = new StringBuilder(@"select top 5 Examination_EpId,Examination_Name from  PRINOVIO_ExaminationPaper where Examination_Name like '%'+@name+'%' and deletemark=1 order by Examination_CreateDate desc");
            SqlParam[] pars = { new SqlParam("@name", name) };
            return idb.GetDataTableBySQL(strSql, pars);
        }

        //重新关联估计的试卷，先删除久的试卷结果id
        public int DeleteExamPlan(string examKey)
        {
             StringBuilder strSql = new StringBuilder();
            // Both statements find plans through ExamPlan_ExamId, so they must run before the
            // plans themselves are deleted below. If the order were reversed, the subqueries would
            // match nothing and the plan users and results would be left behind.
            strSql.Append("DELETE FROM [PRINOVIO_ExamPlanUsers] WHERE ExamPlanUsers_PlanId IN ( SELECT ExamPlan_Id FROM PRINOVIO_ExamPlan WHERE ExamPlan_ExamId=@ExamPlan_ExamId );DELETE FROM PRINOVIO_RESULT WHERE Result_ExamPlanId IN ( SELECT ExamPlan_Id FROM PRINOVIO_ExamPlan WHERE ExamPlan_ExamId=@ExamPlan_ExamId )");
            SqlParam[] pars ={ new SqlParam("@ExamPlan_ExamId", examKey) };
            // The count from this batch is discarded; the method reports only the result of the
            // plan delete.
            idb.ExecuteBySql(strSql, pars);

            // Removes every plan linked to this paper key, not just one plan.
            return idb.DeleteData("PRINOVIO_ExamPlan", "ExamPlan_ExamId", examKey);
        }

        /// <summary>
        /// sqlwhere is appended straight after "deletemark=1 ", so it must begin with a connector
        /// such as "AND ..." or with ORDER BY; an empty string lists every non-deleted plan.
        /// </summary>
        public List<PRINOVIO_ExamPlan> GetAll(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from PRINOVIO_ExamPlan where deletemark=1 " + sqlwhere);
            return idb.GetDataListBySQL<PRINOVIO_ExamPlan>(strSql, "ADOTKS_ExamPlanGetAll", sqlwhere);

        }

        /// <summary>
        /// Merges non-deleted plans and competitions into one id/name list. The union takes its
        /// column names from the first select, so filters in sqlwhere must use ExamPlan_Id and
        /// ExamPlan_Name even when they match competition rows. UNION also drops exact duplicate
        /// pairs, and sqlwhere must start with AND or another clause that can follow "where 1=1".
        /// </summary>
        public DataTable GetAll2(string sqlwhere) {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" select * from ( select ExamPlan_Id,ExamPlan_Name from PRINOVIO_ExamPlan where deletemark=1 ");
            strSql.Append(" union ");
            strSql.Append("select ExamCompet_Id,ExamCompet_Name from PRINOVIO_ExamCompet where deletemark=1 ");
            strSql.Append(" ) aa where 1=1 " + sqlwhere);

            return idb.GetDataTableBySQL(strSql);
            
        }



        /// <summary>
        /// 查询“我的考试”中的考试计划
        /// </summary>
        /// <returns></returns>
        public List<PRINOVIO_ExamPlan> GetMyExamPlan(string userId,string openZu)
        {
            StringBuilder strSql = new StringBuilder();
            // A plan is shown when it is assigned to any group, organization or role of the user,
            // to the openZu id, or to the user id itself. It must also be non-deleted, have
            // ExamPlan_State '1', and have started and not yet ended at minute precision. For
            // example, a start of 10:05 checked at 10:00 gives DATEDIFF 5 > 0 and is hidden until
            // 10:05. A null start or end leaves that side open, and the newest ExamPlan_PlanDate
            // comes first.
            strSql.Append(@"SELECT * FROM PRINOVIO_ExamPlan WHERE ExamPlan_Id IN
                                                        (
                                                           SELECT ExamPlanUsers_PlanId FROM PRINOVIO_ExamPlanUsers WHERE ExamPlanUsers_ClassId IN (
                                                                SELECT USERGROUP_ID AS ID FROM Base_UserInfoUserGroup where User_ID =@userId  
                                                                UNION
                                                                SELECT Organization_ID AS ID FROM dbo.Base_StaffOrganize where User_ID =@userId  
                                                                UNION
                                                                SELECT Roles_ID as ID FROM dbo.Base_UserRole where User_ID =@userId 
                                                                UNION
                                                                SELECT @openzu AS ID
                                                                 UNION
                                                                SELECT @userId AS ID
	                                                        )
                                                        )

                                                        and deletemark=1 AND (ExamPlan_PlanStart IS NULL OR DATEDIFF(minute,GETDATE(),ExamPlan_PlanStart)<=0 ) AND (ExamPlan_PlanEnd IS NULL OR DATEDIFF(minute,GETDATE(),ExamPlan_PlanEnd)>=0) and ExamPlan_State = '1'  order by ExamPlan_PlanDate desc--时间限制 
                                                ");
            // @userId feeds four branches of the assignment union; @openzu adds one extra class id
            // every user is treated as belonging to.
            SqlParam[] pars ={ new SqlParam("@userId", userId), new SqlParam("@openzu",openZu) };
            return idb.GetDataListBySQL<PRINOVIO_ExamPlan>(strSql, pars, "ADOTKS_ExamPlanGetMyExamPlan", userId);
        }
        /// <summary>
        /// Uses the same assignment rule but without the openZu branch or the state filter, checks
        /// the window by calendar day, and sorts by SortIndex. A plan starting at 18:00 today or
        /// ending at 08:00 today is therefore listed for the whole of today.
        /// </summary>
        public IList GetMyExamPlan2(string userId,string openZu,int pageIndex,int pageCount,ref int count)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"SELECT * FROM PRINOVIO_ExamPlan WHERE ExamPlan_Id IN
                                                        (
                                                           SELECT ExamPlanUsers_PlanId FROM PRINOVIO_ExamPlanUsers WHERE ExamPlanUsers_ClassId IN (
                                                                SELECT USERGROUP_ID AS ID FROM Base_UserInfoUserGroup where User_ID =@userId  
                                                                UNION
                                                                SELECT Organization_ID AS ID FROM dbo.Base_StaffOrganize where User_ID =@userId  
                                                                UNION
                                                                SELECT Roles_ID as ID FROM dbo.Base_UserRole where User_ID =@userId 
                                                                UNION
                                                                SELECT @userId AS ID
	                                                        )
                                                        )

                                                        and deletemark=1 AND (ExamPlan_PlanStart IS NULL OR DATEDIFF(day,GETDATE(),ExamPlan_PlanStart)<=0 ) AND (ExamPlan_PlanEnd IS NULL OR DATEDIFF(day,GETDATE(),ExamPlan_PlanEnd)>=0)  order by SortIndex asc--时间限制 
                                                ");
            SqlParam[] pars ={ new SqlParam("@userId", userId), new SqlParam("@openzu", openZu )};
            return idb.GetDataListBySQL<PRINOVIO_ExamPlan>(strSql, pars);
        }
        public int DelExamPlanById(string examPlanId)
        {
            StringBuilder strSql = new StringBuilder();
            // Soft delete: only a row still marked 1 changes, so a repeated call on the same id
            // finds no matching row.
            strSql.Append("UPDATE PRINOVIO_ExamPlan SET  DeleteMark=0  WHERE DeleteMark=1 AND ExamPlan_Id=@ExamPlan_Id ");
            SqlParam[] pars = { new SqlParam("@ExamPlan_Id", examPlanId) };
            return idb.ExecuteBySql(strSql, pars);
        }
        public int GetPlanExamCount(string planexam)
        {
            // Counts comma-separated ids: "a,b,c" gives 3. An empty string gives 1, since Split
            // returns one empty element, and a null argument throws before the check.
            var examResult = planexam.Split(',');
            if (examResult != null)
            {
                return examResult.Count();
            }
            else
            {
                return 0;
            }        
        }
        public string GetPlanExamStr(string ExamPlan_ExamId)
        {
            var exam = ExamPlan_ExamId.Split(',');
            string result = "";
            // Wraps each piece in single quotes and joins with commas: "a,b,c" becomes
            // "'a','b','c'" and "a" becomes "'a'". Spaces around commas are kept inside the
            // quotes, and an empty input yields "''".
            for (int i = 0; i < exam.Length; i++)
            {
                if (i+1==exam.Length)
                {
                    result = result + "'"+exam[i]+"'";
                }
                else
                {
                    result = result + "'"+exam[i]+"',";
                }
            }
            return result;
        }

        /// <summary>
        /// 截取字符串
        /// </summary>
        /// <param name="text"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        public string Jiequ(string text, int num)
        {
            // Cuts text longer than num to its first num characters plus "...": "abcdef" with 4
            // gives "abcd...". Text of length num or less is returned unchanged, a negative num
            // makes Substring throw, and a null text throws on Length.
            if (text.Length > num)
            {
                return text.Substring(0, num) + "...";
            }
            else
            {
                return text;
            }
        }
    }
}
