/*
 * Reads and writes training plans and related tables (plan courseware, plan user classes,
 * schedules, credits, results, roles and users) with parameterised SQL, each method building its
 * own SQL text in a StringBuilder. Every call goes through the single idb helper held by the
 * instance, so methods share no other state and need no call order. A plan reaches users through
 * PRINOVIO_TrainingPlanUser rows, whose PUserClassID holds a user group, organization, role or
 * user ID. Many queries repeat the same rule for a current plan: DeleteMark=1, and getdate()
 * inside PlanStarData..PlanEndData, where a NULL bound leaves that side open.
 */
using System;
using System.Collections.Generic;

using System.Text;
using System.Data;
using RM.DataBase;
using RM.Common.DotNetCode;
using GARMEREL.Busines;
using System.Collections;
using CalroTra.Models;
using RM.DataBase.DataBase.SqlServer;


namespace CalroTra.Dal
{	
	/// <summary>
	/// 数据访问类:培训计划基础表
	/// </summary>
	public class ADOTKS_TrainingPlan
	{	

		/// <summary>
		/// Helper that runs every query in this class; each instance of this class creates its own.
		/// </summary>
		private IDbHelper idb = new SqlServerHelper("");
		#region  BasicMethod
				
			
		#region  BasicMethod

		/// <summary>
		/// 增加一条记录
		/// </summary>
		public int  Add(PRINOVIO_TrainingPlan prinoVio_TrainingPlan)
		{
			// Inserts all thirteen columns; PlanID comes from the caller and is not generated
			// here.
			StringBuilder strSql= new StringBuilder();
			strSql.Append("INSERT INTO PRINOVIO_TrainingPlan (PlanID,PlanName,PlanDescribe,PlanAddData,PlanQualified,PlanStarData,PlanEndData,PlanState,User_ID,User_Name,DeleteMark,Plan_ExamCredit,PlanAssessment)");
			strSql.Append(" VALUES (@PlanID,@PlanName,@PlanDescribe,@PlanAddData,@PlanQualified,@PlanStarData,@PlanEndData,@PlanState,@User_ID,@User_Name,@DeleteMark,@Plan_ExamCredit,@PlanAssessment)");
			// Parameters are bound by name, so their order need not match the column list;
			// @PlanAssessment and @Plan_ExamCredit appear swapped here without effect.
			SqlParam[] parameters =   {  
			       new SqlParam("@PlanID", prinoVio_TrainingPlan.PlanID),
                   new SqlParam("@PlanName",prinoVio_TrainingPlan.PlanName),
                   new SqlParam("@PlanDescribe",prinoVio_TrainingPlan.PlanDescribe),
                   new SqlParam("@PlanAddData",prinoVio_TrainingPlan.PlanAddData),
                   new SqlParam("@PlanQualified",prinoVio_TrainingPlan.PlanQualified),
                   new SqlParam("@PlanStarData",prinoVio_TrainingPlan.PlanStarData),
                   new SqlParam("@PlanEndData",prinoVio_TrainingPlan.PlanEndData),
                   new SqlParam("@PlanState",prinoVio_TrainingPlan.PlanState),
                   new SqlParam("@User_ID",prinoVio_TrainingPlan.User_ID),
                   new SqlParam("@User_Name",prinoVio_TrainingPlan.User_Name),
                   new SqlParam("@DeleteMark",prinoVio_TrainingPlan.DeleteMark),
                   new SqlParam("@PlanAssessment",prinoVio_TrainingPlan.PlanAssessment),
                   new SqlParam("@Plan_ExamCredit",prinoVio_TrainingPlan.Plan_ExamCredit)
                    
			};
            return idb.ExecuteBySql(strSql, parameters);
		}
		
				
		/// <summary>
		/// 更新一条记录
		/// </summary>
		public int  Update(PRINOVIO_TrainingPlan prinoVio_TrainingPlan)
		{
			// Overwrites every column of the row whose PlanID matches; PlanID is set to its own
			// value, so the key cannot be changed through this method.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("UPDATE PRINOVIO_TrainingPlan SET PlanID=@PlanID,PlanName=@PlanName,PlanDescribe=@PlanDescribe,PlanAddData=@PlanAddData,PlanQualified=@PlanQualified,PlanStarData=@PlanStarData,PlanEndData=@PlanEndData,PlanState=@PlanState,User_ID=@User_ID,User_Name=@User_Name,DeleteMark=@DeleteMark,Plan_ExamCredit=@Plan_ExamCredit,PlanAssessment=@PlanAssessment WHERE 1=1 ");
			strSql.Append(" AND PlanID=@PlanID ");
			// Same name-bound parameter set as Add; any field left unset on the model is written
			// as well, not skipped.
			SqlParam[] parameters =   {  
			       new SqlParam("@PlanID", prinoVio_TrainingPlan.PlanID),
                   new SqlParam("@PlanName",prinoVio_TrainingPlan.PlanName),
                   new SqlParam("@PlanDescribe",prinoVio_TrainingPlan.PlanDescribe),
                   new SqlParam("@PlanAddData",prinoVio_TrainingPlan.PlanAddData),
                   new SqlParam("@PlanQualified",prinoVio_TrainingPlan.PlanQualified),
                   new SqlParam("@PlanStarData",prinoVio_TrainingPlan.PlanStarData),
                   new SqlParam("@PlanEndData",prinoVio_TrainingPlan.PlanEndData),
                   new SqlParam("@PlanState",prinoVio_TrainingPlan.PlanState),
                   new SqlParam("@User_ID",prinoVio_TrainingPlan.User_ID),
                   new SqlParam("@User_Name",prinoVio_TrainingPlan.User_Name),
                   new SqlParam("@DeleteMark",prinoVio_TrainingPlan.DeleteMark),
                   new SqlParam("@PlanAssessment",prinoVio_TrainingPlan.PlanAssessment),
                   new SqlParam("@Plan_ExamCredit",prinoVio_TrainingPlan.Plan_ExamCredit)
			};
            return idb.ExecuteBySql(strSql, parameters);
		}
				
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int  Delete(string planID)
		{
			
			// Removes the row outright whatever its DeleteMark; rows in PRINOVIO_TrainingPlanCS
			// and PRINOVIO_TrainingPlanUser for the same PlanID are left in place.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("DELETE PRINOVIO_TrainingPlan WHERE 1=1 " );
			strSql.Append(" AND PlanID=@PlanID " );
			SqlParam[] parameters = {
					new SqlParam("@PlanID", planID)			};

            return idb.ExecuteBySql(strSql, parameters);		
		}
        /// <summary>
        /// 查询单条
        /// </summary>
        /// <returns></returns>
        public PRINOVIO_TrainingPlan GetByKey(string planID)
        {
            StringBuilder strSql = new StringBuilder();
            // Only rows with DeleteMark=1 match, so a plan whose DeleteMark is anything else
            // yields null here.
            strSql.Append("SELECT  * FROM PRINOVIO_TrainingPlan WHERE DeleteMark=1 ");
            strSql.Append(" AND PlanID=@PlanID ");
            SqlParam[] parameters = {
					new SqlParam("@PlanID", planID)			};

                        // A fixed label and planID are passed to the helper as extra arguments
                        // beside the SQL and parameters.
                        IList list= idb.GetDataListBySQL<PRINOVIO_TrainingPlan>(strSql,parameters,"ADOTKS_TrainingPlanGetByKey",planID);
                        // When several rows match, the first one returned is used; when none
                        // match, null is returned.
                        if (list.Count>0)
                        {
                            return (PRINOVIO_TrainingPlan)list[0];
                        }
                        else
                        {
                            return null;
                        }
        }
        /// <summary>
        /// 查询所有
        /// </summary>
        /// <returns></returns>
        public List<PRINOVIO_TrainingPlan> GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            // Current plans only: live, PlanState=1 and inside the date window. Example:
            // PlanStarData NULL and PlanEndData tomorrow passes both date tests.
            strSql.Append("SELECT  * FROM PRINOVIO_TrainingPlan WHERE DeleteMark=1 and PlanState=1 and (PlanStarData IS NULL OR getdate() >= PlanStarData) AND (PlanEndData IS NULL OR getdate() <= PlanEndData ) ");
            return idb.GetDataListBySQL<PRINOVIO_TrainingPlan>(strSql);
        }
        /// <summary>
        /// 课程表
        /// </summary>
        /// <returns></returns>
        public IList GetTrainingPlanAll(string userid)
        {
            // Always fetches page 1 with 15 rows; the total row count written into rrcount is not
            // returned to the caller.
            int rcount = 15;
            int rrcount = 0;
            StringBuilder strSql = new StringBuilder();
            // Courseware is inner-joined to every PRINOVIO_TrainingPlanCS row with no plan filter,
            // so a courseware in two plans comes back twice. The schedule columns come from a left
            // join limited to @userid and are NULL where the user has no progress. Exacount counts
            // exam papers per courseware.
            strSql.Append(@"SELECT bb.*,cc.Schedule_Process,Schedule_LastDate,Schedule_Time,PCScredit,PCSperiod,(select count(*) from PRINOVIO_ExaminationPaper  where Examination_CsId=aa.Courseware_CsID) as Exacount  FROM dbo.PRINOVIO_Courseware bb
inner join (
	            SELECT * FROM dbo.PRINOVIO_TrainingPlanCS 
            ) as aa on aa.Courseware_CsID =bb.Courseware_CsID left join (select * from PRINOVIO_Schedule where USER_ID=@userid) cc on aa.Courseware_CsID = cc.Courseware_CsID");
            SqlParam[] parameters = {
					new SqlParam("@userid", userid)			};
            return idb.GetPageList<PRINOVIO_Courseware>(strSql.ToString(),parameters,"PCSperiod", "asc",1, rcount, ref rrcount);
        }
        /// <summary>
        /// 查询培训计划人员
        /// </summary>
        /// <returns></returns>
        public IList GetUserList(string planid)
        {
            StringBuilder strSql = new StringBuilder();

            // Gathers the plan's class IDs, leaving out those marked '外部用户', into a table
            // variable, then returns users whose group, organization, role or own User_ID is in
            // that set. The left joins let a user match through any one branch. GROUP BY and the
            // outer IN return each user once even when several branches match.
            strSql.Append(@"declare @t table(id nvarchar(50) ) 
                insert into @t(id) 
                (SELECT PUSERCLASSID FROM dbo.PRINOVIO_TrainingPlanUser WHERE PUSERCLASS <>'外部用户' 
                AND PlanID=@PlanID) 
                --select * from @t 

                SELECT User_ID,User_Name,User_Code,User_Account FROM dbo.Base_UserInfo WHERE User_ID IN(
	                SELECT aa.User_ID FROM dbo.Base_UserInfo aa
	                LEFT JOIN dbo.Base_UserInfoUserGroup bb on aa.User_ID = bb.User_ID
	                LEFT JOIN Base_StaffOrganize cc on  aa.User_ID = cc.User_ID
	                LEFT JOIN Base_UserRole dd on  aa.User_ID = dd.User_ID
	                where UserGroup_ID in (select id from @t)
	                or Organization_ID in (select id from @t)
	                or Roles_ID in (select id from @t) 
	                or aa.User_ID in (select id from @t) --指定的用户
	                GROUP BY aa.User_ID 
                )");

            SqlParam[] parameters = {
					new SqlParam("@PlanID", planid)			};

            return idb.GetDataListBySQL<SiteUser>(strSql, parameters);
        }
        /// <summary>
        /// 查询培训计划的外部用户
        /// </summary>
        /// <returns></returns>
        public DataTable GetOpenUserZu(string planid)
        {
            StringBuilder strSql = new StringBuilder();
            // Returns the rows that GetUserList leaves out: the plan's PUSERCLASSID values whose
            // class is '外部用户'.
            strSql.Append(@"SELECT PUSERCLASSID FROM dbo.PRINOVIO_TrainingPlanUser WHERE PUSERCLASS ='外部用户' AND PlanID=@PlanID");

            SqlParam[] parameters = {
					new SqlParam("@PlanID", planid)			};

            return idb.GetDataTableBySQL(strSql, parameters);
        }

        /// <summary>
        /// 按照课件ID删除培训计划
        /// </summary>
        /// <param name="csId"></param>
        /// <returns></returns>
        public int DeleteExamPlan(string csId)
        {
            // Runs three deletes as one batch, and their order matters. The first two find their
            // rows through PRINOVIO_TrainingPlanCS, so they must run before the last statement
            // removes those rows. User rows are removed for every plan that holds the courseware,
            // not only its link.
            StringBuilder strSql = new StringBuilder(@"--删除培训计划用户表
                                                    DELETE FROM PRINOVIO_TrainingPlanUser 
                                                    WHERE PlanID 
                                                    IN ( 
                                                    SELECT PlanID FROM PRINOVIO_TrainingPlanCS 
                                                    WHERE Courseware_CsID=@Cs_Id 
                                                    );
                                                    --删除培训进度
                                                    DELETE FROM PRINOVIO_Schedule
                                                    WHERE Courseware_CsID
                                                    IN(
                                                        SELECT Courseware_CsID FROM PRINOVIO_TrainingPlanCS
                                                        WHERE Courseware_CsID=@Cs_Id 
                                                    );
                                                   
                                                    --删除培训计划课件表
                                                    DELETE FROM PRINOVIO_TrainingPlanCS 
                                                    WHERE Courseware_CsID =@Cs_Id
                                                           ");
            SqlParam[] parameters = {
					new SqlParam("@Cs_Id", csId)			};

            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 查询用户所属角色
        /// </summary>
        /// <returns></returns>
        public DataTable GetRoles(string userid)
		{
            // Returns the live roles (deletemark=1) assigned to the user through Base_UserRole; an
            // unknown user gives an empty table.
            StringBuilder strSql = new StringBuilder("select Roles_ID,Parentid,Roles_Name,SortCode from Base_Roles where Roles_ID in (select Roles_ID from Base_UserRole where User_Id=@userid) and deletemark=1");
            SqlParam[] parameters = {
					new SqlParam("@userid", userid)			};
			return idb.GetDataTableBySQL(strSql, parameters);
		}
        /// <summary>
        /// 查询所有子角色
        /// </summary>
        /// <returns></returns>
        public DataTable GetRolesType(string RolesID)
        {

            // Lists direct children of RolesID, one level only. ManCont counts Base_UserRole rows
            // per role and becomes 0 through isnull when the role has no users. Fname is the
            // parent role's name.
            StringBuilder strSql = new StringBuilder("select aa.Roles_ID,Roles_Name,SortCode,isnull(bb.ManCont,0)as ManCont,(Select Roles_Name from Base_Roles where Roles_ID=aa.ParentId) as Fname from Base_Roles aa left join (select Roles_ID,count(*) as ManCont from Base_UserRole group by Roles_ID) bb on aa.Roles_ID=bb.Roles_ID where Parentid=@RolesID order by ParentId ");
            SqlParam[] parameters = {
					new SqlParam("@RolesID", RolesID)			};
            return idb.GetDataTableBySQL(strSql, parameters);
        }
        public object GetSumCount(string PlanId)
        {

            // SQL SUM over no matching rows yields NULL, so the caller gets a non-numeric value
            // when the plan has no courseware.
            StringBuilder strSql = new StringBuilder("select sum(PCScredit) from PRINOVIO_TrainingPlanCS where PlanID =@PlanID ");
            SqlParam[] parameters = {
					new SqlParam("@PlanID", PlanId)			};
            return idb.GetObjectValue(strSql, parameters);
        }
        public DataTable GetRoles()
        {
            // Top-level roles (Parentid '0') that have at least one live child role, ordered by
            // SortCode.
            StringBuilder strSql = new StringBuilder(" select Roles_ID,Roles_Name from Base_Roles where Parentid='0' and deletemark=1 and Roles_ID in (select Parentid from Base_Roles where Parentid<>'0' and deletemark=1 ) order by SortCode ");
            return idb.GetDataTableBySQL(strSql);
        }
        public DataTable GetSumFen()
        {
            // Returns one row for the role named '中级技术员': Sumsch totals schedule_fen over all
            // users for the courseware of that role's plan, and SumCs totals that plan's
            // PCScredit. The PlanID = (subquery) tests need the subquery to return at most one
            // row; SQL Server raises an error when it returns more.
            StringBuilder strSql = new StringBuilder(@"select sum(schedule_fen) as Sumsch,(select sum(PCScredit)from PRINOVIO_TrainingPlanCS where PlanID in (select PlanID from PRINOVIO_TrainingPlan where PlanID =(select PlanID from PRINOVIO_TrainingPlanUser where PUserClass='所属角色' and PUserClassID=(select Roles_ID from Base_Roles where Roles_Name='中级技术员')) )) as SumCs from PRINOVIO_Schedule where Courseware_CsId in(select Courseware_Csid from PRINOVIO_TrainingPlanCS where PlanID in(select PlanID from PRINOVIO_TrainingPlan where PlanID =(select PlanID from PRINOVIO_TrainingPlanUser where PUserClass='所属角色' and PUserClassID=(select Roles_ID from Base_Roles where Roles_Name='中级技术员')) ))"); return idb.GetDataTableBySQL(strSql);
        }
        public DataTable GetPlan(string userid)
        {
            // Plans are left-joined to their user-class rows, giving one output row per plan/class
            // pair. A row is kept when its PUserClassID is one of the user's roles.
            StringBuilder strSql = new StringBuilder("select aa.PlanID,PlanName,PlanAssessment,PUserClassID from PRINOVIO_TrainingPlan as aa left join PRINOVIO_TrainingPlanUser as bb on aa.PlanId=bb.PlanId where aa.PlanId in (select aa.PlanID from PRINOVIO_TrainingPlanUser where bb.PUserClassID in (select Roles_ID from Base_Roles  where Roles_ID in (select Roles_ID from Base_UserRole where  User_ID =@userid)) and PUserClass='所属角色')  and deletemark=1");
            SqlParam[] parameters = {
					new SqlParam("@userid", userid)			};
            return idb.GetDataTableBySQL(strSql, parameters);
        }
        public DataTable GetCredit(string userid, string Csid)
        {
            // Matches credit rows whose CreditExplain contains Csid anywhere as a substring. The
            // table may hold several rows or none, and isnull turns a NULL Credit into 0.
            StringBuilder strSql = new StringBuilder("select isnull(Credit,0) as Credit  from PRINOVIO_Credit where User_ID=@userid and CreditExplain like '%'+@Csid+'%'");
            SqlParam[] parameters = {
					new SqlParam("@userid", userid),
                    new SqlParam("@Csid", Csid)			};
            return idb.GetDataTableBySQL(strSql, parameters);
        }
        public DataTable GetTrainingPlanCS(string PlanId)
        {
            // Returns one Courseware_CsID row per courseware linked to the plan.
            StringBuilder strSql = new StringBuilder("select Courseware_CsID from PRINOVIO_TrainingPlanCS where PlanID =@PlanID");
            SqlParam[] parameters = {
					new SqlParam("@PlanID", PlanId)			};
            return idb.GetDataTableBySQL(strSql, parameters);
        }
        /// <summary>
        /// 查询培训培训计划考试考试是否通过
        /// </summary>
        /// <param name="ExamId"></param>
        /// <returns></returns>
        public int GetResultByPlan(string ExamId)
        {
            // isnull maps a NULL Result_IsThrough to 0. When no result row exists the scalar is
            // null and the method returns 0. Otherwise the value is unboxed straight to int, so
            // the column must arrive as an int.
            StringBuilder strSql = new StringBuilder("select isnull(Result_IsThrough,0) from PRINOVIO_Result where Result_ExamId=@ExamId and deletemark=1");
            SqlParam[] parameters = {
					new SqlParam("@ExamId", ExamId)			};
            if (idb.GetObjectValue(strSql, parameters) == null)
            {
                return 0;
            }
            else
            {
                return (int)idb.GetObjectValue(strSql, parameters);
            }
        }
        /// <summary>
        /// 将用户的角色改为同一父级下排序的下一个角色
        /// </summary>
        /// <param name="RolesId"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        public int UpdateBase_Roles(string RolesId,string userid)
        {
            // Moves the user's role to the role under the same parent whose sortcode is one
            // higher. Example: from sortcode 3, the sibling with sortcode 4. When no such sibling
            // exists, isnull keeps @RolesId and the row stays as it was. Only the row pairing this
            // user with this role changes.
            StringBuilder strSql = new StringBuilder("Update Base_UserRole set Roles_ID= isnull((select Roles_ID from Base_Roles where sortcode=(1+(select sortcode from Base_Roles where Roles_ID=@RolesId)) and ParentId=(select ParentId from Base_Roles where Roles_ID=@RolesId)),@RolesId) where User_ID=@userid and Roles_ID=@RolesId");
            SqlParam[] parameters = {
					new SqlParam("@RolesId", RolesId),
                    new SqlParam("@userid", userid)			};
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 查询学习排名表
        /// </summary>
        /// <param name="type"></param>
        /// <param name="PageIndex"></param>
        /// <param name="PageSize"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public DataTable GetPRINOVIO_Schedule(string type, int PageIndex, int PageSize, ref int count)
        {
            // @type is a role name, not an ID; it is matched against Base_Roles.Roles_Name and
            // echoed back as RoleName.
            SqlParam[] parameters = new SqlParam[] {
                new SqlParam("@type", type)
            };
            // Per user of role @type, Time sums Schedule_Time over courseware of plans linked to
            // that role. CountDate is the same total courseware_sumdate on every row. Rows are
            // grouped by User_Name, so users sharing a name merge into one row.
            StringBuilder strSql = new StringBuilder("select User_Name,@type as RoleName ,Sum(SChedule_Time) as Time,(select sum(courseware_sumdate) from PRINOVIO_Courseware where Courseware_CsID in (select Courseware_CSID from PRINOVIO_TrainingPlanCS where  PlanID in (select PlanID from PRINOVIO_TrainingPlanUser where PUserClassId=(select Roles_ID  from Base_Roles where Roles_Name=@type) and PUserClass='所属角色'))) as CountDate from PRINOVIO_Schedule where Courseware_CsID in(select Courseware_CSID from PRINOVIO_TrainingPlanCS where  PlanID in (select PlanID from PRINOVIO_TrainingPlanUser where PUserClassId=(select Roles_ID  from Base_Roles where Roles_Name=@type) and PUserClass='所属角色'))and  User_ID in (select User_ID from Base_UserRole where roles_ID=(select roles_ID  from Base_Roles where Roles_Name=@type)) group by User_Name ");
            // Pages by Time descending, so the users with the most study time come first; the
            // total row count comes back through count.
            return idb.GetPageList(strSql.ToString(), parameters, "Time","DESC",PageIndex, PageSize, ref count);
        }
        /// <summary>
        /// 按角色ID查询该角色及其子角色下的用户
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetPRINOVIO_Juese(string id)
        {

            // Covers the role and its direct children only; deeper descendants are not included.
            // The WHERE on cc discards rows with no matching role, so the left join acts as an
            // inner join.
            StringBuilder strSql = new StringBuilder("SELECT aa.User_id,user_name,cc.Roles_Name,cc.Roles_ID FROM Base_UserInfo aa inner join Base_UserRole bb on aa.User_id = bb.User_id left join Base_Roles cc on bb.Roles_ID = cc.Roles_ID where cc.Roles_ID =@id OR cc.Parentid=@id");
            SqlParam[] parameters = {
					new SqlParam("@id", id)			};
            return idb.GetDataTableBySQL(strSql, parameters);
        }
        /// <summary>
        /// 根据USERID  和 角色ID  查询用户ID模块的 进度
        /// </summary>
        /// <param name="USER_ID"></param>
        /// <param name="Roles_ID"></param>
        /// <returns></returns>
        public DataTable GetUserJindu(string USER_ID, string Roles_ID)
        {
            // Progress rows of one user for courseware in plans linked to the role as '所属角色'; one
            // row per matching schedule entry.
            StringBuilder strSql = new StringBuilder("SELECT Schedule_Process FROM PRINOVIO_Schedule WHERE Courseware_CsID IN (select Courseware_CsID from PRINOVIO_TrainingPlanCS where PlanID in (SELECT Planid FROM dbo.PRINOVIO_TrainingPlanUser WHERE PUserClass='所属角色' and PUserClassID=@Roles_ID)) AND USER_ID =@USER_ID");
            SqlParam[] parameters = {
					new SqlParam("@Roles_ID", Roles_ID),
                    new SqlParam("@USER_ID", USER_ID)			};

            return idb.GetDataTableBySQL(strSql, parameters);
        }
        /// <summary>
        /// 根据USERID  和 培训计划ID  查询用户进度
        /// </summary>
        /// <param name="USER_ID"></param>
        /// <param name="PlanId"></param>
        /// <returns></returns>
        public DataTable GetUserJinduByPlan(string USER_ID, string PlanId)
        {
            // The same as GetUserJindu but limited to one plan's courseware instead of every plan
            // of a role.
            StringBuilder strSql = new StringBuilder("SELECT Schedule_Process FROM PRINOVIO_Schedule WHERE Courseware_CsID IN (select Courseware_CsID from PRINOVIO_TrainingPlanCS where PlanID = @PlanID) AND USER_ID =@USER_ID");
            SqlParam[] parameters = {
					new SqlParam("@PlanID", PlanId),
                    new SqlParam("@USER_ID", USER_ID)			};

            return idb.GetDataTableBySQL(strSql, parameters);
        }
        public int GetPlanXuanfen(string userid)
        {
            // Sums PlanAssessment as int over current plans linked to the user's groups,
            // organizations or roles; plans assigned to the user's own ID are not counted here.
            // ISNUMERIC drops text values. Example: values '60' and 'abc' give 60, and no plans
            // give 0 through isnull.
            StringBuilder strSql = new StringBuilder(@"  SELECT isnull(sum(convert(int,PlanAssessment)),0) FROM PRINOVIO_TrainingPlan where PlanID in(
                 SELECT PlanID FROM PRINOVIO_TrainingPlanUser WHERE PUserClassID IN (
                    SELECT USERGROUP_ID AS ID FROM Base_UserInfoUserGroup where User_ID =@userid 
                    UNION
                    SELECT Organization_ID AS ID FROM dbo.Base_StaffOrganize where User_ID =@userid
                    UNION
                    SELECT Roles_ID as ID FROM dbo.Base_UserRole where User_ID =@userid
                ) 
            ) and ISNUMERIC(PlanAssessment)<>0 and deletemark=1 and  (PlanStarData IS NULL OR getdate() >= PlanStarData) AND (PlanEndData IS NULL OR getdate() <= PlanEndData)
");
            SqlParam[] parameters = {
					new SqlParam("@userid", userid)
			};
            return Convert.ToInt32(idb.GetObjectValue(strSql, parameters));

        }
        public int GetPlanCs(string userid,string csid)
        {
            // Counts links between csid and current plans reached through the user's groups,
            // organizations, roles or the user's own ID; a count above 0 means the courseware
            // belongs to one of the user's plans.
            StringBuilder strSql = new StringBuilder(@"select count(*) from  PRINOVIO_TrainingPlanCS where PlanID in(
           SELECT PlanID FROM PRINOVIO_TrainingPlan where PlanID in(
                 SELECT PlanID FROM PRINOVIO_TrainingPlanUser WHERE PUserClassID IN (
                    SELECT USERGROUP_ID AS ID FROM Base_UserInfoUserGroup where User_ID =@userid 
                    UNION
                    SELECT Organization_ID AS ID FROM dbo.Base_StaffOrganize where User_ID =@userid
                    UNION
                    SELECT Roles_ID as ID FROM dbo.Base_UserRole where User_ID =@userid
                    union
                    select user_id=@userid
                ) 
            )
            AND DeleteMark =1 AND (PlanStarData IS NULL OR getdate() >= PlanStarData) AND (PlanEndData IS NULL OR getdate() <= PlanEndData ))
 and Courseware_CsID=@csid
");
            SqlParam[] parameters = {
					new SqlParam("@userid",userid),
                    new SqlParam("@csid", csid)
			};
            // A fixed label and csid+userid go to the helper as extra arguments; Convert.ToInt32
            // turns the scalar count into an int.
            return Convert.ToInt32(idb.GetObjectValue(strSql, parameters, "ADOTKS_TrainingPlanGetPlanCsGetPlanCs", csid + userid));
        }
        /// <summary>
        /// 管理后台查询培训计划的数量，完成人数，进行中人数
        /// </summary>
        /// <param name="planid"></param>
        /// <returns></returns>
        public DataTable GetTeacherPlan(string planid)
        {
            StringBuilder strSql = new StringBuilder();
            // Returns one row with three counts for the plan. allcount: live users reached through
            // the plan's groups, organizations or roles. completecount: live users from that set
            // who either have a credit whose CreditExplain contains the PlanID, or whose credit
            // rows for plan courseware match the plan's courseware count (a plan with 3 courseware
            // needs 3 credit rows). notcount: distinct users from that set with any schedule row
            // for plan courseware, so a user can be counted in both completecount and notcount.
            strSql.Append(@"select allcount=(
--总人数-
select count(*) as allcount from Base_UserInfo where User_ID in
(
select User_ID from Base_UserInfoUserGroup where UserGroup_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID =@PlanID)
union
select User_ID from Base_StaffOrganize where Organization_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID =@PlanID)
union
select User_ID from Base_UserRole where Roles_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID =@PlanID)
) and deletemark=1),completecount=(
--完成人数-
select count(*) from Base_UserInfo where deletemark=1  and user_ID in (select User_ID from PRINOVIO_Credit   where User_ID in( select User_ID from Base_UserInfoUserGroup where UserGroup_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID =@PlanID) union select User_ID from Base_StaffOrganize where Organization_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID =@PlanID) union select User_ID from Base_UserRole where Roles_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID =@PlanID) ) and deletemark=1 and (CreditExplain like '%'+@PlanID+'%' or User_ID in (select USER_ID from ( select (select count(*) from PRINOVIO_TrainingPlanCS where planid=@PlanID) 'cc',count(csid) as cscount,user_id from PRINOVIO_Credit where User_ID in(select user_id from Base_UserInfo where deletemark=1 ) and CSID in(select courseware_csid from PRINOVIO_TrainingPlanCS where Planid=@PlanID )group by user_id) AA WHERE  AA.cc=AA.cscount )   ))
),notcount=(
--进行中-
select  count (DISTINCT (aa.User_ID)) as notcount  from (
select User_ID from Base_UserInfoUserGroup where UserGroup_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID =@PlanID )
union
select User_ID from Base_StaffOrganize where Organization_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID =@PlanID)
union
select User_ID from Base_UserRole where Roles_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID =@PlanID)

) as aa left join  PRINOVIO_Schedule as bb on aa.User_ID=bb.User_ID 
where Courseware_CsID  in (select Courseware_CsID from PRINOVIO_TrainingPlanCS where PlanID=@PlanID) )");
            SqlParam[] parameters = {
					new SqlParam("@PlanID", planid)
			};
            return idb.GetDataTableBySQL(strSql, parameters);
        }
        /// <summary>
        /// 查询总进度
        /// </summary>
        /// <param name="planid"></param>
        /// <returns></returns>
        public int getsumjindu(string planid)
        {
            
            StringBuilder strSql = new StringBuilder();
            // Total courseware_sumdate of the plan's courseware. A null planid throws
            // NullReferenceException at Trim.
            strSql.Append("select sum(courseware_sumdate) from dbo.PRINOVIO_Courseware where courseware_csid in ( select courseware_csid from dbo.PRINOVIO_TrainingPlanCS where planid=@PlanID)");
            SqlParam[] parameters = {
					new SqlParam("@PlanID", planid.Trim())
			};
            // The trimmed planid is bound to the parameter, while the untrimmed planid goes to the
            // helper as an extra argument.
            return Convert.ToInt32(idb.GetObjectValue(strSql, parameters, "ADOTKS_TrainingPlangetsumjindu", planid));
        }
        /// <summary>
        /// 条件查询 
        /// </summary>
        /// <param name="sqlwhere"></param>
        /// <returns></returns>
        public List<PRINOVIO_TrainingPlan> GetAll(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // sqlwhere is appended directly after deletemark=1 with no separator, so it must begin
            // with a space and a connective such as " and ...", or be empty.
            strSql.Append("select * from PRINOVIO_TrainingPlan where  deletemark=1" + sqlwhere);
            return idb.GetDataListBySQL<PRINOVIO_TrainingPlan>(strSql);
        }
        /// <summary>
        /// 培训计划人员管理分页
        /// </summary>
        /// <param name="planid"></param>
        /// <returns></returns>
        public DataTable GetPlanExamList(string planid, int pageindex, int pagesize, ref int count,string creditsqlwhere,string usersqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Lists live users assigned to the plan through organizations, groups, roles or
            // directly by PUserClassID. credit sums the user's credits for plan courseware,
            // filtered further by creditsqlwhere. examcount counts the user's results for the exam
            // whose ID equals the plan's PlanAssessment. Both fragments are inserted as raw SQL
            // and must start with " and ...", or be empty.
            strSql.Append("select User_ID,User_Name ,User_Account,(select isnull(sum(credit),0) from  PRINOVIO_Credit where PRINOVIO_Credit.User_ID= Base_UserInfo.User_ID " + creditsqlwhere + " and CSID in(select  Courseware_CsID from PRINOVIO_TrainingPlanCS where PlanID=@PlanID)) as credit,(select count(*) from PRINOVIO_Result where  Result_ResultToMember=user_id and Result_ExamId in(select PlanAssessment from PRINOVIO_TrainingPlan where PlanID=@PlanID)) as examcount,Phone,province ,city ,area  from Base_UserInfo where Base_UserInfo.User_ID in( select user_id from Base_StaffOrganize where Organization_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID=@PlanID) union  select user_id from Base_UserInfoUserGroup where  UserGroup_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID=@PlanID) union  select user_id from Base_UserRole where Roles_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID=@PlanID) union select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID=@PlanID) and deletemark=1 "+usersqlwhere);
            SqlParam[] parameters = {
					new SqlParam("@PlanID", planid)
			};
            // Pages by credit descending and returns the total number of matching users through
            // count.
            return idb.GetPageList(strSql.ToString(), parameters, "credit", "desc", pageindex, pagesize, ref count);
        }
		#endregion  BasicMethod
		#endregion  BasicMethod
	}
}
