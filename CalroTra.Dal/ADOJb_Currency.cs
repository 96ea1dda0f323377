/*
 * Reads and writes rows of the jb_Currency table as Jb_Currency models, keyed by currency_id. Each
 * method builds its SQL text in a StringBuilder, binds the values as named SqlParam objects and
 * hands both to the shared idb helper, returning whatever that helper returns. The reads only see
 * rows whose DeleteMark is 1, while Delete removes the matching row whatever its DeleteMark holds.
 */
using System.Text;
using RM.DataBase;
 

namespace CalroTra.Dal
{
    /// <summary>
    /// ADOJb_Currency
    /// 请在此类中增加自定义方法
    /// </summary>
    public class ADOJb_Currency
    {
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(CalroTra.Models.Jb_Currency jb_Currency)
        {
            // currency_id is written from the model like any other column, so the caller must set
            // the key in the model before calling Add.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO jb_Currency (");
            strSql.Append("currency_id,currency_name,DeleteMark) VALUES (");
            strSql.Append("@currency_id,@currency_name,@DeleteMark)");

            RM.Common.DotNetCode.SqlParam[] parameters = {
					new RM.Common.DotNetCode.SqlParam("@currency_id", jb_Currency.Currency_id),
					new RM.Common.DotNetCode.SqlParam("@currency_name", jb_Currency.Currency_name),
					new RM.Common.DotNetCode.SqlParam("@DeleteMark", jb_Currency.DeleteMark)};
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 修改一条数据
        /// </summary>
        public int Update(CalroTra.Models.Jb_Currency jb_Currency)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE jb_Currency SET ");
            // currency_id is both set and matched by the same parameter, so it is rewritten with
            // the value it already has and Update can never change a currency's key; a model whose
            // id matches no row changes nothing.
            strSql.Append("currency_id=@currency_id,currency_name=@currency_name,DeleteMark=@DeleteMark");
            strSql.Append(" WHERE 1=1 AND currency_id=@currency_id ");

            RM.Common.DotNetCode.SqlParam[] parameters = {
					new RM.Common.DotNetCode.SqlParam("@currency_id", jb_Currency.Currency_id),
					new RM.Common.DotNetCode.SqlParam("@currency_name", jb_Currency.Currency_name),
					new RM.Common.DotNetCode.SqlParam("@DeleteMark", jb_Currency.DeleteMark)};
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(string currency_id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("DELETE jb_Currency ");
            strSql.Append(" WHERE 1=1  AND currency_id=@currency_id ");
            RM.Common.DotNetCode.SqlParam[] parameters = {
					new RM.Common.DotNetCode.SqlParam("@currency_id", currency_id)			};

            return idb.ExecuteBySql(strSql,parameters);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public CalroTra.Models.Jb_Currency GetByKey(string currency_id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT ");
            strSql.Append(" currency_id,currency_name,DeleteMark ");
            strSql.Append("  FROM jb_Currency ");
            // A row that exists but has a DeleteMark other than 1 is not found, so GetByKey
            // returns null for it just as it does for an id that is not in the table.
            strSql.Append(" WHERE DeleteMark=1  AND currency_id=@currency_id ");
            RM.Common.DotNetCode.SqlParam[] parameters = {
					new RM.Common.DotNetCode.SqlParam("@currency_id", currency_id)			};

            System.Collections.IList list = idb.GetDataListBySQL<CalroTra.Models.Jb_Currency>(strSql, parameters, "", "", 300);
            // If several rows share the id, only the first one in the list is returned.
            if (list.Count > 0)
            {
                return (CalroTra.Models.Jb_Currency)list[0];
            }
            return null;
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public System.Collections.IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT ");
            strSql.Append(" currency_id,currency_name,DeleteMark ");
            strSql.Append(" FROM jb_Currency ");
            strSql.Append(" WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<CalroTra.Models.Jb_Currency>(strSql, "", "", 300);
        }

        /// <summary>
        /// Every method of the class runs its SQL through this one helper, created once for each
        /// ADOJb_Currency instance.
        /// </summary>
        private RM.DataBase.IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");
    }

}
