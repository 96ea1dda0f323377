/*
 * Stores and reads advertisement rows in the PRINOVIO_Mall_AD table through one database helper
 * per instance. Writes bind every value as a parameter, while every read returns only rows whose
 * DeleteMark is 1 and maps them to PRINOVIO_Mall_AD objects through the helper's list methods. The
 * visit counter has its own update, and the paged read lets callers append extra conditions and
 * receive a count by reference.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using CalroTra.Models;
using RM.DataBase;
using RM.Common.DotNetCode;
using RM.DataBase.Model;
using CalroTra.Models;
using RM.DataBase.DataBase.SqlServer;

namespace CalroTra.Dal
{
    /// <summary>
    /// Each method builds its statement from scratch, so an instance keeps no state besides the
    /// helper.
    /// </summary>
    public class ADOTKS_Mall_AD
    {
        private IDbHelper idb = new SqlServerHelper("");
        public int Add(PRINOVIO_Mall_AD prinoVio_Mall_AD)
        {
            StringBuilder strSql = new StringBuilder();
            // The caller supplies AD_ID; AD_Href is not among the inserted columns.
            strSql.Append("INSERT INTO PRINOVIO_Mall_AD (AD_ID,AD_PhotoPath,AD_Size,DeleteMark,AD_EndTime,AD_Order,AD_VisitCount,AD_Explain) VALUES (@AD_ID,@AD_PhotoPath,@AD_Size,@DeleteMark,@AD_EndTime,@AD_Order,@AD_VisitCount,@AD_Explain)");
            SqlParam[] arrParams = {
                                         new SqlParam( "@AD_ID",prinoVio_Mall_AD.AD_ID),
                                         new SqlParam( "@AD_PhotoPath",prinoVio_Mall_AD.AD_PhotoPath),
                                         new SqlParam( "@AD_Size",prinoVio_Mall_AD.AD_Size),
                                         new SqlParam( "@DeleteMark",prinoVio_Mall_AD.DeleteMark),
                                         new SqlParam( "@AD_EndTime",prinoVio_Mall_AD.AD_EndTime),
                                         new SqlParam( "@AD_Order",prinoVio_Mall_AD.AD_Order),
                                         new SqlParam( "@AD_VisitCount",prinoVio_Mall_AD.AD_VisitCount),
                                         new SqlParam( "@AD_Explain",prinoVio_Mall_AD.AD_Explain)};

            return idb.ExecuteBySql(strSql, arrParams);
        }

        public int Update(PRINOVIO_Mall_AD prinoVio_Mall_AD)
        {
            StringBuilder strSql = new StringBuilder();
            // Matches on AD_ID and overwrites all eight listed columns from the object, while
            // AD_Href is left as it is.
            strSql.Append("UPDATE PRINOVIO_Mall_AD SET AD_ID=@AD_ID,AD_PhotoPath=@AD_PhotoPath,AD_Size=@AD_Size,DeleteMark=@DeleteMark,AD_EndTime=@AD_EndTime,AD_Order=@AD_Order,AD_VisitCount=@AD_VisitCount,AD_Explain=@AD_Explain WHERE 1=1  AND AD_ID=@AD_ID ");

            SqlParam[] arrParams = {
                                         new SqlParam( "@AD_ID",prinoVio_Mall_AD.AD_ID),
                                         new SqlParam( "@AD_PhotoPath",prinoVio_Mall_AD.AD_PhotoPath),
                                         new SqlParam( "@AD_Size",prinoVio_Mall_AD.AD_Size),
                                         new SqlParam( "@DeleteMark",prinoVio_Mall_AD.DeleteMark),
                                         new SqlParam( "@AD_EndTime",prinoVio_Mall_AD.AD_EndTime),
                                         new SqlParam( "@AD_Order",prinoVio_Mall_AD.AD_Order),
                                         new SqlParam( "@AD_VisitCount",prinoVio_Mall_AD.AD_VisitCount),
                                         new SqlParam( "@AD_Explain",prinoVio_Mall_AD.AD_Explain)};

            return idb.ExecuteBySql(strSql, arrParams);
        }

        /// <summary>
        /// 更新广告访问量.
        /// </summary>
        /// <param name="prinoVio_Mall_AD"></param>
        /// <returns></returns>
        public int UpdateAD_VisitCount(PRINOVIO_Mall_AD prinoVio_Mall_AD)
        {
            StringBuilder strSql = new StringBuilder();
            // Writes the count held by the object instead of incrementing it in SQL, so the caller
            // must set AD_VisitCount to the new total first, for example read 41 and pass 42.
            strSql.Append("UPDATE PRINOVIO_Mall_AD SET AD_VisitCount=@AD_VisitCount WHERE AD_ID=@AD_ID ");

            SqlParam[] arrParams = {
                                         new SqlParam( "@AD_ID",prinoVio_Mall_AD.AD_ID),
                                         new SqlParam( "@AD_VisitCount",prinoVio_Mall_AD.AD_VisitCount)};

            return idb.ExecuteBySql(strSql, arrParams);
        }

        public int Delete(string aD_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // Deletes the row outright instead of changing DeleteMark, so the ad is gone for every
            // read, not just filtered out.
            strSql.Append("DELETE PRINOVIO_Mall_AD WHERE 1=1  AND AD_ID=@AD_ID ");

            SqlParam[] arrParams = {
                                        new SqlParam( "@AD_ID",aD_ID)};

            return idb.ExecuteBySql(strSql, arrParams);
        }

        public PRINOVIO_Mall_AD GetByKey(string aD_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // A row whose DeleteMark is not 1 counts as missing and gives null; this is the only
            // read that also selects AD_Href.
            strSql.Append("SELECT  AD_ID,AD_PhotoPath,AD_Size,DeleteMark,AD_EndTime,AD_Order,AD_VisitCount,AD_Explain,AD_Href FROM PRINOVIO_Mall_AD WHERE DeleteMark=1  AND AD_ID=@AD_ID ");

            SqlParam[] arrParams = {
                                        new SqlParam( "@AD_ID",aD_ID)};

            IList list = idb.GetDataListBySQL<PRINOVIO_Mall_AD>(strSql, arrParams, "", "", 300);
            // When several rows share the id, only the first mapped row is returned.
            if (list.Count > 0)
                return (PRINOVIO_Mall_AD)list[0];
            return null;
        }

        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            // Returns all ads with DeleteMark=1 in whatever order the database gives, because the
            // query has no ORDER BY.
            strSql.Append("SELECT  AD_ID,AD_PhotoPath,AD_Size,DeleteMark,AD_EndTime,AD_Order,AD_VisitCount,AD_Explain FROM PRINOVIO_Mall_AD WHERE DeleteMark=1 ");

            return idb.GetDataListBySQL<PRINOVIO_Mall_AD>(strSql, "", "", 300);
        }

        public IList GetAll(int top)
        {
            StringBuilder strSql = new StringBuilder();
            // top is written into the statement as text, so top=5 makes the query begin "SELECT
            // top 5"; with no ORDER BY, which rows come back is not fixed.
            strSql.Append("SELECT top " + top + "  AD_ID,AD_PhotoPath,AD_Size,DeleteMark,AD_EndTime,AD_Order,AD_VisitCount,AD_Explain FROM PRINOVIO_Mall_AD WHERE DeleteMark=1 ");

            return idb.GetDataListBySQL<PRINOVIO_Mall_AD>(strSql, "", "", 300);
        }

        /// <summary>
        /// 广告分页.
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="count"></param>
        /// <param name="sqlwhere"></param>
        /// <returns></returns>
        public IList GetAllByPage(int pageIndex, int pageSize, ref int count, string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // sqlwhere is appended straight after the DeleteMark=1 condition, so it must be empty
            // or begin with a connective such as " AND ..."; no parameters go with it.
            strSql.Append("SELECT * FROM PRINOVIO_Mall_AD WHERE DeleteMark=1 " + sqlwhere);
            SqlParam[] arrParams = { };
            // Pages are sorted by AD_EndTime descending, and count is passed by reference so
            // GetPageList can write a value back to the caller.
            return idb.GetPageList<PRINOVIO_Mall_AD>(strSql.ToString(), arrParams, "AD_EndTime", "Desc", pageIndex, pageSize, ref count, "", "", 300);
        }
    }
}
