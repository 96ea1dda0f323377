/*
 * Reads and writes PRINOVIO_Evaluation rows through one IDbHelper bound to the local SQL Server
 * connection. Add and Update bind every column as a named parameter and hand back the helper's int
 * result. Rows are removed in one of two ways: Delete erases the row for a single key, and
 * UpdateDelete sets deletemark=1 for a comma-separated list of keys. The readers map rows into
 * PRINOVIO_Evaluation objects or DataTables and pass 300 as the helper's last argument. Most
 * readers keep only rows with deletemark=1, and the filter overloads append caller text after a
 * fixed WHERE clause. The star aggregates group or sum the Evaluation_Star values for one
 * Evaluation_TCID.
 */
using RM.DataBase.DataBase.SqlServer;
using System;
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
using System.Data;
namespace CalroTra.Dal
{
    /// <summary>
    /// @数据操作类
    /// </summary>
    public class ADOTKS_Evaluation
    {
        /// <summary>
        /// Created once per instance and shared by every method, so all calls on one object use the
        /// same connection configuration.
        /// </summary>
        private IDbHelper idb = new SqlServerHelper(DBSection.DataBaseConfig.LocalDBConn);
        #region 增删改查方法
        /// <summary>
        /// 增加方法
        /// </summary>
        /// <returns></returns>
        public int Add(PRINOVIO_Evaluation prinoVio_Evaluation)
        {
            StringBuilder strSql = new StringBuilder();
            // The column list and the VALUES list are in the same order, and each placeholder is
            // filled by the same-named SqlParam below. Evaluation_ID comes from the caller and is
            // not generated here.
            strSql.Append("INSERT INTO PRINOVIO_Evaluation (Evaluation_ID,Evaluation_Content,Evaluation_Star,Evaluation_Date,Evaluation_UserID,Evaluation_UserName,deletemark,Evaluation_TCID,Evaluation_TCName) VALUES (@Evaluation_ID,@Evaluation_Content,@Evaluation_Star,@Evaluation_Date,@Evaluation_UserID,@Evaluation_UserName,@deletemark,@Evaluation_TCID,@Evaluation_TCName)");
            SqlParam[] parameters = { 
                                    new SqlParam("@Evaluation_ID",prinoVio_Evaluation.Evaluation_ID),
                                    new SqlParam("@Evaluation_Content",prinoVio_Evaluation.Evaluation_Content),
                                    new SqlParam("@Evaluation_Star",prinoVio_Evaluation.Evaluation_Star),
                                    new SqlParam("@Evaluation_Date",prinoVio_Evaluation.Evaluation_Date),
                                    new SqlParam("@Evaluation_UserID",prinoVio_Evaluation.Evaluation_UserID),
                                    new SqlParam("@Evaluation_UserName",prinoVio_Evaluation.Evaluation_UserName),
                                    new SqlParam("@deletemark",prinoVio_Evaluation.Deletemark),
                                    new SqlParam("@Evaluation_TCID",prinoVio_Evaluation.Evaluation_TCID),
                                    new SqlParam("@Evaluation_TCName",prinoVio_Evaluation.Evaluation_TCName),
                                            };
            // The int from ExecuteBySql goes straight back to the caller without being checked.
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 更新方法
        /// </summary>
        /// <returns></returns>
        public int Update(PRINOVIO_Evaluation prinoVio_Evaluation)
        {
            StringBuilder strSql = new StringBuilder();
            // Evaluation_ID is also written in SET, but with the same value used in WHERE, so the
            // key never changes. If no row has that ID, nothing is written.
            strSql.Append("UPDATE PRINOVIO_Evaluation SET Evaluation_ID=@Evaluation_ID,Evaluation_Content=@Evaluation_Content,Evaluation_Star=@Evaluation_Star,Evaluation_Date=@Evaluation_Date,Evaluation_UserID=@Evaluation_UserID,Evaluation_UserName=@Evaluation_UserName,deletemark=@deletemark,Evaluation_TCID=@Evaluation_TCID,Evaluation_TCName=@Evaluation_TCName WHERE 1=1 AND Evaluation_ID=@Evaluation_ID ");
            SqlParam[] parameters = { 
                                    new SqlParam("@Evaluation_ID",prinoVio_Evaluation.Evaluation_ID),
                                    new SqlParam("@Evaluation_Content",prinoVio_Evaluation.Evaluation_Content),
                                    new SqlParam("@Evaluation_Star",prinoVio_Evaluation.Evaluation_Star),
                                    new SqlParam("@Evaluation_Date",prinoVio_Evaluation.Evaluation_Date),
                                    new SqlParam("@Evaluation_UserID",prinoVio_Evaluation.Evaluation_UserID),
                                    new SqlParam("@Evaluation_UserName",prinoVio_Evaluation.Evaluation_UserName),
                                    new SqlParam("@deletemark",prinoVio_Evaluation.Deletemark),
                                    new SqlParam("@Evaluation_TCID",prinoVio_Evaluation.Evaluation_TCID),
                                    new SqlParam("@Evaluation_TCName",prinoVio_Evaluation.Evaluation_TCName),
                                            };           
            return idb.ExecuteBySql(strSql, parameters);
        }
        public int UpdateDelete(string key)
        {
            StringBuilder strSql = new StringBuilder();
            // A null key becomes "", which splits into one empty element, so the IN list still has
            // one parameter and the SQL stays valid.
            string[] keys = (key ?? "").Split(',');
            List<string> names = new List<string>();
            List<SqlParam> parameters = new List<SqlParam>();
            for (int i = 0; i < keys.Length; i++)
            {
                names.Add("@Evaluation_ID" + i);
                // Spaces are trimmed first and single quotes second, so a quoted key such as ' x '
                // ends as " x "; quotes are only stripped from the ends.
                parameters.Add(new SqlParam("@Evaluation_ID" + i, keys[i].Trim().Trim('\'')));
            }
            // Only the generated parameter names are joined into the SQL text; the key values
            // travel as parameters.
            strSql.Append("Update PRINOVIO_Evaluation set deletemark=1 where Evaluation_ID in(" + string.Join(",", names) + ")");

            return idb.ExecuteBySql(strSql, parameters.ToArray());
        }
        /// <summary>
        /// 删除方法
        /// </summary>
        /// <returns></returns>
        public int Delete(string evaluation_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // This is a hard delete: the row goes whatever its deletemark is.
            strSql.Append("DELETE PRINOVIO_Evaluation WHERE 1=1  AND Evaluation_ID=@Evaluation_ID ");
            SqlParam[] parameters = { 
                                    new SqlParam("@Evaluation_ID",evaluation_ID),
                                            };
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 根据实体得到对象
        /// </summary>
        /// <returns></returns>
        public PRINOVIO_Evaluation GetByKey(string evaluation_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // Only a row with DeleteMark=1 is returned. A key whose row has another mark gives the
            // same null as a missing key.
            strSql.Append("SELECT  Evaluation_ID,Evaluation_Content,Evaluation_Star,Evaluation_Date,Evaluation_UserID,Evaluation_UserName,deletemark,Evaluation_TCID,Evaluation_TCName FROM PRINOVIO_Evaluation WHERE DeleteMark=1  AND Evaluation_ID=@Evaluation_ID ");
            SqlParam[] parameters = { 
                                    new SqlParam("@Evaluation_ID",evaluation_ID),
                                            };
            IList DataList =idb.GetDataListBySQL<PRINOVIO_Evaluation>(strSql, parameters, "", "", 300);
            if (DataList.Count > 0)
            {
                // If more than one row matches, only the first is used.
                return (PRINOVIO_Evaluation)DataList[0];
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
            // Returns every row with DeleteMark=1, unpaged.
            strSql.Append("SELECT  Evaluation_ID,Evaluation_Content,Evaluation_Star,Evaluation_Date,Evaluation_UserID,Evaluation_UserName,deletemark,Evaluation_TCID,Evaluation_TCName FROM PRINOVIO_Evaluation WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_Evaluation>(strSql, "", "", 300);
        }
        /// <summary>
        /// 根据Sql取得记录条数和ILIST
        /// </summary>
        /// <returns></returns>
        public IList GetAll(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // sqlwhere is appended as written after "WHERE 1=1 ", so it must start with a
            // continuation such as " AND ...". This overload has no deletemark filter, and SELECT
            // * relies on the mapper matching the columns by name.
            strSql.Append("SELECT  * FROM PRINOVIO_Evaluation WHERE 1=1 "+sqlwhere);
            return idb.GetDataListBySQL<PRINOVIO_Evaluation>(strSql, "", "", 300);
        }
        public List<PRINOVIO_Evaluation> GetAll(string sqlwhere, string order, string ordertype, int PageIndex, int PageSize, ref int count)
        {
            string sql = "select * from PRINOVIO_Evaluation where deletemark=1 " + sqlwhere;
            // count is passed by reference so GetPageList can fill it. order and ordertype are
            // passed through unchanged, and no parameters are supplied, so any values must already
            // be in sqlwhere.
            return idb.GetPageList<PRINOVIO_Evaluation>(sql, null, order, ordertype, PageIndex, PageSize, ref count, "", "", 300);
        }
        public DataTable GetAllCal(string sqlwhere)
        {
            // Returns one row per distinct star value with its count in column plstatistical,
            // highest star first. For example, stars 5, 5 and 3 give (5,2) and (3,1). sqlwhere
            // goes before GROUP BY, so it must start with AND.
            StringBuilder strSql = new StringBuilder("select evaluation_star,count(1) plstatistical from PRINOVIO_Evaluation where deletemark=1 "+sqlwhere+" group by evaluation_star order by evaluation_star desc ");
          
            return idb.GetDataTableBySQL(strSql, "", "", 300);
        }
        public DataTable GetAllAVG(string evaluation_ID)
        {
            // EAVG holds the sum of stars, not an average; the caller divides it by ECOUNT. For
            // example, stars 4 and 5 give EAVG 9 and ECOUNT 2. ISNULL turns the empty-set sum into
            // 0, and rows are matched on Evaluation_TCID whatever their deletemark.
            StringBuilder strSql = new StringBuilder("select isnull(sum(Evaluation_Star),0) as EAVG,count(*) as ECOUNT from PRINOVIO_Evaluation where Evaluation_TCID =@Evaluation_ID");
            SqlParam[] parameters = { 
                                    new SqlParam("@Evaluation_ID",evaluation_ID),
                                            };
            return idb.GetDataTableBySQL(strSql, parameters, "", "", 300);
        }
        public int GetCountByTcid(string tcid)
        {
            // COUNT(*) already yields 0 when nothing matches. The count covers every row for that
            // Evaluation_TCID, including rows with any deletemark.
            StringBuilder strSql = new StringBuilder("select isnull(count(*),0) as ECOUNT from PRINOVIO_Evaluation where Evaluation_TCID =@Evaluation_ID");
            SqlParam[] parameters = { 
                                    new SqlParam("@Evaluation_ID",tcid),
                                            };
          return  Convert.ToInt32( idb.GetObjectValue(strSql, parameters, "", "" ));
        }
        public int GetAvgCountByTcid(string tcid)
        {
            StringBuilder strSql = new StringBuilder();
            // Only rows with deletemark=1 are averaged, and ISNULL gives 0 when none match. If the
            // database returns a fractional value, Convert.ToInt32 rounds to the nearest integer
            // with halves going to even, so 4.5 becomes 4.
            strSql.Append(" select isnull(avg(Evaluation_Star),0) from PRINOVIO_Evaluation where deletemark=1 and Evaluation_TCID =@Evaluation_ID");
            SqlParam[] parameters = { 
                                    new SqlParam("@Evaluation_ID",tcid),
                                            };
            return Convert.ToInt32(idb.GetObjectValue(strSql, parameters,"",""));
        }
        #endregion
    }
}
