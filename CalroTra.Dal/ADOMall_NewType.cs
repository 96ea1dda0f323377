/*
 * Reads and writes rows of the Mall_NewType table, each holding a T_ID key, a T_FID and a
 * T_TypeName, through a SqlServerHelper held per instance. Add, Update and Delete pass values as
 * named parameters, and Delete removes the row outright. The reads filter differently: GetByKey
 * and both string-filtered queries keep only DeleteMark = 1, while the parameterless GetAll
 * returns every row.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using RM.Common.DotNetCode;
using RM.DataBase.DataBase.SqlServer;
using RM.DataBase;
using CalroTra.Models;

namespace CalroTra.Dal
{
    /// <summary>
    /// ADO.Mall_NewType
    /// </summary>
    public class ADOMall_NewType
    {
        /// <summary>
        /// 实例化 SqlServerHelper
        /// </summary>
        IDbHelper idb = new SqlServerHelper("");

        /// <summary>
        /// 添加操作
        /// </summary>
        /// <param name="mall_NewType"></param>
        /// <returns></returns>
        public int Add(Mall_NewType mall_NewType)
        {
            StringBuilder strSql = new StringBuilder();
            // T_ID and DeleteMark are not supplied, so the table itself sets them. GetByKey and
            // the filtered reads only see the new row if DeleteMark ends up as 1.
            strSql.Append("INSERT INTO Mall_NewType (T_FID,T_TypeName) VALUES (@T_FID,@T_TypeName)");

            SqlParam[] parameters = {
					new SqlParam("@T_FID", mall_NewType.T_FID),
					new SqlParam("@T_TypeName", mall_NewType.T_TypeName)
};

            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 修改操作
        /// </summary>
        /// <param name="mall_NewType"></param>
        /// <returns></returns>
        public int Update(Mall_NewType mall_NewType)
        {
            StringBuilder strSql = new StringBuilder();
            // Only T_FID and T_TypeName change; T_ID selects the row and DeleteMark is left
            // untouched.
            strSql.Append("UPDATE Mall_NewType SET T_FID=@T_FID,T_TypeName=@T_TypeName WHERE 1=1  AND T_ID=@T_ID ");

            SqlParam[] parameters = {
					new SqlParam("@T_FID", mall_NewType.T_FID),
					new SqlParam("@T_TypeName", mall_NewType.T_TypeName),
					new SqlParam("@T_ID", mall_NewType.T_ID)
            };

            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 删除操作
        /// </summary>
        /// <param name="t_ID"></param>
        /// <returns></returns>
        public int Delete(int t_ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("DELETE Mall_NewType WHERE 1=1  AND T_ID=@T_ID ");

            SqlParam[] parameters = {
					new SqlParam("@T_ID", t_ID)};

            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 根据主键获得实体
        /// </summary>
        /// <param name="t_ID"></param>
        /// <returns></returns>
        public Mall_NewType GetByKey(int t_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // Filters on DeleteMark = 1, so a T_ID listed by the parameterless GetAll can still
            // give null here.
            strSql.Append("SELECT  T_ID,T_FID,T_TypeName FROM Mall_NewType WHERE DeleteMark=1  AND T_ID=@T_ID ");

            SqlParam[] parameters = {
					new SqlParam("@T_ID", t_ID)			};

            IList his = idb.GetDataListBySQL<Mall_NewType>(strSql, parameters);
            if (his.Count > 0)
            {
                return (Mall_NewType)his[0];
            }
            return null;
        }

        /// <summary>
        /// 获得所有实体
        /// </summary>
        /// <returns></returns>
        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            // No DeleteMark filter, so rows with any DeleteMark value are returned.
            strSql.Append("SELECT  T_ID,T_FID,T_TypeName FROM Mall_NewType");

            IList his = idb.GetDataListBySQL<Mall_NewType>(strSql);
            return his;
        }

        /// <summary>
        /// 获得所有实体
        /// </summary>
        /// <returns></returns>
        public IList GetAll(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // sqlwhere is appended after "and ", so it must be a bare condition: "T_FID=0" gives
            // "where deletemark=1 and T_FID=0". An empty string leaves a trailing "and" and the
            // query fails.
            strSql.Append("SELECT  T_ID,T_FID,T_TypeName FROM Mall_NewType where deletemark=1 and " + sqlwhere);

            IList his = idb.GetDataListBySQL<Mall_NewType>(strSql);
            return his;
        }
        public List<Mall_NewType> GetAllWhere(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Here sqlwhere follows the filter directly, so it must bring its own connector: " and
            // T_FID=0" or " order by T_TypeName" work, "T_FID=0" alone does not, and an empty
            // string returns every row with DeleteMark = 1.
            strSql.Append("SELECT  T_ID,T_FID,T_TypeName FROM Mall_NewType where deletemark=1  " + sqlwhere);

            // This method gives a typed List<Mall_NewType>, unlike the IList from both GetAll
            // overloads.
            List<Mall_NewType> his = idb.GetDataListBySQL<Mall_NewType>(strSql);
            return his;
        }
    }
}
