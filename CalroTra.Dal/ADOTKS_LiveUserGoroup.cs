/*
 * Reads and writes rows of the PRINOVIO_LiveUserGoroup table through one static IDbHelper shared
 * by every call, and maps the rows to PRINOVIO_LiveUserGoroup objects. Reads return only rows
 * whose DeleteMark is 1, while Delete and DeleteByLiveId run real DELETE statements rather than
 * changing DeleteMark. Writes bind each value as a named parameter and return the int from
 * ExecuteBySql. No method depends on another being called first.
 */
using RM.DataBase.DataBase.SqlServer;
using RM.Common.DotNetCode;
using RM.DataBase;
using System.Collections;
using System.Text;
using CalroTra.Models;
namespace CalroTra.Dal
{
    public class ADOTKS_LiveUserGoroup
    {
        /// <summary>
        /// This field is static, so one SqlServerHelper instance serves all callers of these static
        /// methods.
        /// </summary>
        static IDbHelper idb = new SqlServerHelper();
        #region GetAll
        public static IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            // The WHERE clause is fixed, so this returns every row with DeleteMark=1, in whatever
            // order the database yields.
            strSql.Append("SELECT  LiveUserGoroup_Id,LiveUserGoroup_TelecastId,LiveUserGoroup_UserClass,LiveUserGoroup_ClassId,LiveUserGoroup_ClassName,DeleteMark FROM PRINOVIO_LiveUserGoroup WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_LiveUserGoroup>(strSql);
        }

        /// <summary>
        ///获得查询数据
        /// </summary>
        public static IList GetAll(string appendWhere)
        {
            // appendWhere is formatted in as is after DeleteMark=1, so it must start with a
            // connector such as AND. For example, " AND LiveUserGoroup_TelecastId='x'" gives
            // ...WHERE DeleteMark=1  AND LiveUserGoroup_TelecastId='x'. An empty or null
            // appendWhere formats to nothing and returns the same rows as GetAll().
            StringBuilder strSql = new StringBuilder()
              .AppendFormat("SELECT  LiveUserGoroup_Id,LiveUserGoroup_TelecastId,LiveUserGoroup_UserClass,LiveUserGoroup_ClassId,LiveUserGoroup_ClassName,DeleteMark FROM PRINOVIO_LiveUserGoroup WHERE DeleteMark=1 {0}",
               appendWhere);
            return idb.GetDataListBySQL<PRINOVIO_LiveUserGoroup>(strSql);
        }
        #endregion

        public static int Add(PRINOVIO_LiveUserGoroup prinoVio_LiveUserGoroup)
        {
            StringBuilder strSql = new StringBuilder();
            // The caller supplies LiveUserGoroup_Id and DeleteMark, and nothing here generates a
            // key or sets a default DeleteMark. A row inserted with a DeleteMark other than 1 is
            // therefore never returned by the read methods.
            strSql.Append("INSERT INTO PRINOVIO_LiveUserGoroup (LiveUserGoroup_Id,LiveUserGoroup_TelecastId,LiveUserGoroup_UserClass,LiveUserGoroup_ClassId,LiveUserGoroup_ClassName,DeleteMark) VALUES (@LiveUserGoroup_Id,@LiveUserGoroup_TelecastId,@LiveUserGoroup_UserClass,@LiveUserGoroup_ClassId,@LiveUserGoroup_ClassName,@DeleteMark)");
            SqlParam[] listParam = { 
									  new SqlParam("@LiveUserGoroup_Id",prinoVio_LiveUserGoroup.LiveUserGoroup_Id),
									  new SqlParam("@LiveUserGoroup_TelecastId",prinoVio_LiveUserGoroup.LiveUserGoroup_TelecastId),
									  new SqlParam("@LiveUserGoroup_UserClass",prinoVio_LiveUserGoroup.LiveUserGoroup_UserClass),
									  new SqlParam("@LiveUserGoroup_ClassId",prinoVio_LiveUserGoroup.LiveUserGoroup_ClassId),
									  new SqlParam("@LiveUserGoroup_ClassName",prinoVio_LiveUserGoroup.LiveUserGoroup_ClassName),								
  									  new SqlParam("@DeleteMark",prinoVio_LiveUserGoroup.DeleteMark)};
            return idb.ExecuteBySql(strSql, listParam);
        }

        public static int Update(PRINOVIO_LiveUserGoroup prinoVio_LiveUserGoroup)
        {
            StringBuilder strSql = new StringBuilder();
            // LiveUserGoroup_Id is both set and matched through the same parameter, so the key
            // never changes. Every other column, DeleteMark included, is overwritten from the
            // object, so unset properties are written too.
            strSql.Append("UPDATE PRINOVIO_LiveUserGoroup SET LiveUserGoroup_Id=@LiveUserGoroup_Id,LiveUserGoroup_TelecastId=@LiveUserGoroup_TelecastId,LiveUserGoroup_UserClass=@LiveUserGoroup_UserClass,LiveUserGoroup_ClassId=@LiveUserGoroup_ClassId,LiveUserGoroup_ClassName=@LiveUserGoroup_ClassName,DeleteMark=@DeleteMark WHERE 1=1 AND LiveUserGoroup_Id=@LiveUserGoroup_Id ");
            SqlParam[] listParam = { 
									  new SqlParam("@LiveUserGoroup_Id",prinoVio_LiveUserGoroup.LiveUserGoroup_Id),
									  new SqlParam("@LiveUserGoroup_TelecastId",prinoVio_LiveUserGoroup.LiveUserGoroup_TelecastId),
									  new SqlParam("@LiveUserGoroup_UserClass",prinoVio_LiveUserGoroup.LiveUserGoroup_UserClass),
									  new SqlParam("@LiveUserGoroup_ClassId",prinoVio_LiveUserGoroup.LiveUserGoroup_ClassId),
									  new SqlParam("@LiveUserGoroup_ClassName",prinoVio_LiveUserGoroup.LiveUserGoroup_ClassName),								
  									  new SqlParam("@DeleteMark",prinoVio_LiveUserGoroup.DeleteMark)};
            return idb.ExecuteBySql(strSql, listParam);
        }

        public static int Delete(string liveUserGoroup_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // This removes the row outright, unlike the reads, which only filter on DeleteMark.
            strSql.Append("DELETE PRINOVIO_LiveUserGoroup WHERE 1=1  AND LiveUserGoroup_Id=@LiveUserGoroup_Id ");
            SqlParam[] listParam = { new SqlParam("@LiveUserGoroup_Id", liveUserGoroup_Id) };
            return idb.ExecuteBySql(strSql, listParam);
        }

        public static int DeleteByLiveId(string LiveUserGoroup_TelecastId)
        {
            StringBuilder strSql = new StringBuilder();
            // This matches on the telecast id instead of the key, so every group row attached to
            // that telecast is removed in one statement.
            strSql.Append("DELETE PRINOVIO_LiveUserGoroup WHERE 1=1  AND LiveUserGoroup_TelecastId=@LiveUserGoroup_TelecastId ");
            SqlParam[] listParam = { new SqlParam("@LiveUserGoroup_TelecastId", LiveUserGoroup_TelecastId) };
            return idb.ExecuteBySql(strSql, listParam);
        }

        public static PRINOVIO_LiveUserGoroup GetByKey(string liveUserGoroup_Id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  LiveUserGoroup_Id,LiveUserGoroup_TelecastId,LiveUserGoroup_UserClass,LiveUserGoroup_ClassId,LiveUserGoroup_ClassName,DeleteMark FROM PRINOVIO_LiveUserGoroup WHERE DeleteMark=1  AND LiveUserGoroup_Id=@LiveUserGoroup_Id ");
            SqlParam[] listParam = { new SqlParam("@LiveUserGoroup_Id", liveUserGoroup_Id) };
            IList list = idb.GetDataListBySQL<PRINOVIO_LiveUserGoroup>(strSql, listParam);
            // An id with no row, or whose row has a DeleteMark other than 1, yields null rather
            // than an exception. If several rows match, only the first is returned.
            if (list.Count > 0)
                return (PRINOVIO_LiveUserGoroup)list[0];
            else
                return null;
        }


    }
}
