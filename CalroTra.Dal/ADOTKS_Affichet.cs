/*
 * Stores announcements in PRINOVIO_Affichet and works out which ones a given user may see. An
 * announcement is visible to a user when one of its PRINOVIO_AffichetUserGroup rows with
 * DELETEMARK=1 has a ClassId that the user matches: a user group, organization or role linked to
 * the user, or a fixed value that the query adds (the user id, userOpen or the empty string,
 * depending on the method). Reads are tracked in PRINOVIO_AffichetUsers: ReadAffichet records a
 * read, and GetAffichetNotRead counts visible announcements that have no read record for the user.
 * All SQL, from static and instance methods alike, runs through one static helper.
 */
namespace CalroTra.Dal
{
    using RM.Common.DotNetCode;
    using RM.DataBase;
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.Common;
    using System.Text;
    using CalroTra.Models;   

    public class ADOTKS_Affichet
    {
        /// <summary>
        /// The field is static, so this one helper serves every call of every method here, static
        /// or instance.
        /// </summary>
        private static IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");

        /// <summary>
        /// Inserts one announcement row only. Affichet_UserGroup is stored as given, but the
        /// visibility queries below read PRINOVIO_AffichetUserGroup, which this method does not
        /// write.
        /// </summary>
        public static int Add(PRINOVIO_Affichet prinoVio_Affichet)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_Affichet (Affichet_Id,Affichet_Name,Affichet_Date,Affichet_Content,Affichet_UserId,Affichet_UserName,DeleteMark,Affichet_UserGroup) VALUES (@Affichet_Id,@Affichet_Name,@Affichet_Date,@Affichet_Content,@Affichet_UserId,@Affichet_UserName,@DeleteMark,@Affichet_UserGroup)");
            SqlParam[] parameters = { new SqlParam("@Affichet_Id", prinoVio_Affichet.Affichet_Id), new SqlParam("@Affichet_Name", prinoVio_Affichet.Affichet_Name), new SqlParam("@Affichet_Date", prinoVio_Affichet.Affichet_Date), new SqlParam("@Affichet_Content", prinoVio_Affichet.Affichet_Content), new SqlParam("@Affichet_UserId", prinoVio_Affichet.Affichet_UserId), new SqlParam("@Affichet_UserName", prinoVio_Affichet.Affichet_UserName), new SqlParam("@DeleteMark", prinoVio_Affichet.DeleteMark), new SqlParam("@Affichet_UserGroup", prinoVio_Affichet.Affichet_UserGroup) };
            return idb.ExecuteBySql(strSql, parameters);
        }


        public static int Update(PRINOVIO_Affichet prinoVio_Affichet)
        {
            StringBuilder strSql = new StringBuilder();
            // Affichet_Id appears only in the WHERE clause, so the key is never changed. Every
            // other column, DeleteMark included, is overwritten with the object's values.
            strSql.Append("UPDATE PRINOVIO_Affichet SET Affichet_Name=@Affichet_Name,Affichet_Date=@Affichet_Date,Affichet_Content=@Affichet_Content,Affichet_UserId=@Affichet_UserId,Affichet_UserName=@Affichet_UserName,DeleteMark=@DeleteMark,Affichet_UserGroup=@Affichet_UserGroup WHERE Affichet_Id=@Affichet_Id ");
            SqlParam[] parameters = { new SqlParam("@Affichet_Id", prinoVio_Affichet.Affichet_Id), new SqlParam("@Affichet_Name", prinoVio_Affichet.Affichet_Name), new SqlParam("@Affichet_Date", prinoVio_Affichet.Affichet_Date), new SqlParam("@Affichet_Content", prinoVio_Affichet.Affichet_Content), new SqlParam("@Affichet_UserId", prinoVio_Affichet.Affichet_UserId), new SqlParam("@Affichet_UserName", prinoVio_Affichet.Affichet_UserName), new SqlParam("@DeleteMark", prinoVio_Affichet.DeleteMark), new SqlParam("@Affichet_UserGroup", prinoVio_Affichet.Affichet_UserGroup) };
            
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static int Delete(string affichet_Id)
        {            
            StringBuilder strSql = new StringBuilder();
            // 1=1 has no effect on which rows match. The row is removed whatever its DeleteMark
            // is, and this statement touches no rows in PRINOVIO_AffichetUserGroup or
            // PRINOVIO_AffichetUsers.
            strSql.Append("DELETE PRINOVIO_Affichet WHERE 1=1  AND Affichet_Id=@Affichet_Id ");
            SqlParam[] parameters = { new SqlParam("@Affichet_Id", affichet_Id) };
            
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 得到一个对象
        /// </summary>
        public static PRINOVIO_Affichet GetByKey(string affichet_Id)
        {
            
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  Affichet_Id,Affichet_Name,Affichet_Date,Affichet_Content,Affichet_UserId,Affichet_UserName,DeleteMark,Affichet_UserGroup FROM PRINOVIO_Affichet WHERE DeleteMark=1  AND Affichet_Id=@Affichet_Id ");
            SqlParam[] parameters = { new SqlParam("@Affichet_Id", affichet_Id) };
            IList list = idb.GetDataListBySQL<PRINOVIO_Affichet>(strSql, parameters);
            // A missing announcement, or one whose DeleteMark is not 1, gives null.
            if (list.Count > 0)
            {
                return (PRINOVIO_Affichet)list[0];
            }
            return null;	
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public static IList GetAll()
        {
            
            StringBuilder strSql = new StringBuilder();
            // The query has no ORDER BY, and it ignores visibility, so every announcement with
            // DeleteMark 1 is returned.
            strSql.Append("SELECT  Affichet_Id,Affichet_Name,Affichet_Date,Affichet_Content,Affichet_UserId,Affichet_UserName,DeleteMark,Affichet_UserGroup FROM PRINOVIO_Affichet WHERE DeleteMark=1 ");
           return idb.GetDataListBySQL<PRINOVIO_Affichet>(strSql);	
        }
        public IList GetAll(int size, string sqlwhere)
        {

            StringBuilder strSql = new StringBuilder();
            // size goes into the SQL text as the TOP count, and sqlwhere is appended as raw SQL
            // right after DeleteMark=1, so sqlwhere must begin with AND or ORDER BY to stay valid.
            // For example, size 5 with " ORDER BY Affichet_Date DESC" returns the five newest
            // announcements. Without an ORDER BY, which five come back is not defined.
            strSql.Append("SELECT top "+size+" Affichet_Id,Affichet_Name,Affichet_Date,Affichet_Content,Affichet_UserId,Affichet_UserName,DeleteMark,Affichet_UserGroup FROM PRINOVIO_Affichet WHERE DeleteMark=1 ");
            strSql.Append(sqlwhere);
            return idb.GetDataListBySQL<PRINOVIO_Affichet>(strSql);
        }
        /// <summary>
        /// 获取用户未读公告数量
        /// </summary>
        public static int GetAffichetNotRead(string userId,string userOpen)
        {
            // The inner UNION collects every ID tied to the user (user groups, organizations and
            // roles) plus the empty string, so group rows whose ClassId is '' match every user. An
            // announcement is counted when a live group row links it to one of those IDs and no
            // PRINOVIO_AffichetUsers row holds this user for it. For example, three visible
            // announcements of which one was opened through ReadAffichet give 2.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder(@"SELECT COUNT(1) FROM PRINOVIO_Affichet
                                                        WHERE Affichet_Id IN
                                                        (
                                                            SELECT AffichetUserGroup_AffichetId FROM  PRINOVIO_AffichetUserGroup
                                                            WHERE DELETEMARK=1 AND AffichetUserGroup_ClassId IN
                                                            (
                                                                SELECT USERGROUP_ID AS ID FROM Base_UserInfoUserGroup where User_ID =@userid  --查询用户组ID
                                                                UNION
                                                                SELECT Organization_ID AS ID FROM dbo.Base_StaffOrganize where User_ID =@userid  --查询组织架构ID
                                                                UNION
                                                                SELECT Roles_ID as ID FROM dbo.Base_UserRole where User_ID =@userid  --查询用户角色ID
                                                                UNION
                                                                SELECT '' AS ID
                                                            ) 
                                                        )
                                                        AND Affichet_Id NOT IN
                                                        (
	                                                        SELECT AffichetUsers_AffichetId FROM PRINOVIO_AffichetUsers WHERE AffichetUsers_UserId=@userid
                                                        )
                                                        ");
            SqlParam[] parameters = { new SqlParam("@userid", userId)
                                      , new SqlParam("@openzu", userOpen) };
            object num = idb.GetObjectValue(strSql,parameters);
            // COUNT returns a number, and a null from the helper is turned into zero unread.
            return num == null ? 0 : Convert.ToInt32(num);
        }
        /// <summary>
        /// 获取公告列表
        /// </summary>
        public static System.Collections.Generic.List<PRINOVIO_Affichet> GetAffichetList(string userId, string userOpen,int pageIndex, ref int sumCount, int pageCount = 15, string sqlwhere=null)
        {
            // The visibility IDs here are the user's groups, organizations and roles, plus the
            // user's own id and userOpen, so group rows that name the user directly or hold the
            // userOpen value also match. There is no empty-string ID in this list, so rows whose
            // ClassId is '' do not match here. sqlwhere is appended after the closing parenthesis
            // of the IN clause, so it extends the outer WHERE, and the default null appends
            // nothing.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder(@"SELECT * FROM PRINOVIO_Affichet
                                                        WHERE Affichet_Id IN
                                                        (
	                                                        SELECT AffichetUserGroup_AffichetId FROM  PRINOVIO_AffichetUserGroup
	                                                        WHERE DELETEMARK=1 AND AffichetUserGroup_ClassId IN
	                                                        (
		                                                        SELECT USERGROUP_ID AS ID FROM Base_UserInfoUserGroup where User_ID =@userid  --查询用户组ID
		                                                        UNION
		                                                        SELECT Organization_ID AS ID FROM dbo.Base_StaffOrganize where User_ID =@userid  --查询组织架构ID
		                                                        UNION
		                                                        SELECT Roles_ID as ID FROM dbo.Base_UserRole where User_ID =@userid  --查询用户角色ID
		                                                        UNION
                                                                select @userid as ID                                     --查询指定用户的id（王五加的）
                                                                UNION
		                                                        SELECT @openzu AS ID
	                                                        ) 
                                                        )");
            strSql.Append(sqlwhere);
            SqlParam[] parameters = { new SqlParam("@userid", userId)
                                      , new SqlParam("@openzu", userOpen) };
            // The helper pages the result by Affichet_Date, newest first. pageCount is the page
            // size (15 by default), and sumCount goes by ref so the helper can hand a total back
            // to the caller.
            return idb.GetPageList<PRINOVIO_Affichet>(strSql.ToString(), parameters, "Affichet_Date", "DESC", pageIndex, pageCount, ref sumCount);
        }
        /// <summary>
        /// huoqu所有公告列表
        /// </summary>
        public IList GetAllAffichetList(string userId, string userOpen)
        {
            // Uses the same ID list as GetAffichetList, but returns every visible announcement
            // unpaged, newest first, and takes no extra filter.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder(@"SELECT * FROM PRINOVIO_Affichet
                                                        WHERE Affichet_Id IN
                                                        (
	                                                        SELECT AffichetUserGroup_AffichetId FROM  PRINOVIO_AffichetUserGroup
	                                                        WHERE DELETEMARK=1 AND AffichetUserGroup_ClassId IN
	                                                        (
		                                                        SELECT USERGROUP_ID AS ID FROM Base_UserInfoUserGroup where User_ID =@userid  --查询用户组ID
		                                                        UNION
		                                                        SELECT Organization_ID AS ID FROM dbo.Base_StaffOrganize where User_ID =@userid  --查询组织架构ID
		                                                        UNION
		                                                        SELECT Roles_ID as ID FROM dbo.Base_UserRole where User_ID =@userid  --查询用户角色ID
                                                                UNION
		                                                        SELECT @userid AS ID
		                                                        UNION
		                                                        SELECT @openzu AS ID
	                                                        ) 
                                                        ) ORDER BY Affichet_Date desc");
            SqlParam[] parameters = { new SqlParam("@userid", userId)
                                      , new SqlParam("@openzu", userOpen) };
           return idb.GetDataListBySQL<PRINOVIO_Affichet>(strSql, parameters, "ADOTKS_AffichetGetAllAffichetList", userId);            
        }
        /// <summary>
        /// 获取公告列表,全部
        /// </summary>
        public static IList GetAffichetList(int pageIndex, ref int sumCount, int pageCount = 15)
        {
            // Ignores users and visibility and pages every announcement with DELETEMARK=1, newest
            // first. The query has no parameters, so null is passed.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder("SELECT * FROM PRINOVIO_Affichet WHERE DELETEMARK=1");
            return idb.GetPageList<PRINOVIO_Affichet>(strSql.ToString(), null, "Affichet_Date", "DESC", pageIndex, pageCount, ref sumCount);
        }
        /// <summary>
        /// 根据id获取对象
        /// </summary>
        public static PRINOVIO_Affichet ReadAffichet(string dataId, string userId)
        {            
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  Affichet_Id,Affichet_Name,Affichet_Date,Affichet_Content,Affichet_UserId,Affichet_UserName,DeleteMark,Affichet_UserGroup FROM PRINOVIO_Affichet WHERE DeleteMark=1  AND Affichet_Id=@Affichet_Id ");
            SqlParam[] parameters = { new SqlParam("@Affichet_Id", dataId) };
            IList list = idb.GetDataListBySQL<PRINOVIO_Affichet>(strSql, parameters);
            // When the announcement is missing or its DeleteMark is not 1, the method returns null
            // and records no read.
            if (list == null || list.Count < 1) return null;
            // Builds a read record from a new id, the current local time, the announcement id and
            // the user id, with DeleteMark 1, the value that GetAffichetNotRead does not filter on
            // but the user-group queries use for live rows.
            PRINOVIO_AffichetUsers userAffichet = new PRINOVIO_AffichetUsers();
            userAffichet.AffichetUsers_Id = CommonHelper.GetGuid;
            userAffichet.AffichetUsers_Date = DateTime.Now;
            userAffichet.AffichetUsers_AffichetId = dataId;
            userAffichet.AffichetUsers_UserId = userId;
            userAffichet.DeleteMark = 1;
            // Writing the read record is handed to ADOTKS_AffichetUsers, and its result is not
            // checked. The announcement is returned either way. Once a record for this user and
            // announcement exists, GetAffichetNotRead stops counting the announcement.
            ADOTKS_AffichetUsers.AddAffichetUsersByNotExists(userAffichet);
            return list[0] as PRINOVIO_Affichet;
        }

        #region 获取用户部门公告列表
        /// <summary>
        /// 获取用户部门公告
        /// </summary>
        public DataTable bumengonggao(string userId, string userOpen, int pageIndex)
        {
            // Despite its name, pageIndex is the TOP row count, not a page number. The ID list
            // here is the user's groups, organizations and roles plus userOpen only, without the
            // user id or the empty string. The query has no ORDER BY.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder(@"SELECT top "+ pageIndex + @" * FROM PRINOVIO_Affichet
                                                        WHERE Affichet_Id IN
                                                        ( SELECT AffichetUserGroup_AffichetId FROM  PRINOVIO_AffichetUserGroup
	                                                        WHERE DELETEMARK=1 AND AffichetUserGroup_ClassId IN
	                                                        (
		                                                        SELECT USERGROUP_ID AS ID FROM Base_UserInfoUserGroup where User_ID =@userid  --查询用户组ID
		                                                        UNION
		                                                        SELECT Organization_ID AS ID FROM dbo.Base_StaffOrganize where User_ID =@userid  --查询组织架构ID
		                                                        UNION
		                                                        SELECT Roles_ID as ID FROM dbo.Base_UserRole where User_ID =@userid  --查询用户角色ID
		                                                        UNION
		                                                        SELECT @openzu AS ID
	                                                        ))");
            SqlParam[] parameters = { new SqlParam("@userid", userId)
                                      , new SqlParam("@openzu", userOpen)};
            return idb.GetDataTableBySQL(strSql,parameters);
        }

        /// <summary>
        /// 选择用回需要显示的用户
        /// </summary>
        /// <param name="userId">登录用户id</param>
        /// <param name="userOpen">开放id</param>
        /// <param name="pageIndex">一页显示几条数据</param>
        /// <param name="sumCount">第几页</param>
        public DataTable bumengonggao(string userId, string userOpen, int pageIndex, string sumCount ,string where)
        {
            // sumCount carries the page number as text, and null means page 1. Convert.ToInt32
            // throws on text that is not a number.
            int sum=1;
            if (sumCount == null)
            {
                sum = 1;
            }
            else
            {
                sum = Convert.ToInt32(sumCount);                
            }
            // Pages by exclusion: the outer TOP takes pageIndex rows from the visible set, leaving
            // out the ids returned by the inner TOP pageIndex*(sum-1). For example, pageIndex 10
            // with sumCount "3" gives TOP 10 … NOT IN (SELECT TOP 20 …). On page 1 the inner query
            // is TOP 0 and excludes nothing. Neither query has an ORDER BY. The where text is
            // appended after the NOT IN clause.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder(@"SELECT top " +pageIndex+ @" * FROM PRINOVIO_Affichet
                                                        WHERE Affichet_Id IN
                                                        ( SELECT AffichetUserGroup_AffichetId FROM  PRINOVIO_AffichetUserGroup
	                                                        WHERE DELETEMARK=1 AND AffichetUserGroup_ClassId IN
	                                                        (
		                                                        SELECT USERGROUP_ID AS ID FROM Base_UserInfoUserGroup where User_ID =@userid  --查询用户组ID
		                                                        UNION
		                                                        SELECT Organization_ID AS ID FROM dbo.Base_StaffOrganize where User_ID =@userid  --查询组织架构ID
		                                                        UNION
		                                                        SELECT Roles_ID as ID FROM dbo.Base_UserRole where User_ID =@userid  --查询用户角色ID
		                                                        UNION
		                                                        SELECT @openzu AS ID
	                                                        )) and Affichet_Id not in (SELECT top "+ pageIndex * (sum - 1) + @" Affichet_Id FROM PRINOVIO_Affichet
                                                        WHERE Affichet_Id IN
                                                        ( SELECT AffichetUserGroup_AffichetId FROM  PRINOVIO_AffichetUserGroup
	                                                        WHERE DELETEMARK=1 AND AffichetUserGroup_ClassId IN
	                                                        (
		                                                        SELECT USERGROUP_ID AS ID FROM Base_UserInfoUserGroup where User_ID =@userid  --查询用户组ID
		                                                        UNION
		                                                        SELECT Organization_ID AS ID FROM dbo.Base_StaffOrganize where User_ID =@userid  --查询组织架构ID
		                                                        UNION
		                                                        SELECT Roles_ID as ID FROM dbo.Base_UserRole where User_ID =@userid  --查询用户角色ID
		                                                        UNION
		                                                        SELECT @openzu AS ID
	                                                        )))"+ where+ "");
            SqlParam[] parameters = { new SqlParam("@userid", userId)
                                      , new SqlParam("@openzu", userOpen)};
            return idb.GetDataTableBySQL(strSql, parameters);
        }
        #endregion

        /// <summary>
        /// 根据用户获取公告列表
        /// </summary>
        public static System.Collections.Generic.List<PRINOVIO_Affichet> GetAffichetListByUserid(string userid, string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // The visibility IDs include the user's own id and the empty string, so announcements
            // linked to '' reach every user. sqlwhere is appended to the outer WHERE after the IN
            // clause.
            strSql.Append(@"SELECT * FROM PRINOVIO_Affichet
                                                        WHERE Affichet_Id IN
                                                        (
	                                                        SELECT AffichetUserGroup_AffichetId FROM  PRINOVIO_AffichetUserGroup
	                                                        WHERE DELETEMARK=1 AND AffichetUserGroup_ClassId IN
	                                                        (
		                                                        SELECT USERGROUP_ID AS ID FROM Base_UserInfoUserGroup where User_ID =@userid  --查询用户组ID
		                                                        UNION
		                                                        SELECT Organization_ID AS ID FROM dbo.Base_StaffOrganize where User_ID =@userid  --查询组织架构ID
		                                                        UNION
		                                                        SELECT Roles_ID as ID FROM dbo.Base_UserRole where User_ID =@userid  --查询用户角色ID
		                                                        UNION
                                                                select @userid as ID                                     --查询指定用户的id（王五加的）
                                                                UNION
                                                                SELECT '' AS ID                                          --全体用户
	                                                        ) 
                                                        )" + sqlwhere + "");
            SqlParam[] parameters = { new SqlParam("@userid", userid) };
            // Both extra strings passed to the helper join the method name, userid and sqlwhere,
            // so each distinct pair of userid and sqlwhere gives its own value. For example,
            // userid "u1" with an empty sqlwhere gives "GetAffichetListByUseridu1".
            return idb.GetDataListBySQL<PRINOVIO_Affichet>(strSql, parameters, "GetAffichetListByUserid" + userid + sqlwhere, "GetAffichetListByUserid" + userid + sqlwhere);
        }
        /// <summary>
        /// 文字过长截取方法
        /// </summary>
        public string Jiequ(string text, int num)
        {
            // Text longer than num characters is cut to its first num characters plus six dots, so
            // "abcdefg" with num 3 gives "abc......". Text of exactly num characters is returned
            // unchanged, and a null text throws when Length is read.
            if (text.Length > num)
            {
                return text.Substring(0, num) + "......";
            }
            else
            {
                return text;
            }
        }
    }
}
