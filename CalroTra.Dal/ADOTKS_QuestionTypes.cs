/*
 * Reads and writes rows of the PRINOVIO_QuestionTypes table through the IDbHelper held in idb, and
 * every value goes in as a named SqlParam rather than being concatenated into the SQL. Add, Update
 * and Delete each build one statement and return the int from ExecuteBySql unchanged. GetByKey and
 * GetAll turn result rows into PRINOVIO_QuestionTypes objects, and the two lookups at the end
 * return a single QuestionTypes_QtId as a string. The methods share no state besides idb, so they
 * can be called in any order.
 */
using System;
using System.Text;
using System.Collections.Generic;
using RM.DataBase;
using CalroTra.Models;
using System.Data;
using System.Data.SqlClient;
using RM.Common.DotNetCode;
namespace CalroTra.Dal
{
    /// <summary>
    /// 问题类别表。
    /// </summary>
    public class ADOTKS_QuestionTypes
    {
        /// <summary>
        /// Each instance builds its own SqlServerHelper from an empty string argument, and every
        /// method of that instance sends its SQL through it.
        /// </summary>
        private IDbHelper idb=new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");
        #region Add(PRINOVIO_QuestionTypes prinoVio_QuestionTypes)增加操作
        /// <summary>
        /// 增加操作。
        /// </summary>
        public int Add(PRINOVIO_QuestionTypes prinoVio_QuestionTypes)
        {   
            StringBuilder strSql=new StringBuilder();
			// The caller must set QuestionTypes_QtId on the model, because nothing in this
			// statement or method generates a key.
			strSql.Append("INSERT INTO PRINOVIO_QuestionTypes (QuestionTypes_QtId,QuestionTypes_Name,QuestionTypes_SortCode,QuestionTypes_Craete,QuestionTypes_CreateMemberName,QuestionTypes_Discription,DeleteMark) VALUES (@QuestionTypes_QtId,@QuestionTypes_Name,@QuestionTypes_SortCode,@QuestionTypes_Craete,@QuestionTypes_CreateMemberName,@QuestionTypes_Discription,@DeleteMark)");
            
            // Parameters bind by their @names, so this array only has to match the names in the
            // statement, not the column order.
            SqlParam[] parameters = 
			{
			    new SqlParam("@QuestionTypes_QtId",prinoVio_QuestionTypes.QuestionTypes_QtId),
				new SqlParam("@QuestionTypes_Name",prinoVio_QuestionTypes.QuestionTypes_Name),
				new SqlParam("@QuestionTypes_SortCode",prinoVio_QuestionTypes.QuestionTypes_SortCode),
				new SqlParam("@QuestionTypes_Craete",prinoVio_QuestionTypes.QuestionTypes_Craete),
				new SqlParam("@QuestionTypes_CreateMemberName",prinoVio_QuestionTypes.QuestionTypes_CreateMemberName),
				new SqlParam("@QuestionTypes_Discription",prinoVio_QuestionTypes.QuestionTypes_Discription),
				new SqlParam("@DeleteMark",prinoVio_QuestionTypes.DeleteMark)			};
            
            return idb.ExecuteBySql(strSql, parameters);
        }
        #endregion
        
        #region Update(PRINOVIO_QuestionTypes prinoVio_QuestionTypes)
        /// <summary>
        /// 修改操作。
        /// </summary>
        public int Update(PRINOVIO_QuestionTypes prinoVio_QuestionTypes)
        {
            StringBuilder strSql = new StringBuilder();
			// The same @QuestionTypes_QtId feeds both the SET list and the WHERE clause, so the
			// key is rewritten with its own value and a row cannot be moved to a new key. A model
			// whose key matches no row changes nothing. Every other column is overwritten with
			// whatever the model holds.
			strSql.Append("UPDATE PRINOVIO_QuestionTypes SET QuestionTypes_QtId=@QuestionTypes_QtId,QuestionTypes_Name=@QuestionTypes_Name,QuestionTypes_SortCode=@QuestionTypes_SortCode,QuestionTypes_Craete=@QuestionTypes_Craete,QuestionTypes_CreateMemberName=@QuestionTypes_CreateMemberName,QuestionTypes_Discription=@QuestionTypes_Discription,DeleteMark=@DeleteMark WHERE 1=1 AND QuestionTypes_QtId=@QuestionTypes_QtId ");
            
            SqlParam[] parameters =  {
					new SqlParam("@QuestionTypes_QtId",prinoVio_QuestionTypes.QuestionTypes_QtId) ,
					new SqlParam("@QuestionTypes_Name",prinoVio_QuestionTypes.QuestionTypes_Name) ,
					new SqlParam("@QuestionTypes_SortCode",prinoVio_QuestionTypes.QuestionTypes_SortCode) ,
					new SqlParam("@QuestionTypes_Craete",prinoVio_QuestionTypes.QuestionTypes_Craete) ,
					new SqlParam("@QuestionTypes_CreateMemberName",prinoVio_QuestionTypes.QuestionTypes_CreateMemberName) ,
					new SqlParam("@QuestionTypes_Discription",prinoVio_QuestionTypes.QuestionTypes_Discription) ,
					new SqlParam("@DeleteMark",prinoVio_QuestionTypes.DeleteMark) 			};
            
    		return idb.ExecuteBySql(strSql, parameters);
        }
        #endregion
        
        #region Delete(string questionTypes_QtId)
        /// <summary>
        /// 删除操作。
        /// </summary>
        public int Delete(string questionTypes_QtId)
        {   
            StringBuilder strSql = new StringBuilder();
            // This removes the row itself instead of changing DeleteMark, so the record is gone
            // for every query here, including the DeleteMark=1 lookups below. WHERE 1=1 lets each
            // condition be appended as an " AND ..." fragment.
            strSql.Append("DELETE PRINOVIO_QuestionTypes WHERE 1=1 ");
			strSql.Append(" AND QuestionTypes_QtId=@QuestionTypes_QtId ");

            SqlParam[] parameters =  {
					new SqlParam("@QuestionTypes_QtId",questionTypes_QtId)			};

            return idb.ExecuteBySql(strSql, parameters);
        }
        #endregion
        
        #region GetByKey(string questionTypes_QtId)
        /// <summary>
        /// 根据主键获取对象。
        ///</summary>
        public PRINOVIO_QuestionTypes GetByKey(string questionTypes_QtId)
        {
            StringBuilder strSql = new StringBuilder();
            IList<PRINOVIO_QuestionTypes> li = new List<PRINOVIO_QuestionTypes>();
			// There is no DeleteMark filter here, so a row carrying any DeleteMark value is still
			// returned by its key.
			strSql.Append("SELECT  QuestionTypes_QtId,QuestionTypes_Name,QuestionTypes_SortCode,QuestionTypes_Craete,QuestionTypes_CreateMemberName,QuestionTypes_Discription,DeleteMark FROM PRINOVIO_QuestionTypes WHERE 1=1 ");
			strSql.Append(" AND QuestionTypes_QtId=@QuestionTypes_QtId ");
            SqlParam[] parameters =  {
					new SqlParam("@QuestionTypes_QtId",questionTypes_QtId)			};
            // GetDataListBySQL maps the result columns onto the model. Only the first element is
            // used, and an empty result gives null.
            li=(IList<PRINOVIO_QuestionTypes>)(object)idb.GetDataListBySQL<PRINOVIO_QuestionTypes>(strSql, parameters, "", "",300);
            return li.Count==0? null :li[0];
        }
        #endregion
        
        #region GetAll()
        /// <summary>
        /// 获取全部数据。
        /// </summary>
        public List<PRINOVIO_QuestionTypes> GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            List<PRINOVIO_QuestionTypes> li = new List<PRINOVIO_QuestionTypes>();
			// Reads every row regardless of DeleteMark and has no ORDER BY, so the list comes back
			// in whatever order SQL Server returns.
			strSql.Append("SELECT  QuestionTypes_QtId,QuestionTypes_Name,QuestionTypes_SortCode,QuestionTypes_Craete,QuestionTypes_CreateMemberName,QuestionTypes_Discription,DeleteMark FROM PRINOVIO_QuestionTypes ");
            DataTable dt = idb.GetDataTableBySQL(strSql, "ADOTKS_QuestionTypesGetAll", "", 300);
            PRINOVIO_QuestionTypes prinoVio_QuestionTypes;
            // A column holding DBNull is skipped, which leaves that property as a new
            // PRINOVIO_QuestionTypes has it. SortCode and DeleteMark pass through Convert.ToInt32
            // and the creation column through Convert.ToDateTime, and these throw if a stored
            // value cannot be converted.
            foreach (DataRow dr in dt.Rows)
            {
                prinoVio_QuestionTypes = new PRINOVIO_QuestionTypes();
                if (dr["QuestionTypes_QtId"] != DBNull.Value) prinoVio_QuestionTypes.QuestionTypes_QtId = Convert.ToString(dr["QuestionTypes_QtId"]);
                if (dr["QuestionTypes_Name"] != DBNull.Value) prinoVio_QuestionTypes.QuestionTypes_Name = Convert.ToString(dr["QuestionTypes_Name"]);
                if (dr["QuestionTypes_SortCode"] != DBNull.Value) prinoVio_QuestionTypes.QuestionTypes_SortCode = Convert.ToInt32(dr["QuestionTypes_SortCode"]);
                if (dr["QuestionTypes_Craete"] != DBNull.Value) prinoVio_QuestionTypes.QuestionTypes_Craete = Convert.ToDateTime(dr["QuestionTypes_Craete"]);
                if (dr["QuestionTypes_CreateMemberName"] != DBNull.Value) prinoVio_QuestionTypes.QuestionTypes_CreateMemberName = Convert.ToString(dr["QuestionTypes_CreateMemberName"]);
                if (dr["QuestionTypes_Discription"] != DBNull.Value) prinoVio_QuestionTypes.QuestionTypes_Discription = Convert.ToString(dr["QuestionTypes_Discription"]);
                if (dr["DeleteMark"] != DBNull.Value) prinoVio_QuestionTypes.DeleteMark = Convert.ToInt32(dr["DeleteMark"]);
                li.Add(prinoVio_QuestionTypes);
            }
            return li;
        }
        #endregion


        /// <summary>
        /// Returns the key of the DeleteMark=1 question type whose QuestionTypes_Discription equals
        /// index. The argument is compared as text and is not used as a position. A null result
        /// becomes string.Empty.
        /// </summary>
        public string GetQuestionTypeId(string index)
        {
            StringBuilder strSql = new StringBuilder("SELECT [QuestionTypes_QtId] FROM [PRINOVIO_QuestionTypes] WHERE [DeleteMark]=1 AND [QuestionTypes_Discription] =@QuestionTypes_Discription ");

            SqlParam param = new SqlParam("@QuestionTypes_Discription", index);

            object obj = idb.GetObjectValue(strSql, new SqlParam[] { param }, "", "");

            return obj == null ? string.Empty : obj.ToString();
        }

        /// <summary>
        /// 根据问题名称获取类型ID
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string GetQuestionTypeName(string name)
        {
            // Despite the method name, the query returns QuestionTypes_QtId, matched on the type's
            // name among rows with DeleteMark=1. A null result becomes string.Empty.
            StringBuilder strSql = new StringBuilder("SELECT [QuestionTypes_QtId] FROM [PRINOVIO_QuestionTypes] WHERE [DeleteMark]=1 AND [questiontypes_name] =@questiontypes_name ");

            SqlParam param = new SqlParam("@questiontypes_name", name);

            object obj = idb.GetObjectValue(strSql, new SqlParam[] { param }, "", "");

            return obj == null ? string.Empty : obj.ToString();
        }
    }
}
