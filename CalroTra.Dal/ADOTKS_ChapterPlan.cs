/*
 * Maps the chapter-plan table to and from PRINOVIO_ChapterPlan objects through one database helper
 * per instance. Add, Update and Delete build a fixed SQL statement with one named parameter per
 * column and pass it to ExecuteBySql, returning the helper's integer result. The read methods
 * select the same nine columns and keep only rows whose DeleteMark is 1. GetByKey turns the
 * helper's list into a single object or null. The paged GetAll adds caller-supplied SQL text and
 * hands paging and sorting to the helper.
 */
namespace CalroTra.Dal
{
    #region using
    using System.Web;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using GARMEREL.Busines;
    using RM.Common.DotNetCode;
    using RM.DataBase;
    using CalroTra.Models;
    using System.Data.SqlClient;
    using RM.DataBase.DataBase.SqlServer;

    #endregion

    public class ADOTKS_ChapterPlan
    {
        /// <summary>
        /// Every method on this instance runs its SQL through this one helper, so the instance
        /// holds no other state between calls.
        /// </summary>
        IDbHelper idb = new SqlServerHelper("");

        #region Add
        /// <summary>
        /// The caller must fill CP_id, because the insert takes the key from the object like any
        /// other column. All nine columns are written, so any property left unset is stored as
        /// whatever default the model holds.
        /// </summary>
        public int Add(PRINOVIO_ChapterPlan prinoVio_ChapterPlan)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_ChapterPlan (CP_id,CP_name,CP_Describe,CP_addDate,PlanStarData,PlanEndData,User_ID,User_Name,DeleteMark) VALUES (@CP_id,@CP_name,@CP_Describe,@CP_addDate,@PlanStarData,@PlanEndData,@User_ID,@User_Name,@DeleteMark)");
            SqlParam[] parameters = new SqlParam[]
            {
				new SqlParam("@CP_id", prinoVio_ChapterPlan.CP_id),
				new SqlParam("@CP_name", prinoVio_ChapterPlan.CP_name),
				new SqlParam("@CP_Describe", prinoVio_ChapterPlan.CP_Describe),
				new SqlParam("@CP_addDate", prinoVio_ChapterPlan.CP_addDate),
				new SqlParam("@PlanStarData", prinoVio_ChapterPlan.PlanStarData),
				new SqlParam("@PlanEndData", prinoVio_ChapterPlan.PlanEndData),
				new SqlParam("@User_ID", prinoVio_ChapterPlan.User_ID),
				new SqlParam("@User_Name", prinoVio_ChapterPlan.User_Name),
				new SqlParam("@DeleteMark", prinoVio_ChapterPlan.DeleteMark)
			};
            return idb.ExecuteBySql(strSql, parameters);
        }
        #endregion

        #region Update
        /// <summary>
        /// The row is found by CP_id, and every other column, DeleteMark included, is overwritten
        /// from the object. The caller should therefore pass a fully loaded object, for example one
        /// from GetByKey, and not just the changed fields.
        /// </summary>
        public int Update(PRINOVIO_ChapterPlan prinoVio_ChapterPlan)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE PRINOVIO_ChapterPlan SET CP_name=@CP_name,CP_Describe=@CP_Describe,CP_addDate=@CP_addDate,PlanStarData=@PlanStarData,PlanEndData=@PlanEndData,User_ID=@User_ID,User_Name=@User_Name,DeleteMark=@DeleteMark WHERE CP_id=@CP_id ");
            SqlParam[] parameters = new SqlParam[]
            {
				new SqlParam("@CP_id", prinoVio_ChapterPlan.CP_id),
				new SqlParam("@CP_name", prinoVio_ChapterPlan.CP_name),
				new SqlParam("@CP_Describe", prinoVio_ChapterPlan.CP_Describe),
				new SqlParam("@CP_addDate", prinoVio_ChapterPlan.CP_addDate),
				new SqlParam("@PlanStarData", prinoVio_ChapterPlan.PlanStarData),
				new SqlParam("@PlanEndData", prinoVio_ChapterPlan.PlanEndData),
				new SqlParam("@User_ID", prinoVio_ChapterPlan.User_ID),
				new SqlParam("@User_Name", prinoVio_ChapterPlan.User_Name),
				new SqlParam("@DeleteMark", prinoVio_ChapterPlan.DeleteMark)
			};
            return idb.ExecuteBySql(strSql, parameters);
        }
        #endregion

        #region Delete
        /// <summary>
        /// Removes the row outright, whatever its DeleteMark. The 1=1 term has no filtering effect,
        /// so only CP_id decides which row goes.
        /// </summary>
        public int Delete(string cP_id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("DELETE PRINOVIO_ChapterPlan WHERE 1=1  AND CP_id=@CP_id ");
            SqlParam[] parameters = new SqlParam[]
            {
				new SqlParam("@CP_id",cP_id)
			};
            return idb.ExecuteBySql(strSql, parameters);
        }
        #endregion

        #region GetByKey

        /// <summary>
        /// Returns null when no row has this CP_id or when that row's DeleteMark is not 1. When
        /// several rows match, only the first one the helper returns is used.
        /// </summary>
        public PRINOVIO_ChapterPlan GetByKey(string cP_id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  CP_id,CP_name,CP_Describe,CP_addDate,PlanStarData,PlanEndData,User_ID,User_Name,DeleteMark FROM PRINOVIO_ChapterPlan WHERE DeleteMark=1  AND CP_id=@CP_id ");
            SqlParam[] parameters = new SqlParam[]
            {
				new SqlParam("@CP_id",cP_id)
			};
            IList list = idb.GetDataListBySQL<PRINOVIO_ChapterPlan>(strSql, parameters);
            if (list.Count > 0)
            {
                return (PRINOVIO_ChapterPlan)list[0];
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region Getlist
        /// <summary>
        /// Returns every row whose DeleteMark is 1, in no set order because the query has no ORDER
        /// BY.
        /// </summary>
        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  CP_id,CP_name,CP_Describe,CP_addDate,PlanStarData,PlanEndData,User_ID,User_Name,DeleteMark FROM PRINOVIO_ChapterPlan WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_ChapterPlan>(strSql);
        }
        #endregion

        #region 
        /// <summary>
        /// whereStr is appended verbatim right after "DeleteMark=1 ", so it must be empty or start
        /// with a connector such as "AND ...". An example is "AND User_ID='x'", which gives "WHERE
        /// DeleteMark=1 AND User_ID='x'".
        /// </summary>
        public IList GetAll(string whereStr, int pageIndex, int pageSize, string orderkey, string Sort, ref int count)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  CP_id,CP_name,CP_Describe,CP_addDate,PlanStarData,PlanEndData,User_ID,User_Name,DeleteMark FROM PRINOVIO_ChapterPlan WHERE DeleteMark=1 ");
            strSql.Append(whereStr);
            // No SQL parameters are passed, so whereStr has to carry any values inline. count goes
            // to the helper by reference, so its value after the call comes from the helper.
            return idb.GetPageList<PRINOVIO_ChapterPlan>(strSql.ToString(), null, orderkey, Sort, pageIndex, pageSize, ref count);
        }
        #endregion
    }
}
