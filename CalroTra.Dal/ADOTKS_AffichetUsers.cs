/*
 * Stores pairings of an AffichetUsers_UserId with an AffichetUsers_AffichetId in
 * PRINOVIO_AffichetUsers through static methods that share one SqlServerHelper. Add, Update and
 * Delete write by AffichetUsers_Id, while GetByKey, GetAll and CheckDataExists read only rows with
 * DeleteMark = 1. AddAffichetUsersByNotExists runs CheckDataExists before Add, so a user and
 * affichet pair is inserted only when no row with DeleteMark = 1 already holds it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using RM.Common.DotNetCode;
using CalroTra.Models;
using RM.DataBase.DataBase.SqlServer;
using RM.DataBase;

namespace CalroTra.Dal
{
    /// <summary>
    /// ADOTKS_AffichetUsers
    /// </summary>
    public class ADOTKS_AffichetUsers
    {
        /// <summary>
        /// Static, so every call in the process goes through this one helper instance.
        /// </summary>
        private static IDbHelper idb = new SqlServerHelper("");

        /// <summary>
        /// 添加操作
        /// </summary>
        /// <param name="prinoVio_AffichetUsers"></param>
        /// <returns></returns>
        public static int Add(PRINOVIO_AffichetUsers prinoVio_AffichetUsers)
        {
            StringBuilder strSql = new StringBuilder();
            // AffichetUsers_Id is taken from the item, not generated, so the caller must supply a
            // unique value. DeleteMark must be 1 for the row to be seen by the reads and by
            // CheckDataExists.
            strSql.Append("INSERT INTO PRINOVIO_AffichetUsers (AffichetUsers_Id,AffichetUsers_UserId,AffichetUsers_AffichetId,AffichetUsers_Date,DeleteMark) VALUES (@AffichetUsers_Id,@AffichetUsers_UserId,@AffichetUsers_AffichetId,@AffichetUsers_Date,@DeleteMark)");

            SqlParam[] parameters = {
					new SqlParam("@AffichetUsers_Id", prinoVio_AffichetUsers.AffichetUsers_Id),
					new SqlParam("@AffichetUsers_UserId", prinoVio_AffichetUsers.AffichetUsers_UserId),
					new SqlParam("@AffichetUsers_AffichetId", prinoVio_AffichetUsers.AffichetUsers_AffichetId),
					new SqlParam("@AffichetUsers_Date", prinoVio_AffichetUsers.AffichetUsers_Date),
					new SqlParam("@DeleteMark", prinoVio_AffichetUsers.DeleteMark)
};
           
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 修改操作
        /// </summary>
        /// <param name="prinoVio_AffichetUsers"></param>
        /// <returns></returns>
        public static int Update(PRINOVIO_AffichetUsers prinoVio_AffichetUsers)
        {
            StringBuilder strSql = new StringBuilder();
            // Every column is overwritten from the item, and AffichetUsers_Id is written back onto
            // itself. Setting DeleteMark to another value hides the row from the reads and from
            // CheckDataExists without removing it, whereas Delete removes it.
            strSql.Append("UPDATE PRINOVIO_AffichetUsers SET AffichetUsers_Id=@AffichetUsers_Id,AffichetUsers_UserId=@AffichetUsers_UserId,AffichetUsers_AffichetId=@AffichetUsers_AffichetId,AffichetUsers_Date=@AffichetUsers_Date,DeleteMark=@DeleteMark WHERE 1=1 AND AffichetUsers_Id=@AffichetUsers_Id ");

            SqlParam[] parameters = {
					new SqlParam("@AffichetUsers_Id", prinoVio_AffichetUsers.AffichetUsers_Id),
					new SqlParam("@AffichetUsers_UserId", prinoVio_AffichetUsers.AffichetUsers_UserId),
					new SqlParam("@AffichetUsers_AffichetId", prinoVio_AffichetUsers.AffichetUsers_AffichetId),
					new SqlParam("@AffichetUsers_Date", prinoVio_AffichetUsers.AffichetUsers_Date),
					new SqlParam("@DeleteMark", prinoVio_AffichetUsers.DeleteMark)};

            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 删除操作
        /// </summary>
        /// <param name="affichetUsers_Id"></param>
        /// <returns></returns>
        public static int Delete(string affichetUsers_Id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("DELETE PRINOVIO_AffichetUsers WHERE 1=1  AND AffichetUsers_Id=@AffichetUsers_Id ");

            SqlParam[] parameters = {
					new SqlParam("@AffichetUsers_Id", affichetUsers_Id)};

            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 根据主键获得实体
        /// </summary>
        /// <param name="affichetUsers_Id"></param>
        /// <returns></returns>
        public static PRINOVIO_AffichetUsers GetByKey(string affichetUsers_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // A row whose DeleteMark is not 1 yields null even when the id exists.
            strSql.Append("SELECT  AffichetUsers_Id,AffichetUsers_UserId,AffichetUsers_AffichetId,AffichetUsers_Date,DeleteMark FROM PRINOVIO_AffichetUsers WHERE DeleteMark=1  AND AffichetUsers_Id=@AffichetUsers_Id ");

            SqlParam[] parameters = {
					new SqlParam("@AffichetUsers_Id", affichetUsers_Id)			};

            IList his = idb.GetDataListBySQL<PRINOVIO_AffichetUsers>(strSql, parameters);
            if (his.Count > 0)
            {
                return (PRINOVIO_AffichetUsers)his[0];
            }
            return null;
        }

        /// <summary>
        /// 获得所有实体
        /// </summary>
        /// <returns></returns>
        public static IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  AffichetUsers_Id,AffichetUsers_UserId,AffichetUsers_AffichetId,AffichetUsers_Date,DeleteMark FROM PRINOVIO_AffichetUsers WHERE DeleteMark=1 ");

            IList his = idb.GetDataListBySQL<PRINOVIO_AffichetUsers>(strSql);
            return his;
        }

        /// <summary>
        /// 添加时，检查是否存在，如果存在则不添加
        /// </summary>
        public static int AddAffichetUsersByNotExists(PRINOVIO_AffichetUsers item)
        {
            // Returns 1 without calling Add when a matching pair exists; otherwise the result is
            // whatever Add returns.
            if (CheckDataExists(item.AffichetUsers_UserId, item.AffichetUsers_AffichetId)) return 1;
            return Add(item);
        }

        /// <summary>
        /// 检测是否存在
        /// </summary>
        public static bool CheckDataExists(string userId, string affichetId)
        {
            StringBuilder strSql = new StringBuilder();
            // Counts rows holding exactly this user and affichet pair with DeleteMark = 1. Rows
            // with any other DeleteMark do not count, so they do not stop a new insert.
            strSql.Append("SELECT  COUNT(1) FROM PRINOVIO_AffichetUsers WHERE DeleteMark=1 AND AffichetUsers_UserId=@AffichetUsers_UserId AND AffichetUsers_AffichetId=@AffichetUsers_AffichetId");

            SqlParam[] parameters = {
					new SqlParam("@AffichetUsers_UserId", userId),				new SqlParam("@AffichetUsers_AffichetId", affichetId)			};

            object result = idb.GetObjectValue(strSql, parameters);
            // Turns the count into a flag: a null result or a count of 0 gives false, and any
            // count above 0, such as 1 or 3, gives true.
            return (result == null ? 0 : Convert.ToInt32(result) == 0 ? 0 : 1) == 1;
        }
    }
}
