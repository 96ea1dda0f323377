/*
 * Reads and writes PRINOVIO_Review_Upload rows, which link an uploaded file to a review and to the
 * user who uploaded it. Single-row writes bind one named parameter per column and run through
 * ExecuteBySql. UpdateDeletemark expands a delimited key string into an IN list of parameters.
 * Reads either map rows to PRINOVIO_Review_Upload, return the first row or null, or page through
 * joined queries. The DataTable overload of GetAll totals the votes each upload received and adds
 * uploader details from Base_UserInfo. UpdateFin sets the inFinals flag that the paged list reads
 * back.
 */
namespace CalroTra.Dal
{
    #region using
    using System;
    using System.Web;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.Data;
    using GARMEREL.Busines;
    using RM.Common.DotNetCode;
    using RM.DataBase;
    using CalroTra.Models;
    using System.Data.SqlClient;
    using RM.DataBase.DataBase.SqlServer;

    #endregion

    public class ADOTKS_Review_Upload
    {
        /// <summary>
        /// All statements of this instance share this helper, and the instance keeps no other
        /// state.
        /// </summary>
        IDbHelper idb = new SqlServerHelper("");

        #region Add
        /// <summary>
        /// The caller supplies PRINOVIO_Review_UploadID. Every listed column is written from the
        /// object, including DeleteMark.
        /// </summary>
        public int Add(PRINOVIO_Review_Upload prinoVio_Review_Upload)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_Review_Upload (PRINOVIO_Review_UploadID,RWorksAttribute_id,PRINOVIO_Review_UploadURL,PRINOVIO_Review_UploadNmae,PRINOVIO_Review_UploadDate,PRINOVIO_Review_UploadUser,PRINOVIO_Review_UploadUserID,DeleteMark) VALUES (@PRINOVIO_Review_UploadID,@RWorksAttribute_id,@PRINOVIO_Review_UploadURL,@PRINOVIO_Review_UploadNmae,@PRINOVIO_Review_UploadDate,@PRINOVIO_Review_UploadUser,@PRINOVIO_Review_UploadUserID,@DeleteMark)");
            SqlParam[] parameters = new SqlParam[]
            {
				new SqlParam("@PRINOVIO_Review_UploadID", prinoVio_Review_Upload.PRINOVIO_Review_UploadID),
				new SqlParam("@RWorksAttribute_id", prinoVio_Review_Upload.RWorksAttribute_id),
				new SqlParam("@PRINOVIO_Review_UploadURL", prinoVio_Review_Upload.PRINOVIO_Review_UploadURL),
				new SqlParam("@PRINOVIO_Review_UploadNmae", prinoVio_Review_Upload.PRINOVIO_Review_UploadNmae),
				new SqlParam("@PRINOVIO_Review_UploadDate", prinoVio_Review_Upload.PRINOVIO_Review_UploadDate),
				new SqlParam("@PRINOVIO_Review_UploadUser", prinoVio_Review_Upload.PRINOVIO_Review_UploadUser),
				new SqlParam("@PRINOVIO_Review_UploadUserID", prinoVio_Review_Upload.PRINOVIO_Review_UploadUserID),
				new SqlParam("@DeleteMark", prinoVio_Review_Upload.DeleteMark)
			};
            return idb.ExecuteBySql(strSql, parameters);
        }
        #endregion

        #region Update
        /// <summary>
        /// The key appears both in SET and in WHERE with the same parameter, so it is rewritten
        /// with the value it already has and never changes. All other listed columns are
        /// overwritten from the object.
        /// </summary>
        public int Update(PRINOVIO_Review_Upload prinoVio_Review_Upload)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE PRINOVIO_Review_Upload SET PRINOVIO_Review_UploadID=@PRINOVIO_Review_UploadID,RWorksAttribute_id=@RWorksAttribute_id,PRINOVIO_Review_UploadURL=@PRINOVIO_Review_UploadURL,PRINOVIO_Review_UploadNmae=@PRINOVIO_Review_UploadNmae,PRINOVIO_Review_UploadDate=@PRINOVIO_Review_UploadDate,PRINOVIO_Review_UploadUser=@PRINOVIO_Review_UploadUser,PRINOVIO_Review_UploadUserID=@PRINOVIO_Review_UploadUserID,DeleteMark=@DeleteMark WHERE PRINOVIO_Review_UploadID=@PRINOVIO_Review_UploadID ");
            SqlParam[] parameters = new SqlParam[]
            {
				new SqlParam("@PRINOVIO_Review_UploadID", prinoVio_Review_Upload.PRINOVIO_Review_UploadID),
				new SqlParam("@RWorksAttribute_id", prinoVio_Review_Upload.RWorksAttribute_id),
				new SqlParam("@PRINOVIO_Review_UploadURL", prinoVio_Review_Upload.PRINOVIO_Review_UploadURL),
				new SqlParam("@PRINOVIO_Review_UploadNmae", prinoVio_Review_Upload.PRINOVIO_Review_UploadNmae),
				new SqlParam("@PRINOVIO_Review_UploadDate", prinoVio_Review_Upload.PRINOVIO_Review_UploadDate),
				new SqlParam("@PRINOVIO_Review_UploadUser", prinoVio_Review_Upload.PRINOVIO_Review_UploadUser),
				new SqlParam("@PRINOVIO_Review_UploadUserID", prinoVio_Review_Upload.PRINOVIO_Review_UploadUserID),
				new SqlParam("@DeleteMark", prinoVio_Review_Upload.DeleteMark)
			};
            return idb.ExecuteBySql(strSql, parameters);
        }
        #endregion

        #region Delete
        /// <summary>
        /// Sets deletemark to 1 on every upload whose ID is in key, in a single statement. key is a
        /// list of IDs joined by the three characters quote-comma-quote, with no outer quotes.
        /// </summary>
        public int UpdateDeletemark(string key)
        {
            StringBuilder strSql = new StringBuilder();
            // Splitting "a','b','c" gives ["a","b","c"]. A null or empty key gives one empty
            // string, so the statement matches only an ID equal to "".
            string[] keys = (key ?? "").Split(new string[] { "','" }, StringSplitOptions.None);
            // Each ID gets its own parameter, so the array length equals the number of pieces
            // produced by the split.
            SqlParam[] parameters = new SqlParam[keys.Length];
            strSql.Append("Update PRINOVIO_Review_Upload set deletemark=1 where PRINOVIO_Review_UploadID in(");
            for (int i = 0; i < keys.Length; i++)
            {
                if (i > 0)
                {
                    strSql.Append(",");
                }
                // The placeholders are numbered by position: three keys give
                // "in(@key0,@key1,@key2)", and each one is bound to the piece at the same index.
                strSql.Append("@key" + i);
                parameters[i] = new SqlParam("@key" + i, keys[i]);
            }
            strSql.Append(")");
            return idb.ExecuteBySql(strSql, parameters);
        }
        #endregion

        #region Delete
        /// <summary>
        /// Physically removes one upload row by its ID, whatever its DeleteMark. The 1=1 term does
        /// not filter anything.
        /// </summary>
        public int Delete(string prinoVio_Review_UploadID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("DELETE PRINOVIO_Review_Upload WHERE 1=1  AND PRINOVIO_Review_UploadID=@PRINOVIO_Review_UploadID ");
            SqlParam[] parameters = new SqlParam[]
            {
				new SqlParam("@PRINOVIO_Review_UploadID",prinoVio_Review_UploadID)
			};
            return idb.ExecuteBySql(strSql, parameters);
        }
        #endregion

        #region GetByKey

        /// <summary>
        /// Returns null when the ID is not found or when the row's DeleteMark is not 1. Otherwise
        /// it returns the first mapped row.
        /// </summary>
        public PRINOVIO_Review_Upload GetByKey(string prinoVio_Review_UploadID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  PRINOVIO_Review_UploadID,RWorksAttribute_id,PRINOVIO_Review_UploadURL,PRINOVIO_Review_UploadNmae,PRINOVIO_Review_UploadDate,PRINOVIO_Review_UploadUser,PRINOVIO_Review_UploadUserID,DeleteMark FROM PRINOVIO_Review_Upload WHERE DeleteMark=1  AND PRINOVIO_Review_UploadID=@PRINOVIO_Review_UploadID ");
            SqlParam[] parameters = new SqlParam[]
            {
				new SqlParam("@PRINOVIO_Review_UploadID",prinoVio_Review_UploadID)
			};
            IList list = idb.GetDataListBySQL<PRINOVIO_Review_Upload>(strSql, parameters);
            if (list.Count > 0)
            {
                return (PRINOVIO_Review_Upload)list[0];
            }
            else
            {
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Looks an upload up by review and uploader instead of by its own ID. When a user has
        /// several live uploads for the same review, only the first row the helper returns is used.
        /// </summary>
        public PRINOVIO_Review_Upload GetByKey(string PRINOVIO_Review_ID, string PRINOVIO_Review_UploadUserID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  PRINOVIO_Review_UploadID,RWorksAttribute_id,PRINOVIO_Review_UploadURL,PRINOVIO_Review_UploadNmae,PRINOVIO_Review_UploadDate,PRINOVIO_Review_UploadUser,PRINOVIO_Review_UploadUserID,DeleteMark FROM PRINOVIO_Review_Upload WHERE DeleteMark=1  AND PRINOVIO_Review_ID=@PRINOVIO_Review_ID AND PRINOVIO_Review_UploadUserID=@PRINOVIO_Review_UploadUserID");
            SqlParam[] parameters = new SqlParam[]
            {
				new SqlParam("@PRINOVIO_Review_ID",PRINOVIO_Review_ID),
				new SqlParam("@PRINOVIO_Review_UploadUserID",PRINOVIO_Review_UploadUserID),
			};
            IList list = idb.GetDataListBySQL<PRINOVIO_Review_Upload>(strSql, parameters);
            if (list.Count > 0)
            {
                return (PRINOVIO_Review_Upload)list[0];
            }
            else
            {
                return null;
            }
        }

        #region Getlist
        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  PRINOVIO_Review_UploadID,RWorksAttribute_id,PRINOVIO_Review_UploadURL,PRINOVIO_Review_UploadNmae,PRINOVIO_Review_UploadDate,PRINOVIO_Review_UploadUser,PRINOVIO_Review_UploadUserID,DeleteMark FROM PRINOVIO_Review_Upload WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_Review_Upload>(strSql);
        }
        #endregion

        /// <summary>
        /// WHERE starts with 1=1, so whereStr can be empty or begin with "AND". This query has no
        /// DeleteMark filter, which lets rows of any mark appear. The LEFT JOIN keeps uploads that
        /// have no matching review and adds the review's name to each row. inFinals is selected so
        /// that the value set by UpdateFin is read back.
        /// </summary>
        public IList GetAlllIST(string whereStr, int pageIndex, int pageSize, string orderkey, string Sort, ref int count)
        {
            StringBuilder strSql = new StringBuilder();
            // RWorksAttribute_id is qualified with AA, so the value always comes from the upload
            // row.
            strSql.Append("SELECT PRINOVIO_Review_UploadID,AA.RWorksAttribute_id,PRINOVIO_Review_Name,PRINOVIO_Review_UploadURL,PRINOVIO_Review_UploadNmae,PRINOVIO_Review_UploadDate,PRINOVIO_Review_UploadUser,PRINOVIO_Review_UploadUserID,inFinals FROM PRINOVIO_Review_Upload AA " +
                "LEFT JOIN PRINOVIO_Review BB ON AA.PRINOVIO_Review_ID = BB.PRINOVIO_Review_ID " +
                "WHERE 1=1 ");
            strSql.Append(whereStr);
            return idb.GetPageList<PRINOVIO_Review_Upload>(strSql.ToString(), null, orderkey, Sort, pageIndex, pageSize, ref count);
        }

        /// <summary>
        /// Returns a DataTable rather than mapped objects, because the columns come from three
        /// tables plus a computed vote total. Only uploads of one review with DeleteMark 1 are
        /// included. Paging, sorting and count are left to the helper, in the same way as the list
        /// overload.
        /// </summary>
        public DataTable GetAll(string PRINOVIO_Review_ID, int pageIndex, int pageSize, string orderkey, string Sort, ref int count)
        {
            StringBuilder strSql = new StringBuilder();
            // Votes are summed per upload in a subquery before the join, so each upload appears
            // once. Two vote rows of 2 and 3 give 5, and an upload with no vote rows gets NULL
            // from the LEFT JOIN, which ISNULL turns into 0.
            strSql.Append("SELECT PRINOVIO_Review_ID, User_Code,Title,kemu,PRINOVIO_Review_UploadUser,Email,Phone,PRINOVIO_Review_UploadNmae,ISNULL(PRINOVIO_Review_UEVote,0) as PRINOVIO_Review_UEVote,AA.PRINOVIO_Review_UploadID FROM PRINOVIO_Review_Upload AA " +
                        "LEFT JOIN (SELECT PRINOVIO_Review_UploadID,SUM(PRINOVIO_Review_UEVote) AS PRINOVIO_Review_UEVote FROM PRINOVIO_Review_UE GROUP BY PRINOVIO_Review_UploadID) BB ON AA.PRINOVIO_Review_UploadID = BB.PRINOVIO_Review_UploadID " +
                        "LEFT JOIN Base_UserInfo CC ON AA.PRINOVIO_Review_UploadUserID =CC.User_ID " +
                         "Where AA.DeleteMark = 1 AND PRINOVIO_Review_ID=@PRINOVIO_Review_ID");
            SqlParam[] parameters = new SqlParam[]
            {
				new SqlParam("@PRINOVIO_Review_ID",PRINOVIO_Review_ID)
			};
            return idb.GetPageList(strSql.ToString(), parameters, orderkey, Sort, pageIndex, pageSize, ref count);
        }

        /// <summary>
        /// Sets inFinals to 1 for one upload. Calling it again leaves the value at 1.
        /// </summary>
        public int UpdateFin(string UploadID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE PRINOVIO_Review_Upload SET inFinals=1 WHERE PRINOVIO_Review_UploadID=@PRINOVIO_Review_UploadID ");
            SqlParam[] parameters = new SqlParam[]
            {
				new SqlParam("@PRINOVIO_Review_UploadID", UploadID)
			};
            return idb.ExecuteBySql(strSql, parameters);
        }
    }
}
