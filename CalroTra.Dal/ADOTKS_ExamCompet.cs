/*
 * Reads and writes rows of the PRINOVIO_ExamCompet competition table through one SqlServerHelper
 * held in the idb field, using parameterised SQL for single-row insert, update and delete and SQL
 * built by concatenation for the filtered and paged queries. Rows with DeleteMark=1 count as live.
 * Every read here filters on that flag, and DelExamCompetById retires a row by setting it to 0.
 * Delete removes the row outright. The remaining queries count the users reachable from a set of
 * group, organisation or role ids, list the competitions a given user may currently take, and page
 * through the table of users who joined competitions.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using RM.Common.DotNetCode;
using CalroTra.Models;
using RM.DataBase.DataBase.SqlServer;
using RM.Common.DotNetUI;
using RM.Common.DotNetBean;

/// <summary>
/// PRINOVIO_ExamCompet 数据访问类。
/// 完成对表(PRINOVIO_ExamCompet)的数据访问，包括：增加记录、修改记录、删除记录、查询记录
/// </summary>
namespace CalroTra.Dal
{
    /// <summary>
    /// Each instance builds its own helper in the idb field, and every method below goes through
    /// that helper, so the methods share no other state and can be called in any order.
    /// </summary>
    public class ADOTKS_ExamCompet
    {

        /// <summary>
        /// 定义内部IDbHelper
        /// </summary>
        private RM.DataBase.IDbHelper idb = new SqlServerHelper("");

        /// <summary>
        /// PRINOVIO_ExamCompet表 新增
        /// </summary>
        /// <param name="prinoVio_ExamCompet">PRINOVIO_ExamCompetEntity数据模型</param>
        /// <returns>int</returns>
        public int Add(PRINOVIO_ExamCompet prinoVio_ExamCompet)
        {
            // The column list and the VALUES list must stay in the same order and the same length,
            // and each @name needs a matching SqlParam below. All seventeen columns are written,
            // DeleteMark included, so a caller that does not set DeleteMark to 1 inserts a row
            // that GetByKey and GetAll will not return.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_ExamCompet (");
            strSql.Append("ExamCompet_Id,ExamCompet_Name,ExamCompet_Description,ExamCompet_PlanDate,ExamCompet_PlanStart,ExamCompet_PlanEnd,ExamCompet_State,ExamCompet_UserId,ExamCompet_Username,ExamCompet_SumUserCount,ExamCompet_EndUserCount,ExamCompet_ExamId,DeleteMark,Exam_Plan_ExamName,ExamCompet_XueFen,SortIndex,ExamCompet_MaxUserCount");
            strSql.Append(") VALUES (");
            strSql.Append("@ExamCompet_Id,@ExamCompet_Name,@ExamCompet_Description,@ExamCompet_PlanDate,@ExamCompet_PlanStart,@ExamCompet_PlanEnd,@ExamCompet_State,@ExamCompet_UserId,@ExamCompet_Username,@ExamCompet_SumUserCount,@ExamCompet_EndUserCount,@ExamCompet_ExamId,@DeleteMark,@Exam_Plan_ExamName,@ExamCompet_XueFen,@SortIndex,@ExamCompet_MaxUserCount");
            strSql.Append(")");
            SqlParam[] parameters = {
					new SqlParam("@ExamCompet_Id",prinoVio_ExamCompet.ExamCompet_Id),
					new SqlParam("@ExamCompet_Name",prinoVio_ExamCompet.ExamCompet_Name),
					new SqlParam("@ExamCompet_Description",prinoVio_ExamCompet.ExamCompet_Description),
					new SqlParam("@ExamCompet_PlanDate",prinoVio_ExamCompet.ExamCompet_PlanDate),
					new SqlParam("@ExamCompet_PlanStart",prinoVio_ExamCompet.ExamCompet_PlanStart),
					new SqlParam("@ExamCompet_PlanEnd",prinoVio_ExamCompet.ExamCompet_PlanEnd),
					new SqlParam("@ExamCompet_State",prinoVio_ExamCompet.ExamCompet_State),
					new SqlParam("@ExamCompet_UserId",prinoVio_ExamCompet.ExamCompet_UserId),
					new SqlParam("@ExamCompet_Username",prinoVio_ExamCompet.ExamCompet_Username),
					new SqlParam("@ExamCompet_SumUserCount",prinoVio_ExamCompet.ExamCompet_SumUserCount),
					new SqlParam("@ExamCompet_EndUserCount",prinoVio_ExamCompet.ExamCompet_EndUserCount),
					new SqlParam("@ExamCompet_ExamId",prinoVio_ExamCompet.ExamCompet_ExamId),
					new SqlParam("@DeleteMark",prinoVio_ExamCompet.DeleteMark),
					new SqlParam("@Exam_Plan_ExamName",prinoVio_ExamCompet.Exam_Plan_ExamName),
					new SqlParam("@ExamCompet_XueFen",prinoVio_ExamCompet.ExamCompet_XueFen),
					new SqlParam("@SortIndex",prinoVio_ExamCompet.SortIndex),
					new SqlParam("@ExamCompet_MaxUserCount",prinoVio_ExamCompet.ExamCompet_MaxUserCount),			};
            // The int returned is whatever the helper's ExecuteBySql reports for the insert,
            // passed back unchanged.
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// PRINOVIO_ExamCompet表 更新
        /// </summary>
        /// <param name="prinoVio_ExamCompet">PRINOVIO_ExamCompetEntity数据模型</param>
        /// <returns>int</returns>
        public int Update(PRINOVIO_ExamCompet prinoVio_ExamCompet)
        {
            // Every column is overwritten from the entity, so a property left unset on the entity
            // replaces the stored value. The key column is assigned its own parameter, which
            // matches the WHERE clause, so the id itself cannot be changed through this method.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE PRINOVIO_ExamCompet SET ");
            strSql.Append("ExamCompet_Id=@ExamCompet_Id,ExamCompet_Name=@ExamCompet_Name,ExamCompet_Description=@ExamCompet_Description,ExamCompet_PlanDate=@ExamCompet_PlanDate,ExamCompet_PlanStart=@ExamCompet_PlanStart,ExamCompet_PlanEnd=@ExamCompet_PlanEnd,ExamCompet_State=@ExamCompet_State,ExamCompet_UserId=@ExamCompet_UserId,ExamCompet_Username=@ExamCompet_Username,ExamCompet_SumUserCount=@ExamCompet_SumUserCount,ExamCompet_EndUserCount=@ExamCompet_EndUserCount,ExamCompet_ExamId=@ExamCompet_ExamId,DeleteMark=@DeleteMark,Exam_Plan_ExamName=@Exam_Plan_ExamName,ExamCompet_XueFen=@ExamCompet_XueFen,SortIndex=@SortIndex,ExamCompet_MaxUserCount=@ExamCompet_MaxUserCount");
            strSql.Append(" WHERE 1=1 ");
            // The row is matched on ExamCompet_Id alone. If no row has that id, nothing is updated
            // and no error is raised here. Unlike the reads, this does not check DeleteMark, so
            // retired rows can be updated.
            strSql.Append(" AND ExamCompet_Id=@ExamCompet_Id ");
            SqlParam[] parameters = {
					new SqlParam("@ExamCompet_Id",prinoVio_ExamCompet.ExamCompet_Id),
					new SqlParam("@ExamCompet_Name",prinoVio_ExamCompet.ExamCompet_Name),
					new SqlParam("@ExamCompet_Description",prinoVio_ExamCompet.ExamCompet_Description),
					new SqlParam("@ExamCompet_PlanDate",prinoVio_ExamCompet.ExamCompet_PlanDate),
					new SqlParam("@ExamCompet_PlanStart",prinoVio_ExamCompet.ExamCompet_PlanStart),
					new SqlParam("@ExamCompet_PlanEnd",prinoVio_ExamCompet.ExamCompet_PlanEnd),
					new SqlParam("@ExamCompet_State",prinoVio_ExamCompet.ExamCompet_State),
					new SqlParam("@ExamCompet_UserId",prinoVio_ExamCompet.ExamCompet_UserId),
					new SqlParam("@ExamCompet_Username",prinoVio_ExamCompet.ExamCompet_Username),
					new SqlParam("@ExamCompet_SumUserCount",prinoVio_ExamCompet.ExamCompet_SumUserCount),
					new SqlParam("@ExamCompet_EndUserCount",prinoVio_ExamCompet.ExamCompet_EndUserCount),
					new SqlParam("@ExamCompet_ExamId",prinoVio_ExamCompet.ExamCompet_ExamId),
					new SqlParam("@DeleteMark",prinoVio_ExamCompet.DeleteMark),
					new SqlParam("@Exam_Plan_ExamName",prinoVio_ExamCompet.Exam_Plan_ExamName),
					new SqlParam("@ExamCompet_XueFen",prinoVio_ExamCompet.ExamCompet_XueFen),
					new SqlParam("@SortIndex",prinoVio_ExamCompet.SortIndex),
					new SqlParam("@ExamCompet_MaxUserCount",prinoVio_ExamCompet.ExamCompet_MaxUserCount),			};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// PRINOVIO_ExamCompet表 删除
        /// </summary>
        /// <param name="examCompet_Id">当前实体Id</param>
        /// <returns>int</returns>
        public int Delete(string examCompet_Id)
        {
            // This is a physical delete that ignores DeleteMark, unlike DelExamCompetById, which
            // only flips the flag. A row deleted here cannot be brought back by resetting the
            // flag.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("DELETE PRINOVIO_ExamCompet");
            strSql.Append(" WHERE 1=1 ");
            strSql.Append(" AND ExamCompet_Id=@ExamCompet_Id ");
            SqlParam[] parameters = { 
					new SqlParam("@ExamCompet_Id",examCompet_Id),			};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// PRINOVIO_ExamCompet表 根据主键获取记录
        /// </summary>
        /// <param name="examCompet_Id">当前实体Id</param>
        /// <returns>PRINOVIO_ExamCompetEntity数据模型</returns>
        public PRINOVIO_ExamCompet GetByKey(string examCompet_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // The lookup is restricted to live rows, so an id that was soft-deleted through
            // DelExamCompetById returns null here, the same as an id that does not exist.
            strSql.Append("SELECT  ExamCompet_Id,ExamCompet_Name,ExamCompet_Description,ExamCompet_PlanDate,ExamCompet_PlanStart,ExamCompet_PlanEnd,ExamCompet_State,ExamCompet_UserId,ExamCompet_Username,ExamCompet_SumUserCount,ExamCompet_EndUserCount,ExamCompet_ExamId,DeleteMark,Exam_Plan_ExamName,ExamCompet_XueFen,SortIndex,ExamCompet_MaxUserCount FROM PRINOVIO_ExamCompet WHERE DeleteMark=1 ");
            strSql.Append(" AND ExamCompet_Id=@ExamCompet_Id ");
            SqlParam[] parameters = { 
					new SqlParam("@ExamCompet_Id",examCompet_Id),			};
            var list = idb.GetDataListBySQL<PRINOVIO_ExamCompet>(strSql, parameters, "", "", 300);
            // The key is expected to be unique. If several rows did match, only the first one in
            // the returned list is used.
            if (list.Count > 0)
            {
                return (PRINOVIO_ExamCompet)list[0];
            }
            return null;
        }
        /// <summary>
        /// PRINOVIO_ExamCompet表 查询所有记录
        /// </summary>
        /// <returns>PRINOVIO_ExamCompetEntity数据模型</returns>
        public System.Collections.IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            // Returns every live row as an untyped IList. The query has no ORDER BY, so callers
            // must not rely on the order of the rows.
            strSql.Append("SELECT  ExamCompet_Id,ExamCompet_Name,ExamCompet_Description,ExamCompet_PlanDate,ExamCompet_PlanStart,ExamCompet_PlanEnd,ExamCompet_State,ExamCompet_UserId,ExamCompet_Username,ExamCompet_SumUserCount,ExamCompet_EndUserCount,ExamCompet_ExamId,DeleteMark,Exam_Plan_ExamName,ExamCompet_XueFen,SortIndex,ExamCompet_MaxUserCount FROM PRINOVIO_ExamCompet WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_ExamCompet>(strSql, "", "", 300);
        }

        /// <summary>
        /// PRINOVIO_ExamCompet表 查询所有记录
        /// </summary>
        /// <returns>PRINOVIO_ExamCompetEntity数据模型</returns>
        public System.Collections.IList GetAll(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // sqlwhere is appended as raw text straight after "DeleteMark=1 ", so it must start
            // with a connector such as AND or ORDER BY. For example, " AND ExamCompet_State=1"
            // yields "... WHERE DeleteMark=1  AND ExamCompet_State=1". An empty string behaves
            // like GetAll().
            strSql.Append("SELECT  ExamCompet_Id,ExamCompet_Name,ExamCompet_Description,ExamCompet_PlanDate,ExamCompet_PlanStart,ExamCompet_PlanEnd,ExamCompet_State,ExamCompet_UserId,ExamCompet_Username,ExamCompet_SumUserCount,ExamCompet_EndUserCount,ExamCompet_ExamId,DeleteMark,Exam_Plan_ExamName,ExamCompet_XueFen,SortIndex,ExamCompet_MaxUserCount FROM PRINOVIO_ExamCompet WHERE DeleteMark=1 " + sqlwhere);
            return idb.GetDataListBySQL<PRINOVIO_ExamCompet>(strSql, "", "", 300);
        }
        /// <summary>
        /// 获取潜在考试客户总人数（根据组ids获取）
        /// </summary>
        /// <param name="groupId">组id字符串（格式：'1','2','3')</param>
        public int GetExamCompetUserCountByUserGroup(string groupId)
        {
            StringBuilder strSql = new StringBuilder();
            // groupId is pasted into all three IN lists as text, so it must already be a quoted,
            // comma-separated list such as '1','2'. Because UNION removes duplicates, a user
            // linked through both group '1' and role '2' is counted once. The total is the number
            // of distinct users, not the number of links.
            strSql.AppendFormat(@"SELECT COUNT(1) FROM 
                                (
	                                SELECT [USER_ID] AS ID FROM Base_UserInfoUserGroup where USERGROUP_ID IN ({0})  --查询用户组ID
	                                UNION 
	                                SELECT [USER_ID] AS ID FROM dbo.Base_StaffOrganize where Organization_ID IN({0})  --查询组织架构ID
	                                UNION 
	                                SELECT [USER_ID] as ID FROM dbo.Base_UserRole where Roles_ID IN ({0})  --查询用户角色ID
                                ) as TEMP ", groupId);
            var obj = idb.GetObjectValue(strSql, "", "");
            // A null scalar from the helper is reported as 0. Otherwise the COUNT value is
            // converted to int.
            return obj == null ? 0 : Convert.ToInt32(obj);
        }

        /// <summary>
        /// 通过考试竞赛Id删除竞赛考试
        /// </summary>
        /// <param name="ExamCompetId">待删除竞赛考试Id</param>
        /// <returns></returns>
        public int DelExamCompetById(string ExamCompetId)
        {


            StringBuilder strSql = new StringBuilder();
            // This soft delete matches only live rows, so calling it again for the same id, or for
            // an unknown id, changes no rows. After it runs, GetByKey, GetAll and GetMyExamCompet
            // no longer return the competition.
            strSql.Append("UPDATE PRINOVIO_ExamCompet SET  DeleteMark=0  WHERE DeleteMark=1 AND ExamCompet_Id=@ExamCompet_Id ");

            SqlParam[] parameters = { new SqlParam("@ExamCompet_Id", ExamCompetId)};

            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 获取我的考试竞赛
        /// </summary>
        /// <param name="userId">用户id</param>
        /// <param name="openZu">开放用户组，ID为:75555555-5555-fc38-5555-58ce42f38275，在Base_UserGroup 中查看</param>
        /// <returns></returns>
        public List<PRINOVIO_ExamCompet> GetMyExamCompet(string userId,string openZu)
        {
            StringBuilder strSql = new StringBuilder();
            // A competition is returned when any of its PRINOVIO_ExamCompetUsers rows has a class
            // id equal to one of: the user's user groups, organisations or roles, the openZu id,
            // or the user id itself. The row must also be live, already started and not yet ended.
            // DATEDIFF(minute, now, start)<=0 means the start is at or before now, to the minute:
            // with a start of 10:00 and a current time of 9:59 the value is 1, so the competition
            // is excluded. A null start or end removes that bound. Results are ordered by
            // SortIndex.
            strSql.Append(@"SELECT * FROM PRINOVIO_ExamCompet WHERE ExamCompet_Id IN
                                                        (
                                                           SELECT ExamCompetUsers_PlanId FROM PRINOVIO_ExamCompetUsers WHERE ExamCompetUsers_ClassId IN (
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

                                                        and deletemark=1 AND (ExamCompet_PlanStart IS NULL OR DATEDIFF(minute,GETDATE(),ExamCompet_PlanStart)<=0 ) AND (ExamCompet_PlanEnd IS NULL OR DATEDIFF(minute,GETDATE(),ExamCompet_PlanEnd)>=0)  order by SortIndex asc--时间限制 
                                                ");
			
            // The same @userId value feeds all four places in the query where the user id is used.
            SqlParam[] parameters ={new SqlParam("@userId",userId),new SqlParam("@openzu",openZu)};
            return idb.GetDataListBySQL<PRINOVIO_ExamCompet>(strSql, parameters, "", "", 300);
        }
        /// <summary>
        /// 竞赛参与名单
        /// </summary>
        public DataTable GetStuList(StringBuilder sqlwhere, int PageSize, int PageIndex, ref int count)
        {
            // The left joins keep every sign-up row even when its competition or user record is
            // missing, in which case the name columns come back null. CUID is aliased as KEY and
            // the display columns get Chinese aliases, so callers must read the columns by those
            // aliases.
            string sql = @"select  [CUID] AS [KEY],PRINOVIO_Compet_UserList.User_ID, ExamCompet_Name AS '竞赛名称',User_Code '用户编号',User_Name AS '用户姓名',CU_datetime  from PRINOVIO_Compet_UserList left join PRINOVIO_ExamCompet  on [PRINOVIO_ExamCompet].ExamCompet_ID=PRINOVIO_Compet_UserList.ExamCompet_ID left join Base_UserInfo on PRINOVIO_Compet_UserList.User_ID=Base_UserInfo.User_ID WHERE 1=1 "+sqlwhere+"  ";
            sql += sqlwhere;
            SqlParam[] parameters = new SqlParam[] { };
            // The helper pages the result ordered by CU_datetime descending, so the newest
            // sign-ups come first. It writes the total row count back into count through the ref
            // parameter.
            return idb.GetPageList(sql, parameters, "CU_datetime", "desc", PageIndex,
                PageSize, ref count);
        }

    }
}
