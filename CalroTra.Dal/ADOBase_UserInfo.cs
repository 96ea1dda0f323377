/*
 * Builds SQL Server statements as text for the user table and its link tables for organizations,
 * roles and groups, plus exam, credit and login tables, and runs them through one IDbHelper held
 * by each instance. Values such as IDs and dates are bound as SqlParam entries, but several
 * methods paste caller-supplied SQL fragments (conditions, TOP sizes, ID lists, extra columns)
 * straight into the statement text. A row is treated as active when DeleteMark is 1. Delete writes
 * 0, and UpdShenHe can write any number, such as 2, which GetAllUser and GetUserInfoByZDY still
 * list. The methods share no state besides the helper, so they can be called in any order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using RM.Common.DotNetCode;
using RM.DataBase;
using CalroTra.Models;
namespace CalroTra.Dal
{

    /// <summary>
    /// 用户信息表
    /// </summary>
    public class ADOBase_UserInfo
    {
        /// <summary>
        /// One helper per instance, created with an empty string argument and used by every method
        /// below.
        /// </summary>
        IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="base_UserInfo"></param>
        /// <returns></returns>
        public int Add(Base_UserInfo base_UserInfo)
        {
            // The INSERT names eighteen columns in the same order as the value list and the
            // parameter array. The Modify columns, Start_date, End_date and Phone are not part of
            // it.
            StringBuilder sb = new StringBuilder();
            sb.Append("INSERT INTO Base_UserInfo (");
            sb.Append(
                    "User_ID,User_Code,User_Account,User_Pwd,User_Name,User_Sex,Title,Email,Theme,Question,AnswerQuestion,DeleteMark,CreateDate,CreateUserId,CreateUserName,User_Remark,User_RoleType,User_Photo"
               );
            sb.Append(") VALUES (");
            sb.Append(
                    "@User_ID,@User_Code,@User_Account,@User_Pwd,@User_Name,@User_Sex,@Title,@Email,@Theme,@Question,@AnswerQuestion,@DeleteMark,@CreateDate,@CreateUserId,@CreateUserName,@User_Remark,@User_RoleType,@User_Photo"
               );
            sb.Append(") ");

            // Each placeholder in the statement needs a matching entry here, so adding a column
            // means editing the column list, the value list and this array together.
            SqlParam[] sps = new SqlParam[]
                    { 
                        new SqlParam("@User_ID", base_UserInfo. User_ID),
                        new SqlParam("@User_Code", base_UserInfo. User_Code),
                        new SqlParam("@User_Account", base_UserInfo. User_Account),
                        new SqlParam("@User_Pwd", base_UserInfo. User_Pwd),
                        new SqlParam("@User_Name", base_UserInfo. User_Name),
                        new SqlParam("@User_Sex", base_UserInfo. User_Sex),
                        new SqlParam("@Title", base_UserInfo. Title),
                        new SqlParam("@Email", base_UserInfo. Email),
                        new SqlParam("@Theme", base_UserInfo. Theme),
                        new SqlParam("@Question", base_UserInfo. Question),
                        new SqlParam("@AnswerQuestion", base_UserInfo. AnswerQuestion),
                        new SqlParam("@DeleteMark", base_UserInfo. DeleteMark),
                        new SqlParam("@CreateDate", base_UserInfo. CreateDate),
                        new SqlParam("@CreateUserId", base_UserInfo. CreateUserId),
                        new SqlParam("@CreateUserName", base_UserInfo. CreateUserName),
                        new SqlParam("@User_Remark", base_UserInfo. User_Remark),
                        new SqlParam("@User_RoleType", base_UserInfo. User_RoleType),
                        new SqlParam("@User_Photo", base_UserInfo.User_Photo)
                    };
            // Returns whatever integer ExecuteBySql reports for the statement.
            return idb.ExecuteBySql(sb, sps);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="base_UserInfo"></param>
        /// <returns></returns>
        public int Update(Base_UserInfo base_UserInfo)
        {
            // Overwrites every listed column, including the Create fields and End_date, so the
            // caller must pass a fully loaded model. A property left at its default is written
            // over the stored value. Start_date and Phone are not touched here.
            StringBuilder sb = new StringBuilder();
            sb.Append("UPDATE Base_UserInfo SET ");
            sb.Append("User_Code=@User_Code,User_Account=@User_Account,User_Pwd=@User_Pwd,User_Name=@User_Name,User_Sex=@User_Sex,Title=@Title,Email=@Email,Theme=@Theme,Question=@Question,AnswerQuestion=@AnswerQuestion,DeleteMark=@DeleteMark,CreateDate=@CreateDate,CreateUserId=@CreateUserId,CreateUserName=@CreateUserName,ModifyDate=@ModifyDate,ModifyUserId=@ModifyUserId,ModifyUserName=@ModifyUserName,User_Remark=@User_Remark,User_RoleType=@User_RoleType,User_Photo=@User_Photo,End_date=@End_date");
            // User_ID is used only to find the row and is never changed. If no row has that ID,
            // nothing is written.
            sb.Append(" WHERE User_ID=@User_ID ");

            // Twenty-two parameters: the twenty-one SET columns plus the key used in the WHERE
            // clause.
            SqlParam[] sps = new SqlParam[]
                        { 
                            new SqlParam("@User_ID", base_UserInfo. User_ID),
                            new SqlParam("@User_Code", base_UserInfo. User_Code),
                            new SqlParam("@User_Account", base_UserInfo. User_Account),
                            new SqlParam("@User_Pwd", base_UserInfo. User_Pwd),
                            new SqlParam("@User_Name", base_UserInfo. User_Name),
                            new SqlParam("@User_Sex", base_UserInfo. User_Sex),
                            new SqlParam("@Title", base_UserInfo. Title),
                            new SqlParam("@Email", base_UserInfo. Email),
                            new SqlParam("@Theme", base_UserInfo. Theme),
                            new SqlParam("@Question", base_UserInfo. Question),
                            new SqlParam("@AnswerQuestion", base_UserInfo. AnswerQuestion),
                            new SqlParam("@DeleteMark", base_UserInfo. DeleteMark),
                            new SqlParam("@CreateDate", base_UserInfo. CreateDate),
                            new SqlParam("@CreateUserId", base_UserInfo. CreateUserId),
                            new SqlParam("@CreateUserName", base_UserInfo. CreateUserName),
                            new SqlParam("@ModifyDate", base_UserInfo. ModifyDate),
                            new SqlParam("@ModifyUserId", base_UserInfo. ModifyUserId),
                            new SqlParam("@ModifyUserName", base_UserInfo. ModifyUserName),
                            new SqlParam("@User_Remark", base_UserInfo. User_Remark),
                            new SqlParam("@User_RoleType", base_UserInfo. User_RoleType),
                            new SqlParam("@User_Photo", base_UserInfo.User_Photo),
                            new SqlParam("@End_date", base_UserInfo.End_date)   

                        };
            return idb.ExecuteBySql(sb, sps);
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        public int Delete(string user_ID)
        {
            // Soft delete: the row stays and its DeleteMark becomes 0. Readers that require
            // DeleteMark=1 stop returning the user, and so does GetUserInfoByZDY because it
            // requires deletemark!=0. GetByKey2, GetUserByOrg and the unfiltered Base_UserInfo
            // reader still return it.
            StringBuilder sb = new StringBuilder();

            sb.Append("update  Base_UserInfo set deletemark=0 ");
            sb.Append(" WHERE  User_ID=@User_ID ");

            SqlParam[] sps = new SqlParam[]
                        { 
                            new SqlParam("@User_ID", user_ID)   
                        };
            return idb.ExecuteBySql(sb, sps);
        }

        /// <summary>
        ///  根据键值取Model
        /// </summary>
        /// <param name="user_ID"></param>
        /// <returns></returns>
        public Base_UserInfo GetByKey(string user_ID)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT  * ");
            // DeleteMark=1 limits the lookup to active users, so a soft-deleted ID behaves like an
            // unknown one.
            sb.Append(" FROM Base_UserInfo WHERE DeleteMark=1  AND User_ID=@User_ID ");

            SqlParam[] sps = new SqlParam[]
                        { 
                            new SqlParam("@User_ID", user_ID)    
                        };
            // This reader passes a fixed name and the key as the two trailing helper arguments.
            // The other readers in this class pass empty strings there.
            IList modelList = idb.GetDataListBySQL<Base_UserInfo>(sb, sps, "ADOBase_UserInfoGetByKey", user_ID);
            // Only the first row is used. An unknown or inactive ID yields null rather than an
            // exception, so callers must check for null.
            if (modelList.Count > 0)
            {
                return (Base_UserInfo)modelList[0];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        ///  根据键值取Model
        /// </summary>
        /// <param name="user_ID"></param>
        /// <returns></returns>
        public Base_UserInfo GetByKey2(string user_ID)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT  * ");
            // Same lookup as GetByKey but without the DeleteMark filter, so a user whose mark is 0
            // or 2 is still returned.
            sb.Append(" FROM Base_UserInfo WHERE User_ID=@User_ID ");

            SqlParam[] sps = new SqlParam[]
                        { 
                            new SqlParam("@User_ID", user_ID)    
                        };
            IList modelList = idb.GetDataListBySQL<Base_UserInfo>(sb, sps, "", "");
            if (modelList.Count > 0)
            {
                return (Base_UserInfo)modelList[0];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// ~~~~~~~~~~~导出用户信息~~~~~~~~~~~~~
        /// </summary>
        /// <returns></returns>
            public IList Base_UserGroup()
        {
            StringBuilder sb = new StringBuilder();

            // Reads the whole group table with no condition and no parameters.
            sb.Append("select * from dbo.Base_UserGroup");
            return idb.GetDataListBySQL<Base_UserInfo>(sb, "", "");
        }
            public IList Base_UserInfo()
            {
                StringBuilder sb = new StringBuilder();

                // Every user row, whatever its DeleteMark.
                sb.Append("select * from dbo.Base_UserInfo");
                return idb.GetDataListBySQL<Base_UserInfo>(sb, "", "");
            }
            public IList Base_Organization()
            {
                StringBuilder sb = new StringBuilder();

                // Only organizations whose DeleteMark is 1.
                sb.Append("select * from dbo.Base_Organization where deletemark=1");
                return idb.GetDataListBySQL<Base_UserInfo>(sb, "", "");
            }
            public DataTable Base_OrganizationData(string sqlwhere)
            {
                StringBuilder sb = new StringBuilder();

                // sqlwhere is appended after 'deletemark=1 ' as raw SQL, so a non-empty value must
                // start with a conjunction such as 'and ...'. An empty string returns every active
                // organization as a DataTable.
                sb.Append("select * from dbo.Base_Organization where deletemark=1 "+ sqlwhere);
                return idb.GetDataTableBySQL(sb, "", "");
            }
            public IList Base_StaffOrganize()
            {
                StringBuilder sb = new StringBuilder();

                // Every staff-organization link row, unfiltered.
                sb.Append("select * from dbo.Base_StaffOrganize");
                return idb.GetDataListBySQL<Base_UserInfo>(sb, "", "");
            }
            public IList Base_UserRole()
            {
                StringBuilder sb = new StringBuilder();

                // Every user-role link row, unfiltered.
                sb.Append("select * from dbo.Base_UserRole");
                return idb.GetDataListBySQL<Base_UserInfo>(sb, "", "");
            }
            public IList Base_UserInfoUserGroup()
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("SELECT  * ");
                // Returns active users only (DeleteMark=1). These are the same rows GetAll gives
                // for an empty condition.
                sb.Append(" FROM Base_UserInfo WHERE DeleteMark=1 ");
                return idb.GetDataListBySQL<Base_UserInfo>(sb, "", "");
            }
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <returns></returns>

            public List<Base_UserInfo> GetAll(int size, string sqlwhere)
            {
                StringBuilder sb = new StringBuilder();

                // size is concatenated into TOP, so size 10 gives 'select top 10 * ...'. There is
                // no ORDER BY, so the server decides which rows come back. sqlwhere follows
                // 'deletemark=1' with no space between them, so it must begin with a space.
                sb.Append("select top "+size+" * from Base_UserInfo where deletemark=1"+sqlwhere);
                return idb.GetDataListBySQL<Base_UserInfo>(sb, "", "");
            }
            /// <summary>
            /// 主页显示老师个人信息
            /// </summary>
            /// <param name="userid"></param>
            /// <param name="role"></param>
            /// <returns></returns>
            public DataTable GetTeaInfo(string userid,string role)
            {
                StringBuilder sb = new StringBuilder();
                // Role "1" selects the wide variant, where the exam plan, paper, training plan and
                // courseware counts cover all active rows and STUcount counts every active user of
                // role type 3. Any other role value scopes those counts to rows owned by userid.
                if (role == "1")
                {
                    // In both variants, Inter, strat and Evalcount depend on userid. They give the
                    // interactions on that user's coursewares, the average star rating addressed
                    // to the user, and the number of such ratings. avg yields NULL when there are
                    // no ratings.
                    sb.Append("select User_Name,User_Id,(select count(*) from PRINOVIO_Interacts where Interacts_CsId in(select Courseware_CsID from PRINOVIO_Courseware where (Courseware_CsTeacherId=@userid and deletemark=1)) and deletemark=1) as Inter,(select avg(Evaluation_Star)  from PRINOVIO_Evaluation where Evaluation_TCID=@userid and deletemark=1) as strat, (select count(*) from PRINOVIO_Evaluation where Evaluation_TCID=@userid and deletemark=1) as Evalcount,(select count(*) from PRINOVIO_ExamPlan where deletemark=1) as ExamCount, (select count(*) from PRINOVIO_ExaminationPaper where deletemark=1) as EPcount,(select count(*) from PRINOVIO_TrainingPlan where deletemark=1) as TPcount,(select count(*) from PRINOVIO_Courseware where deletemark=1) as CWcount,(select count (*) from Base_UserInfo where deletemark=1 and User_RoleType='3' ) as  STUcount from Base_UserInfo where deletemark=1  and user_id=@userid");
                }
                else
                {
                    // Here STUcount counts active role-3 users attached to any organization the
                    // given user belongs to. The outer FROM returns a row only when userid is an
                    // active user, so an unknown or inactive user gives an empty table.
                    sb.Append("select User_Name,User_Id,(select count(*) from PRINOVIO_Interacts where Interacts_CsId in(select Courseware_CsID from PRINOVIO_Courseware where (Courseware_CsTeacherId=@userid and deletemark=1)) and deletemark=1) as Inter,(select avg(Evaluation_Star)  from PRINOVIO_Evaluation where Evaluation_TCID=@userid and deletemark=1) as strat, (select count(*) from PRINOVIO_Evaluation where Evaluation_TCID=@userid and deletemark=1) as Evalcount,(select count(*) from PRINOVIO_ExamPlan where  ExamPlan_UserId=@userid and deletemark=1) as ExamCount, (select count(*) from PRINOVIO_ExaminationPaper where  Examination_UserID=@userid and deletemark=1) as EPcount,(select count(*) from PRINOVIO_TrainingPlan where  User_ID=@userid and deletemark=1) as TPcount,(select count(*) from PRINOVIO_Courseware where  Courseware_CsTeacherId=@userid and deletemark=1) as CWcount,(select count (*) from Base_UserInfo where deletemark=1 and user_id in (select User_ID from Base_StaffOrganize where  Organization_ID in(select Organization_ID from Base_StaffOrganize where User_ID =@userid) and User_RoleType='3' and deletemark=1)) as  STUcount from Base_UserInfo where deletemark=1  and user_id=@userid");
                }
                // The single @userid parameter serves every occurrence in whichever statement was
                // chosen.
                SqlParam[] sps = new SqlParam[]
                        { 
                            new SqlParam("@userid", userid)    
                        };
                // The result has at most one row, with the columns User_Name, User_Id, Inter,
                // strat, Evalcount, ExamCount, EPcount, TPcount, CWcount and STUcount.
                return idb.GetDataTableBySQL(sb, sps, "", "");

            }
            /// <summary>
            /// 主页个人所属部门
            /// </summary>
            /// <param name="userid"></param>
            /// <returns></returns>
            public DataTable GetPersonOrganization(string userid)
            {
                StringBuilder sb = new StringBuilder();
                // Returns every active organization the user is linked to through the
                // staff-organization table, so a user in two departments gives two rows.
                sb.Append("select * from Base_Organization where Organization_ID in(select Organization_ID from Base_StaffOrganize where User_id=@userid ) and deletemark=1");
                SqlParam[] sps = new SqlParam[]
                        { 
                            new SqlParam("@userid", userid)    
                        };
                return idb.GetDataTableBySQL(sb, sps, "", "");
            }
            /// <summary>
            /// 主页个人统计信息
            /// </summary>
            /// <returns></returns>
            public DataTable GetPersonData(string userid, string orgid)
            {
                StringBuilder sb = new StringBuilder();
                // A SELECT with no FROM clause, so it always yields exactly one row of six scalar
                // counts. These are students (role type 3) and teachers (role type 2) in the
                // organization, coursewares, exam papers, training plans and exam plans owned by
                // its members. The courseware and paper counts also take in items granted to
                // userid through the rights table, with status 0 for coursewares and status 1 for
                // papers.
                sb.Append(@"select stucount=(select count(*) from Base_UserInfo where User_ID in(select User_ID from Base_StaffOrganize where Organization_ID=@orgid) and deletemark=1 and User_RoleType=3 ),"
                        + "teacount=(select count(*) from Base_UserInfo where User_ID in(select User_ID from Base_StaffOrganize where Organization_ID=@orgid) and deletemark=1 and User_RoleType=2),"
                        + "cscount=(SELECT COUNT(*) FROM PRINOVIO_COURSEWARE WHERE DELETEMARK=1 AND PRINOVIO_Courseware.Courseware_CsTeacherId IN (select user_id from Base_StaffOrganize where Organization_ID =@orgid ) or Courseware_CsID IN( select CEId from PRINOVIO_UserRightCE where  User_ID=@userid and status=0)),"
                        + "excount=(SELECT COUNT(*) FROM PRINOVIO_ExaminationPaper "
                        + " INNER JOIN PRINOVIO_ExaminationType ON PRINOVIO_ExaminationType.ExaminationType_EtId=[PRINOVIO_ExaminationPaper].[Examination_EpTypeId]"
                        + ""
                        + " LEFT JOIN PRINOVIO_ExamType ON PRINOVIO_ExaminationPaper.Examination_ExamType=PRINOVIO_ExamType.ExamTypeId "
                        + " WHERE [PRINOVIO_ExaminationPaper].[DELETEMARK]=1 AND [PRINOVIO_ExaminationType].[DELETEMARK]=1 AND PRINOVIO_ExaminationPaper.Examination_UserID IN ( select user_id from Base_StaffOrganize where Organization_ID =@orgid) or Examination_EpId IN( select CEId from PRINOVIO_UserRightCE where  User_ID=@userid and status=1) AND Examination_TypeName<>'问卷' AND Examination_ExamTypeId<>'72f6cd82-430c-493b-baf2-b3fab2ab4d62'),"
                        + "tpcount=(select count(*) from PRINOVIO_TrainingPlan WHERE DeleteMark=1 AND User_ID IN (select user_id from Base_StaffOrganize where Organization_ID =@orgid)),"
                        + "epcount=(SELECT COUNT(*) FROM [PRINOVIO_ExamPlan] WHERE [DeleteMark]=1  AND PRINOVIO_ExamPlan.ExamPlan_UserId IN (select user_id from Base_StaffOrganize where Organization_ID =@orgid) )");
                // Both names must match the @orgid and @userid placeholders used in the statement
                // above.
                SqlParam[] sps = new SqlParam[]
                        { 
                            new SqlParam("@orgid", orgid),
                            new SqlParam("@userid", userid)
                        };
                // The single row holds the columns stucount, teacount, cscount, excount, tpcount
                // and epcount.
                return idb.GetDataTableBySQL(sb, sps, "", "");
            }
            /// <summary>
            /// 主页学分统计
            /// </summary>
            /// <param name="size"></param>
            /// <param name="start"></param>
            /// <param name="end"></param>
            /// <param name="orgid"></param>
            /// <returns></returns>
            public DataTable GetDataMapCredit(int size, DateTime start, DateTime end, string orgid)
            {
                StringBuilder sb = new StringBuilder();
                // Sums credit per calendar day. Style 120 formats the date as yyyy-mm-dd hh:mi:ss,
                // and nvarchar(10) keeps only the date part, so entries at 09:00 and 17:30 on one
                // day merge into one row. Days are sorted newest first and TOP size keeps the most
                // recent ones; size 7 returns at most seven day rows.
                sb.Append(@"select top " + size + " sum(credit) as credit,convert(nvarchar(10),PRINOVIO_Credit.Credit_date,120) as creditdate from PRINOVIO_Credit where deletemark=1 and User_ID "
                        + "in(select user_id from Base_StaffOrganize where Organization_ID =@orgid) and Credit_date between @start and @end group by convert(nvarchar(10),PRINOVIO_Credit.Credit_date,120) order by convert(nvarchar(10),PRINOVIO_Credit.Credit_date,120) desc");
                // BETWEEN includes both ends. If @end carries a midnight time, entries later on
                // that last day fall outside the range.
                SqlParam[] sps = new SqlParam[]
                        { 
                            new SqlParam("@orgid", orgid),
                            new SqlParam("@start", start),
                            new SqlParam("@end", end)
                        };
                return idb.GetDataTableBySQL(sb, sps, "", "");
            }
            /// <summary>
            /// 主页登录统计
            /// </summary>
            /// <param name="size"></param>
            /// <param name="start"></param>
            /// <param name="end"></param>
            /// <param name="orgid"></param>
            /// <returns></returns>
            public DataTable GetDataMapLog(int size, DateTime start, DateTime end, string orgid)
            {
                StringBuilder sb = new StringBuilder();
                // Counts distinct accounts per day, so one account logging in three times on a day
                // counts once. Users are tied to the organization through their account name,
                // because the login table is keyed by account rather than by user ID.
                sb.Append("select top " + size + " count(distinct user_Account) as logaccount,convert(nvarchar(10),SYS_LOGINLOG_TIME,120) as logdate from Base_SysLoginlog where user_Account "
                        + "in (select user_Account from Base_UserInfo where user_id in (select user_id from Base_StaffOrganize where Organization_ID =@orgid)) and SYS_LOGINLOG_TIME between  @start and @end group by convert(nvarchar(10),SYS_LOGINLOG_TIME,120) order by convert(nvarchar(10),SYS_LOGINLOG_TIME,120) desc");
                SqlParam[] sps = new SqlParam[]
                        { 
                            new SqlParam("@orgid", orgid),
                            new SqlParam("@start", start),
                            new SqlParam("@end", end)
                        };
                return idb.GetDataTableBySQL(sb, sps, "", "");
            }
            /// <summary>
            /// 根据编号统计用户数
            /// </summary>
            /// <param name="code"></param>
            /// <returns></returns>
            public int GetCode(string code)
            {
                StringBuilder sb = new StringBuilder();
                // Counts only active users with this code. A soft-deleted user's code is not
                // counted, so it can be reused.
                sb.Append("select count(*) from Base_UserInfo where deletemark=1 and  User_Code=@User_Code");
                SqlParam[] sps = new SqlParam[]
                        { 
                            new SqlParam("@User_Code", code)
                        };
                DataTable dt = idb.GetDataTableBySQL(sb, sps, "", "");
                // Reads the single scalar cell. A null table or a table with no rows gives 0.
                return dt != null && dt.Rows.Count > 0 ? Convert.ToInt32(dt.Rows[0][0]) : 0;
            }
            /// <summary>
            /// Links a user to a role by inserting one row keyed by a fresh GUID. The user is
            /// recorded as its own creator, with an empty creator name. Calling it twice with the
            /// same pair adds a second row, since nothing here checks for an existing link.
            /// </summary>
            public int AddBase_UserRoleByUserID(string user_id, string key)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Insert into Base_UserRole(");
                sb.Append("UserRole_ID,User_ID,Roles_ID,CreateUserId,CreateUserName");
                sb.Append(")Values(");
                sb.Append("@UserRole_ID,@User_ID,@Roles_ID,@CreateUserId,@CreateUserName)");

                SqlParam[] sps = new SqlParam[]
                    {
                        new SqlParam("@UserRole_ID",CommonHelper.GetGuid),
                        new SqlParam("@User_ID",user_id),
                        new SqlParam("@Roles_ID",key),
                        new SqlParam("@CreateUserId",user_id),
                        new SqlParam("@CreateUserName",""),
                    };
                // The generated link ID is not returned; only ExecuteBySql's integer is.
                return idb.ExecuteBySql(sb, sps);


            }
            /// <summary>
            /// Same pattern as AddBase_UserRoleByUserID, but links the user to an organization.
            /// These rows are what the department, statistics and exam-plan membership queries
            /// below join against.
            /// </summary>
            public int AddBase_UserStaffOrganize(string user_id, string key)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Insert into Base_StaffOrganize(");
                sb.Append("StaffOrganize_Id,User_ID,Organization_ID,CreateUserId,CreateUserName");
                sb.Append(")Values(");
                sb.Append("@StaffOrganize_Id,@User_ID,@Organization_ID,@CreateUserId,@CreateUserName)");

                SqlParam[] sps = new SqlParam[]
                    {
                        new SqlParam("@StaffOrganize_Id", CommonHelper.GetGuid),
                        new SqlParam("@User_ID",user_id),
                        new SqlParam("@Organization_ID", key),
                        new SqlParam("@CreateUserId",user_id) ,
                        new SqlParam(    "@CreateUserName","" )   
                    };
                return idb.ExecuteBySql(sb, sps);


            }
            /// <summary>
            /// Same pattern for user groups. GetExamPlanUserList and the exam-plan score queries
            /// read these rows when deciding plan membership.
            /// </summary>
            public int AddBase_UserInfoUserGroup(string user_id, string key)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Insert into Base_UserInfoUserGroup(");
                sb.Append("UserInfoUserGroup_ID,User_ID,UserGroup_ID,CreateUserId,CreateUserName");
                sb.Append(")Values(");
                sb.Append("@UserInfoUserGroup_ID,@User_ID,@UserGroup_ID,@CreateUserId,@CreateUserName)");

                SqlParam[] sps = new SqlParam[]
                    {
                        new SqlParam("@UserInfoUserGroup_ID", CommonHelper.GetGuid),
                        new SqlParam("@User_ID",user_id),
                        new SqlParam("@UserGroup_ID", key),
                        new SqlParam("@CreateUserId",user_id)  ,
                        new SqlParam("@CreateUserName","")     
                    };
                return idb.ExecuteBySql(sb, sps);

            }
            public int UpdateUserSetPhone(string phone, string id)
            {
                StringBuilder sb = new StringBuilder();
                // Writes only the Phone column, which Add and Update never set. DeleteMark is not
                // checked, so a soft-deleted user's phone can still be changed, and an unknown ID
                // changes nothing.
                sb.Append("update Base_UserInfo set Phone=@Phone where User_ID=@User_ID ");
                SqlParam[] sps = new SqlParam[]
                    {
                        new SqlParam("@Phone", phone),
                        new SqlParam("@User_ID", id)
                    };
                return idb.ExecuteBySql(sb, sps);
            }
            /// <summary>
            /// 获取列表
            /// </summary>
            /// <param name="sqlwhere"></param>
            /// <returns></returns>
            public List<Base_UserInfo> GetAll(string sqlwhere)
            {
                StringBuilder sb = new StringBuilder();

                // Unpaged form with no TOP. sqlwhere needs a leading space because none follows
                // 'deletemark=1'.
                sb.Append("select * from Base_UserInfo where deletemark=1" + sqlwhere);
                return idb.GetDataListBySQL<Base_UserInfo>(sb, "", "");
            }
            /// <summary>
            /// 分页
            /// </summary>
            /// <param name="sqlwhere"></param>
            /// <param name="orderfile"></param>
            /// <param name="ordertype"></param>
            /// <param name="pageIndex"></param>
            /// <param name="pageSize"></param>
            /// <param name="count"></param>
            /// <returns></returns>
            public List<Base_UserInfo> GetAll(string sqlwhere, string orderfile, string ordertype, int pageIndex, int pageSize, ref int count)
            {
                StringBuilder sb = new StringBuilder();
                // The query text goes to GetPageList with a null parameter array, so any values
                // must already be written into sqlwhere. The sort column, direction, page index
                // and size are passed separately, and count is passed by reference for the helper
                // to fill.
                sb.Append("select * from Base_UserInfo  where deletemark=1 " + sqlwhere);
                return idb.GetPageList<Base_UserInfo>(sb.ToString(), null, orderfile, ordertype, pageIndex, pageSize, ref count, "", "");
            }
            /// <summary>
            /// 分页
            /// </summary>
            /// <param name="sqlwhere"></param>
            /// <param name="orderfile"></param>
            /// <param name="ordertype"></param>
            /// <param name="pageIndex"></param>
            /// <param name="count"></param>
            /// <returns></returns>
            public List<Base_UserInfo> GetAll(string sqlwhere, string orderfile, string ordertype, int pageIndex, ref int count)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("select * from Base_UserInfo  where deletemark=1 " + sqlwhere);
                // Same as the paged overload, with the page size fixed at 1000.
                return idb.GetPageList<Base_UserInfo>(sb.ToString(), null, orderfile, ordertype, pageIndex, 1000, ref count, "", "");
            }
            /// <summary>
            /// 根据考试计划获取管理员列表
            /// </summary>
            /// <param name="planid"></param>
            /// <returns></returns>
            public IList GetExamPlanUserList(string planid)
            {
                StringBuilder sb = new StringBuilder();
                // Plan members are resolved from ExamPlanUsers_ClassId values, which may name a
                // user group, an organization or a role. The UNIONs merge those three sources and
                // drop duplicate IDs.
                sb.Append("select * from Base_UserInfo  where deletemark=1 "
                        + " and User_ID  in(SELECT User_ID  AS ID FROM dbo.Base_UserInfoUserGroup where USERGROUP_ID in"
                        + "(SELECT ExamPlanUsers_ClassId FROM dbo.PRINOVIO_ExamPlanUsers WHERE ExamPlanUsers_PlanId=@planid) union SELECT [USER_ID] AS ID FROM dbo.Base_StaffOrganize where Organization_ID in (SELECT ExamPlanUsers_ClassId "
                        + "FROM  dbo.PRINOVIO_ExamPlanUsers WHERE ExamPlanUsers_PlanId=@planid)"
                        + " " 
                        + " UNION"
                        + " "
                        + " SELECT [USER_ID] as ID FROM dbo.Base_UserRole where Roles_ID IN (SELECT ExamPlanUsers_ClassId "
                        + "FROM dbo.PRINOVIO_ExamPlanUsers WHERE ExamPlanUsers_PlanId=@planid) )");
                // The second UNION adds users whose own User_ID is stored as a ClassId, so a plan
                // can list individuals directly. Both halves select the same columns from
                // Base_UserInfo, so a user found both ways appears once.
                sb.Append(" union"
                        + " select * from Base_UserInfo where deletemark=1 and User_ID  in(SELECT ExamPlanUsers_ClassId FROM PRINOVIO_ExamPlanUsers where examplanusers_planid=@planid )");
                // One @planid parameter serves all four subqueries that reference it.
                SqlParam[] sps = new SqlParam[]
                        { 
                            new SqlParam("@planid", planid)
                        };
                return idb.GetDataListBySQL<Base_UserInfo>(sb, sps, "", "");
            }
            /// <summary>
            /// 报告答题
            /// </summary>
            /// <param name="examid"></param>
            /// <param name="planid"></param>
            /// <param name="state"></param>
            /// <returns></returns>
            public IList GetResultPlanUserList(string examid,string planid,string state)
            {
                StringBuilder sb = new StringBuilder();
                // Keeps users who have a result in the given state for this exam and plan, created
                // since the start of today. convert(varchar(10), getdate(), 120) yields today's
                // date text with no time, which compares as midnight.
                sb.Append("select * from Base_UserInfo where deletemark=1 and User_ID in( select Result_ResultToMember from PRINOVIO_Result where  Result_State=@state and Result_ExamId=@examid and Result_ExamPlanId=@planid and Result_CreateDate>=  convert(varchar(10),getdate(),120)  )");
                SqlParam[] sps = new SqlParam[]
                        { 
                            new SqlParam("@state", state),
                            new SqlParam("@examid", examid),
                            new SqlParam("@planid", planid)
                        };
                return idb.GetDataListBySQL<Base_UserInfo>(sb, sps, "", "");
            }
            /// <summary>
            /// 根据账号统计用户数
            /// </summary>
            /// <param name="UserAccount"></param>
            /// <returns></returns>
            public int GetUserAccount(string UserAccount)
            {
                StringBuilder sb = new StringBuilder();
                // Counts every row with this account, soft-deleted ones included, unlike GetCode.
                // An account therefore stays taken after Delete.
                sb.Append("select count(*) from Base_UserInfo where User_Account=@User_Account");
                SqlParam[] sps = new SqlParam[]
                        { 
                            new SqlParam("@User_Account", UserAccount)
                        };
                DataTable dt = idb.GetDataTableBySQL(sb, sps, "", "");
                // A null table or a table with no rows gives 0.
                return dt != null && dt.Rows.Count > 0 ? Convert.ToInt32(dt.Rows[0][0]) : 0;
            }
            /// <summary>
            /// 根据自定义筛选条件筛选人员
            /// </summary>
            /// <param name="SqlWhere"></param>
            /// <param name="IList_param"></param>
            /// <param name="PageIndex"></param>
            /// <param name="PageSize"></param>
            /// <param name="count"></param>
            /// <returns></returns>
            public IList GetUserInfoByZDY(System.Text.StringBuilder SqlWhere, IList<SqlParam> IList_param, int PageIndex, int PageSize, ref int count)
            {
                StringBuilder sb = new StringBuilder();
                SqlParam[] sps = null;
                // A null parameter list leaves sps null, and that null is passed on. Otherwise the
                // list is copied to an array.
                if (IList_param != null)
                {
                    sps = IList_param.ToArray();
                }

                // Extra attributes come from the append-property table through one correlated
                // subquery per Property_Control_ID, so a user without a stored value gets NULL in
                // that column. The left join lets SqlWhere filter on s.Organization_ID, and the
                // GROUP BY folds the duplicate rows the join creates. SqlWhere sits directly
                // before 'GROUP BY', so a non-empty value must end with a space. deletemark!=0
                // admits marks 1 and 2.
                sb.Append("select U.User_ID,u.Email,U.User_Code,U.User_Name,U.User_Account,U.User_Sex,U.Title,U.DeleteMark,U.User_Remark,U.CreateDate,(select PropertyInstance_Value from Base_AppendPropertyInstance where Property_Control_ID='WorkingDate' and PropertyInstance_Key=U.User_ID) as WorkingDate,(select PropertyInstance_Value from Base_AppendPropertyInstance where Property_Control_ID='DimissionDate' and PropertyInstance_Key=U.User_ID) as DimissionDate,(select PropertyInstance_Value from Base_AppendPropertyInstance where Property_Control_ID='IsDimission' and PropertyInstance_Key=U.User_ID) as IsDimission,(select PropertyInstance_Value from Base_AppendPropertyInstance where Property_Control_ID='NativePlace' and PropertyInstance_Key=U.User_ID) as NativePlace,(select PropertyInstance_Value from Base_AppendPropertyInstance where Property_Control_ID='User_Tel' and PropertyInstance_Key=U.User_ID) as User_Tel from Base_UserInfo as u left join Base_StaffOrganize as s on s.User_ID=u.User_ID where deletemark!=0 " + SqlWhere + "GROUP BY U.User_ID,u.Email,U.User_Code,U.User_Name,U.User_Account,U.User_Sex,U.Title,U.DeleteMark,U.User_Remark,U.CreateDate");
                // Pages are sorted newest first by CreateDate.
                return idb.GetPageList<Base_UserInfo>(sb.ToString(), sps, "CreateDate", "desc", PageIndex, PageSize, ref count, "", "");
            }

            /// <summary>
            /// 获取当前考试当前计划下的用户
            /// 报名情况
            /// </summary>
            /// <param name="classid"></param>
            /// <param name="planid"></param>
            /// <param name="sqlwhere"></param>
            /// <param name="ordertype"></param>
            /// <param name="PageIndex"></param>
            /// <param name="PageSize"></param>
            /// <param name="count"></param>
            public DataTable GetUserExamPlan(string classid, string planid, string sqlwhere, string ordertype, int PageIndex, int PageSize, ref int count)
            {
                StringBuilder sb = new StringBuilder();
                // The outer layer numbers rows by total score, highest first, after the department
                // join appended below.
                sb.Append(" select bbb.*,Organization_ID,row_number() over(order by result desc) as row from ( ");
                // The inner query takes each user's best Result_accuracy per exam, then sums those
                // maxima over the plan's papers. A paper belongs to the plan when its ID occurs
                // inside the plan's ExamPlan_ExamId text (CHARINDEX>0). Best scores of 80 and 90
                // on two papers give a result of 170; a user with no results gets NULL. Members
                // come from the plan's roles, organizations and groups, and sqlwhere must start
                // with 'and'.
                sb.Append(" select province,city,area,User_ID,User_Code,User_Name,User_Account,Title,Email,Phone,result"
                        + " from Base_UserInfo left join (select sum(result_accuracy) as result ,Result_ResultToMember "
                        + " from  ( select  max(Result_accuracy) Result_accuracy ,Result_ResultToMember,result_examid "
                        + " from PRINOVIO_Result  group by result_examid,Result_ResultToMember ) b where result_examid "
                        + "in(select eper.Examination_EpId from PRINOVIO_ExamPlan as eplan left join PRINOVIO_ExaminationPaper as eper  "
                        + "on CHARINDEX(Examination_EpId,ExamPlan_ExamId)>0  where ExamPlan_Id=@planid)"
                        + " group by Result_ResultToMember )as r  on Result_ResultToMember=Base_UserInfo.user_id  where deletemark=1 " + sqlwhere + " and User_ID in(select user_ID from( select User_ID "
                        + " from Base_UserRole where Roles_id in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers where "
                        + "ExamPlanUsers_PlanId=@planid)  union  select User_ID from Base_StaffOrganize where Organization_ID in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers where "
                        + "ExamPlanUsers_PlanId=@planid)  union  select User_ID from Base_UserInfoUserGroup "
                        + "where UserGroup_ID in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers where ExamPlanUsers_PlanId=@planid) )  aa )");
                // classid goes into IN(...) as raw text, so it must be a ready-made list of quoted
                // IDs. A null or empty classid skips the department filter. The left join yields
                // one row per department a user belongs to.
                if (!string.IsNullOrEmpty(classid))
                {
                    sb.Append("  ) bbb left join Base_StaffOrganize bbb2 on  bbb.User_ID=bbb2.User_ID where Organization_ID in(" + classid + ") ");
                }
                else
                {
                    sb.Append("  ) bbb left join Base_StaffOrganize bbb2 on  bbb.User_ID=bbb2.User_ID ");
                }
                // Only @planid is bound here, because classid is already part of the statement
                // text.
                SqlParam[] sps = new SqlParam[]
                        { 
                            new SqlParam("@planid", planid)
                        };
                // Paging sorts on the result column in the caller's direction, separately from the
                // row numbers computed inside the query.
                return idb.GetPageList(sb.ToString(), sps, "result", ordertype, PageIndex, PageSize, ref count, "", "");
            }

            /// <summary>
            /// 获取当前考试当前计划下的用户
            /// 考试
            /// </summary>
            /// <param name="classid"></param>
            /// <param name="planid"></param>
            /// <param name="sqlwhere"></param>
            public DataTable GetUserExamPlanBy(string classid, string planid, string sqlwhere)
            {
                // Same score and membership query as GetUserExamPlan, without paging and without
                // the account and title columns.
                StringBuilder sb = new StringBuilder();
                sb.Append(" select bbb.*,Organization_ID,row_number() over(order by result desc) as row from ( ");
                sb.Append(" select province,city,area,User_ID,User_Code,User_Name,Email,Phone,result"
                        + " from Base_UserInfo left join (select sum(result_accuracy) as result ,Result_ResultToMember "
                        + " from  ( select  max(Result_accuracy) Result_accuracy ,Result_ResultToMember,result_examid "
                        + " from PRINOVIO_Result  group by result_examid,Result_ResultToMember ) b where result_examid "
                        + "in(select eper.Examination_EpId from PRINOVIO_ExamPlan as eplan left join PRINOVIO_ExaminationPaper as eper  "
                        + "on CHARINDEX(Examination_EpId,ExamPlan_ExamId)>0  where ExamPlan_Id=@planid)"
                        + " group by Result_ResultToMember )as r  on Result_ResultToMember=Base_UserInfo.user_id  where deletemark=1 " + sqlwhere + " and User_ID in(select user_ID from( select User_ID "
                        + " from Base_UserRole where Roles_id in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers where "
                        + "ExamPlanUsers_PlanId=@planid)  union  select User_ID from Base_StaffOrganize where Organization_ID in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers where "
                        + "ExamPlanUsers_PlanId=@planid)  union  select User_ID from Base_UserInfoUserGroup "
                        + "where UserGroup_ID in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers where ExamPlanUsers_PlanId=@planid) )  aa )");
                if (!string.IsNullOrEmpty(classid))
                {
                    // Here classid is bound as the single parameter @classid, so IN(@classid)
                    // compares each Organization_ID with the whole string.
                    sb.Append("  ) bbb left join Base_StaffOrganize bbb2 on  bbb.User_ID=bbb2.User_ID where Organization_ID in(@classid) ");
                }
                else
                {
                    sb.Append("  ) bbb left join Base_StaffOrganize bbb2 on  bbb.User_ID=bbb2.User_ID ");
                }
                // @classid is always supplied, even when the chosen branch does not reference it.
                SqlParam[] sps = new SqlParam[]
                        { 
                            new SqlParam("@planid", planid),
                            new SqlParam("@classid", classid)
                        };
                return idb.GetDataTableBySQL(sb, sps, "", "");
            }
            /// <summary>
            /// 获取当前考试当前计划下的用户
            /// 考试-柱状图
            /// </summary>
            /// <param name="planid"></param>
            public DataTable GetUserExamPlanAll(string planid)
            {
                StringBuilder sb = new StringBuilder();
                // Flat form without the derived-table wrapper. The staff-organization join sits in
                // the main FROM, so row_number runs over the joined rows, and a user in two
                // departments takes two row numbers. No department or extra filter is applied.
                sb.Append("select Organization_ID,Base_UserInfo.User_ID,User_Name, province,city,area,User_Code,Email,Phone,result,row_number() over(order by result desc) as row"
                        + " from Base_UserInfo left join "
                        + " (select sum(result_accuracy) as result ,Result_ResultToMember "
                        + " from  ( select  max(Result_accuracy) Result_accuracy ,Result_ResultToMember,result_examid "
                        + " from PRINOVIO_Result  group by result_examid,Result_ResultToMember ) b where result_examid "
                        + "in(select eper.Examination_EpId from PRINOVIO_ExamPlan as eplan left join PRINOVIO_ExaminationPaper as eper  "
                        + "on CHARINDEX(Examination_EpId,ExamPlan_ExamId)>0  where ExamPlan_Id=@planid)"
                        + " group by Result_ResultToMember "
                        + ")as r  on Result_ResultToMember=Base_UserInfo.user_id"
                        + " left join Base_StaffOrganize on Base_UserInfo.User_ID=Base_StaffOrganize.User_ID "
                        + " where deletemark=1  and Base_UserInfo.User_ID in(select aa.User_ID from( select User_ID "
                        + " from Base_UserRole where Roles_id in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers where "
                        + "ExamPlanUsers_PlanId=@planid)  union  select User_ID from Base_StaffOrganize where Organization_ID in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers where "
                        + "ExamPlanUsers_PlanId=@planid)  union  select User_ID from Base_UserInfoUserGroup "
                        + "where UserGroup_ID in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers where ExamPlanUsers_PlanId=@planid) )  aa )");

                SqlParam[] sps = new SqlParam[]
                        { 
                            new SqlParam("@planid", planid)
                        };
                return idb.GetDataTableBySQL(sb, sps, "", "");
            }
            /// <summary>
            /// 获取当前考试当前计划下的用户
            /// 考试-柱状图带条件查询
            /// </summary>
            /// <param name="planid"></param>
            /// <param name="sqlstr"></param>
            public DataTable GetUserExamPlanAll(string planid, string sqlstr)
            {
                StringBuilder sb = new StringBuilder();
                // Same as the one-argument overload, with sqlstr inserted after 'deletemark=1 '.
                // sqlstr must start with 'and', and because both joined tables have a User_ID
                // column, any reference to it must be qualified.
                sb.Append("select Organization_ID,Base_UserInfo.User_ID,User_Name, province,city,area,User_Code,Email,Phone,result,row_number() over(order by result desc) as row"
                        + " from Base_UserInfo left join "
                        + " (select sum(result_accuracy) as result ,Result_ResultToMember "
                        + " from  ( select  max(Result_accuracy) Result_accuracy ,Result_ResultToMember,result_examid "
                        + " from PRINOVIO_Result  group by result_examid,Result_ResultToMember ) b where result_examid "
                        + "in(select eper.Examination_EpId from PRINOVIO_ExamPlan as eplan left join PRINOVIO_ExaminationPaper as eper  "
                        + "on CHARINDEX(Examination_EpId,ExamPlan_ExamId)>0  where ExamPlan_Id=@planid)"
                        + " group by Result_ResultToMember "
                        + ")as r  on Result_ResultToMember=Base_UserInfo.user_id"
                        + " left join Base_StaffOrganize on Base_UserInfo.User_ID=Base_StaffOrganize.User_ID "
                        + " where deletemark=1 " + sqlstr +" and Base_UserInfo.User_ID in(select aa.User_ID from( select User_ID "
                        + " from Base_UserRole where Roles_id in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers where "
                        + "ExamPlanUsers_PlanId=@planid)  union  select User_ID from Base_StaffOrganize where Organization_ID in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers where "
                        + "ExamPlanUsers_PlanId=@planid)  union  select User_ID from Base_UserInfoUserGroup "
                        + "where UserGroup_ID in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers where ExamPlanUsers_PlanId=@planid) )  aa )");

                SqlParam[] sps = new SqlParam[]
                        { 
                            new SqlParam("@planid", planid)
                        };
                return idb.GetDataTableBySQL(sb, sps, "", "");
            }
            /// <summary>
            /// 获取考试计划下部门用户的成绩排名
            /// </summary>
            /// <param name="exampid"></param>
            /// <returns></returns>
            public DataTable GetUserExamOrg(string exampid)
            {
                StringBuilder sb = new StringBuilder();
                // Ranks active users of the plan's organizations by the same summed best-score
                // measure; roles and groups are not consulted here. Only the rank and User_ID are
                // returned, ordered by score descending.
                sb.Append("select row_number() over(order by result desc) as row,User_ID from Base_UserInfo "
                      + " left join ( select sum(result_accuracy) as result ,Result_ResultToMember from (select  max(Result_accuracy) "
                        + " Result_accuracy ,Result_ResultToMember,result_examid from PRINOVIO_Result  group by result_examid,Result_ResultToMember ) b "
                        + " where result_examid in(	select eper.Examination_EpId from PRINOVIO_ExamPlan as eplan left join PRINOVIO_ExaminationPaper "
                        + " as eper  on CHARINDEX(Examination_EpId,ExamPlan_ExamId)>0  where ExamPlan_Id=@exampid) group by Result_ResultToMember )"
                        + "as r on Result_ResultToMember=Base_UserInfo.user_id	where Base_UserInfo.deletemark=1 and  User_ID"
                        + " in(select User_ID from	Base_StaffOrganize where Organization_ID in(select ExamPlanUsers_ClassId	from	PRINOVIO_ExamPlanUsers where	ExamPlanUsers_PlanId=@exampid) )order by result desc ");
                SqlParam[] sps = new SqlParam[]
                        { 
                            new SqlParam("@exampid", exampid)
                        };
                return idb.GetDataTableBySQL(sb, sps, "", "");
            }
            public int GetUserCount(string sqlwhere)
            {
                StringBuilder sb = new StringBuilder();
                // count(1) always yields one row. GetObjectValue's value goes through
                // Convert.ToInt32, and sqlwhere must start with 'and'.
                sb.Append("select count(1) from Base_UserInfo where deletemark=1 "+sqlwhere);
                return Convert.ToInt32(idb.GetObjectValue(sb, "", ""));
            }
            /// <summary>
            /// Returns every active user's columns plus Student_lastlogindata, the latest login
            /// time matched by account name, paged and sorted by User_Name ascending. datewhere
            /// goes inside the correlated subquery, so it limits which logins count, and a user
            /// with no matching login gets NULL. sqlwhere follows 'deletemark=1' directly and needs
            /// a leading space.
            /// </summary>
            public DataTable GetUserMaxLog(string sqlwhere,string datewhere,int PageIndex,int PageSize,ref int count)
            {
           StringBuilder sb = new StringBuilder();
                sb.Append("select *,(select Max(SYS_LOGINLOG_TIME) from Base_SysLoginlog as slog where slog.User_Account=ui.User_Account"+datewhere+") as Student_lastlogindata from Base_UserInfo as ui where deletemark=1"+(sqlwhere));
            return idb.GetPageList(sb.ToString(), null, "User_Name", "asc", PageIndex, PageSize, ref count, "", "");
        }
            /// <summary>
            /// Unpaged form of the same query, with no ORDER BY.
            /// </summary>
            public DataTable GetUserMaxLog(string sqlwhere,string datewhere)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("select *,(select Max(SYS_LOGINLOG_TIME) from Base_SysLoginlog as slog where slog.User_Account=ui.User_Account" + datewhere + ") as Student_lastlogindata from Base_UserInfo as ui where deletemark=1" + (sqlwhere));
                return idb.GetDataTableBySQL(sb, "", "");
            }

            /// <summary>
            /// head is spliced into the select list after User_Remark, so a non-empty value must
            /// begin with a comma, as in ', Theme'. Rows with DeleteMark 1 or 2 are returned, and
            /// sqlwhere must start with 'and'.
            /// </summary>
            public DataTable GetAllUser(string head,string sqlwhere)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("select User_ID,User_Code,User_Name,User_Account,User_Sex,Title,Email,Province,City,Area,Phone,CreateDate,deletemark,User_Remark " + head + " from Base_UserInfo where ( deletemark=1 or deletemark=2 ) " + sqlwhere);
                return idb.GetDataTableBySQL(sb, "", "");
            }
            public DataTable bumen(string uid)
            {
                StringBuilder sb = new StringBuilder();
                // Returns only the names of the active organizations the user is linked to, one
                // row each.
                sb.Append("select Organization_Name from Base_Organization where  Organization_ID in (SELECT Organization_ID FROM dbo.Base_StaffOrganize where User_ID =@User_ID) and DeleteMark=1");
                SqlParam[] sps = new SqlParam[]
                        { 
                            new SqlParam("@User_ID", uid)    
                        };
                return idb.GetDataTableBySQL(sb, sps, "", "");
            }
            /// <summary>
            /// Sets DeleteMark on many users at once. deletemark is written into the text as a
            /// number, and uids is placed inside IN(...), so it must be a comma list of quoted IDs.
            /// A value of 0 matches Delete. A value of 2 hides the users from the readers that
            /// require DeleteMark=1, while GetAllUser and GetUserInfoByZDY still list them.
            /// </summary>
            public int UpdShenHe(string uids, int deletemark)
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("update  Base_UserInfo set deletemark=" + deletemark + " ");
                sb.Append(" WHERE  User_ID in ("+uids+") ");
                // Runs with no parameters, since every value is already in the text.
                return idb.ExecuteBySql(sb);
            }
            /// <summary>
            /// 更改用户账号的时间限制
            /// </summary>
            /// <param name="start"></param>
            /// <param name="end"></param>
            /// <param name="key"></param>
            /// <returns></returns>
            public int SetTime(string start, string end,string key)
            {
                StringBuilder sb = new StringBuilder();
                // If either bound is given, both columns are set from the parameters, and a
                // missing side is sent as an empty string. Only when both are null are the two
                // columns set to NULL.
                if (start != null || end != null)
                {
                    sb.Append("update base_userinfo set start_date = @start_date, end_date= @end_date where user_id = @user_id");
                }
                else
                    sb.Append("update base_userinfo set start_date = null, end_date= null where user_id = @user_id");
                // All three parameters are always supplied, even though the NULL branch uses only
                // @user_id.
                SqlParam[] sps = new SqlParam[]
                        { 
                            new SqlParam("@start_date", start ?? ""),
                            new SqlParam("@end_date", end ?? ""),
                            new SqlParam("@user_id", key)
                        };
                return idb.ExecuteBySql(sb, sps);
            }

            /// <summary>
            /// 根据部门获取用户
            /// </summary>
            /// <param name="orgid"></param>
            /// <returns></returns>
            public IList GetUserByOrg(string orgid)
            {
                StringBuilder sb = new StringBuilder();
                // No DeleteMark filter, so inactive members of the organization are returned too.
                sb.Append("select * from  Base_UserInfo where User_ID in(select User_ID from Base_StaffOrganize where Organization_ID=@orgid)");
                SqlParam[] sps = new SqlParam[]
                        { 
                            new SqlParam("@orgid", orgid)
                        };
                return idb.GetDataListBySQL<Base_UserInfo>(sb, sps, "", "");
            }
            public IList GetAll(string size, string sqlwhere)
            {
                StringBuilder sb = new StringBuilder();

                // The string-typed size is pasted after TOP unchanged. Unlike the int overload, a
                // space separates 'deletemark=1' from sqlwhere here, and there is no ORDER BY.
                sb.Append("select top " + size + " * from Base_UserInfo where deletemark=1 "+ sqlwhere );
                return idb.GetDataListBySQL<Base_UserInfo>(sb, "", "");
            }


            /// <summary>
            /// 根据条件分页查询数据
            /// </summary>
            /// <param name="sqlwhere">查询条件</param>
            /// <param name="orderFile">排序字段</param>
            /// <param name="orderType">排序位置</param>
            /// <param name="PageIndex">分页页面</param>
            /// <param name="PageSize">分页大小</param>
            /// <param name="count">总数</param>
            /// <returns>List<Base_UserInfo></returns>
            public List<Base_UserInfo> GetTeacherPage(string sqlwhere, string orderFile, string orderType, int PageIndex, int PageSize, ref int count)
            {
                StringBuilder sb = new StringBuilder();
                // Same query as the paged GetAll. Sorting, page bounds and the total count are
                // handed to GetPageList, and sqlwhere must start with 'and'.
                sb.Append("select * from Base_UserInfo where deletemark=1 "+sqlwhere);
                return idb.GetPageList<Base_UserInfo>(sb.ToString(), null, orderFile, orderType, PageIndex, PageSize, ref count, "", "");
            }
        }
    } 
