/*
 * Persists and reads interaction entries of a live session in PRINOVIO_LiveInteract. Each entry
 * holds text, time, user id, name and IP, login and manager flags, and a DeleteMark. All members
 * are static and share one IDbHelper created once before the class is first used, so callers need
 * no instance. Besides key-based CRUD, three readers fetch a session's entries by
 * LiveInteract_LiveTelecastId: from a given time onward, page by page, or in full. Each of those
 * readers orders by LiveInteract_Date ascending and, unlike GetByKey and GetAll, has no DeleteMark
 * filter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using RM.DataBase;
using CalroTra.Models;
using RM.Common.DotNetCode;
using RM.DataBase.DataBase.SqlServer;


namespace CalroTra.Dal
{
    public class ADOTKS_LiveInteract
    {
        /// <summary>
        /// Static, so one helper built from the DBconnstr setting serves every call in the process,
        /// unlike the per-instance helpers of the other data classes here.
        /// </summary>
        private static IDbHelper idb = new SqlServerHelper(ComConnectionHelper.GetAppSetting("DBconnstr"));

        #region 基本方法

        /// <summary>增加
        /// 
        /// </summary>
        public static int Add(PRINOVIO_LiveInteract prinoVio_LiveInteract)
        {
            StringBuilder strSql = new StringBuilder();
            // All ten columns come from the entity, including LiveInteract_Date and DeleteMark, so
            // the caller must fill them; the SQL supplies no values of its own.
            strSql.Append("INSERT INTO PRINOVIO_LiveInteract (LiveInteract_Id,LiveInteract_LiveTelecastId,LiveInteract_Context,LiveInteract_Date,LiveInteract_UserId,LiveInteract_UserName,LiveInteract_UserIP,LiveInteract_IsLogin,LiveInteract_IsManager,DeleteMark) VALUES (@LiveInteract_Id,@LiveInteract_LiveTelecastId,@LiveInteract_Context,@LiveInteract_Date,@LiveInteract_UserId,@LiveInteract_UserName,@LiveInteract_UserIP,@LiveInteract_IsLogin,@LiveInteract_IsManager,@DeleteMark)");
            SqlParam[] sqlParam = new SqlParam[] { 
				new SqlParam("@LiveInteract_Id",prinoVio_LiveInteract.LiveInteract_Id),
				new SqlParam("@LiveInteract_LiveTelecastId",prinoVio_LiveInteract.LiveInteract_LiveTelecastId),
				new SqlParam("@LiveInteract_Context",prinoVio_LiveInteract.LiveInteract_Context),
				new SqlParam("@LiveInteract_Date",prinoVio_LiveInteract.LiveInteract_Date),
				new SqlParam("@LiveInteract_UserId",prinoVio_LiveInteract.LiveInteract_UserId),
				new SqlParam("@LiveInteract_UserName",prinoVio_LiveInteract.LiveInteract_UserName),
				new SqlParam("@LiveInteract_UserIP",prinoVio_LiveInteract.LiveInteract_UserIP),
				new SqlParam("@LiveInteract_IsLogin",prinoVio_LiveInteract.LiveInteract_IsLogin),
				new SqlParam("@LiveInteract_IsManager",prinoVio_LiveInteract.LiveInteract_IsManager),
				new SqlParam("@DeleteMark",prinoVio_LiveInteract.DeleteMark)
            };
            return idb.ExecuteBySql(strSql, sqlParam);
        }

        /// <summary>更新
        /// 
        /// </summary>
        public static int Update(PRINOVIO_LiveInteract prinoVio_LiveInteract)
        {
            // Rewrites every column of the entry matched by LiveInteract_Id with whatever the
            // entity holds, including fields the caller left unset; setting DeleteMark to a value
            // other than 1 hides the entry from GetByKey and GetAll.
            StringBuilder strSql = new StringBuilder("UPDATE PRINOVIO_LiveInteract SET LiveInteract_Id=@LiveInteract_Id,LiveInteract_LiveTelecastId=@LiveInteract_LiveTelecastId,LiveInteract_Context=@LiveInteract_Context,LiveInteract_Date=@LiveInteract_Date,LiveInteract_UserId=@LiveInteract_UserId,LiveInteract_UserName=@LiveInteract_UserName,LiveInteract_UserIP=@LiveInteract_UserIP,LiveInteract_IsLogin=@LiveInteract_IsLogin,LiveInteract_IsManager=@LiveInteract_IsManager,DeleteMark=@DeleteMark WHERE 1=1 AND LiveInteract_Id=@LiveInteract_Id ");
            SqlParam[] sqlParam = new SqlParam[] { 
                new SqlParam("@LiveInteract_Id",prinoVio_LiveInteract.LiveInteract_Id),
				new SqlParam("@LiveInteract_LiveTelecastId",prinoVio_LiveInteract.LiveInteract_LiveTelecastId),
				new SqlParam("@LiveInteract_Context",prinoVio_LiveInteract.LiveInteract_Context),
				new SqlParam("@LiveInteract_Date",prinoVio_LiveInteract.LiveInteract_Date),
				new SqlParam("@LiveInteract_UserId",prinoVio_LiveInteract.LiveInteract_UserId),
				new SqlParam("@LiveInteract_UserName",prinoVio_LiveInteract.LiveInteract_UserName),
				new SqlParam("@LiveInteract_UserIP",prinoVio_LiveInteract.LiveInteract_UserIP),
				new SqlParam("@LiveInteract_IsLogin",prinoVio_LiveInteract.LiveInteract_IsLogin),
				new SqlParam("@LiveInteract_IsManager",prinoVio_LiveInteract.LiveInteract_IsManager),
				new SqlParam("@DeleteMark",prinoVio_LiveInteract.DeleteMark)
                                         };
            return idb.ExecuteBySql(strSql, sqlParam);
        }

        /// <summary>删除
        /// 
        /// </summary>
        public static int Delete(string liveInteract_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // Removes the row outright; the session readers below ignore DeleteMark, so only this
            // removes an entry from their results.
            strSql.Append("DELETE PRINOVIO_LiveInteract WHERE 1=1  AND LiveInteract_Id=@LiveInteract_Id ");
            SqlParam[] sqlParam = new SqlParam[] { 
                new SqlParam("@LiveInteract_Id",liveInteract_Id)
                                         };
            return idb.ExecuteBySql(strSql, sqlParam);
        }

        /// <summary>得到实体集
        /// 
        /// </summary>
        public static PRINOVIO_LiveInteract GetByKey(string liveInteract_Id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  LiveInteract_Id,LiveInteract_LiveTelecastId,LiveInteract_Context,LiveInteract_Date,LiveInteract_UserId,LiveInteract_UserName,LiveInteract_UserIP,LiveInteract_IsLogin,LiveInteract_IsManager,DeleteMark FROM PRINOVIO_LiveInteract WHERE DeleteMark=1  AND LiveInteract_Id=@LiveInteract_Id ");
            SqlParam[] sqlParam = new SqlParam[] { 
                new SqlParam("@LiveInteract_Id",liveInteract_Id)
                                };
            IList list = idb.GetDataListBySQL<PRINOVIO_LiveInteract>(strSql, sqlParam);
            // Null when the id is unknown or its DeleteMark is not 1.
            if (list.Count > 0)
            {
                return (PRINOVIO_LiveInteract)list[0];
            }
            return null;
        }

        /// <summary>得到集合
        /// 
        /// </summary>
        public static IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            // Entries of every session with DeleteMark=1, returned with no ORDER BY.
            strSql.Append("SELECT  LiveInteract_Id,LiveInteract_LiveTelecastId,LiveInteract_Context,LiveInteract_Date,LiveInteract_UserId,LiveInteract_UserName,LiveInteract_UserIP,LiveInteract_IsLogin,LiveInteract_IsManager,DeleteMark FROM PRINOVIO_LiveInteract WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_LiveInteract>(strSql);
        }

        #endregion


        /// <summary>
        /// 根据日期获取互动信息
        /// </summary>
        public static IList GetListByDate(string liveTelecastId, DateTime dt)
        {
            // The >= includes an entry stamped exactly at dt: if dt is the time of the last entry
            // already held, e.g. 10:05:00, that entry comes back again along with all later ones,
            // in time order.
            StringBuilder strSql = new StringBuilder("SELECT * FROM PRINOVIO_LiveInteract  WHERE LiveInteract_LiveTelecastId=@liveTelecastId AND LiveInteract_Date>=@SpecifyDate ORDER BY LiveInteract_Date");
            SqlParam[] sqlParam = new SqlParam[] { 
                new SqlParam("@SpecifyDate",dt),
                new SqlParam("@liveTelecastId",liveTelecastId)             
                    };
            return idb.GetDataListBySQL<PRINOVIO_LiveInteract>(strSql, sqlParam);
        }

      
        public static IList GetListByPage(string liveTelecastId,int pageIndex,int pageSize,ref int pageCount)
        {
            // The base query has no ORDER BY; the order comes from the LiveInteract_Date/ASC pair
            // passed to GetPageList, which also receives pageCount by reference.
            StringBuilder sbSql = new StringBuilder("SELECT * FROM PRINOVIO_LiveInteract WHERE LiveInteract_LiveTelecastId=@liveTelecastId");
                SqlParam[] sqlPm = new SqlParam[]{
                        new SqlParam("@liveTelecastId",liveTelecastId)
                    };

           return  idb.GetPageList<PRINOVIO_LiveInteract>(sbSql.ToString(),sqlPm,"LiveInteract_Date","ASC",pageIndex,pageSize,ref pageCount);
        }
        /// <summary>
        /// 根据直播id取得互动信息列表
        /// </summary>
        public static IList GetListByLiveId(string liveTelecastId)
        {
            // Returns the session's whole history, oldest first, in one query, whereas
            // GetListByPage and GetListByDate fetch only part of it.
            StringBuilder sbSql = new StringBuilder("SELECT * FROM PRINOVIO_LiveInteract WHERE LiveInteract_LiveTelecastId=@liveTelecastId ORDER BY LiveInteract_Date ASC");
            SqlParam[] sqlPm = new SqlParam[]{
                    new SqlParam("@liveTelecastId",liveTelecastId)
                };
            return idb.GetDataListBySQL<PRINOVIO_LiveInteract>(sbSql,sqlPm);
        }
    }
}
