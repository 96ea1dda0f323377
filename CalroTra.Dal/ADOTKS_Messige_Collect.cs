/*
 * Reads and writes rows of the PRINOVIO_Messige_Collect table, each linking a message ID, a user
 * ID and a collect type, through one SQL Server helper created per instance. Add inserts a row.
 * Delete removes one row by CollectID, and DelWhere removes every row that matches a message, a
 * user and a type. Reads and counts only see rows whose DeleteMark is 1, while both deletes remove
 * rows outright whatever their DeleteMark. The two counting GetAll overloads return the count as a
 * string, so a caller can tell whether a user already collected a message, or how many rows exist
 * for it.
 */
using System.Collections.Generic;
using CalroTra.Models;
using System.Text;
using RM.Common.DotNetCode;
using CalroTra.Models;

namespace CalroTra.Dal
{
    /// <summary>
    /// 数据访问类:ADOTKS_Messige_Collect
    /// </summary>
    public class ADOTKS_Messige_Collect
    {
        /// <summary>
        /// Each instance builds its own helper on the shared connection string, and every method in
        /// the class runs through this one field.
        /// </summary>
        private RM.DataBase.IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper(DbConnStr.DBConnStr);
        /// <summary>
        /// 新增一条数据
        /// </summary>
        public int Add(PRINOVIO_Messige_Collect messige_Collect)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_Messige_Collect");
            // Messige_Date is written here, but GetByKey and GetAll() do not select it back.
            strSql.Append("(CollectID,Messige_ID,User_ID,Collect_Type,deletemark,Messige_Date) VALUES (");
            strSql.Append("@CollectID,@Messige_ID,@User_ID,@Collect_Type,@deletemark,@Messige_Date)");
            SqlParam[] parameters = 
			{
				new SqlParam("@CollectID",messige_Collect.CollectID),
				new SqlParam("@Messige_ID",messige_Collect.Messige_ID),
				new SqlParam("@User_ID",messige_Collect.User_ID),
				new SqlParam("@Collect_Type",messige_Collect.Collect_Type),
                new SqlParam("@DeleteMark", messige_Collect.Deletemark),
                new SqlParam("@Messige_Date", messige_Collect.Messige_Date)
         
		};

            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int CollectID)
        {

            StringBuilder strSql = new StringBuilder("DELETE PRINOVIO_Messige_Collect");
            // WHERE 1=1 lets each real condition be appended with a leading AND.
            strSql.Append(" WHERE 1=1 ");
            strSql.Append("  AND CollectID=@CollectID ");
            SqlParam[] parameters = 
					{
					new SqlParam("@CollectID",CollectID)
					};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int DelWhere(string Messige_ID, string User_ID, int Collect_Type)
        {

            StringBuilder strSql = new StringBuilder("DELETE PRINOVIO_Messige_Collect");
            strSql.Append(" WHERE 1=1 ");
            // Matches on all three values together, so a single call removes every duplicate row
            // for that message, user and type.
            strSql.Append("  AND Messige_ID=@Messige_ID AND User_ID=@User_ID AND Collect_Type=@Collect_Type ");
            SqlParam[] parameters = 
					{
					new SqlParam("@Messige_ID",Messige_ID),
					new SqlParam("@User_ID",User_ID),
					new SqlParam("@Collect_Type",Collect_Type)
					};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 根据主键得到一个对象实体
        /// </summary>
        public PRINOVIO_Messige_Collect GetByKey(int n_ID)
        {

            StringBuilder strSql = new StringBuilder("SELECT CollectID,Messige_ID,User_ID,Collect_Type,Deletemark  ");
            strSql.Append(" FROM PRINOVIO_Messige_Collect WHERE DeleteMark=1 ");
            strSql.Append("  AND CollectID=@CollectID ");
            SqlParam[] parameters = 
			{
					new SqlParam("@CollectID",n_ID)
			};
            System.Collections.IList list = idb.GetDataListBySQL<PRINOVIO_Messige_Collect>(strSql, parameters);
            // Only rows with DeleteMark=1 qualify, so a row stored with another mark yields null,
            // just as a missing row does.
            if (list.Count > 0)
            {
                return (PRINOVIO_Messige_Collect)list[0];
            }
            else
            {
                return null;
            }

        }
        /// <summary>
        /// 得到数据集合
        /// </summary>
        public System.Collections.IList GetAll()
        {
            StringBuilder strSql = new StringBuilder("SELECT CollectID,Messige_ID,User_ID,Collect_Type,Deletemark FROM PRINOVIO_Messige_Collect WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_Messige_Collect>(strSql);
        }
        /// <summary>
        /// 得到数据集合
        /// </summary>
        /// <returns></returns>
        public System.Collections.IList GetAll(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder("SELECT * ");
            // sqlwhere follows a literal "and", so it must be a non-empty condition. It is spliced
            // in as raw SQL text, not bound as a parameter.
            strSql.Append(" FROM PRINOVIO_Messige_Collect WHERE DeleteMark=1 and  " + sqlwhere);
            return idb.GetDataListBySQL<PRINOVIO_Messige_Collect>(strSql);

        }


        /// <summary>
        /// 返回收藏总数
        /// </summary>
        /// <param name="Messige_ID"></param>
        /// <param name="User_ID"></param>
        /// <param name="Collect_Type"></param>
        /// <returns></returns>
        public string GetAll(string Messige_ID, string User_ID, int Collect_Type)
        {
            StringBuilder strSql = new StringBuilder("SELECT count(1) ");
            // Counts only DeleteMark=1 rows for this message, user and type. For example, "0"
            // means the user has no such row and "1" means exactly one.
            strSql.Append(" FROM PRINOVIO_Messige_Collect WHERE DeleteMark=1 and  Messige_ID=@Messige_ID AND User_ID=@User_ID AND Collect_Type=@Collect_Type");
            SqlParam[] parameters = 
			{
					new SqlParam("@Messige_ID",Messige_ID),
					new SqlParam("@User_ID",User_ID),
					new SqlParam("@Collect_Type",Collect_Type)
			};

            return idb.GetObjectValue(strSql, parameters).ToString();

        }

        /// <summary>
        /// 得到总数
        /// </summary>
        /// <param name="Messige_ID"></param>
        /// <param name="Collect_Type"></param>
        /// <returns></returns>
        public string GetAll(string Messige_ID, int Collect_Type)
        {
            StringBuilder strSql = new StringBuilder("SELECT count(1) ");
            // Same count without the user filter, so it totals the rows of every user for that
            // message and type.
            strSql.Append(" FROM PRINOVIO_Messige_Collect WHERE DeleteMark=1 and  Messige_ID=@Messige_ID AND Collect_Type=@Collect_Type");
            SqlParam[] parameters = 
			{
					new SqlParam("@Messige_ID",Messige_ID),
					new SqlParam("@Collect_Type",Collect_Type)
			};

            return idb.GetObjectValue(strSql, parameters).ToString();

        }

        #region  分表

        #endregion
    }
}
