/*
 * Reads and writes rows of the PRINOVIO_Review_WA table through one SQL Server helper held by each
 * instance, mapping each row to a PRINOVIO_Review_WA model. Writes copy all five model properties
 * into named parameters, and the single-key methods match on RWorksAttribute_id. Every read keeps
 * only rows with DeleteMark=1, but Delete removes the row outright, so a row can leave query
 * results either by having its DeleteMark set to another value through Update or by being deleted.
 */
using System.Collections.Generic;
using System.Text;
using RM.DataBase;
using RM.Common.DotNetCode;
using CalroTra.Models;
using RM.DataBase.DataBase.SqlServer;

/// <summary>
/// PRINOVIO_Review_WA:智能回答附件类型表
/// </summary>
namespace CalroTra.Dal
{
    public class ADOTKS_Review_WA
    {

        /// <summary>
        /// All methods of this instance run their SQL through this one helper, and no method
        /// replaces or closes it.
        /// </summary>
        IDbHelper idb = new SqlServerHelper("");
        #region    ==================================================  方法 public int Add(PRINOVIO_Review_WA prinoVio_Review_WA) // 添加一条记录
        /// <summary>
        /// 添加一条记录
        /// </summary>
        public int Add(PRINOVIO_Review_WA prinoVio_Review_WA)
        {
            // The model's DeleteMark is written as given, so a row added with any value other than
            // 1 is stored but never returned by GetByKey or either GetAll.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_Review_WA (RWorksAttribute_id,RWorksAttribute_name,RWorksAttribute_format,RWorksAttribute_size,DeleteMark) VALUES (@RWorksAttribute_id,@RWorksAttribute_name,@RWorksAttribute_format,@RWorksAttribute_size,@DeleteMark)");
            SqlParam[] parameters = {
					new SqlParam("@RWorksAttribute_id", prinoVio_Review_WA.RWorksAttribute_id) , 
					new SqlParam("@RWorksAttribute_name", prinoVio_Review_WA.RWorksAttribute_name) , 
					new SqlParam("@RWorksAttribute_format", prinoVio_Review_WA.RWorksAttribute_format) , 
					new SqlParam("@RWorksAttribute_size", prinoVio_Review_WA.RWorksAttribute_size) , 
					new SqlParam("@DeleteMark", prinoVio_Review_WA.DeleteMark)
};

			return idb.ExecuteBySql(strSql, parameters);
        }
        #endregion
        #region    ==================================================  方法 public int Update(PRINOVIO_Review_WA prinoVio_Review_WA) // 更新一条记录
        /// <summary>
		/// 更新一条记录
		/// </summary>
       public int Update(PRINOVIO_Review_WA prinoVio_Review_WA)
		{
            StringBuilder strSql = new StringBuilder();
            // RWorksAttribute_id is both assigned in SET and matched in WHERE with the same
            // parameter, so this rewrites the other four columns of the matching row and cannot
            // move a row to a new id; with no match the statement changes nothing.
            strSql.Append("UPDATE PRINOVIO_Review_WA SET RWorksAttribute_id=@RWorksAttribute_id,RWorksAttribute_name=@RWorksAttribute_name,RWorksAttribute_format=@RWorksAttribute_format,RWorksAttribute_size=@RWorksAttribute_size,DeleteMark=@DeleteMark WHERE 1=1 AND RWorksAttribute_id=@RWorksAttribute_id ");
			SqlParam[] parameters = {
					new SqlParam("@RWorksAttribute_id", prinoVio_Review_WA.RWorksAttribute_id) , 
					new SqlParam("@RWorksAttribute_name", prinoVio_Review_WA.RWorksAttribute_name) , 
					new SqlParam("@RWorksAttribute_format", prinoVio_Review_WA.RWorksAttribute_format) , 
					new SqlParam("@RWorksAttribute_size", prinoVio_Review_WA.RWorksAttribute_size) , 
					new SqlParam("@DeleteMark", prinoVio_Review_WA.DeleteMark)
};

			return idb.ExecuteBySql(strSql, parameters);
         }
        #endregion
        #region    ==================================================  方法 public int Delete(string rWorksAttribute_id) // 删除一条记录
        /// <summary>
		//// 删除一条记录
		//// </summary>
        public int Delete(string rWorksAttribute_id)
		{
			StringBuilder strSql=new StringBuilder();
            // This is a physical delete that ignores DeleteMark, unlike the reads, which only hide
            // rows whose mark is not 1.
            strSql.Append("DELETE PRINOVIO_Review_WA WHERE 1=1 ");
            strSql.Append(" AND RWorksAttribute_id=@RWorksAttribute_id ");		
			SqlParam[] parameters = {
					new SqlParam("@RWorksAttribute_id",rWorksAttribute_id)			};

			return idb.ExecuteBySql(strSql,parameters );
		}
        #endregion
        #region    ==================================================  方法 public PRINOVIO_Review_WA GetByKey(string PRINOVIO_Review_WAID) // 通过条件查询获取一个Model
        /// <summary>
		/// 通过条件查询获取一个Model
		/// </summary>
        public PRINOVIO_Review_WA GetByKey(string rWorksAttribute_id)
		{
			StringBuilder strSql=new StringBuilder();
			// The DeleteMark=1 condition means a row that exists but has another mark is reported
			// the same way as a missing id.
			strSql.Append("SELECT  RWorksAttribute_id,RWorksAttribute_name,RWorksAttribute_format,RWorksAttribute_size,DeleteMark FROM PRINOVIO_Review_WA WHERE DeleteMark=1 ");
			strSql.Append(" AND RWorksAttribute_id=@RWorksAttribute_id ");
			SqlParam[] parameters = {
					new SqlParam("@RWorksAttribute_id",rWorksAttribute_id)			};
            System.Collections.IList models = idb.GetDataListBySQL<PRINOVIO_Review_WA>(strSql, parameters);
			// If several rows share the id, the first one the helper returns wins; no match gives
			// null, so callers must check before use.
			if (models.Count>0)
			{
                 return (PRINOVIO_Review_WA)models[0];
			}
			else
			{
				return null;
			}
		}
        #endregion
        #region    ==================================================  方法 public IList GetAll() // 获取所有记录
        /// <summary>
		/// 获取所有记录
		/// </summary>
		public System.Collections.IList GetAll()
		{
			StringBuilder strSql=new StringBuilder();
            // This takes no filter or paging, so every row with DeleteMark=1 is loaded at once.
            strSql.Append("SELECT  RWorksAttribute_id,RWorksAttribute_name,RWorksAttribute_format,RWorksAttribute_size,DeleteMark FROM PRINOVIO_Review_WA WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_Review_WA>(strSql);
        }
        #endregion

        #region 获取智能回答附件信息
        /// <summary>
        /// 获取智能回答附件所有记录
        /// </summary>
        public System.Collections.IList GetAll(string whereStr, int pageIndex, int pageSize, string orderkey, string Sort, ref int count)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  RWorksAttribute_id,RWorksAttribute_name,RWorksAttribute_format,RWorksAttribute_size,DeleteMark FROM PRINOVIO_Review_WA WHERE DeleteMark=1 ");
            // whereStr is appended verbatim after "WHERE DeleteMark=1 ", so it must be empty or
            // begin with a connector such as " AND ...", and it is passed with no parameters.
            strSql.Append(whereStr);
            // count is passed by reference so the helper can write a value back to the caller
            // alongside the returned page; ordering uses orderkey and Sort as given.
            return idb.GetPageList<PRINOVIO_Review_WA>(strSql.ToString(), null, orderkey, Sort, pageIndex, pageSize, ref count);
        }
        #endregion

    }
}
