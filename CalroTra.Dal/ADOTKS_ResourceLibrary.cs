/*
 * Maintains the PRINOVIO_ResourceLibrary table of resource records through one SQL Server helper
 * per instance. Each record holds a name, description, URL, file size and postfix, type, owner,
 * counters, date and a show flag. There are two insert paths: Add writes the use, download and
 * credit counters, while AddLib writes Resource_Code instead and leaves those counters to the
 * table. Update rewrites every column that Add writes, keyed on Resource_ID, and the deletes
 * remove rows physically, either by one ID or by a comma-separated list. Reads filter to
 * DeleteMark=1, and GetAll(sqlwhere) and GetListByPage append caller-supplied SQL after that
 * filter.
 */
using System;
using System.Collections.Generic;
using CalroTra.Models;
using System.Text;
using RM.Common.DotNetCode;

namespace CalroTra.Dal
{
    /// <summary>
    /// 数据访问类:ADOTKS_ResourceLibrary
    /// </summary>
    public class ADOTKS_ResourceLibrary
    {
        /// <summary>
        /// Helper shared by every method of the instance, built from the shared connection string.
        /// </summary>
        private RM.DataBase.IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper(DbConnStr.DBConnStr);
        /// <summary>
        /// 新增一条数据
        /// </summary>
        public int Add(PRINOVIO_ResourceLibrary prinoVio_ResourceLibrary)
        {
            StringBuilder strSql = new StringBuilder();     
            strSql.Append("INSERT INTO PRINOVIO_ResourceLibrary (");
            // The counters Resource_UseCount, Resource_DownCount and Resource_DownCredit are
            // written from the model here, unlike in AddLib.
            strSql.Append("Resource_ID,Resource_Name,Resource_Dis,Resource_Url,Resource_FileSize,Resource_FilePostfix,Resource_TypeID,Resource_TypeName,Resource_UserId,Resource_UserName,Resource_UseCount,Resource_DownCount,Resource_DownCredit,Resource_Date,Resource_IsShow,DeleteMark");	
            strSql.Append(") VALUES (");
            strSql.Append("@Resource_ID,@Resource_Name,@Resource_Dis,@Resource_Url,@Resource_FileSize,@Resource_FilePostfix,@Resource_TypeID,@Resource_TypeName,@Resource_UserId,@Resource_UserName,@Resource_UseCount,@Resource_DownCount,@Resource_DownCredit,@Resource_Date,@Resource_IsShow,@DeleteMark");
            strSql.Append(") "); 
            SqlParam[]  parameters={
				new SqlParam("@Resource_ID",prinoVio_ResourceLibrary.Resource_ID),
				new SqlParam("@Resource_Name",prinoVio_ResourceLibrary.Resource_Name),
				new SqlParam("@Resource_Dis",prinoVio_ResourceLibrary.Resource_Dis),
				new SqlParam("@Resource_Url",prinoVio_ResourceLibrary.Resource_Url),
				new SqlParam("@Resource_FileSize",prinoVio_ResourceLibrary.Resource_FileSize),
				new SqlParam("@Resource_FilePostfix",prinoVio_ResourceLibrary.Resource_FilePostfix),
				new SqlParam("@Resource_TypeID",prinoVio_ResourceLibrary.Resource_TypeID),
				new SqlParam("@Resource_TypeName",prinoVio_ResourceLibrary.Resource_TypeName),
				new SqlParam("@Resource_UserId",prinoVio_ResourceLibrary.Resource_UserId),
				new SqlParam("@Resource_UserName",prinoVio_ResourceLibrary.Resource_UserName),
				new SqlParam("@Resource_UseCount",prinoVio_ResourceLibrary.Resource_UseCount),
				new SqlParam("@Resource_DownCount",prinoVio_ResourceLibrary.Resource_DownCount),
				new SqlParam("@Resource_DownCredit",prinoVio_ResourceLibrary.Resource_DownCredit),
				new SqlParam("@Resource_Date",prinoVio_ResourceLibrary.Resource_Date),
				new SqlParam("@Resource_IsShow",prinoVio_ResourceLibrary.Resource_IsShow),
				new SqlParam("@DeleteMark",prinoVio_ResourceLibrary.DeleteMark)			};
            
 
            return idb.ExecuteBySql(strSql,parameters);
        }

        /// <summary>
        /// 新增一条数据
        /// </summary>
        public int AddLib(PRINOVIO_ResourceLibrary prinoVio_ResourceLibrary)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_ResourceLibrary (");
            // Leaves out UseCount, DownCount and DownCredit, so SQL Server fills them with their
            // column defaults or NULL. Resource_Code is written only on this insert path.
            strSql.Append("Resource_ID,Resource_Name,Resource_Dis,Resource_Url,Resource_FileSize,Resource_FilePostfix,Resource_TypeID,Resource_TypeName,Resource_UserId,Resource_UserName,Resource_Date,Resource_IsShow,DeleteMark,Resource_Code");
            strSql.Append(") VALUES (");
            strSql.Append("@Resource_ID,@Resource_Name,@Resource_Dis,@Resource_Url,@Resource_FileSize,@Resource_FilePostfix,@Resource_TypeID,@Resource_TypeName,@Resource_UserId,@Resource_UserName,@Resource_Date,@Resource_IsShow,@DeleteMark,@Resource_Code");
            strSql.Append(") ");
            SqlParam[] parameters = {
				new SqlParam("@Resource_ID",prinoVio_ResourceLibrary.Resource_ID),
				new SqlParam("@Resource_Name",prinoVio_ResourceLibrary.Resource_Name),
				new SqlParam("@Resource_Dis",prinoVio_ResourceLibrary.Resource_Dis),
				new SqlParam("@Resource_Url",prinoVio_ResourceLibrary.Resource_Url),
				new SqlParam("@Resource_FileSize",prinoVio_ResourceLibrary.Resource_FileSize),
				new SqlParam("@Resource_FilePostfix",prinoVio_ResourceLibrary.Resource_FilePostfix),
				new SqlParam("@Resource_TypeID",prinoVio_ResourceLibrary.Resource_TypeID),
				new SqlParam("@Resource_TypeName",prinoVio_ResourceLibrary.Resource_TypeName),
				new SqlParam("@Resource_UserId",prinoVio_ResourceLibrary.Resource_UserId),
				new SqlParam("@Resource_UserName",prinoVio_ResourceLibrary.Resource_UserName),
				new SqlParam("@Resource_Date",prinoVio_ResourceLibrary.Resource_Date),
				new SqlParam("@Resource_IsShow",prinoVio_ResourceLibrary.Resource_IsShow),
				new SqlParam("@DeleteMark",prinoVio_ResourceLibrary.DeleteMark),
               new SqlParam("@Resource_Code",prinoVio_ResourceLibrary.Resource_Code)	};

            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(PRINOVIO_ResourceLibrary prinoVio_ResourceLibrary)
        {
            StringBuilder strSql = new StringBuilder();     
            strSql.Append("UPDATE PRINOVIO_ResourceLibrary SET ");
            // Every listed column is overwritten from the model, so any field the caller left
            // unset replaces the stored value. Resource_Code is not touched, and Resource_ID is
            // set to the same value the WHERE clause matches.
            strSql.Append("Resource_ID=@Resource_ID,Resource_Name=@Resource_Name,Resource_Dis=@Resource_Dis,Resource_Url=@Resource_Url,Resource_FileSize=@Resource_FileSize,Resource_FilePostfix=@Resource_FilePostfix,Resource_TypeID=@Resource_TypeID,Resource_TypeName=@Resource_TypeName,Resource_UserId=@Resource_UserId,Resource_UserName=@Resource_UserName,Resource_UseCount=@Resource_UseCount,Resource_DownCount=@Resource_DownCount,Resource_DownCredit=@Resource_DownCredit,Resource_Date=@Resource_Date,Resource_IsShow=@Resource_IsShow,DeleteMark=@DeleteMark");			
            strSql.Append(" WHERE 1=1 "); 
            strSql.Append("  AND Resource_ID=@Resource_ID ");
            SqlParam[]  parameters={
				new SqlParam("@Resource_ID",prinoVio_ResourceLibrary.Resource_ID),
				new SqlParam("@Resource_Name",prinoVio_ResourceLibrary.Resource_Name),
				new SqlParam("@Resource_Dis",prinoVio_ResourceLibrary.Resource_Dis),
				new SqlParam("@Resource_Url",prinoVio_ResourceLibrary.Resource_Url),
				new SqlParam("@Resource_FileSize",prinoVio_ResourceLibrary.Resource_FileSize),
				new SqlParam("@Resource_FilePostfix",prinoVio_ResourceLibrary.Resource_FilePostfix),
				new SqlParam("@Resource_TypeID",prinoVio_ResourceLibrary.Resource_TypeID),
				new SqlParam("@Resource_TypeName",prinoVio_ResourceLibrary.Resource_TypeName),
				new SqlParam("@Resource_UserId",prinoVio_ResourceLibrary.Resource_UserId),
				new SqlParam("@Resource_UserName",prinoVio_ResourceLibrary.Resource_UserName),
				new SqlParam("@Resource_UseCount",prinoVio_ResourceLibrary.Resource_UseCount),
				new SqlParam("@Resource_DownCount",prinoVio_ResourceLibrary.Resource_DownCount),
				new SqlParam("@Resource_DownCredit",prinoVio_ResourceLibrary.Resource_DownCredit),
				new SqlParam("@Resource_Date",prinoVio_ResourceLibrary.Resource_Date),
				new SqlParam("@Resource_IsShow",prinoVio_ResourceLibrary.Resource_IsShow),
				new SqlParam("@DeleteMark",prinoVio_ResourceLibrary.DeleteMark)};
           
            return idb.ExecuteBySql(strSql,parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(string resource_ID)
        {
                    
            // Physical delete of one ID, which removes the row whatever its DeleteMark is.
            StringBuilder strSql = new StringBuilder("DELETE PRINOVIO_ResourceLibrary");			
            strSql.Append(" WHERE 1=1 ");  
			strSql.Append("  AND Resource_ID=@Resource_ID "); 
			
SqlParam[]			parameters = {
					new SqlParam("@Resource_ID",resource_ID)			};
            
            

            return idb.ExecuteBySql(strSql,parameters);
        }

        /// <summary>
        /// 删除一条数据（ID主键集合删除适合所有表）
        /// </summary>
        public int DeleteAllByID(string resource_ID)
        {
                    
            StringBuilder strSql = new StringBuilder("DELETE PRINOVIO_ResourceLibrary");			
            List<SqlParam> parameters = new List<SqlParam>();
            List<string> names = new List<string>();
            // Null input is treated as an empty list. Each piece is trimmed of spaces and then of
            // surrounding single quotes, so "a, 'b',,c" yields the values a, b and c.
            foreach (string id in (resource_ID ?? "").Split(','))
            {
                string value = id.Trim().Trim('\'');
                // Empty pieces, such as those from doubled or trailing commas, are skipped and get
                // no parameter.
                if (value.Length == 0)
                {
                    continue;
                }
                // Each value gets its own numbered parameter, such as @Resource_ID0, @Resource_ID1
                // and @Resource_ID2 for three IDs, so the values are bound rather than spliced
                // into the SQL.
                string name = "@Resource_ID" + names.Count;
                names.Add(name);
                parameters.Add(new SqlParam(name, value));
            }
            // With no usable ID, the method returns 0 without sending a statement, so the DELETE
            // never runs without a WHERE clause.
            if (names.Count == 0)
            {
                return 0;
            }
            // For the example above, the clause reads WHERE Resource_ID
            // in(@Resource_ID0,@Resource_ID1,@Resource_ID2). A repeated ID simply appears twice in
            // the list, which deletes the same row once.
            strSql.Append(" WHERE Resource_ID in(" + string.Join(",", names.ToArray()) + ") "); 
			return idb.ExecuteBySql(strSql, parameters.ToArray());
        }

        /// <summary>
        /// 根据主键得到一个对象实体
        /// </summary>
        public PRINOVIO_ResourceLibrary GetByKey(string resource_ID)
        {
                    
            // Selects every column, including Resource_Code, unlike GetAll() and GetListByPage,
            // which list their columns by name.
            StringBuilder strSql = new StringBuilder(" SELECT * ");    		
            strSql.Append(" FROM PRINOVIO_ResourceLibrary WHERE DeleteMark=1 " );			
            strSql.Append("  AND Resource_ID=@Resource_ID "); 
			SqlParam[] parameters = {
					new SqlParam("@Resource_ID",resource_ID)			};  
			System.Collections.IList list= idb.GetDataListBySQL<PRINOVIO_ResourceLibrary>(strSql, parameters);
            // Returns null when no DeleteMark=1 row has this ID; otherwise returns the first row
            // found.
            if (list.Count > 0)
            {
                return (PRINOVIO_ResourceLibrary)list[0];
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
            StringBuilder strSql = new StringBuilder(" SELECT ");
            strSql.Append(" Resource_ID,Resource_Name,Resource_Dis,Resource_Url,Resource_FileSize,Resource_FilePostfix,Resource_TypeID,Resource_TypeName,Resource_UserId,Resource_UserName,Resource_UseCount,Resource_DownCount,Resource_DownCredit,Resource_Date,Resource_IsShow,DeleteMark");			
            strSql.Append(" FROM PRINOVIO_ResourceLibrary WHERE DeleteMark=1 " );

            // Besides the SQL, this helper overload receives the fixed string
            // "ADOTKS_ResourceLibraryGetAll", an empty string and the number 300.
            return idb.GetDataListBySQL<PRINOVIO_ResourceLibrary>(strSql,"ADOTKS_ResourceLibraryGetAll","",300);

        }
        /// <summary>
        /// 得到数据集合
        /// </summary>
        /// <returns></returns>
        public List<PRINOVIO_ResourceLibrary> GetAll(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder(" SELECT ");
            strSql.Append(" * ");
            // sqlwhere is appended with no joining AND, so a non-empty filter must begin with one,
            // as in " AND Resource_UserId=@u". An empty string returns every DeleteMark=1 row, and
            // the text is spliced in as raw SQL.
            strSql.Append(" FROM PRINOVIO_ResourceLibrary WHERE DeleteMark=1 " + sqlwhere);

            // The key string ends with sqlwhere, so each distinct filter produces a different key.
            // sqlwhere is also passed again as its own argument.
            return idb.GetDataListBySQL<PRINOVIO_ResourceLibrary>(strSql, "ADOTKS_ResourceLibraryGetAll" + sqlwhere, sqlwhere, 300);

        }


      
        /// <summary>
        /// 分页数据集合
        /// </summary>
        public System.Collections.IList GetListByPage(string sqlwhere, int pageindex, int pagesize, ref int count, string order)
        {
                    
            StringBuilder strSql = new StringBuilder(" SELECT ");    		
            strSql.Append(" Resource_ID,Resource_Name,Resource_Dis,Resource_Url,Resource_FileSize,Resource_FilePostfix,Resource_TypeID,Resource_TypeName,Resource_UserId,Resource_UserName,Resource_UseCount,Resource_DownCount,Resource_DownCredit,Resource_Date,Resource_IsShow,DeleteMark ");			
            // Same rule as GetAll(sqlwhere): sqlwhere must be empty or start with AND, and it is
            // inserted as raw SQL text.
            strSql.Append(" FROM PRINOVIO_ResourceLibrary WHERE DeleteMark=1 "+sqlwhere);
            // Passes the SQL as a string with null in place of parameters, then the order column
            // with "DESC", the page index and size, and count by ref so the helper can write to
            // it. Resource_Code is not in the column list, so paged rows lack it.
            return idb.GetPageList<PRINOVIO_ResourceLibrary>(strSql.ToString(), null, order, "DESC", pageindex, pagesize, ref count,"","",300);
			
        }
        #region  分表
        
        #endregion
    }
}
