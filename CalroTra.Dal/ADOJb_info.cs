/*
 * Reads and writes rows of the jb_info table through a SQL Server helper built from the PDA
 * connection name. Each method builds its SQL in a StringBuilder and passes it, with named
 * parameters, to that helper. Writes touch jb_info alone, while every read keeps only rows whose
 * DeleteMark equals 1, and two reads join jb_info to the currency or question tables. The methods
 * do not depend on each other; they share only the helper field and need no call order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RM.DataBase.DataBase.SqlServer;
using RM.Common.DotNetCode;
using System.Collections;
using System.Data;
using RM.DataBase;
using CalroTra.IBLL.Base;
using CalroTra.Models;

/***********************//*
*功能摘要：jb_info表的增删改查操作
************************/
/// <summary>
/// ADOJb_info 的摘要说明
/// </summary>
namespace CalroTra.Dal
{
    public class ADOJb_info
	{
        /// <summary>
        /// Each ADOJb_info instance builds its own helper at construction, and every method of that
        /// instance goes through it.
        /// </summary>
        private IDbHelper idb = new SqlServerHelper(ConstValues.Base_PDAConnectionStringName);

		public  int Add(Jb_info jb_info)
		{
			StringBuilder strSql=new StringBuilder();
            strSql.Append("INSERT INTO jb_info (info_id,info_Num,currency_id,DeleteMark) ");
				strSql.Append("VALUES ");
                strSql.Append("(@info_id,@info_Num,@currency_id,@DeleteMark)");
            // These names must match the placeholders in the VALUES list, and each of the four
            // model properties fills one inserted column.
            SqlParam[] prams = {					
					new SqlParam("@info_id", jb_info.Info_id),			
					new SqlParam("@info_Num", jb_info.Info_Num),			
					new SqlParam("@currency_id", jb_info.Currency_id),			
					new SqlParam("@DeleteMark", jb_info.DeleteMark)			};
            return idb.ExecuteBySql(strSql, prams);
		}

		public  int Update(Jb_info jb_info)
		{
            StringBuilder strSql = new StringBuilder();
            // info_id only selects the row; the other three columns are overwritten with the
            // model's values, and an unknown id changes no row.
            strSql.Append("UPDATE jb_info SET info_Num=@info_Num,currency_id=@currency_id,DeleteMark=@DeleteMark WHERE info_id=@info_id ");
            SqlParam[] prams = {					
					new SqlParam("@info_id", jb_info.Info_id),			
					new SqlParam("@info_Num", jb_info.Info_Num),			
					new SqlParam("@currency_id", jb_info.Currency_id),			
					new SqlParam("@DeleteMark", jb_info.DeleteMark)
                                        };

            return idb.ExecuteBySql(strSql, prams);
		}

		public  int Delete(string info_id)
        {
            StringBuilder strSql = new StringBuilder();
            // Removes the row outright, whatever its DeleteMark, while the reads below only skip
            // rows whose mark is not 1.
            strSql.Append("DELETE jb_info WHERE info_id=@info_id ");
			SqlParam[] prams={ new SqlParam("@info_id",info_id)};
            return idb.ExecuteBySql(strSql, prams);
		}

		public  Jb_info GetByKey(string info_id)
		{
            StringBuilder strSql = new StringBuilder();
            // A row whose DeleteMark is not 1 is filtered out here, so such an id returns null
            // exactly like a missing one.
            strSql.Append("SELECT  info_id,info_Num,currency_id,DeleteMark FROM jb_info WHERE DeleteMark=1 ");
            strSql.Append(" AND info_id=@info_id ");
			SqlParam[] prams={ new SqlParam("@info_id",info_id)};
            IList lst = idb.GetDataListBySQL<Jb_info>(strSql, prams);
			// Only the first match is returned; an empty list gives null, so callers must check
			// the result before use.
			if (lst.Count > 0)
			{
				return (Jb_info)lst[0];
			}
			return null;
		}

		public  IList GetAll()
		{
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  info_id,info_Num,currency_id,DeleteMark FROM jb_info WHERE DeleteMark=1 ");
			
            return idb.GetDataListBySQL<Jb_info>(strSql);
		}

        public IList GetAll(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // sqlwhere is appended right after DeleteMark=1, so it must continue the WHERE clause,
            // e.g. " AND currency_id='x'"; an empty string returns the same rows as GetAll().
            strSql.Append("SELECT  info_id,info_Num,currency_id,DeleteMark FROM jb_info WHERE DeleteMark=1 "+sqlwhere);
            return idb.GetDataListBySQL<Jb_info>(strSql);
        }
        /// <summary>
        /// 获取闲置表 单号
        /// </summary>
        public DataTable GetTableBywhere(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Grouping by info_Num lists each number once, e.g. three rows numbered A1 give a
            // single A1; sqlwhere sits before GROUP BY and must continue the WHERE clause.
            strSql.Append("SELECT  info_Num FROM jb_info WHERE DeleteMark=1 " + sqlwhere+" group by info_Num ");
            return idb.GetDataTableBySQL(strSql);
        }

        /// <summary>
        /// 根据单号获取 信息列
        /// </summary>
        public DataTable GetCurrencyPage(StringBuilder SqlWhere, IList<SqlParam> IList_param
                                 , int pageIndex, int pageSize, ref int count)
        {
            StringBuilder SqlTotal = new StringBuilder();
            // Requiring jb_Currency.DeleteMark=1 drops info rows with no matching currency,
            // because their joined mark is null; the GROUP BY collapses repeated info_num, info_id
            // and currency_name triples.
            SqlTotal.Append(@" select info_id,info_num,currency_name from jb_info left join jb_Currency  on  jb_info.currency_id=jb_Currency.currency_id where jb_Currency.DeleteMark=1 and jb_info.DeleteMark=1 "
                                + SqlWhere+" group by info_num,info_id,currency_name");
            // Pages are sorted by info_num descending, and count is passed by ref for the helper
            // to fill.
            return idb.GetPageList(SqlTotal.ToString(), IList_param.ToArray(), "info_num", "Desc"
                                            , pageIndex, pageSize, ref count);

        }

        public DataTable GetInfo(String info_id)
        {
            StringBuilder SqlTotal = new StringBuilder();
            // The filter on jb_Questions.deletemark means an info_id with no question rows marked
            // 1 yields an empty table; otherwise there is one row per question row.
            SqlTotal.Append(" select jb_info.info_id,info_Num,currency_id,option_id,questions_answer from jb_info left join jb_Questions on jb_info.info_id=jb_Questions.info_id where  jb_info.deletemark=1 and jb_Questions.deletemark=1 and jb_info.info_id=@info_id");
            SqlParam[] prams = { new SqlParam("@info_id", info_id) };
            return idb.GetDataTableBySQL(SqlTotal, prams);
        }
    }
}
