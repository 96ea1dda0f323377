/*
 * Exposes an ASMX web service that an outside system calls to push users, departments, courses,
 * course categories, training plans, exam plans, exam papers, results, members and finance records
 * into local SQL Server tables. Most write methods fill a Hashtable with column values plus fixed
 * defaults such as deletemark 1 and server timestamps, then pass it to
 * DataFactory.SqlDataBase().Submit_AddOrEdit. They pass an empty key value when status is 0 and
 * the record's own id otherwise. Deletes go either through table-specific ADO classes or through
 * parameterized SQL on the shared idb helper, and some of them are soft deletes that set
 * deletemark to 0. The finance and member-write methods first check a time-based token with
 * GetVerificationT3. Inserting a user also creates a matching Member_Main row, and renaming a
 * user's id re-keys that row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Web;
using RM.Common.DotNetBean;
using Senparc.Weixin.MP.AdvancedAPIs;
using GARMEREL.Busines;
using RM.Common.DotNetCode;
using RM.DataBase.DataBase.SqlServer;
using RM.DataBase;
using System.Web.Services;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetEncrypt;



namespace GARMEREL.Web.WebService
{
    /// <summary>
    /// Each public method marked WebMethod can be called remotely. The Description strings are the
    /// only parameter documentation callers see, so keep them in step with the signatures when
    /// changing a method.
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class T3_Interface : System.Web.Services.WebService
   
    {
        /// <summary>
        /// Shared SQL helper for the methods that run hand-written SQL: the user update, the soft
        /// and hard deletes, the relation inserts and the member query. The Submit_AddOrEdit paths
        /// use DataFactory.SqlDataBase() instead. Each service instance creates its own helper.
        /// </summary>
        IDbHelper idb = new SqlServerHelper("");

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal built by
        /// concatenation, so a'b becomes a''b. A null input returns null, which concatenates as an
        /// empty string. Used by UpdateMemberByUserId, GetMemberInfo and the duplicate check in
        /// AddPRINOVIO_TrainingPlanCS.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// With status 0, inserts a Base_UserInfo row with role type 3 and the MD5 of the password,
        /// then makes sure a Member_Main row exists. Any other status runs a parameterized update
        /// keyed on oldid that can also change User_ID, and on success moves the Member_Main id
        /// along with it.
        /// </summary>
        [WebMethod(EnableSession = true, Description = "添加学生,返回bool,参数 UserId:用户主键" +
                                                   ",UserName:用户名,User_Account:登录名,User_Pwd:用户密码 默认123456," +
                                                   "User_Code:用户学号:User_Code,Email:邮箱,User_Remark:备注,"+
                                                   "status 状态：0添加,1修改 Null为0"
            )]
        public bool InsertUserInfo(string UserId, string UserName,string User_Account,
            string User_Code,string Email,string User_Remark,int status=0,string UserPwd="123456",string oldid="")
        {

            var fieldData = new Hashtable();
            fieldData["User_ID"] = UserId;
            fieldData["User_Name"] = UserName;
            // Stores Md5Helper.MD5 of the plain text with length 32. When the caller omits
            // UserPwd, the hash of the default "123456" is stored.
            fieldData["User_Pwd"] = Md5Helper.MD5(UserPwd, 32);
            fieldData["ModifyDate"] = DateTime.Now;
            fieldData["User_Account"] = User_Account;
            fieldData["User_Code"] = User_Code;
            fieldData["Email"] = Email;
            fieldData["User_Remark"] = User_Remark;
            fieldData["User_RoleType"] = 3;
            fieldData["deletemark"] = 1;
            bool b = false;
            // Only status 0 takes the insert path. The value 1, and any other value, takes the
            // update path.
            if (status == 0)
            {
                b = DataFactory.SqlDataBase().Submit_AddOrEdit("Base_UserInfo", "User_ID", "",
                    fieldData);
                // Runs after the insert whatever b holds. AddUserMember does nothing when a member
                // with this id already exists, so repeating the call does not add a second member
                // row.
                AddUserMember(UserId, UserName);
                return b;
            }
            else
            {
                // The update builds its own SQL and does not use fieldData. Password, login name
                // and ModifyDate keep their stored values, while role type and deletemark are
                // forced back to 3 and 1.
                StringBuilder strSql = new StringBuilder();
                strSql.Append("update Base_UserInfo set User_ID=@User_ID,User_Name=@User_Name,User_Code=@User_Code,Email=@Email,");
                strSql.Append("User_Remark=@User_Remark,User_RoleType='3',deletemark='1'");
                strSql.Append(" where User_ID=@Old_User_ID ");
                // Null arguments become empty strings. With a null oldid, the where clause matches
                // only rows whose User_ID is the empty string.
                SqlParam[] param = {
                    new SqlParam("@User_ID",UserId ?? ""),
                    new SqlParam("@User_Name",UserName ?? ""),
                    new SqlParam("@User_Code",User_Code ?? ""),
                    new SqlParam("@Email",Email ?? ""),
                    new SqlParam("@User_Remark",User_Remark ?? ""),
                    new SqlParam("@Old_User_ID",oldid ?? "")
                                   };
                // Writes the start marker, the new and old ids, and the count returned by
                // ExecuteBySql to the "User" log. This lets a rename that matched no row be
                // traced.
                LogHelper log = new LogHelper("User");
                log.WriteLog("go");
                log.WriteLog(UserId + ":"+ oldid);
                var id = idb.ExecuteBySql(strSql, param);
                log.WriteLog(id.ToString());
                log.WriteLog("end");
                // A result above zero counts as success. Only then is Member_Main re-keyed, so a
                // failed rename leaves the member ids as they were.
                if (id > 0)
                {
                    UpdateMemberByUserId(UserId, oldid);
                    return true;
                }
                else
                {
                    return false;
                }

            }
            
        }



        
        /// <summary>
        /// Re-keys Member_Main rows from oldid to id so the member record follows a User_ID change.
        /// Both ids are quote-escaped and concatenated into the statement. The result of
        /// GetObjectValue passes through Convert.ToInt32, which gives 0 for null. InsertUserInfo
        /// ignores the returned number.
        /// </summary>
        public int UpdateMemberByUserId(string id,string oldid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Update Member_Main set Member_ID='"+EscapeSql(id)+"' where Member_ID='"+EscapeSql(oldid)+"'");
            return Convert.ToInt32(idb.GetObjectValue(strSql, "", ""));
        }


        /// <summary>
        /// Looks up a member by userid and, when none is found, adds one with the user's name and
        /// an available balance of 0. An existing row is left unchanged, including its name.
        /// username must not be null, because ToString is called on it.
        /// </summary>
        public void AddUserMember(string userid,string username)
        {
            CalroTra.Models.PRINOVIO_Member_Main result = new CalroTra.Dal.ADOTKS_Member_Main().GetByKey(userid);
            if (result == null)
            {
                result = new PRINOVIO_Member_Main()
                { 
                    Member_ID=userid,
                    Member_Name=username.ToString(),
                    FIN_AvailableMoney=0
                };
                new CalroTra.Dal.ADOTKS_Member_Main().AddMember_MainByUserId(result);
            }
        }

        /// <summary>
        /// Delegates to ADOBase_UserInfo.Delete and returns its int unchanged. The user's
        /// Member_Main row and department links are not changed by this method.
        /// </summary>
        [WebMethod(EnableSession = true, Description = "删除学生,返回int,参数 UserId:用户主键")]
        public int DeleteUser(string UserId)
        {
            ADOBase_UserInfo adouser = new ADOBase_UserInfo();
            return adouser.Delete(UserId);
        }

        /// <summary>
        /// Writes a Base_Organization row keyed by orgid. status 0 adds it and any other status
        /// edits the row with that id.
        /// </summary>
        [WebMethod(EnableSession = true, Description = "添加部门,返回bool,参数 orgid:主键" +
                                                  ",Organization_Code:部门编号,Organization_Name:部门名," +
                                                  "SortCode:排序 Null时为0,Organization_Remark：部门备注,"+
                                                  "ParentId:父级ID Null时为0,status：状态 0新增1修改" +
                                                  "  Null时为0")]
        public bool InsertOrg(string orgid, string Organization_Code, string Organization_Name,
            string Organization_Remark ,
            int SortCode = 0,  string ParentId="0",int status=0)
        {

            var fieldData = new Hashtable();
            fieldData["Organization_ID"] = orgid;
            fieldData["Organization_Code"] = Organization_Code;
            fieldData["Organization_Name"] = Organization_Name;
            fieldData["SortCode"] = SortCode;
            fieldData["Organization_Remark"] = Organization_Remark;
            // A null or empty ParentId is stored as "0", the same value as the parameter default.
            // Omitting it, sending null and sending "" therefore all store the same parent.
            fieldData["ParentId"] = string.IsNullOrEmpty(ParentId) ? "0" : ParentId;
            fieldData["deletemark"] = "1";
     
            bool b = false;
            // On the add path the key value is empty. Every other status passes orgid, so the row
            // with that id is the one edited.
            if (status == 0)
            {
                b = DataFactory.SqlDataBase().Submit_AddOrEdit("Base_Organization", "Organization_ID", "",
                    fieldData);
                return b;
            }
            else
            {
                b = DataFactory.SqlDataBase().Submit_AddOrEdit("Base_Organization", "Organization_ID", orgid,
                    fieldData);
                return b;
            }
            
        }

        [WebMethod(EnableSession = true, Description = "删除部门,返回int,参数 Organization_ID:主键")]
        public int DeleteOrg(string Organization_ID)         
        {
            // Soft delete: the row stays and deletemark becomes 0, the opposite of the "1" that
            // InsertOrg writes. Returns whatever ExecuteBySql reports for the statement.
            StringBuilder strSql = new StringBuilder("Update Base_Organization set deletemark=0 Where Organization_ID =@Organization_ID");
            SqlParam[] param = { 
                new SqlParam("@Organization_ID",Organization_ID)
                               };
            return idb.ExecuteBySql(strSql, param);
        }


     
        

        /// <summary>
        /// Links a user to a department in Base_StaffOrganize. Each call gets a fresh GUID key from
        /// CommonHelper.GetGuid. No check is made for an existing link, so two calls for the same
        /// pair store two rows.
        /// </summary>
        [WebMethod(EnableSession = true, Description = "添加用户与部门关系,返回int,参数 userid:用户id,Organization_ID:部门id," +
                                                    "CreateUserName:添加人")]
        public int InsertUserRightOrg(string userid,string orgid,string CreatUserName)
        {
            StringBuilder strSql =new StringBuilder();
            strSql.Append("Insert into Base_StaffOrganize(");
            strSql.Append("StaffOrganize_Id,Organization_ID,User_ID,CreateUserName");
            strSql.Append(")Values(");
            strSql.Append("@StaffOrganize_Id,@Organization_ID,@User_ID,@CreateUserName)");
            SqlParam[] param = { 
                new SqlParam("@StaffOrganize_Id",CommonHelper.GetGuid),
                new SqlParam("@Organization_ID",orgid),
                new SqlParam("@User_ID",userid),
                new SqlParam("@CreateUserName",CreatUserName)
                               };
            return idb.ExecuteBySql(strSql, param);
        }
        [WebMethod(EnableSession = true, Description = "删除用户与部门关系,返回int,User_ID:用户id,Organization_ID:部门id")]
        public int DeleteUserRightOrg(string userid, string Organization_ID)         
        {
            // Deletes every link row matching both ids, so duplicate links for the pair are
            // removed together.
            StringBuilder strSql = new StringBuilder("Delete From Base_StaffOrganize Where User_ID =@User_ID and Organization_ID=@Organization_ID");
            SqlParam[] param = { 
                new SqlParam("@User_ID",userid),new SqlParam("@Organization_ID",Organization_ID)
                               };
            return idb.ExecuteBySql(strSql, param);
        }


    //添加课程
        [WebMethod(EnableSession = true, Description = "添加课程,Courseware_CsID:课程主键,Courseware_CsName:课程名," +
                                                      "Courseware_CtId:课程分类id,CoursewareType_CtName:课程分类名,"+
                                                      "Courseware_SumDate:学习时间,分钟,Courseware_CsTeacherId:教师id,教师名:Courseware_CsTeacher" +
            ",status 状态：0新增 1 修改"
            )]
        public bool AddCourseware(string Courseware_CsID,string Courseware_CsName,string Courseware_CtId,string CoursewareType_CtName,
            int Courseware_SumDate,string Courseware_CsTeacherId,string Courseware_CsTeacher,
            int status = 0)
        {

            // Besides the caller's fields, every course is written with fixed values: pattern
            // "大屏模式", state 1, credit 1, not recommended, price 0 and deletemark 1. These are
            // written on both the add and the edit path, so an edit resets any of them changed
            // locally.
            var fieldData = new Hashtable();
            fieldData["Courseware_CsID"] = Courseware_CsID;
            fieldData["Courseware_CsName"] = Courseware_CsName;
            fieldData["Courseware_Pattern"] = "大屏模式";
            fieldData["Courseware_CtId"] = Courseware_CtId;
            fieldData["CoursewareType_CtName"] = CoursewareType_CtName;
            fieldData["Courseware_SumDate"] = Courseware_SumDate;
            fieldData["Courseware_State"] = 1;
            fieldData["Courseware_CsUploadDate"] = DateTime.Now;
            fieldData["Courseware_Xuefen"] = 1;
            fieldData["Courseware_recommended"] = 0;
            fieldData["Courseware_Price"] = 0;
            fieldData["deletemark"] = 1;
            fieldData["Courseware_CsTeacherId"] = Courseware_CsTeacherId;
            fieldData["Courseware_CsTeacher"] = Courseware_CsTeacher;
            // The pinyin short code comes from the course name through PinyinHelper. A null course
            // name makes ToString throw NullReferenceException before anything is saved.
            fieldData["Courseware_CsPySimple"] = new PinyinHelper().mkPinyinString(fieldData["Courseware_CsName"].ToString());
            // The last-update time is stored as a formatted string, while the upload date above is
            // a DateTime. Both use the server clock, so an edit also moves the upload date to now.
            fieldData["Courseware_CsLastUpdateDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); //最后一次更新课件时间
            bool b = false;
            // status 0 passes an empty key value. Any other status passes Courseware_CsID, so the
            // existing course row is edited.
            if (status== 0)
            {
                b = DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_Courseware", "Courseware_CsID", "",
               fieldData);
                return b;
            }
            else
            {
                b = DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_Courseware", "Courseware_CsID", Courseware_CsID,
               fieldData);
                return b;
            }
        }

        [WebMethod(EnableSession = true, Description = "删除课程 csid：课程主键")]
        public int DeleteCourseware(string csid)
        {
            // Delegates removal to ADOTKS_Courseware.Delete and returns its result.
            ADOTKS_Courseware ado = new ADOTKS_Courseware();
            return ado.Delete(csid);
        }

        [WebMethod(EnableSession = true, Description = "添加知识结构,CoursewareType_CtId:分类主键,CoursewareType_CtName:分类名," +
                                                      "CoursewareType_ParentId:父级id 默认为0," +
            "status 状态：0新增 1 修改 默认新增"
            )]
        public bool AddPRINOVIO_CoursewareType(string CoursewareType_CtId, string CoursewareType_CtName, string CoursewareType_ParentId="0",
            int status = 0)
        {

            // isChapter and isTrial are always "0". The parent id is "0" only when the parameter
            // is omitted: unlike InsertOrg, a null parent is stored as null.
            var fieldData = new Hashtable();
            fieldData["CoursewareType_CtName"] = CoursewareType_CtName;
            fieldData["CoursewareType_CtId"] = CoursewareType_CtId;
            fieldData["CoursewareType_ParentId"] = CoursewareType_ParentId;
            fieldData["deletemark"] = 1;
            fieldData["isChapter"] = "0";
            fieldData["isTrial"] = "0";
            bool b = false;
            // status 0 passes an empty key value. Other values edit the category whose id is
            // CoursewareType_CtId.
            if (status == 0)
            {
                b = DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_CoursewareType", "CoursewareType_CtId", "",
               fieldData);
                return b;
            }
            else
            {
                b = DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_CoursewareType", "CoursewareType_CtId", CoursewareType_CtId,
               fieldData);
                return b;
            }
        }

        [WebMethod(EnableSession = true, Description = "删除分类 typeid：分类主键")]
        public int DeleteCoursewareType(string typeid)
        {
            // Delegates removal to ADOTKS_CoursewareType.Delete with the category id.
            ADOTKS_CoursewareType ado = new ADOTKS_CoursewareType();
            return ado.Delete(typeid);
        }


        /*
         * 添加培训计划
         * 
         */
        [WebMethod(EnableSession = true, Description = "添加培训计划,planid:培训计划id,PlanName:培训计划名,"+
                                                        "SortIndex：排序,PlanDescribe:描述,CreateUserName:创建人名,PlanStarData:开始时间,"+
                                                        "PlanEndData:结束时间,status 状态：0新增 1 修改 默认新增")]
        public bool AddTrainingPlan(string planid,string PlanName,int SortIndex,string PlanDescribe,
            string CreateUserName,DateTime PlanStarData,DateTime PlanEndData,
            int status = 0)
        {
            // Starts as false, so a call that throws before a save result is assigned returns
            // false.
            Boolean b = false;
            // Unlike the other add methods, any exception here is written to the default log and
            // swallowed. The caller sees false instead of a SOAP fault.
            try
            {
                var fieldData = new Hashtable();
                fieldData["PlanID"] = planid;
                fieldData["PlanName"] = PlanName;
                fieldData["SortIndex"] = SortIndex;
                fieldData["PlanDescribe"] = PlanDescribe;
                fieldData["PlanState"] = 1;
                fieldData["User_Name"] = CreateUserName;
                fieldData["Plan_ExamCredit"] = 0;
                fieldData["deletemark"] = 1;
                fieldData["PlanStarData"] = PlanStarData;
                fieldData["PlanEndData"] = PlanEndData;
                fieldData["PlanAddData"] = DateTime.Now;

                // The add path returns at once. The edit path falls through to the shared return
                // below, which gives the same save result.
                if (status == 0)
                {
                    b = DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_TrainingPlan", "PlanID", "",
                   fieldData);
                    return b;
                }
                else
                {
                    b = DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_TrainingPlan", "PlanID", planid,
                   fieldData);
                }
            }
            catch (Exception e)
            {
                // Logs the full exception text, including the stack trace, before the method
                // returns false.
                LogHelper log = new LogHelper();
                log.WriteLog(e.ToString());
            }

            return b;
        }

        [WebMethod(EnableSession = true, Description = "删除培训计划,planid:培训计划id" )]
        public int DeleteTrainingPlan(string PlanId)
        {
            ADOTKS_TrainingPlan ado = new ADOTKS_TrainingPlan();
            return ado.Delete(PlanId);
        }

       
        /*
         * 添加人群
         */
        [WebMethod(EnableSession = true, Description = "添加培训计划的人群 返回int,PUserID:主键 planid:培训计划id,ohterid:用户ID或部门id,username:用户名或部门名," +
                                                       "PUserClass:“用户”或“所属部门” Null时为所属部门")]
        public int AddTrainingPlanUser(string PUserID, string planid, string userid, string username,
            string PUserClass = "所属部门")
        {
            // Adds one audience entry to a plan. userid is stored as PUserClassID and username as
            // PUserClassName. PUserClass tells whether these name a user or a department, and
            // defaults to "所属部门".
            PRINOVIO_TrainingPlanUser y = new PRINOVIO_TrainingPlanUser();
            ADOTKS_TrainingPlanUser ado = new ADOTKS_TrainingPlanUser();
            y.PUserID = PUserID;
            y.PlanID = planid;
            y.PUserClass = PUserClass;
            y.PUserClassID = userid;
            y.PUserClassName = username;
            return ado.Add(y);
        }

        [WebMethod(EnableSession = true, Description = "删除培训计划用户 返回int,planid:培训计划id")]
        public int DeleteTrainingPlanUser(string planid)
        {
            // Passes the plan id to ADOTKS_TrainingPlanUser.Delete and returns its count.
            ADOTKS_TrainingPlanUser ado = new ADOTKS_TrainingPlanUser();
            return ado.Delete(planid);
        }

        /*
         * 添加培训计划课件
         * 
         */
        [WebMethod(EnableSession = true, Description = "添加培训计划的课件 返回int,PCSID:主键 Courseware_CsID:课程id,Courseware_CsName:课程名,PCScredit:学分,PlanID:培训计划id,PCSperiod:要求学习时间")]
        public int AddPRINOVIO_TrainingPlanCS(string PCSID,string Courseware_CsID,string Courseware_CsName,
            int PCScredit,string PlanID,int PCSperiod)
        {
            // Adds a course to a training plan unless the plan already holds it. Returns 0 for an
            // existing pair, otherwise whatever ado.Add returns. Progress is written to the
            // "Tplan" log.
            PRINOVIO_TrainingPlanCS t3 = new PRINOVIO_TrainingPlanCS();
            ADOTKS_TrainingPlanCS ado = new ADOTKS_TrainingPlanCS();
            LogHelper log = new LogHelper("Tplan");
            log.WriteLog("go");
            // The filter is built from the escaped PlanID and Courseware_CsID as extra conditions
            // that start with "and". The cast throws InvalidCastException if GetAll returns an
            // object that is not this list type.
            IList<PRINOVIO_TrainingPlanCS> list = (IList<PRINOVIO_TrainingPlanCS>)ado.GetAll(" and PlanID='"+EscapeSql(PlanID)+"' and Courseware_CsID='"+EscapeSql(Courseware_CsID)+"'");


            // A null result and an empty list both mean the pair is new. A second call with the
            // same PlanID and Courseware_CsID logs the pair and returns 0 without inserting.
            if (list != null && list.Count > 0)
            {
                log.WriteLog(PlanID +":"+ Courseware_CsID);
                return 0;
            }

            t3.PCSID = PCSID;
            t3.Courseware_CsID = Courseware_CsID;
            t3.Courseware_CsName = Courseware_CsName;
            t3.PCScredit = PCScredit;
            // Every plan course added here gets type 1.
            t3.PCStype = 1;
            t3.PlanID = PlanID;
            t3.PCSperiod = PCSperiod;
            int rows = ado.Add(t3);
            log.WriteLog(rows+"");
            return rows;
        }

        [WebMethod(EnableSession = true, Description = "删除培训计划课件 返回int,Planid:培训计划id,csid:课件id")]
        public int DeletePRINOVIO_TrainingPlanCS(string Planid,string csid)
        {
            ADOTKS_TrainingPlanCS ado = new ADOTKS_TrainingPlanCS();
           // Removes the link identified by both the plan id and the course id.
           return ado.Delete(Planid, csid);
        }
     //=======================================================================================
        /// <summary>
        /// 添加财务记录
        /// </summary>
        [WebMethod(EnableSession = true, Description = "新增财务明细 返回bool,Account_ID:财务主键id,Account_Code:财务编号,Account_Type:财务类型 充值缴费 花费？？," +
                                                       "Account_Cash:现金缴费（正为预存，负为消费）,Account_VIP:预存消费（正为预存，负为消费）," +
                                                       "Account_OrderID:账单id,【无】,Member_ID:充值账户id,UserID:操作人id,UserName:操作人名,Account_Explain:财务描述," +
                                                       "strText:接口效验")]
        public bool AddFinance_Account
            (string Account_ID, string Account_Code,
            string Account_Type, double Account_Cash, double Account_VIP,
             string Account_OrderID, string Member_ID,
            string UserID, string UserName, string Account_Explain,int Account_State, string strText)
        {
            // The token check runs before anything is built, so an expired token writes nothing
            // and returns false. A token that cannot be decrypted or parsed throws instead,
            // because GetVerificationT3 rethrows.
            if (!GetVerificationT3("user", strText))
            {
                return false;
            }

            Hashtable fieldData = new Hashtable();
            fieldData["Account_ID"] = Account_ID;
            fieldData["Account_Code"] = Account_Code;
            fieldData["Account_Type"] = Account_Type;
            fieldData["Account_Cash"] = Account_Cash;
            fieldData["Account_POS"] = 0;
            fieldData["Account_VIP"] = Account_VIP;
            fieldData["Account_OrderID"] = Account_OrderID;
            fieldData["Member_ID"] = Member_ID;
            fieldData["UserID"] = UserID;
            fieldData["UserName"] = UserName;
            fieldData["Account_Date"] = DateTime.Now;
            fieldData["Account_Explain"] = Account_Explain;
            fieldData["Account_State"] = 0;
            // new bool() is false. It is replaced by the result of Submit_AddOrEdit just below.
            bool b = new bool();
            b= DataFactory.SqlDataBase().Submit_AddOrEdit("Finance_Account", "Account_ID", "",
                            fieldData);
                return b;
        }
        /// <summary>
        /// Reads six member columns for one Member_ID into a DataTable. The id is quote-escaped
        /// into a string literal. Unlike AddMember_Main, this read has no token check.
        /// </summary>
        [WebMethod(EnableSession = true, Description = "查询会员信息，Member_ID：会员ID，Member_CODE会员编号，Member_Name会员名，" +
            "FIN_BillCount：累计消费次数，FIN_ConsumedMoney：累计消费金额，FIN_AvailableMoney:可用余额")]
        public DataTable GetMemberInfo(string Member_ID) 
        {
            StringBuilder strSelect = new StringBuilder();
            strSelect.Append("select Member_ID,Member_CODE,Member_Name,FIN_BillCount,FIN_ConsumedMoney,FIN_AvailableMoney from Member_Main where Member_ID='" + EscapeSql(Member_ID) + "'");
            return idb.GetDataTableBySQL(strSelect, "", "", 300);
      
        }



        /// <summary>
        /// 账户财务
        /// </summary>
        [WebMethod(EnableSession = true, Description = "更新账户财务: 返回bool,Member_ID:用户id,Member_CODE:用户编号,Member_Name:用户名,FIN_BillCount:累计消费次数,FIN_ConsumedMoney:累计消费金额,FIN_AvailableMoney:可用余额," +
                                                       "strText:接口效验,status:状态 0新增 1修改")]
        public bool AddMember_Main(string Member_ID, string Member_CODE, string Member_Name,
        int FIN_BillCount, double FIN_ConsumedMoney, double FIN_AvailableMoney, string strText, int status = 0)
        {
            // Same token check as AddFinance_Account: an expired token returns false before any
            // write.
            if (!GetVerificationT3("user", strText))
            {
                return false;
            }
            Hashtable fieldData = new Hashtable();//working field data
            fieldData["Member_ID"] = Member_ID;
            fieldData["Member_CODE"] = Member_CODE;
            fieldData["Member_Name"] = Member_Name;
            fieldData["Member_DATE"] = DateTime.Now;
            fieldData["FIN_BillCount"] = FIN_BillCount;
            fieldData["FIN_ConsumedMoney"] = FIN_ConsumedMoney;
            fieldData["FIN_AvailableMoney"] = FIN_AvailableMoney;
 
            // Members are written as active with DeleteMark 1 on both paths.
            fieldData["DeleteMark"] = 1;
            bool b = false;
            // status 0 inserts a member. Any other status edits the row keyed by Member_ID, which
            // overwrites the FIN_ totals with the caller's values and resets Member_DATE to now.
            if (status == 0)
            {
                b = DataFactory.SqlDataBase().Submit_AddOrEdit("Member_Main", "Member_ID", "",
               fieldData);
                return b;
            }
            else
            {
                b = DataFactory.SqlDataBase().Submit_AddOrEdit("Member_Main", "Member_ID", Member_ID,
                fieldData);
                return b;
            }
        }

        //t3 专用
        public bool GetVerificationT3(string key, string text)
        {
            // Accepts text only when DESEncrypt.Decrypt with key yields a date/time at most 30
            // seconds before the server clock. A token time of 12:00:00 checked at 12:00:20 gives
            // 20 s and returns true; checked at 12:00:45 it gives 45 s and returns false. A time
            // ahead of the server gives a negative span, which is also ≤ 30, so it returns true.
            // Clock drift between caller and server counts against the 30 seconds.
            try
            {

                DateTime oldtime = Convert.ToDateTime(DESEncrypt.Decrypt(text, key)); //解密出时间戳对比是否过期

                if ((DateTime.Now - oldtime).TotalSeconds <= 30)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                // Decryption or date-parse failures are logged to the "login" log with the current
                // time, and the exception is rethrown. Callers then get a fault rather than false.
                LogHelper log = new LogHelper("login");
                log.WriteLog(e.ToString() + ":" + DateTime.Now + "!string:" + DESEncrypt.Decrypt(text, key));
               
                throw;
            }
    
        }


        /// <summary>
        /// Writes a PRINOVIO_ExamPlan row with the plan date set to now and deletemark 1. status 0
        /// adds the row and any other status edits the row with ExamPlanid.
        /// </summary>
        [WebMethod(EnableSession = true, Description = "同步考试计划 返回bool,ExamPlanid:考试计划id,ExamPlan_Name:考试计划名,"+
                                                        "ExamPlan_Description:考试计划描述，ExamPlan_UserId：操作人，ExamPlan_Username：操作人名，"+
                                                        "ExamPlan_ExamId：试卷id，Exam_Plan_ExamName：试卷名，SortIndex：排序，status：状态 0新增 1修改")]
       public bool AddExamPlan(string ExamPlanid,
           string ExamPlan_Name ,string ExamPlan_Description, 
            string ExamPlan_UserId ,
             string ExamPlan_Username, string ExamPlan_ExamId, string Exam_Plan_ExamName,
             int SortIndex,
             int status = 0)
        {
            var fieldData = new Hashtable();
            fieldData["ExamPlan_Id"] = ExamPlanid;
            fieldData["ExamPlan_Name"] = ExamPlan_Name;
            fieldData["ExamPlan_PlanDate"] = DateTime.Now;
            fieldData["ExamPlan_Description"] = ExamPlan_Description;
            fieldData["ExamPlan_UserId"] = ExamPlan_UserId;
            fieldData["ExamPlan_Username"] = ExamPlan_Username;
            fieldData["ExamPlan_ExamId"] = ExamPlan_ExamId;
            fieldData["Exam_Plan_ExamName"] = Exam_Plan_ExamName;
            fieldData["deletemark"] = 1;
            fieldData["SortIndex"] = SortIndex;
            bool b = false;
            if (status == 0)
            {
               b=DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_ExamPlan", "ExamPlan_Id", "",
                    fieldData);
                return b;
            }
            else
            {
               b = DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_ExamPlan", "ExamPlan_Id", ExamPlanid,
                    fieldData);
                return b;
            }
        
            
        }
        /// <summary>
        /// Always inserts, since it has no status parameter and passes an empty key value.
        /// Re-sending an id takes the add path again. Each entry targets a whole department
        /// ("所属部门"), with exam state "0" and DeleteMark "1" written as strings.
        /// </summary>
        [WebMethod(EnableSession = true, Description = "ExamPlanUsers_Id:主键,ExamPlanUsers_PlanId:考试计划id,ExamPlanUsers_ClassId:班级id,ExamPlanUsers_ClassName：班级名，")]
        public bool AddExamPlanUser(string ExamPlanUsers_Id, 
            string ExamPlanUsers_PlanId,string ExamPlanUsers_ClassId,
            string ExamPlanUsers_ClassName)
        {
            var fieldData = new Hashtable();
            fieldData["ExamPlanUsers_Id"] = ExamPlanUsers_Id;
            fieldData["ExamPlanUsers_PlanId"] = ExamPlanUsers_PlanId;
            fieldData["ExamPlanUsers_UserClass"] = "所属部门";
            fieldData["ExamPlanUsers_ClassId"] = ExamPlanUsers_ClassId;
            fieldData["ExamPlanUsers_ClassName"] = ExamPlanUsers_ClassName;
            fieldData["ExamPlanUsers_ExamState"] = "0";
            fieldData["DeleteMark"] = "1";
            return DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_ExamPlanUsers", "ExamPlanUsers_Id", "",
                    fieldData);
            
           
        }


        [WebMethod(EnableSession = true, Description = "删除考试计划用户")]
        public int DeleteExanPlanUser(string ExamPlanUsers_PlanId)
        {
            StringBuilder strSql = new StringBuilder();
            // Hard delete of every audience row for the plan. A null id becomes "", so only rows
            // with an empty plan id would match.
            strSql.Append("delete PRINOVIO_ExamPlanUsers where ExamPlanUsers_PlanId=@ExamPlanUsers_PlanId");
            SqlParam[] param = {
                new SqlParam("@ExamPlanUsers_PlanId",ExamPlanUsers_PlanId ?? "")
                               };
            return idb.ExecuteBySql(strSql, param);
        }


        [WebMethod(EnableSession = true, Description = "ExamPlan_Id:考试计划id")]
        public int DeleteExamPlan(string ExamPlan_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // Soft delete that sets DeleteMark to 0 on the plan only. Audience rows stay until
            // DeleteExanPlanUser is called for the same plan id.
            strSql.Append("Update PRINOVIO_ExamPlan set DeleteMark=0 where ExamPlan_Id=@ExamPlan_Id");
            SqlParam[] param = {
                new SqlParam("@ExamPlan_Id",ExamPlan_Id ?? "")
                               };
            return idb.ExecuteBySql(strSql, param);
        }

        /*
         * 同步试卷 返回bool,Examination_EpId:试卷id,Examination_Name:试卷名," +
                                                       "Examination_SumScore:试卷总分，status：状态 0新增 1修改"
             */
        [WebMethod(EnableSession = true, Description = "同步试卷 返回bool,Examination_EpId:试卷id,Examination_Name:试卷名," +
                                                       "Examination_SumScore:试卷总分，status：状态 0新增 1修改")]
        public bool ExamAddOrEdit(string Examination_EpId,string Examination_Name,
            int Examination_SumScore,
             int status = 0)
        {
            // Writes the start marker and, further down, the save result with the status to the
            // "ExamPage" log, for example "True:0" after a successful add.
            LogHelper log = new LogHelper("ExamPage");
            log.WriteLog("go");
            var fieldData = new Hashtable();
            fieldData["Examination_EpId"] = Examination_EpId;
            fieldData["Examination_Name"] = Examination_Name;
            fieldData["Examination_SumScore"] = Examination_SumScore;
            // The pinyin short code comes from the paper name. A null name throws
            // NullReferenceException before any save.
            fieldData["Examination_Spell"] = new PinyinHelper().mkPinyinString(
                fieldData["Examination_Name"].ToString());  //拼音简码
            // The last-exam date is stored as a formatted string, while the create date is a
            // DateTime. On the edit path both are reset to the current server time.
            fieldData["Examination_LastExamDate"] =DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); //最后一次修改的日期
            fieldData["Examination_CreateDate"] = DateTime.Now; //创建日期
            fieldData["DeleteMark"] = 1; 
            // Every synced paper gets this same fixed id as both exam type and paper type, with
            // type name "统考". kemu repeats the paper name.
            fieldData["Examination_ExamTypeId"] = "d1c3024d-ff70-4bd2-9c92-25fc20910603"; 
            fieldData["Examination_EpTypeId"] = "d1c3024d-ff70-4bd2-9c92-25fc20910603";
            fieldData["Examination_TypeName"] = "统考";
            fieldData["kemu"] = Examination_Name;
            bool b = false;
            
            // status 0 passes an empty key value. Other values edit the paper whose id is
            // Examination_EpId. Both paths log the outcome the same way.
            if (status == 0)
            {
                 b = DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_ExaminationPaper", "Examination_EpId", "",
                    fieldData);
                log.WriteLog(b+":"+status);
                return b;
        }
            else
            {
               b = DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_ExaminationPaper", "Examination_EpId", Examination_EpId,
                    fieldData);
                log.WriteLog(b + ":" + status);
                return b;
            }

        }
        /*
         * 学生成绩
         */
        [WebMethod(EnableSession = true, Description = "同步学生成绩 返回bool,Result_Id:试卷id,Result_ExamId:试卷id,Result_SumScore:试卷总分，"+
                                                        "Result_ResultToMember：学生id,Result_ToUserName:学生名,Result_ExamPlanId:考试计划id，"+
                                                        "status：状态 0新增 1修改")]
        public bool ExamResultAddOrEdit(string Result_Id, string Result_ExamId, string Result_Accuracy,
        string Result_ResultToMember,string Result_ToUserName,string Result_ExamPlanId, int status = 0)
        {
            // Writes one student's result for a paper within an exam plan. status 0 inserts it and
            // any other status edits the row with Result_Id.
            var fieldData = new Hashtable();
            fieldData["Result_Id"] = Result_Id;
            fieldData["Result_ExamId"] = Result_ExamId;
            // The total score is always written as 100, whatever Examination_SumScore the paper
            // was synced with. Result_Accuracy is stored exactly as the caller sent it.
            fieldData["Result_SumScore"] = 100; //这个分数是100分
            fieldData["Result_Accuracy"] = Result_Accuracy;
            // The create date is a formatted string taken from the server clock, so the edit path
            // also overwrites it with the time of the edit.
            fieldData["Result_CreateDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            fieldData["Result_ResultToMember"] = Result_ResultToMember; //学生id
            fieldData["Result_ToUserName"] = Result_ToUserName; //学生名字
            fieldData["Result_ExamPlanId"] = Result_ExamPlanId; //考试计划id
            // Results arrive with Result_IsCorrect 0, state 1 and DeleteMark 1 on both paths, so
            // an edit resets any marking done locally.
            fieldData["Result_IsCorrect"] = 0;
            fieldData["Result_State"] = 1;
            fieldData["DeleteMark"] = 1;
       
            bool b = false;
            if (status == 0)
            {
                b = DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_Result", "Result_Id", "",
               fieldData);
                return b;
            }
            else
            {
                b = DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_Result", "Result_Id", Result_Id,
                fieldData);
                return b;
            }
        }


    }
}
