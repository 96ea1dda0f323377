/*
 * Inserts, updates, deletes and reads rows of the PRINOVIO_Download_recording table through an
 * IDbHelper held by each instance, so callers create an ADOTKS_Download_recording before use.
 * Writes send all eight columns as SqlParam parameters and return the int from ExecuteBySql. Reads
 * map rows onto PRINOVIO_Download_recording through GetDataListBySQL and keep only rows whose
 * deletemark is 1.
 */
using RM.DataBase;
using RM.Common.DotNetCode;
using RM.DataBase.DataBase.SqlServer;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using CalroTra.Models;
namespace CalroTra.Dal
{
	public class ADOTKS_Download_recording
	{
		/// <summary>
		/// Each instance creates its own helper, unlike the static helper in
		/// ADOTKS_CertificateUsers.
		/// </summary>
		private IDbHelper idb = new SqlServerHelper("");

		/// <summary>
		/// Inserts one download record. Down_ID comes from the caller, and Deletemark must be 1 for
		/// the row to be seen by GetByKey and GetAll.
		/// </summary>
		public int Add(PRINOVIO_Download_recording prinoVio_Download_recording)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("INSERT INTO PRINOVIO_Download_recording (Down_ID,Down_UserId,Down_UserName,Down_OtherID,Down_OtherName,Down_CreatTime,Down_UserCount,deletemark) VALUES (@Down_ID,@Down_UserId,@Down_UserName,@Down_OtherID,@Down_OtherName,@Down_CreatTime,@Down_UserCount,@deletemark)");
			SqlParam[] parametersto =
			{
                       new SqlParam("@Down_ID",prinoVio_Download_recording.Down_ID),
                       new SqlParam("@Down_UserId",prinoVio_Download_recording.Down_UserId),
                       new SqlParam("@Down_UserName",prinoVio_Download_recording.Down_UserName),
                       new SqlParam("@Down_OtherID",prinoVio_Download_recording.Down_OtherID),
                       new SqlParam("@Down_OtherName",prinoVio_Download_recording.Down_OtherName),
                       new SqlParam("@Down_CreatTime",prinoVio_Download_recording.Down_CreatTime),
                       new SqlParam("@Down_UserCount",prinoVio_Download_recording.Down_UserCount),
                       new SqlParam("@deletemark", prinoVio_Download_recording.Deletemark)
			}; 
			return idb.ExecuteBySql(strSql, parametersto);
		}
        /// <summary>
        /// Rewrites all columns of the row matching Down_ID; the id is set to itself and so stays
        /// unchanged.
        /// </summary>
        public int Update(PRINOVIO_Download_recording prinoVio_Download_recording)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("UPDATE PRINOVIO_Download_recording SET Down_ID=@Down_ID,Down_UserId=@Down_UserId,Down_UserName=@Down_UserName,Down_OtherID=@Down_OtherID,Down_OtherName=@Down_OtherName,Down_CreatTime=@Down_CreatTime,Down_UserCount=@Down_UserCount,deletemark=@deletemark WHERE 1=1  AND Down_ID=@Down_ID ");
			SqlParam[] parametersto =
			{
                       new SqlParam("@Down_ID",prinoVio_Download_recording.Down_ID),
                       new SqlParam("@Down_UserId",prinoVio_Download_recording.Down_UserId),
                       new SqlParam("@Down_UserName",prinoVio_Download_recording.Down_UserName),
                       new SqlParam("@Down_OtherID",prinoVio_Download_recording.Down_OtherID),
                       new SqlParam("@Down_OtherName",prinoVio_Download_recording.Down_OtherName),
                       new SqlParam("@Down_CreatTime",prinoVio_Download_recording.Down_CreatTime),
                       new SqlParam("@Down_UserCount",prinoVio_Download_recording.Down_UserCount),
                       new SqlParam("@deletemark", prinoVio_Download_recording.Deletemark)
			}; 
			return idb.ExecuteBySql(strSql,parametersto);
		}
        /// <summary>
        /// Removes the row physically instead of changing deletemark.
        /// </summary>
        public int Delete(string down_ID)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("DELETE PRINOVIO_Download_recording WHERE 1=1  AND Down_ID=@Down_ID ");
			SqlParam[] parametersto ={
                                   new SqlParam("@Down_ID",down_ID)
			}; 			return idb.ExecuteBySql(strSql,parametersto);
		}
        /// <summary>
        /// Returns the first row with deletemark 1 for the id, or null when none matches, including
        /// when the row exists with another mark.
        /// </summary>
        public PRINOVIO_Download_recording GetByKey(string down_ID)
		{
			StringBuilder strSql=new StringBuilder();
            strSql.Append("SELECT  Down_ID,Down_UserId,Down_UserName,Down_OtherID,Down_OtherName,Down_CreatTime,Down_UserCount,deletemark FROM PRINOVIO_Download_recording WHERE DeleteMark=1  AND Down_ID=@Down_ID ");
			SqlParam[] parametersto ={
                                   new SqlParam("@Down_ID",down_ID)
			}; 			
			IList list=idb.GetDataListBySQL<PRINOVIO_Download_recording>(strSql,parametersto,"","",300);
			if(list.Count>0)
			{
				return (PRINOVIO_Download_recording)list[0];
			}
			else
			{
				return null;
			}	
		}
	 	/// <summary>
	 	/// Lists every download record with deletemark 1, with no further filter or ordering.
	 	/// </summary>
	 	public IList GetAll()
		{
			StringBuilder strSql=new StringBuilder();
            strSql.Append("SELECT  Down_ID,Down_UserId,Down_UserName,Down_OtherID,Down_OtherName,Down_CreatTime,Down_UserCount,deletemark FROM PRINOVIO_Download_recording WHERE DeleteMark=1 ");		
			return idb.GetDataListBySQL<PRINOVIO_Download_recording>(strSql,"","",300);	
		}
        public IList GetAll(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
             // No trailing space follows "deletemark=1", so the appended text has to begin with a
             // space, as in " AND Down_UserId='x'". An empty string returns all marked rows.
             strSql.Append(" select * from PRINOVIO_Download_recording where deletemark=1");
             strSql.Append(sqlwhere);
            return idb.GetDataListBySQL<PRINOVIO_Download_recording>(strSql, "", "", 300);
        }
	}


}
