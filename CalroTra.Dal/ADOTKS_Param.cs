/*
 * Stores named settings in PRINOVIO_Param, keyed by ParamName, each with a value, remark,
 * explanation and coefficient column. Every method builds one SQL statement, runs it through the
 * instance's helper and returns the helper's result. Writes find their row by ParamName, and the
 * Update overloads and UpdatePC change only the columns they name. Reads apply no DeleteMark
 * filter. GetCount and the paged GetAll splice caller text directly into the SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RM.Common.DotNetCode;
using RM.DataBase;
using RM.DataBase.DataBase.SqlServer;
using CalroTra.Models;
using System.Collections;

namespace CalroTra.Dal
{
    public class ADOTKS_Param
    {
        /// <summary>
        /// Each ADOTKS_Param instance creates its own helper object.
        /// </summary>
        IDbHelper idb = new SqlServerHelper();

        public int Add(PRINOVIO_Param prinoVio_Param)
        {
            StringBuilder strSql = new StringBuilder();
            // All five columns come from the object; ParamName is the value the other methods
            // match on.
            strSql.Append("INSERT INTO PRINOVIO_Param (ParamName,ParamValue,ParamRemark,ParamExplain,Param_Coeffic) VALUES (@ParamName,@ParamValue,@ParamRemark,@ParamExplain,@Param_Coeffic)");
            SqlParam[] listParam = { 
									  new SqlParam("@ParamName",prinoVio_Param.ParamName),
									  new SqlParam("@ParamValue",prinoVio_Param.ParamValue),
									  new SqlParam("@ParamRemark",prinoVio_Param.ParamRemark),
									  new SqlParam("@ParamExplain",prinoVio_Param.ParamExplain),								
  									  new SqlParam("@Param_Coeffic",prinoVio_Param.Param_Coeffic)};
            return idb.ExecuteBySql(strSql, listParam);
        }

        public int UpdatePC(string ParamName, string Param_Coeffic)
        {
            StringBuilder strSql = new StringBuilder();
            // This changes only Param_Coeffic for the named row; a name that matches no row
            // changes nothing.
            strSql.Append("UPDATE PRINOVIO_Param SET Param_Coeffic=@Param_Coeffic WHERE ParamName=@ParamName ");
            SqlParam[] listParam = { 
									  new SqlParam("@Param_Coeffic",Param_Coeffic),
									  new SqlParam("@ParamName",ParamName)
                                     };
            return idb.ExecuteBySql(strSql, listParam);
        }

        public int Update(string ParamName, string ParamValue)
        {
            StringBuilder strSql = new StringBuilder();
            // This changes ParamValue alone; ParamRemark, ParamExplain and Param_Coeffic stay as
            // stored.
            strSql.Append("UPDATE PRINOVIO_Param SET ParamValue=@ParamValue WHERE ParamName=@ParamName ");
            SqlParam[] listParam = { 
									  new SqlParam("@ParamName",ParamName),
									  new SqlParam("@ParamValue",ParamValue)
                                     };
            return idb.ExecuteBySql(strSql, listParam);
        }

        public int Update(string ParamName, string ParamValue, string ParamRemark)
        {
            StringBuilder strSql = new StringBuilder();
            //ParamRemark有则修改        
            if (string.IsNullOrEmpty(ParamRemark) == false)
            {
                strSql.Append("UPDATE PRINOVIO_Param SET  ParamRemark=@ParamRemark,ParamValue=@ParamValue WHERE ParamName=@ParamName ");
            }
            else
            {
                // A null or empty remark sets the column to NULL instead of storing an empty
                // string. For example, Update("A","5","") leaves row A with ParamValue 5 and
                // ParamRemark NULL.
                strSql.Append("UPDATE PRINOVIO_Param SET ParamRemark=null,ParamValue=@ParamValue WHERE ParamName=@ParamName ");
            }
            // @ParamRemark is bound in both branches even though the NULL branch does not use it;
            // the ?? keeps the bound value from being null.
            SqlParam[] listParam = { 
									  new SqlParam("@ParamName",ParamName),
									  new SqlParam("@ParamValue",ParamValue),
									  new SqlParam("@ParamRemark",ParamRemark ?? "")
                                     };
            return idb.ExecuteBySql(strSql, listParam);
        }

        public int Delete(string paramName)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("DELETE PRINOVIO_Param WHERE 1=1  AND ParamName=@ParamName ");
            SqlParam[] listParam = { new SqlParam("@ParamName", paramName) };
            return idb.ExecuteBySql(strSql, listParam);
        }

        public PRINOVIO_Param GetByKey(string paramName)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  ParamName,ParamValue,ParamRemark,ParamExplain,Param_Coeffic FROM PRINOVIO_Param WHERE 1=1  AND ParamName=@ParamName ");
            SqlParam[] listParam = { new SqlParam("@ParamName", paramName) };
            // The helper receives a fixed tag and the name as extra arguments along with the
            // query. The method returns the first row found, or null when the name is unknown.
            IList list = idb.GetDataListBySQL<PRINOVIO_Param>(strSql, listParam, "ADOTKS_ParamGetByKey", paramName);
            if (list.Count > 0)
                return (PRINOVIO_Param)list[0];
            else
                return null;

        }

        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  ParamName,ParamValue,ParamRemark,ParamExplain,Param_Coeffic FROM PRINOVIO_Param WHERE 1=1 ");
            return idb.GetDataListBySQL<PRINOVIO_Param>(strSql);
        }

        /// <summary>
        /// 获得分页数据
        /// </summary>
        public IList GetAll(string whereStr, int pageIndex, int pageSize, string orderkey, string Sort, ref int count)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  ParamName,ParamValue,ParamRemark,ParamExplain,Param_Coeffic FROM PRINOVIO_Param WHERE 1=1 ");
            // whereStr follows WHERE 1=1 directly and is appended as is, so it must be empty or
            // begin with AND.
            strSql.Append(whereStr);
            // Ordering and page bounds are handed to GetPageList through orderkey, Sort, pageIndex
            // and pageSize. count is passed by reference so the helper can report back through it.
            return idb.GetPageList<PRINOVIO_Param>(strSql.ToString(), null, orderkey, Sort, pageIndex, pageSize, ref count);
        }

        /// <summary>
        /// 获得星级排序
        /// </summary>
        /// <returns></returns>
        public List<PRINOVIO_Param> GetRanking()
        {
            StringBuilder strSql = new StringBuilder();
            // This selects every column of the rows whose ParamExplain equals the literal shown,
            // sorted ascending by paramvalue.
            strSql.Append("select * from PRINOVIO_Param where ParamExplain='星级' order by paramvalue asc");
            return idb.GetDataListBySQL<PRINOVIO_Param>(strSql);
        }

        /// <summary>
        /// 求条数
        /// </summary>
        /// <returns></returns>
        public int GetCount(string sqlstr)
        {
            // The caller passes everything after SELECT. For example, "count(*) from
            // PRINOVIO_Param" runs " select count(*) from PRINOVIO_Param".
            StringBuilder strSql = new StringBuilder(" select " + sqlstr);
            object ret = idb.GetObjectValue(strSql);
            // A null result from GetObjectValue becomes 0. Anything else goes through
            // Convert.ToInt32, so a scalar that cannot be converted throws.
            if (ret == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(ret);
            }
        }
    }
}
