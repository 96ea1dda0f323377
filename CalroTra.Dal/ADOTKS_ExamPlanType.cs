/*
 * Maps rows of PRINOVIO_ExamPlanType, which attach exam types (ExamTypeID, ExamTypeName) to an
 * exam plan (ExamPlan_Id) under an EPTID key. Writes use parameterized SQL through the instance's
 * IDbHelper. GetByKey and GetAll() keep to DeleteMark=1 rows, while GetAll(string) filters only by
 * the caller's text. Update and GetByKey are keyed by EPTID, but Delete is keyed by ExamPlan_Id
 * and so clears all of a plan's types.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using RM.DataBase;
using RM.Common.DotNetCode;
using RM.DataBase.DataBase.SqlServer;


namespace CalroTra.Dal
{
    public class ADOTKS_ExamPlanType
    {
        /// <summary>
        /// One helper per instance, built from the DBconnstr app setting.
        /// </summary>
        private IDbHelper idb = new SqlServerHelper(ComConnectionHelper.GetAppSetting("DBconnstr"));

        #region 基本方法

        /// <summary>增加
        /// 
        /// </summary>
        public int Add(PRINOVIO_ExamPlanType prinoVio_ExamPlanType)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_ExamPlanType (EPTID,ExamPlan_Id,ExamTypeID,ExamTypeName) VALUES (@EPTID,@ExamPlan_Id,@ExamTypeID,@ExamTypeName)");
            SqlParam[] sqlParam = new SqlParam[] { 
				new SqlParam("@EPTID",prinoVio_ExamPlanType.EPTID),
				new SqlParam("@ExamPlan_Id",prinoVio_ExamPlanType.ExamPlan_Id),
				new SqlParam("@ExamTypeID",prinoVio_ExamPlanType.ExamTypeID),
				new SqlParam("@ExamTypeName",prinoVio_ExamPlanType.ExamTypeName)
            };
            return idb.ExecuteBySql(strSql, sqlParam);
        }

        /// <summary>更新
        /// 
        /// </summary>
        public int Update(PRINOVIO_ExamPlanType prinoVio_ExamPlanType)
        {
            // Matched and assigned by EPTID, so the key stays fixed and the other three columns
            // take the entity's values.
            StringBuilder strSql = new StringBuilder("UPDATE PRINOVIO_ExamPlanType SET EPTID=@EPTID,ExamPlan_Id=@ExamPlan_Id,ExamTypeID=@ExamTypeID,ExamTypeName=@ExamTypeName WHERE 1=1 AND EPTID=@EPTID ");
            SqlParam[] sqlParam = new SqlParam[] { 
                new SqlParam("@EPTID",prinoVio_ExamPlanType.EPTID),
				new SqlParam("@ExamPlan_Id",prinoVio_ExamPlanType.ExamPlan_Id),
				new SqlParam("@ExamTypeID",prinoVio_ExamPlanType.ExamTypeID),
				new SqlParam("@ExamTypeName",prinoVio_ExamPlanType.ExamTypeName)
                                         };
            return idb.ExecuteBySql(strSql, sqlParam);
        }

        /// <summary>删除
        /// 
        /// </summary>
        public int Delete(string ExamPlan_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // Despite the method's generic name, it matches ExamPlan_Id rather than EPTID, so one
            // call removes every exam type row of that plan.
            strSql.Append("DELETE PRINOVIO_ExamPlanType WHERE 1=1  AND ExamPlan_Id=@ExamPlan_Id ");
            SqlParam[] sqlParam = new SqlParam[] { 
                new SqlParam("@ExamPlan_Id",ExamPlan_Id)
                                         };
            return idb.ExecuteBySql(strSql, sqlParam);
        }

        /// <summary>得到实体集
        /// 
        /// </summary>
        public PRINOVIO_ExamPlanType GetByKey(string ePTID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  EPTID,ExamPlan_Id,ExamTypeID,ExamTypeName FROM PRINOVIO_ExamPlanType WHERE DeleteMark=1  AND EPTID=@EPTID ");
            SqlParam[] sqlParam = new SqlParam[] { 
                new SqlParam("@EPTID",ePTID)
                                };
            IList list = idb.GetDataListBySQL<PRINOVIO_ExamPlanType>(strSql, sqlParam);
            // Null when no DeleteMark=1 row has this EPTID; otherwise the first one found.
            if (list.Count > 0)
            {
                return (PRINOVIO_ExamPlanType)list[0];
            }
            return null;
        }

        /// <summary>得到集合
        /// 
        /// </summary>
        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            // Only rows with DeleteMark=1 are listed.
            strSql.Append("SELECT  EPTID,ExamPlan_Id,ExamTypeID,ExamTypeName FROM PRINOVIO_ExamPlanType WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_ExamPlanType>(strSql);
        }

        /// <summary>得到Datatable 集合
        /// 
        /// </summary>
        public IList GetAll(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Unlike GetAll(), this overload adds no DeleteMark filter: sqlwhere, starting with
            // AND as in "AND ExamPlan_Id='5'", is the only condition, and an empty string returns
            // the whole table.
            strSql.Append("SELECT  * FROM PRINOVIO_ExamPlanType WHERE 1=1 "+ sqlwhere);
            return idb.GetDataListBySQL<PRINOVIO_ExamPlanType>(strSql);
        }
        #endregion

    }
}
