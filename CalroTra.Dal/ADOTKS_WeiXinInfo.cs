/*
 * Stores and queries message records in PRINOVIO_WeiXinInfo through one static IDbHelper that
 * every call shares. WeiXinInfo_UserId holds the sender and WeiXinInfo_ToUserId a recipient, and
 * GetIsAnswerDataList treats records with no ToUserId as the sender's own messages. DeleteMark=1
 * is the value most reads filter on. Writes return the ExecuteBySql result. Reads either let
 * GetDataListBySQL map the rows or pass each DataRow through InitialObject, which also loads the
 * sender's PRINOVIO_WeiXinUser. Several list methods return null rather than an empty list when
 * nothing matches, so callers must check for null.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using RM.DataBase;
using CalroTra.Models;
using System.Data;
using System.Data.SqlClient;
using RM.Common.DotNetCode;
using System.Linq;

namespace CalroTra.Dal
{
    /// <summary>
    /// 微信信息表。
    /// </summary>
    public class ADOTKS_WeiXinInfo
    {
        /// <summary>
        /// Because the field is static, every method of the class uses this single SqlServerHelper
        /// instance.
        /// </summary>
        private static IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");

        #region Add(PRINOVIO_WeiXinInfo prinoVio_WeiXinInfo)增加操作
        /// <summary>
        /// 增加操作。
        /// </summary>
        public static int Add(PRINOVIO_WeiXinInfo prinoVio_WeiXinInfo)
        {   
            StringBuilder strSql=new StringBuilder();
			// All ten columns are parameterized, and the caller supplies WeiXinInfo_Id.
			strSql.Append("INSERT INTO PRINOVIO_WeiXinInfo (WeiXinInfo_Id,WeiXinInfo_Date,WeiXinInfo_UserId,WeiXinInfo_IsAnswer,WeiXinInfo_IsCanAnswer,WeiXinInfo_Context,WeiXinInfo_Type,DeleteMark,WeiXinAutoAnswer_UserNickname,WeiXinInfo_ToUserId) VALUES (@WeiXinInfo_Id,@WeiXinInfo_Date,@WeiXinInfo_UserId,@WeiXinInfo_IsAnswer,@WeiXinInfo_IsCanAnswer,@WeiXinInfo_Context,@WeiXinInfo_Type,@DeleteMark,@WeiXinAutoAnswer_UserNickname,@WeiXinInfo_ToUserId)");
            SqlParam AutoNicname;
            // A null or empty nickname is sent as DBNull, so the column stores SQL NULL instead of
            // an empty string.
            if (string.IsNullOrEmpty(prinoVio_WeiXinInfo.WeiXinAutoAnswer_UserNickname))
             AutoNicname = new SqlParam("@WeiXinAutoAnswer_UserNickname", DBNull.Value);
            else
             AutoNicname = new SqlParam("@WeiXinAutoAnswer_UserNickname", prinoVio_WeiXinInfo.WeiXinAutoAnswer_UserNickname);
            
            // Binding is by name, so AutoNicname can sit last in the array although its column is
            // ninth in the statement.
            SqlParam[] parameters = 
			{
			    new SqlParam("@WeiXinInfo_Id",prinoVio_WeiXinInfo.WeiXinInfo_Id),
				new SqlParam("@WeiXinInfo_Date",prinoVio_WeiXinInfo.WeiXinInfo_Date),new SqlParam("@WeiXinInfo_UserId",prinoVio_WeiXinInfo.WeiXinInfo_UserId),new SqlParam("@WeiXinInfo_IsAnswer",prinoVio_WeiXinInfo.WeiXinInfo_IsAnswer),new SqlParam("@WeiXinInfo_IsCanAnswer",prinoVio_WeiXinInfo.WeiXinInfo_IsCanAnswer),new SqlParam("@WeiXinInfo_Context",prinoVio_WeiXinInfo.WeiXinInfo_Context),new SqlParam("@WeiXinInfo_Type",prinoVio_WeiXinInfo.WeiXinInfo_Type),new SqlParam("@DeleteMark",prinoVio_WeiXinInfo.DeleteMark), new SqlParam("@WeiXinInfo_ToUserId",prinoVio_WeiXinInfo.WeiXinInfo_ToUserId),AutoNicname
			};
            
            return idb.ExecuteBySql(strSql, parameters);
        }
        #endregion
        
        #region Update(PRINOVIO_WeiXinInfo prinoVio_WeiXinInfo)
        /// <summary>
        /// 修改操作。
        /// </summary>
        public static int Update(PRINOVIO_WeiXinInfo prinoVio_WeiXinInfo)
        {
            StringBuilder strSql = new StringBuilder();
			// The key appears in both SET and WHERE, so it is only rewritten with itself, while
			// all other columns are overwritten from the model.
			strSql.Append("UPDATE PRINOVIO_WeiXinInfo SET WeiXinInfo_Id=@WeiXinInfo_Id,WeiXinInfo_Date=@WeiXinInfo_Date,WeiXinInfo_UserId=@WeiXinInfo_UserId,WeiXinInfo_IsAnswer=@WeiXinInfo_IsAnswer,WeiXinInfo_IsCanAnswer=@WeiXinInfo_IsCanAnswer,WeiXinInfo_Context=@WeiXinInfo_Context,WeiXinInfo_Type=@WeiXinInfo_Type,DeleteMark=@DeleteMark,WeiXinAutoAnswer_UserNickname=@WeiXinAutoAnswer_UserNickname,WeiXinInfo_ToUserId=@WeiXinInfo_ToUserId WHERE 1=1 AND WeiXinInfo_Id=@WeiXinInfo_Id ");
            
            // Unlike in Add, the nickname goes in without the DBNull substitution, so an empty
            // string is stored as empty rather than NULL.
            SqlParam[] parameters =  {
					new SqlParam("@WeiXinInfo_Id",prinoVio_WeiXinInfo.WeiXinInfo_Id) ,
					new SqlParam("@WeiXinInfo_Date",prinoVio_WeiXinInfo.WeiXinInfo_Date) ,
					new SqlParam("@WeiXinInfo_UserId",prinoVio_WeiXinInfo.WeiXinInfo_UserId) ,
					new SqlParam("@WeiXinInfo_IsAnswer",prinoVio_WeiXinInfo.WeiXinInfo_IsAnswer) ,
					new SqlParam("@WeiXinInfo_IsCanAnswer",prinoVio_WeiXinInfo.WeiXinInfo_IsCanAnswer) ,
					new SqlParam("@WeiXinInfo_Context",prinoVio_WeiXinInfo.WeiXinInfo_Context) ,
					new SqlParam("@WeiXinInfo_Type",prinoVio_WeiXinInfo.WeiXinInfo_Type) ,
					new SqlParam("@DeleteMark",prinoVio_WeiXinInfo.DeleteMark) ,
					new SqlParam("@WeiXinAutoAnswer_UserNickname",prinoVio_WeiXinInfo.WeiXinAutoAnswer_UserNickname) ,
                    new SqlParam("@WeiXinInfo_ToUserId",prinoVio_WeiXinInfo.WeiXinInfo_ToUserId)
                    };
            
    		return idb.ExecuteBySql(strSql, parameters);
        }
        #endregion
        
        #region Delete(string weiXinInfo_Id)
        /// <summary>
        /// 删除操作。
        /// </summary>
        public static int Delete(string weiXinInfo_Id)
        {   
            StringBuilder strSql = new StringBuilder();
            // This is a physical delete: the row disappears instead of having DeleteMark changed.
            strSql.Append("DELETE PRINOVIO_WeiXinInfo WHERE 1=1 ");
			strSql.Append(" AND WeiXinInfo_Id=@WeiXinInfo_Id ");

            SqlParam[] parameters =  {
					new SqlParam("@WeiXinInfo_Id",weiXinInfo_Id)			};

            return idb.ExecuteBySql(strSql, parameters);
        }
        #endregion
        
        #region GetByKey(string weiXinInfo_Id)
        /// <summary>
        /// 根据主键获取对象。
        /// </summary>
        public static PRINOVIO_WeiXinInfo GetByKey(string weiXinInfo_Id)
        {
            StringBuilder strSql = new StringBuilder();
			// Only DeleteMark=1 rows are found, so a record with any other DeleteMark value yields
			// null as if it did not exist.
			strSql.Append("SELECT  WeiXinInfo_Id,WeiXinInfo_Date,WeiXinInfo_UserId,WeiXinInfo_IsAnswer,WeiXinInfo_IsCanAnswer,WeiXinInfo_Context,WeiXinInfo_Type,DeleteMark,WeiXinAutoAnswer_UserNickname,WeiXinInfo_ToUserId FROM PRINOVIO_WeiXinInfo WHERE DeleteMark=1 ");
			strSql.Append(" AND WeiXinInfo_Id=@WeiXinInfo_Id ");

           SqlParam[] parameters =  {
					new SqlParam("@WeiXinInfo_Id",weiXinInfo_Id)			};

           // The helper returns a non-generic IList, so the first element is cast back to the
           // model.
           IList li= idb.GetDataListBySQL<PRINOVIO_WeiXinInfo>(strSql, parameters, "", "",300);
           if (li.Count > 0)
           {
               return (PRINOVIO_WeiXinInfo)li[0];
           }
           return null;
        }
        #endregion
        
        #region GetAll()
        /// <summary>
        /// 获取全部数据。
        /// </summary>
        public static IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
			// Returns DeleteMark=1 rows only, unordered, as the helper's untyped IList.
			strSql.Append("SELECT  WeiXinInfo_Id,WeiXinInfo_Date,WeiXinInfo_UserId,WeiXinInfo_IsAnswer,WeiXinInfo_IsCanAnswer,WeiXinInfo_Context,WeiXinInfo_Type,DeleteMark,WeiXinAutoAnswer_UserNickname,WeiXinInfo_ToUserId FROM PRINOVIO_WeiXinInfo WHERE DeleteMark=1 ");
            
            return idb.GetDataListBySQL<PRINOVIO_WeiXinInfo>(strSql, "", "", 300);
        }
        #endregion

        /// <summary>
        /// 根据发送者的userid来获取所有的消息列表，只拿每个人的最后一条。按时间倒叙。
        /// </summary>
        /// <param name="pageIndex">pageIndex</param>
        /// <param name="pageSize">pageSize</param>
        /// <param name="dataCount">dataCount</param>
        /// <returns></returns>
        public static IList GetInfoList(int pageIndex, int pageSize, ref int dataCount)
        {
            // For each outer row's sender, the correlated subquery picks the id of that sender's
            // newest message, so the outer query keeps at most one row per sender. Example: A
            // sends at 09:00 and 10:00 and B at 09:30, so after the descending date sort the
            // result is A's 10:00 row, then B's 09:30 row. The subquery ignores DeleteMark, so if
            // a sender's newest row is not DeleteMark=1, the outer filter drops that sender
            // entirely. Rows with a null sender never match.
            StringBuilder sb = new StringBuilder(@"SELECT * FROM PRINOVIO_WeiXinInfo
                                                    WHERE DeleteMark=1 AND 
                                                    WeiXinInfo_Id =
                                                    (
	                                                    SELECT TOP 1 TEMP.WeiXinInfo_Id FROM PRINOVIO_WeiXinInfo AS TEMP WHERE TEMP.WeiXinInfo_UserId IS NOT NULL AND WeiXinInfo_UserId=PRINOVIO_WeiXinInfo.WeiXinInfo_UserId ORDER BY WeiXinInfo_Date DESC
                                                    )");

            // GetPageList does the paging, sorting by WeiXinInfo_Date DESC. dataCount is passed by
            // reference so the helper can write a count back to the caller.
            DataTable ds=idb.GetPageList(sb.ToString(),(SqlParam[])null,"WeiXinInfo_Date","DESC",pageIndex,pageSize,ref dataCount,"","",300);

            // No rows gives null, not an empty list.
            if (ds == null || ds.Rows.Count < 1)
                return null;
            else
            {
                List<PRINOVIO_WeiXinInfo> li = new List<PRINOVIO_WeiXinInfo>();
                foreach (DataRow dr in ds.Rows)
                {
                  li.Add(InitialObject(dr));
                }
                return li;
            }
            
        }

        /// <summary>
        /// Every column read here must exist in the DataRow, otherwise the indexer throws, and the
        /// SELECT * callers provide them all. A DBNull column leaves its property at the default.
        /// </summary>
        private static PRINOVIO_WeiXinInfo InitialObject(DataRow dr)
        {
            PRINOVIO_WeiXinInfo prinoVio_WeiXinInfo = new PRINOVIO_WeiXinInfo();
            if (dr["WeiXinInfo_Id"] != DBNull.Value) prinoVio_WeiXinInfo.WeiXinInfo_Id = Convert.ToString(dr["WeiXinInfo_Id"]);
            if (dr["WeiXinInfo_Date"] != DBNull.Value) prinoVio_WeiXinInfo.WeiXinInfo_Date = Convert.ToDateTime(dr["WeiXinInfo_Date"]);
            if (dr["WeiXinInfo_UserId"] != DBNull.Value) {
                prinoVio_WeiXinInfo.WeiXinInfo_UserId = Convert.ToString(dr["WeiXinInfo_UserId"]);

                // A separate ADOTKS_WeiXinUser.GetByKey query runs for each row that has a sender,
                // so a page of 20 such rows costs 20 extra lookups.
                prinoVio_WeiXinInfo.PRINOVIO_WeiXinUser = ADOTKS_WeiXinUser.GetByKey(prinoVio_WeiXinInfo.WeiXinInfo_UserId);
            }
            if (dr["WeiXinInfo_ToUserId"] != DBNull.Value) prinoVio_WeiXinInfo.WeiXinInfo_ToUserId = Convert.ToString(dr["WeiXinInfo_ToUserId"]);

            if (dr["WeiXinInfo_IsAnswer"] != DBNull.Value) prinoVio_WeiXinInfo.WeiXinInfo_IsAnswer = Convert.ToInt32(dr["WeiXinInfo_IsAnswer"]);
            if (dr["WeiXinInfo_IsCanAnswer"] != DBNull.Value) prinoVio_WeiXinInfo.WeiXinInfo_IsCanAnswer = Convert.ToInt32(dr["WeiXinInfo_IsCanAnswer"]);
            if (dr["WeiXinInfo_Context"] != DBNull.Value) prinoVio_WeiXinInfo.WeiXinInfo_Context = Convert.ToString(dr["WeiXinInfo_Context"]);
            if (dr["WeiXinInfo_Type"] != DBNull.Value) prinoVio_WeiXinInfo.WeiXinInfo_Type = Convert.ToInt32(dr["WeiXinInfo_Type"]);
            if (dr["DeleteMark"] != DBNull.Value) prinoVio_WeiXinInfo.DeleteMark = Convert.ToInt32(dr["DeleteMark"]);
            if (dr["WeiXinAutoAnswer_UserNickname"] != DBNull.Value) prinoVio_WeiXinInfo.WeiXinAutoAnswer_UserNickname = Convert.ToString(dr["WeiXinAutoAnswer_UserNickname"]);
            return prinoVio_WeiXinInfo;
        }
        /// <summary>
        /// 插入数据并且修改指定历史记录为已回答状态
        /// </summary>
        /// <param name="prinoVio_WeiXinInfo"></param>
        /// <param name="weiXinInfo_Id"></param>
        /// <returns></returns>
        public static int AddDataAndUpdateHistory(PRINOVIO_WeiXinInfo prinoVio_WeiXinInfo, string weiXinInfo_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // Two statements run in one batch: the new message is inserted, then the earlier
            // record named by weiXinInfo_Id gets WeiXinInfo_IsAnswer=1. If weiXinInfo_Id matches
            // no row, the insert still runs and the update changes nothing.
            strSql.Append("INSERT INTO PRINOVIO_WeiXinInfo (WeiXinInfo_Id,WeiXinInfo_Date,WeiXinInfo_UserId,WeiXinInfo_IsAnswer,WeiXinInfo_IsCanAnswer,WeiXinInfo_Context,WeiXinInfo_Type,DeleteMark,WeiXinAutoAnswer_UserNickname,WeiXinInfo_ToUserId) VALUES (@WeiXinInfo_Id,@WeiXinInfo_Date,@WeiXinInfo_UserId,@WeiXinInfo_IsAnswer,@WeiXinInfo_IsCanAnswer,@WeiXinInfo_Context,@WeiXinInfo_Type,@DeleteMark,@WeiXinAutoAnswer_UserNickname,@WeiXinInfo_ToUserId);UPDATE PRINOVIO_WeiXinInfo SET WeiXinInfo_IsAnswer=1 WHERE WeiXinInfo_Id=@HistoryWeiXinInfo_Id");
            SqlParam AutoNicname;
            if (string.IsNullOrEmpty(prinoVio_WeiXinInfo.WeiXinAutoAnswer_UserNickname))
                AutoNicname = new SqlParam("@WeiXinAutoAnswer_UserNickname", DBNull.Value);
            else
                AutoNicname = new SqlParam("@WeiXinAutoAnswer_UserNickname", prinoVio_WeiXinInfo.WeiXinAutoAnswer_UserNickname);

            // @HistoryWeiXinInfo_Id is separate from @WeiXinInfo_Id so the new record's id and the
            // answered record's id stay apart.
            SqlParam[] parameters = 
			{
			    new SqlParam("@WeiXinInfo_Id",prinoVio_WeiXinInfo.WeiXinInfo_Id),
				new SqlParam("@WeiXinInfo_Date",prinoVio_WeiXinInfo.WeiXinInfo_Date),new SqlParam("@WeiXinInfo_UserId",prinoVio_WeiXinInfo.WeiXinInfo_UserId),new SqlParam("@WeiXinInfo_IsAnswer",prinoVio_WeiXinInfo.WeiXinInfo_IsAnswer),new SqlParam("@WeiXinInfo_IsCanAnswer",prinoVio_WeiXinInfo.WeiXinInfo_IsCanAnswer),new SqlParam("@WeiXinInfo_Context",prinoVio_WeiXinInfo.WeiXinInfo_Context),new SqlParam("@WeiXinInfo_Type",prinoVio_WeiXinInfo.WeiXinInfo_Type),new SqlParam("@DeleteMark",prinoVio_WeiXinInfo.DeleteMark), new SqlParam("@WeiXinInfo_ToUserId",prinoVio_WeiXinInfo.WeiXinInfo_ToUserId),AutoNicname,new SqlParam("@HistoryWeiXinInfo_Id",weiXinInfo_Id)
			};

            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 根据OpenId获取数据详情列表，分为发送者发送的和系统发送的。
        /// </summary>
        /// <returns></returns>
        public static IList GetDetailDaatByOpenId(string userId)
        {
            // One @UserId matches both directions, so messages from and to the user come back
            // together in ascending date order, oldest first. Only DeleteMark=1 rows are included.
            StringBuilder strSql = new StringBuilder("SELECT * FROM PRINOVIO_WeiXinInfo WHERE DELETEMARK=1 AND ( WeiXinInfo_ToUserId=@UserId OR WeiXinInfo_UserId=@UserId ) ORDER BY WeiXinInfo_Date ASC");
            SqlParam[] parameters = 
			{
			    new SqlParam("@UserId",userId)
			};
            DataTable ds = idb.GetDataTableBySQL(strSql, parameters, "", "", 300);

            if (ds == null || ds.Rows.Count < 1)
                return null;
            else
            {
                List<PRINOVIO_WeiXinInfo> li = new List<PRINOVIO_WeiXinInfo>();
                foreach (DataRow dr in ds.Rows)
                {
                    li.Add(InitialObject(dr));
                }
                return li;
            }

        }
        /// <summary>
        /// 根据userid 获取当前用户最后一次问答记录
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static PRINOVIO_WeiXinInfo GetLastDataByOpenId(string userId)
        {
            // Only records the user sent are considered, and DeleteMark is not filtered, so a
            // newest record with another DeleteMark value can still be returned.
            StringBuilder strSql = new StringBuilder("SELECT TOP 1 * FROM PRINOVIO_WEIXININFO WHERE WeiXinInfo_UserId=@userId ORDER BY WeiXinInfo_Date DESC");

            SqlParam[] parameters = 
			{
			    new SqlParam("@userId",userId)
			};

            IList list = idb.GetDataListBySQL<PRINOVIO_WeiXinInfo>(strSql, parameters,"","",300);

            // The as-cast yields null instead of throwing if the element is of another type.
            if (list != null && list.Count > 0)
                return list[0] as PRINOVIO_WeiXinInfo;
            else
                return null;
        }
        /// <summary>
        /// 获取24小时内每个用户最后一条发送者消息，用于判断尚未回答的记录。
        /// </summary>
        /// <returns></returns>
        public static IList GetIsAnswerDataList()
        {
            // For each sender, the subquery takes the newest record with no WeiXinInfo_ToUserId,
            // and the outer query keeps it only if DeleteMark=1 and DATEDIFF is under 24.
            // DATEDIFF(hour, ...) counts hour boundaries crossed, not elapsed time. A message at
            // 10:30 checked at 09:45 the next day gives 23 and is kept. One at 09:30 checked at
            // 09:10 the next day gives 24 and is dropped, though under 24 hours have passed.
            // WeiXinInfo_IsAnswer itself is not tested here.
            StringBuilder strSql = new StringBuilder(@"SELECT * FROM PRINOVIO_WeiXinInfo WHERE  WeiXinInfo_Id=
                                                        (
	                                                        SELECT TOP 1 TEMP.WeiXinInfo_Id FROM PRINOVIO_WeiXinInfo AS TEMP WHERE TEMP.WeiXinInfo_UserId=PRINOVIO_WeiXinInfo.WeiXinInfo_UserId AND WeiXinInfo_ToUserId IS NULL ORDER BY WeiXinInfo_Date DESC
                                                        ) AND DATEDIFF(hour,WEIXININFO_DATE,GETDATE())<24 AND DeleteMark=1");
            return idb.GetDataListBySQL<PRINOVIO_WeiXinInfo>(strSql, "", "", 300);
        }


        /// <summary>
        /// 从数据库取得所有微信发送记录的所有用户OpenId
        /// </summary>
        /// <returns></returns>
        public static List<string> GetUserOpenIdArray() {
            // GROUP BY yields each distinct sender once. DeleteMark is not filtered, so a sender
            // whose records all have another DeleteMark value still appears.
            StringBuilder strSql = new StringBuilder("SELECT WeiXinInfo_UserId FROM PRINOVIO_WeiXinInfo WHERE WeiXinInfo_UserId IS NOT NULL GROUP BY WeiXinInfo_UserId");
            DataTable dt = idb.GetDataTableBySQL(strSql, "", "", 300);

            // No senders gives null, not an empty list.
            if (dt == null || dt.Rows.Count < 1)
                return null;
            else
            {
                List<string> userArray = new List<string>();
                foreach (DataRow dr in dt.Rows)
                {
                    // Concatenating with an empty string turns the column value into its string
                    // form.
                    userArray.Add(dr[0] + "");
                }
                return userArray;
            }
        }
    }
}
