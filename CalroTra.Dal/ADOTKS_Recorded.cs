/*
 * Reads and writes rows of the PRINOVIO_Recorded table, each method binding values as SqlParam
 * entries and running its SQL through the one IDbHelper field. Add, Update and Delete return the
 * int from ExecuteBySql. GetByKey and both GetAll overloads return only rows with DeleteMark=1,
 * while GetModelByKey finds a row by its user and LiveTelecast_Id pair with no DeleteMark filter.
 * GetAll(string) also joins Base_UserInfo to add a user name column to its DataTable.
 */
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using RM.DataBase;
using System.Collections;
using RM.DataBase.DataBase.SqlServer;
using RM.Common.DotNetCode;
using CalroTra.Models;

namespace CalroTra.Dal
{
    /// <summary>
    /// 操作表TKS_Recorded
    /// </summary>
    public class ADOTKS_Recorded
    {
        //在实际项目中可使用MYSQL、Oracle等等，通过实现IDBHelper接口实现
        private IDbHelper idb = new SqlServerHelper("");

        /// <summary>
        /// 添加
        /// </summary>
        public int Add(PRINOVIO_Recorded prinoVio_Recorded)
        {
            StringBuilder strSql = new StringBuilder();
            // The entity's UserId property feeds the userId column. Recorded_Id must be set by the
            // caller, and the stored deletemark decides whether GetByKey and GetAll ever see the
            // row.
            strSql.Append("INSERT INTO PRINOVIO_Recorded (Recorded_Id,LiveTelecast_Id,Recorded_url,userId,Recorded_AddDate,Recorded_type,deletemark) VALUES (@Recorded_Id,@LiveTelecast_Id,@Recorded_url,@userId,@Recorded_AddDate,@Recorded_type,@deletemark)");
            SqlParam[] parameters = {
					new SqlParam("@Recorded_Id", prinoVio_Recorded.Recorded_Id),
					new SqlParam("@LiveTelecast_Id", prinoVio_Recorded.LiveTelecast_Id),
					new SqlParam("@Recorded_url", prinoVio_Recorded.Recorded_url),
					new SqlParam("@userId", prinoVio_Recorded.UserId),
					new SqlParam("@Recorded_AddDate", prinoVio_Recorded.Recorded_AddDate),
					new SqlParam("@Recorded_type", prinoVio_Recorded.Recorded_type),
					new SqlParam("@deletemark", prinoVio_Recorded.Deletemark)};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public int Update(PRINOVIO_Recorded prinoVio_Recorded)
        {
            StringBuilder strSql = new StringBuilder();
            // Recorded_Id is set to itself and used as the WHERE key, so the key can't change
            // here; every other column, deletemark included, is overwritten from the entity.
            strSql.Append("UPDATE PRINOVIO_Recorded SET Recorded_Id=@Recorded_Id,LiveTelecast_Id=@LiveTelecast_Id,Recorded_url=@Recorded_url,userId=@userId,Recorded_AddDate=@Recorded_AddDate,Recorded_type=@Recorded_type,deletemark=@deletemark WHERE 1=1  AND Recorded_Id=@Recorded_Id ");
            SqlParam[] parameters = {
					new SqlParam("@Recorded_Id", prinoVio_Recorded.Recorded_Id),
					new SqlParam("@LiveTelecast_Id", prinoVio_Recorded.LiveTelecast_Id),
					new SqlParam("@Recorded_url", prinoVio_Recorded.Recorded_url),
					new SqlParam("@userId", prinoVio_Recorded.UserId),
					new SqlParam("@Recorded_AddDate", prinoVio_Recorded.Recorded_AddDate),
					new SqlParam("@Recorded_type", prinoVio_Recorded.Recorded_type),
					new SqlParam("@deletemark", prinoVio_Recorded.Deletemark)};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public int Delete(string recorded_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // Physical delete by key, whatever the row's deletemark.
            strSql.Append("DELETE PRINOVIO_Recorded WHERE 1=1  AND Recorded_Id=@Recorded_Id ");
            SqlParam[] parameters = {
					new SqlParam("@Recorded_Id", recorded_Id)			};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 获取实体
        /// </summary>
        public PRINOVIO_Recorded GetByKey(string recorded_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // A missing key and a row whose DeleteMark isn't 1 both give null.
            strSql.Append("SELECT  Recorded_Id,LiveTelecast_Id,Recorded_url,userId,Recorded_AddDate,Recorded_type,deletemark FROM PRINOVIO_Recorded WHERE DeleteMark=1  AND Recorded_Id=@Recorded_Id ");
            SqlParam[] parameters = {
					new SqlParam("@Recorded_Id", recorded_Id)			};
            IList list = idb.GetDataListBySQL<PRINOVIO_Recorded>(strSql, parameters);
            if (list.Count > 0)
            {
                return (PRINOVIO_Recorded)list[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取列表所有DAL
        /// </summary>
        /// <returns></returns>
        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  Recorded_Id,LiveTelecast_Id,Recorded_url,userId,Recorded_AddDate,Recorded_type,deletemark FROM PRINOVIO_Recorded WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_Recorded>(strSql);
        }

        /// <summary>
        /// 获取列表所有DAL
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // The left join keeps recordings whose userId matches no Base_UserInfo row, with
            // User_Name null in those rows. sqlwhere is appended raw after the DeleteMark test, so
            // it must begin with a connector such as AND; the result holds no deletemark column.
            strSql.Append("SELECT  Recorded_Id,LiveTelecast_Id,Recorded_url,userId,Recorded_AddDate,Recorded_type,User_Name FROM PRINOVIO_Recorded left join Base_UserInfo on Base_UserInfo.User_ID=PRINOVIO_Recorded.userId where PRINOVIO_Recorded.DeleteMark=1  " + sqlwhere);
            return idb.GetDataTableBySQL(strSql);
        }

        /// <summary>
        /// 获取实体
        /// </summary>
        public PRINOVIO_Recorded GetModelByKey(string userId, string LiveTelecast_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // No DeleteMark filter, so a hidden recording for the pair is still returned. If the
            // pair matches several rows the first returned wins, and with no ORDER BY which one
            // that is isn't fixed.
            strSql.Append("SELECT  Recorded_Id,LiveTelecast_Id,Recorded_url,userId,Recorded_AddDate,Recorded_type,deletemark FROM PRINOVIO_Recorded WHERE  userId=@userId AND LiveTelecast_Id=@LiveTelecast_Id ");
            SqlParam[] parameters = {
					new SqlParam("@userId", userId),
					new SqlParam("@LiveTelecast_Id", LiveTelecast_Id)	};
            IList list = idb.GetDataListBySQL<PRINOVIO_Recorded>(strSql, parameters);
            if (list.Count > 0)
            {
                return (PRINOVIO_Recorded)list[0];
            }
            else
            {
                return null;
            }
        }
    }
}
