/*
 * Handles PRINOVIO_Messige_Send rows through a single IDbHelper on the local SQL Server
 * connection. Add and Update bind all ten columns by name, and Delete erases one row by Send_ID.
 * GetByKey and the parameterless GetAll return only rows whose own DeleteMark is 1. The filter
 * overload joins each send row to its PRINOVIO_Messige parent through Send_FID and filters on the
 * parent's deletemark instead. The methods share nothing but the helper and can be called in any
 * order.
 */
using RM.DataBase.DataBase.SqlServer;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RM.DataBase;
using GARMEREL.Busines;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using RM.Common.DotNetData;
using CalroTra.Models;
using RM.Common.DotNetCode;
using System.Data.SqlClient;
namespace CalroTra.Dal
{
    /// <summary>
    /// @数据操作类
    /// </summary>
    public class ADOTKS_Messige_Send
    {
        /// <summary>
        /// Created per instance from the local connection configuration and used by every method.
        /// </summary>
        private IDbHelper idb = new SqlServerHelper(DBSection.DataBaseConfig.LocalDBConn);
        #region 增删改查方法
        /// <summary>
        /// 增加方法
        /// </summary>
        /// <returns></returns>
        public int Add(PRINOVIO_Messige_Send prinoVio_Messige_Send)
        {
            StringBuilder strSql = new StringBuilder();
            // Columns and placeholders are in the same order. Send_ID and Send_FID come from the
            // caller; nothing here generates or checks them.
            strSql.Append("INSERT INTO PRINOVIO_Messige_Send (Send_ID,Send_FID,Send_Content,Send_Date,Send_UserID,Send_UserName,Send_GetUserID,Send_GetUserName,Send_Status,deletemark) VALUES (@Send_ID,@Send_FID,@Send_Content,@Send_Date,@Send_UserID,@Send_UserName,@Send_GetUserID,@Send_GetUserName,@Send_Status,@deletemark)");
            SqlParam[] parameters = { 
                                    new SqlParam("@Send_ID",prinoVio_Messige_Send.Send_ID),
                                    new SqlParam("@Send_FID",prinoVio_Messige_Send.Send_FID),
                                    new SqlParam("@Send_Content",prinoVio_Messige_Send.Send_Content),
                                    new SqlParam("@Send_Date",prinoVio_Messige_Send.Send_Date),
                                    new SqlParam("@Send_UserID",prinoVio_Messige_Send.Send_UserID),
                                    new SqlParam("@Send_UserName",prinoVio_Messige_Send.Send_UserName),
                                    new SqlParam("@Send_GetUserID",prinoVio_Messige_Send.Send_GetUserID),
                                    new SqlParam("@Send_GetUserName",prinoVio_Messige_Send.Send_GetUserName),
                                    new SqlParam("@Send_Status",prinoVio_Messige_Send.Send_Status),
                                    new SqlParam("@deletemark",prinoVio_Messige_Send.Deletemark),
                                            };
            // The helper's int result is returned unchanged.
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 更新方法
        /// </summary>
        /// <returns></returns>
        public int Update(PRINOVIO_Messige_Send prinoVio_Messige_Send)
        {
            StringBuilder strSql = new StringBuilder();
            // Send_ID appears in SET with the same value as in WHERE, so the key is kept. Send_FID
            // can be changed here, which moves the row to another parent message.
            strSql.Append("UPDATE PRINOVIO_Messige_Send SET Send_ID=@Send_ID,Send_FID=@Send_FID,Send_Content=@Send_Content,Send_Date=@Send_Date,Send_UserID=@Send_UserID,Send_UserName=@Send_UserName,Send_GetUserID=@Send_GetUserID,Send_GetUserName=@Send_GetUserName,Send_Status=@Send_Status,deletemark=@deletemark WHERE 1=1 AND Send_ID=@Send_ID ");
            SqlParam[] parameters = { 
                                    new SqlParam("@Send_ID",prinoVio_Messige_Send.Send_ID),
                                    new SqlParam("@Send_FID",prinoVio_Messige_Send.Send_FID),
                                    new SqlParam("@Send_Content",prinoVio_Messige_Send.Send_Content),
                                    new SqlParam("@Send_Date",prinoVio_Messige_Send.Send_Date),
                                    new SqlParam("@Send_UserID",prinoVio_Messige_Send.Send_UserID),
                                    new SqlParam("@Send_UserName",prinoVio_Messige_Send.Send_UserName),
                                    new SqlParam("@Send_GetUserID",prinoVio_Messige_Send.Send_GetUserID),
                                    new SqlParam("@Send_GetUserName",prinoVio_Messige_Send.Send_GetUserName),
                                    new SqlParam("@Send_Status",prinoVio_Messige_Send.Send_Status),
                                    new SqlParam("@deletemark",prinoVio_Messige_Send.Deletemark),
                                            };
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 删除方法
        /// </summary>
        /// <returns></returns>
        public int Delete(string send_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // Hard delete of one send row. The parent PRINOVIO_Messige row is not touched.
            strSql.Append("DELETE PRINOVIO_Messige_Send WHERE 1=1  AND Send_ID=@Send_ID ");
            SqlParam[] parameters = { 
                                    new SqlParam("@Send_ID",send_ID),
                                            };
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 根据实体得到对象
        /// </summary>
        /// <returns></returns>
        public PRINOVIO_Messige_Send GetByKey(string send_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // Rows whose DeleteMark is not 1 return null, just as missing keys do.
            strSql.Append("SELECT  Send_ID,Send_FID,Send_Content,Send_Date,Send_UserID,Send_UserName,Send_GetUserID,Send_GetUserName,Send_Status,deletemark FROM PRINOVIO_Messige_Send WHERE DeleteMark=1  AND Send_ID=@Send_ID ");
            SqlParam[] parameters = { 
                                    new SqlParam("@Send_ID",send_ID),
                                            };
            IList DataList =idb.GetDataListBySQL<PRINOVIO_Messige_Send>(strSql, parameters, "", "", 300);
            if (DataList.Count > 0)
            {
                // Only the first matching row is used if duplicates exist.
                return (PRINOVIO_Messige_Send)DataList[0];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 根据Sql取得记录条数和ILIST
        /// </summary>
        /// <returns></returns>
        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            // Returns all send rows with DeleteMark=1, with no paging or ordering.
            strSql.Append("SELECT  Send_ID,Send_FID,Send_Content,Send_Date,Send_UserID,Send_UserName,Send_GetUserID,Send_GetUserName,Send_Status,deletemark FROM PRINOVIO_Messige_Send WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_Messige_Send>(strSql, "", "", 300);
        }

        /// <summary>
        /// 根据Sql取得记录条数和ILIST
        /// </summary>
        /// <returns></returns>
        public List<PRINOVIO_Messige_Send> GetAll(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // WHERE cc.deletemark=1 is false for a NULL parent, so send rows without a matching
            // parent message drop out, just as with an inner join. The send row's own deletemark
            // is not checked. sqlwhere must start with AND and may use the aliases aa and cc, and
            // only aa's columns are returned.
            strSql.Append("select aa.* from PRINOVIO_Messige_Send as aa left join PRINOVIO_Messige as cc on aa.Send_FID =cc.Messige_ID where cc.deletemark=1  " + sqlwhere);
            return idb.GetDataListBySQL<PRINOVIO_Messige_Send>(strSql, "", "", 300);
        }
        #endregion

    }
}
