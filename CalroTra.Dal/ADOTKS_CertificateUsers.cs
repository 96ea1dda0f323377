/*
 * Reads and writes rows of the PRINOVIO_CertificateUsers table through one static SqlServerHelper
 * that every method shares. The SQL is built in StringBuilders, and values go in as SqlParam
 * parameters, except for the where-text that GetAll appends. Add, Update and Delete run their
 * statements through ExecuteBySql and return its int result. Most read methods let
 * GetDataListBySQL map rows onto PRINOVIO_CertificateUsers. The two joined queries instead fill
 * the model and a nested PRINOVIO_Certificate by hand from a DataTable. Most reads keep only rows
 * whose DeleteMark is 1, while the joined queries accept any nonzero DeleteMark on the user row.
 */
using System;
using RM.DataBase;
using RM.Common.DotNetCode;
using RM.DataBase.DataBase.SqlServer;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Text;
using CalroTra.Models;
namespace CalroTra.Dal
{

	/// <summary>
	/// Gives static data access for certificate-holder records, so callers use the class name
	/// directly and never create an instance.
	/// </summary>
	public class ADOTKS_CertificateUsers
	{
		 /// <summary>
		 /// Created once when the class is first used and shared by every static method here, so
		 /// all calls go through the same helper object.
		 /// </summary>
		 private static IDbHelper idb = new SqlServerHelper("");

		/// <summary>
		/// Inserts one row with all twelve columns taken from the model. The caller supplies
		/// CertificateUsers_Id, because nothing here generates it, and DeleteMark must be 1 if the
		/// row should appear in the filtered reads below.
		/// </summary>
		public static int Add(PRINOVIO_CertificateUsers prinoVio_CertificateUsers)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("INSERT INTO PRINOVIO_CertificateUsers (CertificateUsers_Id,CertificateUsers_Name,CertificateUsers_UserName,CertificateUsers_UserId,CertificateUsers_AccountName,CertificateUsers_Number,DeleteMark,CertificateUsers_IsEnd,CertificateUsers_CertId,CertificateUsers_Date,CertificateUsers_EndDate,CertificateUsers_Remark) VALUES (@CertificateUsers_Id,@CertificateUsers_Name,@CertificateUsers_UserName,@CertificateUsers_UserId,@CertificateUsers_AccountName,@CertificateUsers_Number,@DeleteMark,@CertificateUsers_IsEnd,@CertificateUsers_CertId,@CertificateUsers_Date,@CertificateUsers_EndDate,@CertificateUsers_Remark)");
			SqlParam[] parametersto =
			{
                                   new SqlParam("@CertificateUsers_Id",prinoVio_CertificateUsers.CertificateUsers_Id),
                                   new SqlParam("@CertificateUsers_Name",prinoVio_CertificateUsers.CertificateUsers_Name),
                                   new SqlParam("@CertificateUsers_UserName",prinoVio_CertificateUsers.CertificateUsers_UserName),
                                   new SqlParam("@CertificateUsers_UserId",prinoVio_CertificateUsers.CertificateUsers_UserId),
                                   new SqlParam("@CertificateUsers_AccountName",prinoVio_CertificateUsers.CertificateUsers_AccountName),
                                   new SqlParam("@CertificateUsers_Number",prinoVio_CertificateUsers.CertificateUsers_Number),
                                   new SqlParam("@DeleteMark",prinoVio_CertificateUsers.DeleteMark),
                                   new SqlParam("@CertificateUsers_IsEnd",prinoVio_CertificateUsers.CertificateUsers_IsEnd),
                                   new SqlParam("@CertificateUsers_CertId",prinoVio_CertificateUsers.CertificateUsers_CertId),
                                   new SqlParam("@CertificateUsers_Date",prinoVio_CertificateUsers.CertificateUsers_Date),
                                   new SqlParam("@CertificateUsers_EndDate",prinoVio_CertificateUsers.CertificateUsers_EndDate),
                                   new SqlParam("@CertificateUsers_Remark",prinoVio_CertificateUsers.CertificateUsers_Remark)
			}; 
			return idb.ExecuteBySql(strSql,parametersto);
		}
		/// <summary>
		/// Overwrites every column of the row whose CertificateUsers_Id matches the model. The id
		/// is also set to itself, so the key never changes through this method.
		/// </summary>
		public static int Update(PRINOVIO_CertificateUsers prinoVio_CertificateUsers)
		{
			StringBuilder strSql=new StringBuilder();
			// The WHERE 1=1 term is always true and only lets the id condition follow an AND.
			// Because DeleteMark is overwritten as well, a model carrying 0 makes the row
			// invisible to GetByKey and GetAll afterwards.
			strSql.Append("UPDATE PRINOVIO_CertificateUsers SET CertificateUsers_Id=@CertificateUsers_Id,CertificateUsers_Name=@CertificateUsers_Name,CertificateUsers_UserName=@CertificateUsers_UserName,CertificateUsers_UserId=@CertificateUsers_UserId,CertificateUsers_AccountName=@CertificateUsers_AccountName,CertificateUsers_Number=@CertificateUsers_Number,DeleteMark=@DeleteMark,CertificateUsers_IsEnd=@CertificateUsers_IsEnd,CertificateUsers_CertId=@CertificateUsers_CertId,CertificateUsers_Date=@CertificateUsers_Date,CertificateUsers_EndDate=@CertificateUsers_EndDate,CertificateUsers_Remark=@CertificateUsers_Remark WHERE 1=1  AND CertificateUsers_Id=@CertificateUsers_Id ");
			SqlParam[] parametersto =
			{
                                   new SqlParam("@CertificateUsers_Id",prinoVio_CertificateUsers.CertificateUsers_Id),
                                   new SqlParam("@CertificateUsers_Name",prinoVio_CertificateUsers.CertificateUsers_Name),
                                   new SqlParam("@CertificateUsers_UserName",prinoVio_CertificateUsers.CertificateUsers_UserName),
                                   new SqlParam("@CertificateUsers_UserId",prinoVio_CertificateUsers.CertificateUsers_UserId),
                                   new SqlParam("@CertificateUsers_AccountName",prinoVio_CertificateUsers.CertificateUsers_AccountName),
                                   new SqlParam("@CertificateUsers_Number",prinoVio_CertificateUsers.CertificateUsers_Number),
                                   new SqlParam("@DeleteMark",prinoVio_CertificateUsers.DeleteMark),
                                   new SqlParam("@CertificateUsers_IsEnd",prinoVio_CertificateUsers.CertificateUsers_IsEnd),
                                   new SqlParam("@CertificateUsers_CertId",prinoVio_CertificateUsers.CertificateUsers_CertId),
                                   new SqlParam("@CertificateUsers_Date",prinoVio_CertificateUsers.CertificateUsers_Date),
                                   new SqlParam("@CertificateUsers_EndDate",prinoVio_CertificateUsers.CertificateUsers_EndDate),
                                   new SqlParam("@CertificateUsers_Remark",prinoVio_CertificateUsers.CertificateUsers_Remark)
			}; 
			return idb.ExecuteBySql(strSql,parametersto);
		}
		/// <summary>
		/// Removes the row from the table outright rather than changing DeleteMark, so it cannot be
		/// brought back by resetting the mark.
		/// </summary>
		public static int Delete(string certificateUsers_Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("DELETE PRINOVIO_CertificateUsers WHERE 1=1  AND CertificateUsers_Id=@CertificateUsers_Id ");
			SqlParam[] parametersto ={
                                   new SqlParam("@CertificateUsers_Id",certificateUsers_Id)
			}; 			return idb.ExecuteBySql(strSql,parametersto);
		}
        /// <summary>
        /// 获得单条
        /// </summary>
        /// <param name="certificateUsers_Id"></param>
        /// <returns></returns>
        public static PRINOVIO_CertificateUsers GetByKey(string certificateUsers_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // Only rows with DeleteMark=1 are looked up, so a row with any other mark yields null
            // here even though its id exists.
            strSql.Append("SELECT  CertificateUsers_Id,CertificateUsers_Name,CertificateUsers_UserName,CertificateUsers_UserId,CertificateUsers_AccountName,CertificateUsers_Number,DeleteMark,CertificateUsers_IsEnd,CertificateUsers_CertId,CertificateUsers_Date,CertificateUsers_EndDate,CertificateUsers_Remark FROM PRINOVIO_CertificateUsers WHERE DeleteMark=1  AND CertificateUsers_Id=@CertificateUsers_Id ");
            SqlParam[] parametersto ={
                                   new SqlParam("@CertificateUsers_Id",certificateUsers_Id)
			}; 			
			IList list = idb.GetDataListBySQL<PRINOVIO_CertificateUsers>(strSql, parametersto, "", "", 300);
			// When more than one row shares the id, the first one returned by the helper is used
			// and the rest are ignored.
			if (list.Count > 0)
			{
				return (PRINOVIO_CertificateUsers)list[0];
			}
			else
			{
				return null;
			}	
		}
		/// <summary>
		/// Returns every row with DeleteMark=1 plus whatever the caller's condition adds.
		/// </summary>
		public static List<PRINOVIO_CertificateUsers> GetAll(string sqlwhere)
		{
			StringBuilder strSql=new StringBuilder();
			// The caller's text is appended right after "WHERE DeleteMark=1 ", so it has to start
			// with a connector such as "AND ..." or "ORDER BY ..."; an empty string returns all
			// marked rows.
			strSql.Append("SELECT  * FROM PRINOVIO_CertificateUsers WHERE DeleteMark=1 "+sqlwhere);		
			return idb.GetDataListBySQL<PRINOVIO_CertificateUsers>(strSql,"","",300);	
		}
		

        /// <summary>
        /// 根据userid获取拥有的可再操作的证书ids
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static List<string> GetCertEndDate(string userId)
        {
            // A row whose CertificateUsers_EndDate is NULL fails the >= comparison in SQL and is
            // therefore left out, unlike in GetCertByUser_id.
            StringBuilder strSql = new StringBuilder(@" SELECT CertificateUsers_Id FROM PRINOVIO_CertificateUsers
                                                        WHERE PRINOVIO_CertificateUsers.DELETEMARK=1 AND CertificateUsers_UserId=@userId
                                                        AND CertificateUsers_IsEnd=1 AND CertificateUsers_EndDate>=GETDATE()");
             SqlParam[] parametersto =
			{
                                   new SqlParam("@userId",userId)
             };

            List<string> list = new List<string>();

            DataTable dbTable=idb.GetDataTableBySQL(strSql, parametersto,"","",300);

            // No rows, or no table from the helper, yield an empty list rather than null, so
            // callers can iterate the result without a null check.
            if (dbTable == null || dbTable.Rows.Count < 1) return list;

            foreach (DataRow item in dbTable.Rows)
            {
                // Column 0 is the only selected column, CertificateUsers_Id. These ids are the
                // same values that GetCertById matches on.
                if (item[0] != null) list.Add(item[0].ToString());
            }
            return list;
        }

        /// <summary>
        /// Returns a user's marked rows whose validity window contains the current server time,
        /// with a NULL start or end date treated as open on that side.
        /// </summary>
        public static IList GetCertByUser_id(string userId)
        {
            // DATEDIFF(minute, ...) counts minute boundaries crossed, so the check works at minute
            // precision. At 10:00:10, a start date of 10:00:40 gives 0, which is <= 0, so the row
            // is kept. An end date of 10:00:59 gives 0 and is kept, while an end date of 09:59:30
            // gives -1 and the row is dropped.
            StringBuilder strSql = new StringBuilder(@" select * from dbo.PRINOVIO_CertificateUsers where DeleteMark=1 and CertificateUsers_userid = @userId and
(CertificateUsers_Date IS NULL OR DATEDIFF(minute,GETDATE(),CertificateUsers_Date)<=0 ) AND (CertificateUsers_EndDate IS NULL OR DATEDIFF(minute,GETDATE(),CertificateUsers_EndDate)>=0)");
            SqlParam[] parametersto =
			{
                                   new SqlParam("@userId",userId)
             };

            return idb.GetDataListBySQL<PRINOVIO_CertificateUsers>(strSql, parametersto, "", "", 300);

        }
        /// <summary>
        /// 根据关键字获取获证人证书详情
        /// </summary>
        /// <param name="keywords"></param>
        /// <returns></returns>
        public static List<PRINOVIO_CertificateUsers> GetListByKeywords(string keywords)
        {
            // The inner join drops user rows whose CertificateUsers_CertId has no certificate with
            // DELETEMARK=1. The user row itself only has to have a nonzero mark, so rows marked 2,
            // for example, are still returned.
            StringBuilder strSql = new StringBuilder(@" SELECT Certificate_Id
                                                        ,Certificate_Name
                                                        ,Certificate_Level
                                                        ,Certificate_Orgran
                                                        ,Certificate_Where
                                                        ,Certificate_Icon
                                                        ,Certificate_Bg
                                                        ,Certificate_Templent
                                                        ,Certificate_Flag
                                                        ,Certificate_Remark
                                                        ,Certificate_TypeId
                                                        ,Certificate_TypeName
                                                        ,CertificateUsers_Id
                                                        ,CertificateUsers_Name
                                                        ,CertificateUsers_UserName
                                                        ,CertificateUsers_UserId
                                                        ,CertificateUsers_AccountName
                                                        ,CertificateUsers_Number
                                                        ,PRINOVIO_CertificateUsers.DeleteMark
                                                        ,CertificateUsers_IsEnd
                                                        ,CertificateUsers_CertId
                                                        ,CertificateUsers_Date
                                                        ,CertificateUsers_EndDate
                                                        ,CertificateUsers_Remark
                                                        FROM PRINOVIO_CertificateUsers
                                                        INNER JOIN PRINOVIO_Certificate ON PRINOVIO_Certificate.Certificate_Id=PRINOVIO_CertificateUsers.CertificateUsers_CertId
                                                        WHERE PRINOVIO_CertificateUsers.DELETEMARK<>0 AND PRINOVIO_Certificate.DELETEMARK=1
                                                        AND (CertificateUsers_Number LIKE @keywords OR CertificateUsers_AccountName LIKE @keywords )");
             // The value is passed to LIKE unchanged, so the caller adds any wildcards. "%123%"
             // finds numbers containing 123, while "123" matches only the exact value.
             SqlParam[] parametersto =
			{
                         new SqlParam("@keywords",keywords)
             };
            List<PRINOVIO_CertificateUsers> list = new List<PRINOVIO_CertificateUsers>();

            // Read as a raw DataTable because the joined columns from both tables do not map onto
            // a single model by name, so each field is copied by hand below.
            DataTable dbTable = idb.GetDataTableBySQL(strSql, parametersto, "", "", 300);

            // An empty list, not null, is returned when the helper gives no table or no rows.
            if (dbTable == null || dbTable.Rows.Count < 1) return list;

            foreach (DataRow item in dbTable.Rows)
            {
                PRINOVIO_CertificateUsers model = new PRINOVIO_CertificateUsers();

                // Every returned row comes through the inner join, so the nested certificate
                // object is filled here from the joined columns.
                if (item["Certificate_Id"] != null)
                {
                    model.PRINOVIO_Certificate = new PRINOVIO_Certificate();
                    model.PRINOVIO_Certificate.Certificate_Id=item["Certificate_Id"].ToString();
                    if(item["Certificate_Name"]!=null)model.PRINOVIO_Certificate.Certificate_Name=item["Certificate_Name"].ToString();
                    if (item["Certificate_Level"] != null) model.PRINOVIO_Certificate.Certificate_Level = item["Certificate_Level"].ToString();
                    if (item["Certificate_Orgran"] != null) model.PRINOVIO_Certificate.Certificate_Orgran = item["Certificate_Orgran"].ToString();
                    if (item["Certificate_Where"] != null) model.PRINOVIO_Certificate.Certificate_Where = item["Certificate_Where"].ToString();
                    if (item["Certificate_Icon"] != null) model.PRINOVIO_Certificate.Certificate_Icon = item["Certificate_Icon"].ToString();
                    if (item["Certificate_Bg"] != null) model.PRINOVIO_Certificate.Certificate_Bg = item["Certificate_Bg"].ToString();
                    if (item["Certificate_Templent"] != null) model.PRINOVIO_Certificate.Certificate_Templent = item["Certificate_Templent"].ToString();
                    // Certificate_Flag is converted to int, while the other certificate columns
                    // are kept as strings.
                    if (item["Certificate_Flag"] != null) model.PRINOVIO_Certificate.Certificate_Flag = Convert.ToInt32(item["Certificate_Flag"]);
                    if (item["Certificate_Remark"] != null) model.PRINOVIO_Certificate.Certificate_Remark = item["Certificate_Remark"].ToString();
                    if (item["Certificate_TypeId"] != null) model.PRINOVIO_Certificate.Certificate_TypeId = item["Certificate_TypeId"].ToString();
                    if (item["Certificate_TypeName"] != null) model.PRINOVIO_Certificate.Certificate_TypeName = item["Certificate_TypeName"].ToString();
                }

                if (item["CertificateUsers_Id"] != null) model.CertificateUsers_Id = item["CertificateUsers_Id"].ToString();
                if (item["CertificateUsers_Name"] != null) model.CertificateUsers_Name = item["CertificateUsers_Name"].ToString();
                if (item["CertificateUsers_UserName"] != null) model.CertificateUsers_UserName = item["CertificateUsers_UserName"].ToString();
                if (item["CertificateUsers_UserId"] != null) model.CertificateUsers_UserId = item["CertificateUsers_UserId"].ToString();
                if (item["CertificateUsers_AccountName"] != null) model.CertificateUsers_AccountName = item["CertificateUsers_AccountName"].ToString();
                if (item["CertificateUsers_Number"] != null) model.CertificateUsers_Number = item["CertificateUsers_Number"].ToString();
                // The query qualifies DeleteMark with PRINOVIO_CertificateUsers, so this value is
                // the user row's mark and not the certificate's.
                if (item["DeleteMark"] != null) model.DeleteMark = Convert.ToInt32(item["DeleteMark"]);
                if (item["CertificateUsers_IsEnd"] != null) model.CertificateUsers_IsEnd = Convert.ToInt32(item["CertificateUsers_IsEnd"]);
                if (item["CertificateUsers_CertId"] != null) model.CertificateUsers_CertId = item["CertificateUsers_CertId"].ToString();
                // Dates holding DBNull are skipped, which leaves the model's date property at
                // whatever value a new PRINOVIO_CertificateUsers gives it.
                if (item["CertificateUsers_Date"] != null && item["CertificateUsers_Date"] != DBNull.Value) model.CertificateUsers_Date = Convert.ToDateTime(item["CertificateUsers_Date"]);
                if (item["CertificateUsers_EndDate"] != null && item["CertificateUsers_EndDate"] != DBNull.Value) model.CertificateUsers_EndDate = Convert.ToDateTime(item["CertificateUsers_EndDate"]);
                if (item["CertificateUsers_Remark"] != null) model.CertificateUsers_Remark = item["CertificateUsers_Remark"].ToString();

                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 根据id查询证书
        /// </summary>
        /// <param name="certId"></param>
        /// <returns></returns>
        public static PRINOVIO_CertificateUsers GetCertById(string certId)
        {
            // Same projection and filters as GetListByKeywords: the user row needs a nonzero
            // DeleteMark, and the joined certificate needs DELETEMARK=1.
            StringBuilder strSql = new StringBuilder(@" SELECT Certificate_Id
                                                        ,Certificate_Name
                                                        ,Certificate_Level
                                                        ,Certificate_Orgran
                                                        ,Certificate_Where
                                                        ,Certificate_Icon
                                                        ,Certificate_Bg
                                                        ,Certificate_Templent
                                                        ,Certificate_Flag
                                                        ,Certificate_Remark
                                                        ,Certificate_TypeId
                                                        ,Certificate_TypeName
                                                        ,CertificateUsers_Id
                                                        ,CertificateUsers_Name
                                                        ,CertificateUsers_UserName
                                                        ,CertificateUsers_UserId
                                                        ,CertificateUsers_AccountName
                                                        ,CertificateUsers_Number
                                                        ,PRINOVIO_CertificateUsers.DeleteMark
                                                        ,CertificateUsers_IsEnd
                                                        ,CertificateUsers_CertId
                                                        ,CertificateUsers_Date
                                                        ,CertificateUsers_EndDate
                                                        ,CertificateUsers_Remark
                                                        FROM PRINOVIO_CertificateUsers
                                                        INNER JOIN PRINOVIO_Certificate ON PRINOVIO_Certificate.Certificate_Id=PRINOVIO_CertificateUsers.CertificateUsers_CertId
                                                        WHERE PRINOVIO_CertificateUsers.DELETEMARK<>0 AND PRINOVIO_Certificate.DELETEMARK=1
                                                        AND CertificateUsers_Id=@certId");
             SqlParam[] parametersto =
			{
                         new SqlParam("@certId",certId)
             };
          

            DataTable dbTable = idb.GetDataTableBySQL(strSql, parametersto, "", "", 300);

            // A missing id, a missing or unmarked certificate, or a user row marked 0 all give
            // null here.
            if (dbTable == null || dbTable.Rows.Count < 1) return null;
            // Only the first row is used. When several rows share the id, the rest are ignored.
            DataRow item = dbTable.Rows[0];
           
                PRINOVIO_CertificateUsers model = new PRINOVIO_CertificateUsers();

                if (item["Certificate_Id"] != null)
                {
                    // Mapped the same way as in GetListByKeywords, so a change to the column list
                    // has to be made in both methods.
                    model.PRINOVIO_Certificate = new PRINOVIO_Certificate();
                    model.PRINOVIO_Certificate.Certificate_Id = item["Certificate_Id"].ToString();
                    if (item["Certificate_Name"] != null) model.PRINOVIO_Certificate.Certificate_Name = item["Certificate_Name"].ToString();
                    if (item["Certificate_Level"] != null) model.PRINOVIO_Certificate.Certificate_Level = item["Certificate_Level"].ToString();
                    if (item["Certificate_Orgran"] != null) model.PRINOVIO_Certificate.Certificate_Orgran = item["Certificate_Orgran"].ToString();
                    if (item["Certificate_Where"] != null) model.PRINOVIO_Certificate.Certificate_Where = item["Certificate_Where"].ToString();
                    if (item["Certificate_Icon"] != null) model.PRINOVIO_Certificate.Certificate_Icon = item["Certificate_Icon"].ToString();
                    if (item["Certificate_Bg"] != null) model.PRINOVIO_Certificate.Certificate_Bg = item["Certificate_Bg"].ToString();
                    if (item["Certificate_Templent"] != null) model.PRINOVIO_Certificate.Certificate_Templent = item["Certificate_Templent"].ToString();
                    if (item["Certificate_Flag"] != null) model.PRINOVIO_Certificate.Certificate_Flag = Convert.ToInt32(item["Certificate_Flag"]);
                    if (item["Certificate_Remark"] != null) model.PRINOVIO_Certificate.Certificate_Remark = item["Certificate_Remark"].ToString();
                    if (item["Certificate_TypeId"] != null) model.PRINOVIO_Certificate.Certificate_TypeId = item["Certificate_TypeId"].ToString();
                    if (item["Certificate_TypeName"] != null) model.PRINOVIO_Certificate.Certificate_TypeName = item["Certificate_TypeName"].ToString();
                }

                if (item["CertificateUsers_Id"] != null) model.CertificateUsers_Id = item["CertificateUsers_Id"].ToString();
                if (item["CertificateUsers_Name"] != null) model.CertificateUsers_Name = item["CertificateUsers_Name"].ToString();
                if (item["CertificateUsers_UserName"] != null) model.CertificateUsers_UserName = item["CertificateUsers_UserName"].ToString();
                if (item["CertificateUsers_UserId"] != null) model.CertificateUsers_UserId = item["CertificateUsers_UserId"].ToString();
                if (item["CertificateUsers_AccountName"] != null) model.CertificateUsers_AccountName = item["CertificateUsers_AccountName"].ToString();
                if (item["CertificateUsers_Number"] != null) model.CertificateUsers_Number = item["CertificateUsers_Number"].ToString();
                if (item["DeleteMark"] != null) model.DeleteMark = Convert.ToInt32(item["DeleteMark"]);
                if (item["CertificateUsers_IsEnd"] != null) model.CertificateUsers_IsEnd = Convert.ToInt32(item["CertificateUsers_IsEnd"]);
                if (item["CertificateUsers_CertId"] != null) model.CertificateUsers_CertId = item["CertificateUsers_CertId"].ToString();
                if (item["CertificateUsers_Date"] != null && item["CertificateUsers_Date"] != DBNull.Value) model.CertificateUsers_Date = Convert.ToDateTime(item["CertificateUsers_Date"]);
                if (item["CertificateUsers_EndDate"] != null && item["CertificateUsers_EndDate"] != DBNull.Value) model.CertificateUsers_EndDate = Convert.ToDateTime(item["CertificateUsers_EndDate"]);
                if (item["CertificateUsers_Remark"] != null) model.CertificateUsers_Remark = item["CertificateUsers_Remark"].ToString();

                // The model comes back with the nested PRINOVIO_Certificate filled, which the
                // GetDataListBySQL-based reads in this class do not do.
                return model;
        }
	}

}
