/*
 * Maps PRINOVIO_CustomDetail rows, keyed by the integer cdid, each linking a userid to a CGID and
 * a CSID. Add writes only those three columns and no DeleteMark. GetByKey and the parameterless
 * GetAll return only rows with DeleteMark=1. GetAll(string) starts from WHERE 1=1 instead, so it
 * returns rows whatever their DeleteMark, as a DataTable rather than a typed list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using RM.DataBase;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using RM.DataBase.DataBase.SqlServer;
using CalroTra.Models;
namespace CalroTra.Dal
{
    /// <summary>
    /// ADOTKS_CustomDetail
    /// </summary>
    public class ADOTKS_CustomDetail
    {
        private IDbHelper idb = new SqlServerHelper("");
        public int Add(PRINOVIO_CustomDetail prinoVio_CustomDetail)
        {
            StringBuilder strSql = new StringBuilder();
            // cdid is not inserted, yet Update, Delete and GetByKey all locate rows by it.
            strSql.Append("INSERT INTO PRINOVIO_CustomDetail (userid,CGID,CSID) VALUES (@userid,@CGID,@CSID)");
            SqlParam[] parameters =
            {
				new SqlParam("@userid", prinoVio_CustomDetail.Userid),
				new SqlParam("@CGID", prinoVio_CustomDetail.CGID),
				new SqlParam("@CSID", prinoVio_CustomDetail.CSID)};
            return idb.ExecuteBySql(strSql, parameters);
        }
        public int Update(PRINOVIO_CustomDetail prinoVio_CustomDetail)
        {
            StringBuilder strSql = new StringBuilder();
            // All three data columns are overwritten, so a caller must pass a fully filled model
            // or blank out fields.
            strSql.Append("UPDATE PRINOVIO_CustomDetail SET userid=@userid,CGID=@CGID,CSID=@CSID WHERE 1=1  AND cdid=@cdid ");
            SqlParam[] parameters =
            {
				new SqlParam("@userid", prinoVio_CustomDetail.Userid),
				new SqlParam("@CGID", prinoVio_CustomDetail.CGID),
				new SqlParam("@CSID", prinoVio_CustomDetail.CSID),
				new SqlParam("@cdid", prinoVio_CustomDetail.Cdid)};
            return idb.ExecuteBySql(strSql, parameters);
        }
        public int Delete(Int32 cdid)
        {
            StringBuilder strSql = new StringBuilder();
            // Physical delete with no DeleteMark check, so this also removes rows that the
            // filtered readers skip.
            strSql.Append("DELETE PRINOVIO_CustomDetail WHERE 1=1  AND cdid=@cdid ");
            SqlParam[] parameters = { new SqlParam("@cdid", cdid) };
            return idb.ExecuteBySql(strSql, parameters);
        }
        public PRINOVIO_CustomDetail GetByKey(Int32 cdid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  cdid,userid,CGID,CSID FROM PRINOVIO_CustomDetail WHERE DeleteMark=1  AND cdid=@cdid ");
            SqlParam[] parameters = { new SqlParam("@cdid", cdid) };
            IList result = idb.GetDataListBySQL<PRINOVIO_CustomDetail>(strSql, parameters);
            if (result.Count > 0) return (PRINOVIO_CustomDetail)result[0];
            return null;
        }

        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  cdid,userid,CGID,CSID FROM PRINOVIO_CustomDetail WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_CustomDetail>(strSql);
        }
        public DataTable GetAll(String sqlwhere)
        {
            // The builder holds the whole query, not just a condition. sqlwhere is appended as is
            // after 1=1, so it must begin with AND or ORDER BY.
            StringBuilder SqlWhere = new StringBuilder(" SELECT  cdid,userid,CGID,CSID FROM PRINOVIO_CustomDetail where 1=1 " + sqlwhere);
            return idb.GetDataTableBySQL(SqlWhere);
        }
    }
}
