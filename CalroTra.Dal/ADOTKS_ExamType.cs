/*
 * Maps the PRINOVIO_ExamType model to the table of the same name. It offers an insert, a full-row
 * update, a physical delete and two reads limited to DeleteMark=1, each running through a
 * per-instance IDbHelper. ExamTypeId is the key that every write and lookup matches on.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RM.Common.DotNetCode;
using CalroTra.Models;
namespace CalroTra.Dal
{
    /// <summary> 
    ///ADOTKS_ExamType数据访问类
    /// </summary>
    public class ADOTKS_ExamType
    {
        /// <summary>
        /// Per-instance helper from DataBaseType.NewIDbHelper(), shared by all the methods.
        /// </summary>
        private RM.DataBase.IDbHelper idb = DataBaseType.NewIDbHelper();

        /// <summary>
        /// Inserts all five columns as given. The caller supplies ExamTypeId, and a DeleteMark
        /// other than 1 keeps the new row out of GetByKey and GetAll.
        /// </summary>
        public int Add(CalroTra.Models.PRINOVIO_ExamType prinoVio_ExamType)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_ExamType (");
            strSql.Append("ExamTypeId,ExamTypeName,ExamTypeDiscription,ExamTypeDatetime,DeleteMark");
            strSql.Append(") VALUES (");
            strSql.Append("@ExamTypeId,@ExamTypeName,@ExamTypeDiscription,@ExamTypeDatetime,@DeleteMark");
            strSql.Append(")");
            SqlParam[] parameters = {
					new SqlParam("@ExamTypeId",  prinoVio_ExamType.ExamTypeId),
					new SqlParam("@ExamTypeName",  prinoVio_ExamType.ExamTypeName),
					new SqlParam("@ExamTypeDiscription",  prinoVio_ExamType.ExamTypeDiscription),
					new SqlParam("@ExamTypeDatetime",  prinoVio_ExamType.ExamTypeDatetime),
					new SqlParam("@DeleteMark",  prinoVio_ExamType.DeleteMark)};

            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// Overwrites every column of the row whose ExamTypeId matches. ExamTypeId is set to the
        /// same value it is matched on, so the key does not change. No row is touched if the key is
        /// absent.
        /// </summary>
        public int Update(CalroTra.Models.PRINOVIO_ExamType prinoVio_ExamType)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE PRINOVIO_ExamType SET ");
            strSql.Append("ExamTypeId=@ExamTypeId,");
            strSql.Append("ExamTypeName=@ExamTypeName,");
            strSql.Append("ExamTypeDiscription=@ExamTypeDiscription,");
            strSql.Append("ExamTypeDatetime=@ExamTypeDatetime,");
            strSql.Append("DeleteMark=@DeleteMark");
            strSql.Append(" WHERE ExamTypeId=@ExamTypeId ");
            SqlParam[] parameters = {
					new SqlParam("@ExamTypeId",  prinoVio_ExamType.ExamTypeId),
					new SqlParam("@ExamTypeName",  prinoVio_ExamType.ExamTypeName),
					new SqlParam("@ExamTypeDiscription",  prinoVio_ExamType.ExamTypeDiscription),
					new SqlParam("@ExamTypeDatetime",  prinoVio_ExamType.ExamTypeDatetime),
					new SqlParam("@DeleteMark",  prinoVio_ExamType.DeleteMark)};

            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// Removes the row outright regardless of DeleteMark; 1=1 is always true, so only the id
        /// filters.
        /// </summary>
        public int Delete(string examTypeId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("DELETE PRINOVIO_ExamType ");
            strSql.Append(" WHERE 1=1 ");
            strSql.Append(" AND ExamTypeId=@ExamTypeId");
            SqlParam[] parameters = {
					new SqlParam("@ExamTypeId", examTypeId)			};

            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// Returns the first mapped row for the id, or null when the id is missing or its row's
        /// DeleteMark is not 1.
        /// </summary>
        public PRINOVIO_ExamType GetByKey(string examTypeId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT 	ExamTypeId,	ExamTypeName,	ExamTypeDiscription,	ExamTypeDatetime,	DeleteMark FROM PRINOVIO_ExamType ");
            strSql.Append(" WHERE DeleteMark=1 ");
            strSql.Append(" AND ExamTypeId=@ExamTypeId ");
            SqlParam[] parameters = {
					new SqlParam("@ExamTypeId", examTypeId)			};

            IList lst = idb.GetDataListBySQL<PRINOVIO_ExamType>(strSql, parameters);
            if (lst.Count > 0) { return lst[0] as PRINOVIO_ExamType; }
            return null;
        }

        /// <summary>
        /// 获各所有数据
        /// </summary>
        public IList GetAll()
        {
            // Returns all rows with DeleteMark=1, in no set order because there is no ORDER BY.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT 	ExamTypeId,	ExamTypeName,	ExamTypeDiscription,	ExamTypeDatetime,	DeleteMark FROM PRINOVIO_ExamType ");
            strSql.Append(" WHERE DeleteMark=1");
            return idb.GetDataListBySQL<PRINOVIO_ExamType>(strSql);
        }

    }
}
