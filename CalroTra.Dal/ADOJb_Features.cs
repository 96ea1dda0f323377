/*
 * Lists counterfeit-currency features for display. It selects each feature's id, name, sort number
 * and currency id, keeps rows with DeleteMark=1, and returns a DataTable through the helper that
 * DataBaseType creates.
 */
using System.Data;
using System.Text;
using RM.Common.DotNetCode;

namespace CalroTra.Dal
{
    /// <summary>
    /// ADOJb_Features 数据访问类: 假币特征 jb_Features (属于币种 jb_Currency)
    /// </summary>
    public class ADOJb_Features
    {
        private RM.DataBase.IDbHelper idb = DataBaseType.NewIDbHelper();

        /// <summary>
        /// 特征和所属币种名称 (列: feat_id、feat_Name、FeatSort、Currency_id、currency_name), 按序号排;
        /// SqlWhere 为附加条件, 如 " and jb_Features.feat_id='...'"
        /// </summary>
        public DataTable GetCurrencyPage(StringBuilder SqlWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT jb_Features.feat_id,jb_Features.feat_Name,jb_Features.FeatSort,jb_Features.Currency_id,jb_Currency.currency_name ");
            strSql.Append("FROM jb_Features LEFT JOIN jb_Currency ON jb_Features.Currency_id=jb_Currency.currency_id ");
            // The caller's text is inserted between the DeleteMark filter and ORDER BY, so it must
            // begin with and or or. The LEFT JOIN keeps features that have no matching currency,
            // with a null currency_name.
            strSql.Append("WHERE jb_Features.DeleteMark=1 ").Append(SqlWhere).Append(" ORDER BY jb_Features.FeatSort ASC");
            return idb.GetDataTableBySQL(strSql);
        }
    }
}
