/*
 * Reads and writes the PRINOVIO_Recorded2 table through the PRINOVIO_Recorded entity. It provides
 * insert, update, delete and lookup by Recorded_Id, a lookup by user and LiveTelecast_Id, and
 * listing queries that append caller text to their WHERE clause. Typed reads go through
 * idb.GetDataListBySQL and DataTable reads through idb.GetDataTableBySQL, and the helper is the
 * only shared state. GetTAll returns each Recorded_url in base64-encoded form. The DataTable
 * queries join user information, and GetModelByWhere also joins courseware names.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;

using RM.DataBase;
using RM.DataBase;
using RM.DataBase.DataBase.SqlServer;

using RM.Common.DotNetCode;

namespace CalroTra.Dal
{
	public  class ADOTKS_Recorded2
	{
		//数据库操作类
		private IDbHelper idb = new SqlServerHelper("");
		public ADOTKS_Recorded2()
		{
		}

		/// <summary>
		/// 插入数据
		/// <param name="PRINOVIO_Recorded">PRINOVIO_Recorded实体类</param> 
		/// <returns>int</returns> 
		/// </summary>
		public int Add(CalroTra.Models.PRINOVIO_Recorded prinoVio_Recorded)
		{
			StringBuilder strSql=new StringBuilder();
			// The table is PRINOVIO_Recorded2 while the entity type is PRINOVIO_Recorded. @userId
			// is filled from the UserId property and @deletemark from the Deletemark property.
			strSql.Append("INSERT INTO PRINOVIO_Recorded2 (Recorded_Id,LiveTelecast_Id,Recorded_url,userId,Recorded_AddDate,Recorded_type,deletemark) VALUES (@Recorded_Id,@LiveTelecast_Id,@Recorded_url,@userId,@Recorded_AddDate,@Recorded_type,@deletemark)");
			SqlParam[] parameters = {
										new SqlParam("@Recorded_Id",prinoVio_Recorded.Recorded_Id),
										new SqlParam("@LiveTelecast_Id",prinoVio_Recorded.LiveTelecast_Id),
										new SqlParam("@Recorded_url",prinoVio_Recorded.Recorded_url),
										new SqlParam("@userId",prinoVio_Recorded.UserId),
										new SqlParam("@Recorded_AddDate",prinoVio_Recorded.Recorded_AddDate),
										new SqlParam("@Recorded_type",prinoVio_Recorded.Recorded_type),
										new SqlParam("@deletemark",prinoVio_Recorded.Deletemark)
										};
			
			return idb.ExecuteBySql(strSql,parameters);
		}

		/// <summary>
		/// 更新数据
		/// <param name="PRINOVIO_Recorded">PRINOVIO_Recorded实体类</param> 
		/// <returns>int</returns> 
		/// </summary>
		public int Update(CalroTra.Models.PRINOVIO_Recorded prinoVio_Recorded)
		{
			StringBuilder strSql=new StringBuilder();
			// Every column, deletemark included, is rewritten for the row matched by Recorded_Id.
			// This lets Update hide a recording from GetByKey, GetAll and GetTAll, or make it
			// visible again.
			strSql.Append("UPDATE PRINOVIO_Recorded2 SET Recorded_Id=@Recorded_Id,LiveTelecast_Id=@LiveTelecast_Id,Recorded_url=@Recorded_url,userId=@userId,Recorded_AddDate=@Recorded_AddDate,Recorded_type=@Recorded_type,deletemark=@deletemark WHERE 1=1  AND Recorded_Id=@Recorded_Id ");
			SqlParam[] parameters = {
										new SqlParam("@Recorded_Id",prinoVio_Recorded.Recorded_Id),
										new SqlParam("@LiveTelecast_Id",prinoVio_Recorded.LiveTelecast_Id),
										new SqlParam("@Recorded_url",prinoVio_Recorded.Recorded_url),
										new SqlParam("@userId",prinoVio_Recorded.UserId),
										new SqlParam("@Recorded_AddDate",prinoVio_Recorded.Recorded_AddDate),
										new SqlParam("@Recorded_type",prinoVio_Recorded.Recorded_type),
										new SqlParam("@deletemark",prinoVio_Recorded.Deletemark)};
			
			return idb.ExecuteBySql(strSql, parameters);
		}

		/// <summary>
		/// 根据主键删除一条数据
		/// <param name="recorded_Id">主键</param> 
		/// <returns>int</returns> 
		/// </summary>
		public int Delete(string recorded_Id)
		{
			 StringBuilder strSql=new StringBuilder();
			 // This removes the row rather than changing its deletemark.
			 strSql.Append("DELETE PRINOVIO_Recorded2 WHERE 1=1  AND Recorded_Id=@Recorded_Id ");
			SqlParam[] parameters = {
										new SqlParam("@Recorded_Id",recorded_Id)
										};

			return idb.ExecuteBySql(strSql,parameters);
		}
		
		/// <summary>
		/// 根据主键查询一条数据
		/// <param name="recorded_Id">主键</param> 
		/// <returns>CalroTra.Models.PRINOVIO_Recorded</returns> 
		/// </summary>
		public CalroTra.Models.PRINOVIO_Recorded GetByKey(string recorded_Id)
		{
			 StringBuilder strSql=new StringBuilder();
			 strSql.Append("SELECT  Recorded_Id,LiveTelecast_Id,Recorded_url,userId,Recorded_AddDate,Recorded_type,deletemark FROM PRINOVIO_Recorded2 WHERE DeleteMark=1  AND Recorded_Id=@Recorded_Id ");
			SqlParam[] parameters = {
										new SqlParam("@Recorded_Id",recorded_Id)
										};

			// The result is null when the ID is unknown or the row's DeleteMark is not 1.
			// Otherwise the first row is cast to the entity type.
			IList list = idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_Recorded>(strSql, parameters, "", "", 300);
			if (list.Count > 0)
			{
				return (CalroTra.Models.PRINOVIO_Recorded)list[0];
			}
			else 
			{
				return null;
			}
		}
		
		/// <summary>
		/// 根据条件获取查询所有的数据
		/// </summary>
		public IList GetAll()
		{
			 StringBuilder strSql=new StringBuilder();
			 strSql.Append("SELECT  Recorded_Id,LiveTelecast_Id,Recorded_url,userId,Recorded_AddDate,Recorded_type,deletemark FROM PRINOVIO_Recorded2 WHERE DeleteMark=1 ");
			return idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_Recorded>(strSql, "", "", 300);
		}
        public IList GetTAll(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // sqlwhere is added unchanged after "DeleteMark=1", so it must be empty or begin with
            // a clause that can follow a WHERE condition, such as AND or ORDER BY.
            strSql.Append("SELECT  Recorded_Id,LiveTelecast_Id,Recorded_url,userId,Recorded_AddDate,Recorded_type,deletemark FROM PRINOVIO_Recorded2 WHERE DeleteMark=1 " + sqlwhere);
            IList str = idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_Recorded>(strSql, "", "", 300);

            // The URL is replaced in place on the objects being returned, so callers of GetTAll
            // get the base64 form rather than the stored value. The other read methods return the
            // raw value.
            foreach (CalroTra.Models.PRINOVIO_Recorded item in str)//修改播放视频路径
            {
                RM.Common.DotNetEncrypt.Base64 c = new RM.Common.DotNetEncrypt.Base64();
                item.Recorded_url = c.base64Encode(item.Recorded_url);
            }
            return str;
        }

        public DataTable GetAll(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // The left join keeps recordings whose userId has no Base_UserInfo row, and those rows
            // get a null User_Name. sqlwhere is appended after the DeleteMark filter and can refer
            // to columns of either table.
            strSql.Append("SELECT  Recorded_Id,LiveTelecast_Id,Recorded_url,userId,Recorded_AddDate,Recorded_type,User_Name FROM PRINOVIO_Recorded2 left join Base_UserInfo on Base_UserInfo.User_ID=PRINOVIO_Recorded2.userId where PRINOVIO_Recorded2.DeleteMark=1  " + sqlwhere);
            return idb.GetDataTableBySQL(strSql, "", "", 300);
        }

        public CalroTra.Models.PRINOVIO_Recorded GetModelByKey(string userId, string LiveTelecast_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // This query has no DeleteMark filter, so hidden recordings are found too. If several
            // rows share the user and LiveTelecast_Id, the method uses the first row returned, and
            // the query sets no order.
            strSql.Append("SELECT  Recorded_Id,LiveTelecast_Id,Recorded_url,userId,Recorded_AddDate,Recorded_type,deletemark FROM PRINOVIO_Recorded2 WHERE  userId=@userId AND LiveTelecast_Id=@LiveTelecast_Id ");
            SqlParam[] parameters = {
										new SqlParam("@userId",userId),
										new SqlParam("@LiveTelecast_Id",LiveTelecast_Id)
										};
            IList list = idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_Recorded>(strSql, parameters, "", "", 300);
            if (list.Count > 0)
            {
                return (CalroTra.Models.PRINOVIO_Recorded)list[0];
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// 根据条件获取查询所有的数据
        /// </summary>
        public DataTable GetModelByWhere(string strwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // The last 36 characters of userid become usid, and that value is joined to
            // Base_UserInfo.user_id. For example, a 40-character userid drops its first 4
            // characters before the match. This query has no DeleteMark filter. strwhere can use
            // the aliases a, b and c.
            strSql.Append("select a.*,b.user_name  ,b.user_account ,c.courseware_csname  from (select *,right(userid,36) usid from PRINOVIO_Recorded2) a left join Base_UserInfo b on a.usid=b.[user_id] left join PRINOVIO_Courseware c on a.livetelecast_id=c.courseware_csid where 1=1  " + strwhere);
            return idb.GetDataTableBySQL(strSql, "", "", 300);
        }
	}
}
