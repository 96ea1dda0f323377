/*
 * Reads and writes rows of PRINOVIO_ExamPlanUsers, each linking a plan id (ExamPlanUsers_PlanId)
 * to a ClassId with a ClassName label, and turns those links into Base_UserInfo records that have
 * an email. Every method builds its SQL in a StringBuilder and runs it through the shared idb
 * helper. Add, Update and Delete run as non-queries; the reads come back as a DataTable, as a list
 * mapped by hand, or as a list mapped by GetDataListBySQL. The reads differ in whether they filter
 * on DeleteMark, and the ones that take a where-fragment append it unchanged after a fixed
 * condition.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using RM.Common.DotNetCode;
using CalroTra.Models;
using RM.DataBase;
using GARMEREL.Busines;
using GARMEREL.Member;
using RM.DataBase.DataBase.SqlServer;
using System.Collections;

namespace CalroTra.Dal
{
	/// <summary>
	/// PRINOVIO_ExamPlanUsers
	/// </summary>
	public class ADOTKS_ExamPlanUsers
	{
        /// <summary>
        /// One helper per ADOTKS_ExamPlanUsers instance, and every method below runs its SQL
        /// through it.
        /// </summary>
        private IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");
		/// <summary>
		/// Inserts one row with all nine columns taken from the model, ExamPlanUsers_Id included.
		/// No id is generated here, so the caller must set it first. Returns whatever int
		/// ExecuteBySql reports.
		/// </summary>
		public int Add(PRINOVIO_ExamPlanUsers prinoVio_ExamPlanUsers)
		{
				StringBuilder strSql=new StringBuilder();
				strSql.Append("INSERT INTO PRINOVIO_ExamPlanUsers (");
				strSql.Append("ExamPlanUsers_Id,ExamPlanUsers_PlanId,ExamPlanUsers_UserName,ExamPlanUsers_UserId,ExamPlanUsers_UserClass,ExamPlanUsers_ClassId,ExamPlanUsers_ClassName,ExamPlanUsers_ExamState,DeleteMark)");
				strSql.Append(" VALUES (");
				strSql.Append("@ExamPlanUsers_Id,@ExamPlanUsers_PlanId,@ExamPlanUsers_UserName,@ExamPlanUsers_UserId,@ExamPlanUsers_UserClass,@ExamPlanUsers_ClassId,@ExamPlanUsers_ClassName,@ExamPlanUsers_ExamState,@DeleteMark)");
				SqlParam[] parameters =
					{
					new SqlParam("@ExamPlanUsers_Id", prinoVio_ExamPlanUsers.ExamPlanUsers_Id),new SqlParam("@ExamPlanUsers_PlanId", prinoVio_ExamPlanUsers.ExamPlanUsers_PlanId),new SqlParam("@ExamPlanUsers_UserName", prinoVio_ExamPlanUsers.ExamPlanUsers_UserName),new SqlParam("@ExamPlanUsers_UserId", prinoVio_ExamPlanUsers.ExamPlanUsers_UserId),new SqlParam("@ExamPlanUsers_UserClass", prinoVio_ExamPlanUsers.ExamPlanUsers_UserClass),new SqlParam("@ExamPlanUsers_ClassId", prinoVio_ExamPlanUsers.ExamPlanUsers_ClassId),new SqlParam("@ExamPlanUsers_ClassName", prinoVio_ExamPlanUsers.ExamPlanUsers_ClassName),new SqlParam("@ExamPlanUsers_ExamState", prinoVio_ExamPlanUsers.ExamPlanUsers_ExamState),new SqlParam("@DeleteMark", prinoVio_ExamPlanUsers.DeleteMark)};
				return this.idb.ExecuteBySql(strSql,parameters);

		}
		/// <summary>
		/// Overwrites every column of the row whose ExamPlanUsers_Id equals the model's id. The SET
		/// list assigns the id to itself, so the key never changes. An unknown id updates nothing
		/// and inserts nothing.
		/// </summary>
		public int Update(PRINOVIO_ExamPlanUsers prinoVio_ExamPlanUsers)
		{
				StringBuilder strSql=new StringBuilder();
				strSql.Append("UPDATE PRINOVIO_ExamPlanUsers SET ");
				strSql.Append("ExamPlanUsers_Id=@ExamPlanUsers_Id,ExamPlanUsers_PlanId=@ExamPlanUsers_PlanId,ExamPlanUsers_UserName=@ExamPlanUsers_UserName,ExamPlanUsers_UserId=@ExamPlanUsers_UserId,ExamPlanUsers_UserClass=@ExamPlanUsers_UserClass,ExamPlanUsers_ClassId=@ExamPlanUsers_ClassId,ExamPlanUsers_ClassName=@ExamPlanUsers_ClassName,ExamPlanUsers_ExamState=@ExamPlanUsers_ExamState,DeleteMark=@DeleteMark ");
				strSql.Append("WHERE 1=1 AND ExamPlanUsers_Id=@ExamPlanUsers_Id ");
				SqlParam[] parameters =
					{new SqlParam("@ExamPlanUsers_Id", prinoVio_ExamPlanUsers.ExamPlanUsers_Id),new SqlParam("@ExamPlanUsers_PlanId", prinoVio_ExamPlanUsers.ExamPlanUsers_PlanId),new SqlParam("@ExamPlanUsers_UserName", prinoVio_ExamPlanUsers.ExamPlanUsers_UserName),new SqlParam("@ExamPlanUsers_UserId", prinoVio_ExamPlanUsers.ExamPlanUsers_UserId),new SqlParam("@ExamPlanUsers_UserClass", prinoVio_ExamPlanUsers.ExamPlanUsers_UserClass),new SqlParam("@ExamPlanUsers_ClassId", prinoVio_ExamPlanUsers.ExamPlanUsers_ClassId),new SqlParam("@ExamPlanUsers_ClassName", prinoVio_ExamPlanUsers.ExamPlanUsers_ClassName),new SqlParam("@ExamPlanUsers_ExamState", prinoVio_ExamPlanUsers.ExamPlanUsers_ExamState),new SqlParam("@DeleteMark", prinoVio_ExamPlanUsers.DeleteMark)};
				return this.idb.ExecuteBySql(strSql,parameters);
		}
        /// <summary>
        /// Returns a list even though it selects by id, so an unknown id gives an empty list. There
        /// is no DeleteMark filter, so rows with any DeleteMark value come back.
        /// </summary>
        public List<PRINOVIO_ExamPlanUsers> GetByKey(string examPlanUsers_Id)
        {
            StringBuilder strSql = new StringBuilder();
            List<PRINOVIO_ExamPlanUsers> list = new List<PRINOVIO_ExamPlanUsers>();
            strSql.Append("SELECT  ExamPlanUsers_Id,ExamPlanUsers_PlanId,ExamPlanUsers_UserName,ExamPlanUsers_UserId,ExamPlanUsers_UserClass,ExamPlanUsers_ClassId,ExamPlanUsers_ClassName,ExamPlanUsers_ExamState,DeleteMark FROM PRINOVIO_ExamPlanUsers WHERE 1=1  AND ExamPlanUsers_Id=@ExamPlanUsers_Id ");
            SqlParam[] parameters =
					{
                    new SqlParam("@ExamPlanUsers_Id", examPlanUsers_Id)};
            DataTable dttemp = idb.GetDataTableBySQL(strSql, parameters, "", "", 300);
            // A column is copied only when it is not DBNull, so a NULL leaves that property as the
            // new model instance holds it. ExamState and DeleteMark go through Convert.ToInt32, so
            // a non-numeric value in either column throws.
            foreach (DataRow dr in dttemp.Rows)
            {
                PRINOVIO_ExamPlanUsers viewmodel = new PRINOVIO_ExamPlanUsers();
                if (dr["ExamPlanUsers_Id"] != System.DBNull.Value) viewmodel.ExamPlanUsers_Id = System.Convert.ToString(dr["ExamPlanUsers_Id"]);
                if (dr["ExamPlanUsers_PlanId"] != System.DBNull.Value) viewmodel.ExamPlanUsers_PlanId = System.Convert.ToString(dr["ExamPlanUsers_PlanId"]);
                if (dr["ExamPlanUsers_UserName"] != System.DBNull.Value) viewmodel.ExamPlanUsers_UserName = System.Convert.ToString(dr["ExamPlanUsers_UserName"]);
                if (dr["ExamPlanUsers_UserId"] != System.DBNull.Value) viewmodel.ExamPlanUsers_UserId = System.Convert.ToString(dr["ExamPlanUsers_UserId"]);
                if (dr["ExamPlanUsers_UserClass"] != System.DBNull.Value) viewmodel.ExamPlanUsers_UserClass = System.Convert.ToString(dr["ExamPlanUsers_UserClass"]);
                if (dr["ExamPlanUsers_ClassId"] != System.DBNull.Value) viewmodel.ExamPlanUsers_ClassId = System.Convert.ToString(dr["ExamPlanUsers_ClassId"]);
                if (dr["ExamPlanUsers_ClassName"] != System.DBNull.Value) viewmodel.ExamPlanUsers_ClassName = System.Convert.ToString(dr["ExamPlanUsers_ClassName"]);
                if (dr["ExamPlanUsers_ExamState"] != System.DBNull.Value) viewmodel.ExamPlanUsers_ExamState = System.Convert.ToInt32(dr["ExamPlanUsers_ExamState"]);
                if (dr["DeleteMark"] != System.DBNull.Value) viewmodel.DeleteMark = System.Convert.ToInt32(dr["DeleteMark"]);
                list.Add(viewmodel);
            }
            return list;
        }

        /// <summary>
        /// Loads the whole table with no DeleteMark filter, mapping each row by hand the same way
        /// as GetByKey.
        /// </summary>
        public List<PRINOVIO_ExamPlanUsers> GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            List<PRINOVIO_ExamPlanUsers> list = new List<PRINOVIO_ExamPlanUsers>();
            strSql.Append("SELECT  ExamPlanUsers_Id,ExamPlanUsers_PlanId,ExamPlanUsers_UserName,ExamPlanUsers_UserId,ExamPlanUsers_UserClass,ExamPlanUsers_ClassId,ExamPlanUsers_ClassName,ExamPlanUsers_ExamState,DeleteMark FROM PRINOVIO_ExamPlanUsers WHERE 1=1");
            DataTable dttemp = idb.GetDataTableBySQL(strSql, "", "", 300);
            foreach (DataRow dr in dttemp.Rows)
            {
                PRINOVIO_ExamPlanUsers viewmodel = new PRINOVIO_ExamPlanUsers();
                if (dr["ExamPlanUsers_Id"] != System.DBNull.Value) viewmodel.ExamPlanUsers_Id = System.Convert.ToString(dr["ExamPlanUsers_Id"]);
                if (dr["ExamPlanUsers_PlanId"] != System.DBNull.Value) viewmodel.ExamPlanUsers_PlanId = System.Convert.ToString(dr["ExamPlanUsers_PlanId"]);
                if (dr["ExamPlanUsers_UserName"] != System.DBNull.Value) viewmodel.ExamPlanUsers_UserName = System.Convert.ToString(dr["ExamPlanUsers_UserName"]);
                if (dr["ExamPlanUsers_UserId"] != System.DBNull.Value) viewmodel.ExamPlanUsers_UserId = System.Convert.ToString(dr["ExamPlanUsers_UserId"]);
                if (dr["ExamPlanUsers_UserClass"] != System.DBNull.Value) viewmodel.ExamPlanUsers_UserClass = System.Convert.ToString(dr["ExamPlanUsers_UserClass"]);
                if (dr["ExamPlanUsers_ClassId"] != System.DBNull.Value) viewmodel.ExamPlanUsers_ClassId = System.Convert.ToString(dr["ExamPlanUsers_ClassId"]);
                if (dr["ExamPlanUsers_ClassName"] != System.DBNull.Value) viewmodel.ExamPlanUsers_ClassName = System.Convert.ToString(dr["ExamPlanUsers_ClassName"]);
                if (dr["ExamPlanUsers_ExamState"] != System.DBNull.Value) viewmodel.ExamPlanUsers_ExamState = System.Convert.ToInt32(dr["ExamPlanUsers_ExamState"]);
                if (dr["DeleteMark"] != System.DBNull.Value) viewmodel.DeleteMark = System.Convert.ToInt32(dr["DeleteMark"]);
                list.Add(viewmodel);
            }
            return list;
        }

        /// <summary>
        /// Only rows with DELETEMARK=1 are returned, narrowed by strwhere. strwhere is appended
        /// right after the filter, so it must start with a keyword such as AND or ORDER BY; an
        /// empty string leaves just the DeleteMark filter.
        /// </summary>
        public List<PRINOVIO_ExamPlanUsers> GetAll(string strwhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  ExamPlanUsers_Id,ExamPlanUsers_PlanId,ExamPlanUsers_UserName,ExamPlanUsers_UserId,ExamPlanUsers_UserClass,ExamPlanUsers_ClassId,ExamPlanUsers_ClassName,ExamPlanUsers_ExamState,DeleteMark FROM PRINOVIO_ExamPlanUsers WHERE DELETEMARK=1  "+strwhere);
            return idb.GetDataListBySQL<PRINOVIO_ExamPlanUsers>(strSql, "", "", 300);
        }

        /// <summary>
        /// Returns users whose User_ID equals the ClassId of a DELETEMARK=1 row of the given plan,
        /// whatever that row's ClassName says. Only users with deletemark=1 and a non-empty Email
        /// are kept, and a NULL Email also fails the != '' test. DISTINCT applies to the whole
        /// selected row.
        /// </summary>
        public IList GetUserEmailByExamUser_new(string examid)
        {
            StringBuilder strSql = new StringBuilder("select distinct(User_ID),* from Base_UserInfo where User_ID in (SELECT  ExamPlanUsers_ClassId FROM PRINOVIO_ExamPlanUsers WHERE DELETEMARK=1 and ExamPlanUsers_PlanId=@ExamPlanUsers_PlanId) and deletemark=1 and Email !=''");
            SqlParam[] parameters =
					{
                    new SqlParam("@ExamPlanUsers_PlanId", examid)};
            return idb.GetDataListBySQL<Base_UserInfo>(strSql, parameters, "", "", 300);
        }

        /// <summary>
        /// Returns a DataTable, so ParentId, which is not among the nine columns Add writes,
        /// travels with the plan-user columns. Although this is written as a left join, the WHERE
        /// test on Base_Organization.DELETEMARK drops rows whose ClassId matches no organization,
        /// because that column is NULL there. strwhere follows the same append rule as
        /// GetAll(string).
        /// </summary>
        public DataTable GetAlldata(string strwhere)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT ParentId,ExamPlanUsers_Id,ExamPlanUsers_PlanId,ExamPlanUsers_UserName,ExamPlanUsers_UserId,ExamPlanUsers_UserClass,ExamPlanUsers_ClassId,ExamPlanUsers_ClassName,ExamPlanUsers_ExamState FROM PRINOVIO_ExamPlanUsers left join Base_Organization on Organization_ID=ExamPlanUsers_ClassId WHERE Base_Organization.DELETEMARK=1 and PRINOVIO_ExamPlanUsers.DELETEMARK=1 " + strwhere);
            return idb.GetDataTableBySQL(strSql, "", "", 300);
        }
        /// <summary>
        /// Removes every row of the given plan id, not one row by ExamPlanUsers_Id. It is a
        /// physical DELETE whatever DeleteMark holds, and zero matching rows is not an error.
        /// </summary>
        public int Delete(string examPlanUsers_PlanId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("DELETE PRINOVIO_ExamPlanUsers WHERE ExamPlanUsers_PlanId=@ExamPlanUsers_PlanId ");
            SqlParam[] parameters =
					{
                    new SqlParam("@ExamPlanUsers_PlanId", examPlanUsers_PlanId)};
            return this.idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// Each subquery picks the plan's rows that carry one fixed ClassName label and looks up
        /// their ClassId by Roles_ID in Base_UserRole, by Organization_ID in Base_StaffOrganize or
        /// by UserGroup_ID in Base_UserInfoUserGroup. Rows with the fourth label use ClassId
        /// directly as a User_ID. UNION merges the four id sets, and rows with any other label add
        /// nothing. The plan rows' DeleteMark is not checked here, unlike
        /// GetUserEmailByExamUser_new.
        /// </summary>
        public IList GetUserEmailByExamUser(string planid)
        {
            StringBuilder strSql = new StringBuilder( "select distinct(User_ID),* from Base_UserInfo where User_ID in ( select User_ID from Base_UserRole where Roles_ID in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers where ExamPlanUsers_PlanId=@ExamPlanUsers_PlanId and ExamPlanUsers_ClassName='所属角色' ) union select User_ID from Base_StaffOrganize where Organization_ID in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers where ExamPlanUsers_PlanId=@ExamPlanUsers_PlanId and ExamPlanUsers_ClassName='所属部门' ) union  select User_ID from Base_UserInfoUserGroup where UserGroup_ID in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers where ExamPlanUsers_PlanId=@ExamPlanUsers_PlanId and ExamPlanUsers_ClassName='用户工作组' ) union select ExamPlanUsers_ClassId as user_id from PRINOVIO_ExamPlanUsers where ExamPlanUsers_PlanId=@ExamPlanUsers_PlanId and  ExamPlanUsers_ClassName='用户' ) and deletemark=1 and Email !=''");
            // One parameter serves all four uses of @ExamPlanUsers_PlanId in the query.
            SqlParam[] parameters =
					{
                    new SqlParam("@ExamPlanUsers_PlanId", planid)};
            return idb.GetDataListBySQL<Base_UserInfo>(strSql, parameters, "", "", 300);
         }    
     }
}
