/*
 * Reads and writes rows of PRINOVIO_TrainingPlanUser, each linking a plan (PlanID) to a target
 * described by a category (PUserClass) and an id (PUserClassID), and resolves a plan's targets
 * into user records. Add, Update and GetByKey key on PUserID, while Delete and the two user
 * lookups match on PlanID. The lookups expand each target category through its own membership
 * table into a set of User_ID values, then read those users from Base_UserInfo.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using RM.DataBase;
using RM.Common.DotNetCode;
using CalroTra.Models;
using RM.DataBase.DataBase.SqlServer;

/// <summary>
/// PRINOVIO_TrainingPlanUser:培训计划关联表
/// </summary>
namespace CalroTra.Dal
{
    public class ADOTKS_TrainingPlanUser
    {

        /// <summary>
        /// All methods of this instance share this one helper for their SQL.
        /// </summary>
        IDbHelper idb = new SqlServerHelper("");
        #region    ==================================================  方法 public int Add(PRINOVIO_TrainingPlanUser PRINOVIO_TrainingPlanUser) // 添加一条记录
        /// <summary>
        /// 添加一条记录
        /// </summary>
        public int Add(PRINOVIO_TrainingPlanUser PRINOVIO_TrainingPlanUser)
        {
            StringBuilder strSql = new StringBuilder();
            // Unlike the review table, this table has no DeleteMark column here, so no method
            // filters rows by a mark.
            strSql.Append("INSERT INTO PRINOVIO_TrainingPlanUser (PUserID,PlanID,PUserClass,PUserClassID,PUserClassName) VALUES (@PUserID,@PlanID,@PUserClass,@PUserClassID,@PUserClassName)");
            SqlParam[] parameters = {
					new SqlParam("@PUserID", PRINOVIO_TrainingPlanUser.PUserID) , 
					new SqlParam("@PlanID", PRINOVIO_TrainingPlanUser.PlanID) , 
					new SqlParam("@PUserClass", PRINOVIO_TrainingPlanUser.PUserClass) , 
					new SqlParam("@PUserClassID", PRINOVIO_TrainingPlanUser.PUserClassID) , 
					new SqlParam("@PUserClassName", PRINOVIO_TrainingPlanUser.PUserClassName)
};

			return idb.ExecuteBySql(strSql, parameters);
        }
        #endregion
        #region    ==================================================  方法 public int Update(PRINOVIO_TrainingPlanUser PRINOVIO_TrainingPlanUser) // 更新一条记录
        /// <summary>
		/// 更新一条记录
		/// </summary>
       public int Update(PRINOVIO_TrainingPlanUser PRINOVIO_TrainingPlanUser)
		{
            StringBuilder strSql = new StringBuilder();
            // PUserID is both set and matched with one parameter, so the row keeps its key and
            // only PlanID and the three class columns change.
            strSql.Append("UPDATE PRINOVIO_TrainingPlanUser SET PUserID=@PUserID,PlanID=@PlanID,PUserClass=@PUserClass,PUserClassID=@PUserClassID,PUserClassName=@PUserClassName WHERE 1=1 AND PUserID=@PUserID ");
			SqlParam[] parameters = {
					new SqlParam("@PUserID", PRINOVIO_TrainingPlanUser.PUserID) , 
					new SqlParam("@PlanID", PRINOVIO_TrainingPlanUser.PlanID) , 
					new SqlParam("@PUserClass", PRINOVIO_TrainingPlanUser.PUserClass) , 
					new SqlParam("@PUserClassID", PRINOVIO_TrainingPlanUser.PUserClassID) , 
					new SqlParam("@PUserClassName", PRINOVIO_TrainingPlanUser.PUserClassName)
};

			return idb.ExecuteBySql(strSql, parameters);
         }
        #endregion
        #region    ==================================================  方法 public int Delete(string pUserID) // 删除一条记录
        /// <summary>
		//// 删除一条记录
		//// </summary>
        public int Delete(string pUserID)
		{
			StringBuilder strSql=new StringBuilder();
            strSql.Append("DELETE PRINOVIO_TrainingPlanUser WHERE 1=1 ");
            // The given value is bound to @PUserID but compared with PlanID, so this removes every
            // row of the plan whose id equals the argument, possibly many rows, and returns
            // whatever the helper reports.
            strSql.Append(" AND PlanID=@PUserID");		
			SqlParam[] parameters = {
					new SqlParam("@PUserID",pUserID)			};

			return idb.ExecuteBySql(strSql,parameters );
		}
        #endregion
        #region    ==================================================  方法 public PRINOVIO_TrainingPlanUser GetByKey(string PRINOVIO_TrainingPlanUserID) // 通过条件查询获取一个Model
        /// <summary>
		/// 通过条件查询获取一个Model
		/// </summary>
        public PRINOVIO_TrainingPlanUser GetByKey(string pUserID)
		{
			StringBuilder strSql=new StringBuilder();
			// No DeleteMark condition applies, so any row with this PUserID is found; the first
			// match is returned, or null when none exist.
			strSql.Append("SELECT  PUserID,PlanID,PUserClass,PUserClassID,PUserClassName FROM PRINOVIO_TrainingPlanUser WHERE 1=1 ");
			strSql.Append(" AND PUserID=@PUserID ");
			SqlParam[] parameters = {
					new SqlParam("@PUserID",pUserID)			};
            System.Collections.IList models = idb.GetDataListBySQL<PRINOVIO_TrainingPlanUser>(strSql, parameters);
			if (models.Count>0)
			{
                 return (PRINOVIO_TrainingPlanUser)models[0];
			}
			else
			{
				return null;
			}
		}
        #endregion
        #region    ==================================================  方法 public IList GetAll(string strwhere) // 获取所有记录
        /// <summary>
		/// 获取所有记录
		/// </summary>
        public List<PRINOVIO_TrainingPlanUser> GetAll(string strwhere)
		{
			StringBuilder strSql=new StringBuilder();
            // strwhere is concatenated straight after "WHERE 1=1", so it must be empty or start
            // with " AND ..."; the 1=1 lets an empty filter still form valid SQL.
            strSql.Append("SELECT  PUserID,PlanID,PUserClass,PUserClassID,PUserClassName FROM PRINOVIO_TrainingPlanUser WHERE 1=1  "+strwhere);
            // The second argument joins a fixed prefix with the filter text, so calls with
            // different filters pass different strings to the helper.
            return idb.GetDataListBySQL<PRINOVIO_TrainingPlanUser>(strSql, "ADOTKS_TrainingPlanUserGetAll" + strwhere, "", 300);
        }
        #endregion

        public List<Base_UserInfo> GetUserEmailByPlanUser(string planid)
        {
            // The IN list is a UNION of four sources picked by PUserClass: users holding a role id
            // (Base_UserRole), staff of a department id (Base_StaffOrganize), members of a group
            // id (Base_UserInfoUserGroup), and ids named directly; UNION drops duplicates, so a
            // user reached twice counts once. The outer filter keeps only deletemark=1 users whose
            // Email is not empty; a NULL Email also fails "!= ''" in SQL and is excluded.
            StringBuilder strSql = new StringBuilder("select distinct(User_ID),* from Base_UserInfo where User_ID in ( select User_ID from Base_UserRole where Roles_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID=@planid and PUserClass='所属角色' ) union select User_ID from Base_StaffOrganize where Organization_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID=@planid and PUserClass='所属部门' ) union  select User_ID from Base_UserInfoUserGroup where UserGroup_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID=@planid and PUserClass='用户工作组' ) union select PUserClassID as user_id from PRINOVIO_TrainingPlanUser where PlanID=@planid and  PUserClass='用户' ) and deletemark=1 and Email !=''");
            SqlParam[] parameters = { new SqlParam("@planid", planid) };
            return idb.GetDataListBySQL<Base_UserInfo>(strSql, parameters);
        }

        public IList GetUserPhoneByPlanUser(string planid)
        {
             // Same target expansion as the email lookup, but it requires a non-empty Phone
             // instead and returns the untyped list.
             StringBuilder strSql = new StringBuilder("select distinct(User_ID),* from Base_UserInfo where User_ID in ( select User_ID from Base_UserRole where Roles_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID=@planid and PUserClass='所属角色' ) union select User_ID from Base_StaffOrganize where Organization_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID=@planid and PUserClass='所属部门' ) union  select User_ID from Base_UserInfoUserGroup where UserGroup_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID=@planid and PUserClass='用户工作组' ) union select PUserClassID as user_id from PRINOVIO_TrainingPlanUser where PlanID=@planid and  PUserClass='用户' ) and deletemark=1 and Phone !=''");
            SqlParam[] parameters = { new SqlParam("@planid", planid) };
            return idb.GetDataListBySQL<Base_UserInfo>(strSql, parameters);
        }

    }
}
