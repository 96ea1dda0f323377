/*
 * Reads and writes rows of the PRINOVIO_QADetail table through one IDbHelper held by each
 * instance. Each method builds its SQL in a StringBuilder and binds values as named SqlParam
 * entries. Writes go through ExecuteBySql and return its int unchanged. Reads go through
 * GetDataListBySQL or GetPageList, which map rows onto PRINOVIO_QADetail. DeleteMark controls what
 * can be read: Check lists rows marked 2, Update_Check sets a row's mark to 1, and GetByKey, both
 * GetAll overloads and the two paged queries return only rows marked 1.
 */
using RM.DataBase.DataBase.Attribute;
using RM.DataBase.DataBase.SqlServer;
using GARMEREL.Busines;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using RM.Common.DotNetJson;
using RM.DataBase;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using CalroTra.Models;

namespace CalroTra.Dal
{
    ///<summary>
    ///ADOTKS_QADetail
    ///</summary>	
    public class ADOTKS_QADetail
    {
        /// <summary>
        /// Created with each instance and used by every method, so all calls on one ADOTKS_QADetail
        /// object go through the same helper.
        /// </summary>
        IDbHelper idb = new SqlServerHelper("");

        /// <summary>
        /// Inserts a full row, including QADetail_Take and QAdetail_CrateCount, and takes the key
        /// from the model's QADetail_Id rather than generating one here.
        /// </summary>
        public int Add(PRINOVIO_QADetail prinoVio_QADetail)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_QADetail (QADetail_Id,QA_ID,QADetail_Content,QADetail_Take,QADetail_UserId,QADetail_UserName,QADetail_CrateDate,QADetail_Explain,DeleteMark,QAdetail_CrateCount) VALUES (@QADetail_Id,@QA_ID,@QADetail_Content,@QADetail_Take,@QADetail_UserId,@QADetail_UserName,@QADetail_CrateDate,@QADetail_Explain,@DeleteMark,@QAdetail_CrateCount)");
            // Each placeholder in the statement above needs an entry with the same name here.
            // Adding a column means changing the column list, the VALUES list and this array
            // together.
            SqlParam[] parameters ={
					new SqlParam("@QADetail_Id",prinoVio_QADetail.QADetail_Id),
					new SqlParam("@QA_ID",prinoVio_QADetail.QA_ID),
					new SqlParam("@QADetail_Content",prinoVio_QADetail.QADetail_Content),
					new SqlParam("@QADetail_Take",prinoVio_QADetail.QADetail_Take),
					new SqlParam("@QADetail_UserId",prinoVio_QADetail.QADetail_UserId),
					new SqlParam("@QADetail_UserName",prinoVio_QADetail.QADetail_UserName),
					new SqlParam("@QADetail_CrateDate",prinoVio_QADetail.QADetail_CrateDate),
					new SqlParam("@QADetail_Explain",prinoVio_QADetail.QADetail_Explain),
					new SqlParam("@DeleteMark",prinoVio_QADetail.DeleteMark),

                    new SqlParam("@QAdetail_CrateCount",prinoVio_QADetail.QAdetail_CrateCount)			};
            return this.idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// Same insert as Add but without QADetail_Take and QAdetail_CrateCount. Those two columns
        /// get whatever the table supplies for an omitted column, and the model's values for them
        /// are ignored.
        /// </summary>
        public int AddQADetailByQaid(PRINOVIO_QADetail prinoVio_QADetail)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_QADetail (QADetail_Id,QA_ID,QADetail_Content,QADetail_UserId,QADetail_UserName,QADetail_CrateDate,QADetail_Explain,DeleteMark) VALUES (@QADetail_Id,@QA_ID,@QADetail_Content,@QADetail_UserId,@QADetail_UserName,@QADetail_CrateDate,@QADetail_Explain,@DeleteMark)");
            SqlParam[] parameters ={
					new SqlParam("@QADetail_Id",prinoVio_QADetail.QADetail_Id),
					new SqlParam("@QA_ID",prinoVio_QADetail.QA_ID),
					new SqlParam("@QADetail_Content",prinoVio_QADetail.QADetail_Content),
					new SqlParam("@QADetail_UserId",prinoVio_QADetail.QADetail_UserId),
					new SqlParam("@QADetail_UserName",prinoVio_QADetail.QADetail_UserName),
					new SqlParam("@QADetail_CrateDate",prinoVio_QADetail.QADetail_CrateDate),
					new SqlParam("@QADetail_Explain",prinoVio_QADetail.QADetail_Explain),
					new SqlParam("@DeleteMark",prinoVio_QADetail.DeleteMark)			};
            return this.idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// Overwrites every listed column of the row whose QADetail_Id matches, so any field left
        /// unset on the model replaces the stored value. The row is updated whatever its
        /// DeleteMark.
        /// </summary>
        public int Update(PRINOVIO_QADetail prinoVio_QADetail)
        {
            StringBuilder strSql = new StringBuilder();
            // QADetail_Id is in both SET and WHERE with the same parameter, so the key itself
            // never changes. An unknown id matches no row.
            strSql.Append("UPDATE PRINOVIO_QADetail SET QADetail_Id=@QADetail_Id,QA_ID=@QA_ID,QAdetail_CrateCount=@QAdetail_CrateCount,QADetail_Content=@QADetail_Content,QADetail_Take=@QADetail_Take,QADetail_UserId=@QADetail_UserId,QADetail_UserName=@QADetail_UserName,QADetail_CrateDate=@QADetail_CrateDate,QADetail_Explain=@QADetail_Explain,DeleteMark=@DeleteMark WHERE 1=1 AND QADetail_Id=@QADetail_Id ");
            SqlParam[] parameters ={
					new SqlParam("@QADetail_Id",prinoVio_QADetail.QADetail_Id),
					new SqlParam("@QA_ID",prinoVio_QADetail.QA_ID),
					new SqlParam("@QADetail_Content",prinoVio_QADetail.QADetail_Content),
					new SqlParam("@QADetail_Take",prinoVio_QADetail.QADetail_Take),
					new SqlParam("@QADetail_UserId",prinoVio_QADetail.QADetail_UserId),
					new SqlParam("@QADetail_UserName",prinoVio_QADetail.QADetail_UserName),
					new SqlParam("@QADetail_CrateDate",prinoVio_QADetail.QADetail_CrateDate),
					new SqlParam("@QADetail_Explain",prinoVio_QADetail.QADetail_Explain),
					new SqlParam("@DeleteMark",prinoVio_QADetail.DeleteMark),
                    new SqlParam("@QAdetail_CrateCount",prinoVio_QADetail.QAdetail_CrateCount)			};
            return this.idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// Removes the row physically rather than changing DeleteMark, so it also disappears from
        /// the rows Check returns.
        /// </summary>
        public int Delete(string qADetail_Id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("DELETE PRINOVIO_QADetail WHERE 1=1  AND QADetail_Id=@QADetail_Id ");
            SqlParam[] parameters ={
					new SqlParam("@QADetail_Id",qADetail_Id)			};
            return this.idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 更新审核标识
        /// </summary>
        /// <param name="qadeid"></param>
        /// <returns></returns>
        public int Update_Check(string qadeid)
        {
            StringBuilder strSql = new StringBuilder();
            // Sets the row's mark to 1, the only value the later read queries accept. A row listed
            // by Check (mark 2) becomes visible to GetByKey, GetAll and the paged methods after
            // this call.
            strSql.Append("Update PRINOVIO_QADetail set DeleteMark='1' where QADetail_Id=@QADetail_Id");
            SqlParam[] parameters ={
					new SqlParam("@QADetail_Id",qadeid)			};
            return this.idb.ExecuteBySql(strSql, parameters);


        }

        /// <summary>
        /// Sets QADetail_Take to 1 for one row and leaves DeleteMark and every other column
        /// unchanged.
        /// </summary>
        public int UpdateTake(string qadeid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Update PRINOVIO_QADetail set QADetail_Take='1' where QADetail_Id=@QADetail_Id");
            SqlParam[] parameters ={
					new SqlParam("@QADetail_Id",qadeid)			};
            return this.idb.ExecuteBySql(strSql, parameters);
        }

        public PRINOVIO_QADetail GetByKey(string qADetail_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // Returns null when the id is unknown or its row is not marked 1. The column list
            // leaves out QAdetail_CrateCount, so the returned object carries no value read from
            // that column.
            strSql.Append("SELECT  QADetail_Id,QA_ID,QADetail_Content,QADetail_Take,QADetail_UserId,QADetail_UserName,QADetail_CrateDate,QADetail_Explain,DeleteMark FROM PRINOVIO_QADetail WHERE DeleteMark=1  AND QADetail_Id=@QADetail_Id ");
            SqlParam[] parameters ={
					new SqlParam("@QADetail_Id",qADetail_Id)			};
            IList list = this.idb.GetDataListBySQL<PRINOVIO_QADetail>(strSql, parameters, "", "");
            // A key lookup is expected to find at most one row; if several share the id, the first
            // in list order is returned.
            if (list.Count > 0)
            {
                return (PRINOVIO_QADetail)list[0];
            }
            else
            {
                return null;
            }
        }

        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            // Lists all rows marked 1 in no specified order, since there is no ORDER BY.
            strSql.Append("SELECT  QADetail_Id,QA_ID,QADetail_Content,QADetail_Take,QADetail_UserId,QADetail_UserName,QADetail_CrateDate,QADetail_Explain,DeleteMark FROM PRINOVIO_QADetail WHERE DeleteMark=1 ");
            return this.idb.GetDataListBySQL<PRINOVIO_QADetail>(strSql);
        }


        public List<PRINOVIO_QADetail> Check()
        {
            StringBuilder strSql = new StringBuilder();
            // Same columns as GetAll but only rows marked 2. The other read methods never return
            // these rows until Update_Check moves them to 1.
            strSql.Append("SELECT  QADetail_Id,QA_ID,QADetail_Content,QADetail_Take,QADetail_UserId,QADetail_UserName,QADetail_CrateDate,QADetail_Explain,DeleteMark FROM PRINOVIO_QADetail WHERE DeleteMark=2 ");
            return this.idb.GetDataListBySQL<PRINOVIO_QADetail>(strSql);
        }


        public IList GetAll(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // sqlwhere is appended as SQL text right after "deletemark=1 ", so it must begin with
            // a connective such as AND. An empty string returns every row marked 1.
            strSql.Append("select * from PRINOVIO_QADetail where deletemark=1 " + sqlwhere);
            return this.idb.GetDataListBySQL<PRINOVIO_QADetail>(strSql);
        }

        /// <summary>
        /// 获取该问题下的答复
        /// </summary>
        /// <param name="QA_Id"></param>
        /// <param name="PageIndex"></param>
        /// <param name="PageSize"></param>
        /// <param name="count"></param>
        /// <returns></returns>

        public DataTable GetAllPagebyQAID(String QA_Id, int PageIndex, int PageSize, ref int count)
        {
            StringBuilder strSql = new StringBuilder();
            SqlParam[] p = new SqlParam[] { 
                new SqlParam("@QA_ID",QA_Id) };
            strSql.Append("select * from PRINOVIO_QADetail where deletemark=1 and qa_id=@QA_ID ");
            // Keeps only rows marked 1 for this question id, ordered by QADetail_CrateDate
            // ascending so earlier replies come first. count is passed by reference, so after the
            // call it holds whatever GetPageList leaves in it. How PageIndex is numbered follows
            // GetPageList.
            DataTable dt = idb.GetPageList(strSql.ToString(), p, "QADetail_CrateDate", "asc", PageIndex, PageSize, ref count);
            return dt;
        }


        public List<PRINOVIO_QADetail> GetPageAll(String QA_Id, int PageIndex, int PageSize, ref int count)
        {
            StringBuilder strSql = new StringBuilder();
            SqlParam[] p = new SqlParam[] { 
                new SqlParam("@QA_ID",QA_Id) };
            strSql.Append("select * from PRINOVIO_QADetail where deletemark=1 and qa_id=@QA_ID ");
            // Same filter, ordering and count handling as GetAllPagebyQAID, but GetPageList maps
            // each row onto PRINOVIO_QADetail instead of returning a DataTable.
            List<PRINOVIO_QADetail> list = idb.GetPageList<PRINOVIO_QADetail>(strSql.ToString(), p, "QADetail_CrateDate", "asc", PageIndex, PageSize, ref count);

            return list;
        }
    }
}
