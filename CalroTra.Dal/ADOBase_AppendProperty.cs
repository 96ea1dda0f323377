/*
 * Maps Base_AppendProperty entities to and from the Base_AppendProperty SQL Server table, and also
 * reads the Base_AppendPropertyInstance table. Each method builds its SQL text in a StringBuilder,
 * binds entity fields to named SqlParam values and passes both to the one IDbHelper held by each
 * instance. Writes return the helper's int result; reads map rows back to entities or to a
 * DataTable. Reads by key, by function or in full see only rows whose DeleteMark is 1, while
 * Delete and DeleteList remove rows whatever their DeleteMark. No call order is needed, since each
 * method builds and runs its own statement.
 */
using RM.Common.DotNetCode;
using RM.DataBase;
using RM.DataBase.DataBase.SqlServer;
using System.Collections;
using System.Data;
using System.Text;
using CalroTra.Models;

namespace CalroTra.Dal
{
    /// <summary>
    /// Base_AppendProperty ADO.NET数据层
    /// </summary>
    public class ADOBase_AppendProperty
    {
        /// <summary>
        /// 数据库操作类，这里你可以修改连接其他数据库
        /// </summary>
        private IDbHelper idb = new SqlServerHelper("");
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="base_AppendProperty">Base_AppendProperty实体类</param>
        /// <returns>增加的结果(int类型)：增加成功返回 1 否则返回 0</returns>
        public int Add(Base_AppendProperty base_AppendProperty)
        {
            // All 21 mapped columns are listed, so the new row receives whatever each entity
            // property holds at call time, including the Modify fields.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO Base_AppendProperty (Property_ID,Property_Function,Property_FunctionUrl,Property_Control_ID,Property_Name,Property_Control_Type,Property_Control_DataSource,Property_Control_Length,Property_Control_Maxlength,Property_Control_Style,Property_Control_Validator,Property_Colspan,Property_Event,SortCode,DeleteMark,CreateDate,CreateUserId,CreateUserName,ModifyDate,ModifyUserId,ModifyUserName) VALUES (@Property_ID,@Property_Function,@Property_FunctionUrl,@Property_Control_ID,@Property_Name,@Property_Control_Type,@Property_Control_DataSource,@Property_Control_Length,@Property_Control_Maxlength,@Property_Control_Style,@Property_Control_Validator,@Property_Colspan,@Property_Event,@SortCode,@DeleteMark,@CreateDate,@CreateUserId,@CreateUserName,@ModifyDate,@ModifyUserId,@ModifyUserName)");

            // Each parameter name must match a placeholder in the INSERT text exactly, so adding a
            // column needs both a new placeholder and a new SqlParam here.
            SqlParam[] parameters = {
					new SqlParam("@Property_ID", base_AppendProperty.Property_ID),
					new SqlParam("@Property_Function", base_AppendProperty.Property_Function),
					new SqlParam("@Property_FunctionUrl", base_AppendProperty.Property_FunctionUrl),
					new SqlParam("@Property_Control_ID", base_AppendProperty.Property_Control_ID),
					new SqlParam("@Property_Name", base_AppendProperty.Property_Name),
					new SqlParam("@Property_Control_Type", base_AppendProperty.Property_Control_Type),
					new SqlParam("@Property_Control_DataSource", base_AppendProperty.Property_Control_DataSource),
					new SqlParam("@Property_Control_Length", base_AppendProperty.Property_Control_Length),
					new SqlParam("@Property_Control_Maxlength", base_AppendProperty.Property_Control_Maxlength),
					new SqlParam("@Property_Control_Style", base_AppendProperty.Property_Control_Style),
					new SqlParam("@Property_Control_Validator", base_AppendProperty.Property_Control_Validator),
					new SqlParam("@Property_Colspan", base_AppendProperty.Property_Colspan),
					new SqlParam("@Property_Event", base_AppendProperty.Property_Event),
					new SqlParam("@SortCode", base_AppendProperty.SortCode),
					new SqlParam("@DeleteMark", base_AppendProperty.DeleteMark),
					new SqlParam("@CreateDate", base_AppendProperty.CreateDate),
					new SqlParam("@CreateUserId", base_AppendProperty.CreateUserId),
					new SqlParam("@CreateUserName", base_AppendProperty.CreateUserName),
					new SqlParam("@ModifyDate", base_AppendProperty.ModifyDate),
					new SqlParam("@ModifyUserId", base_AppendProperty.ModifyUserId),
					new SqlParam("@ModifyUserName", base_AppendProperty.ModifyUserName) };

            // The result of ExecuteBySql is returned unchanged, and nothing here catches its
            // failures, so they reach the caller.
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// Inserts a shorter row of 13 columns. FunctionUrl, Control_Maxlength, Control_Validator,
        /// Event, SortCode and the three Modify columns are left out of the statement, so the
        /// entity's values for them are ignored and the table decides what those columns hold.
        /// </summary>
        public int AddShop(Base_AppendProperty base_AppendProperty)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO Base_AppendProperty (Property_ID,Property_Function,Property_Control_ID,Property_Name,Property_Control_Type,Property_Control_DataSource,Property_Control_Length,Property_Control_Style,Property_Colspan,DeleteMark,CreateDate,CreateUserId,CreateUserName) VALUES (@Property_ID,@Property_Function,@Property_Control_ID,@Property_Name,@Property_Control_Type,@Property_Control_DataSource,@Property_Control_Length,@Property_Control_Style,@Property_Colspan,@DeleteMark,@CreateDate,@CreateUserId,@CreateUserName)");

            // Holds exactly the 13 placeholders of the shorter INSERT, so a SqlParam for an
            // omitted column would stay unused unless the SQL text also names it.
            SqlParam[] parameters = {
					new SqlParam("@Property_ID", base_AppendProperty.Property_ID),
					new SqlParam("@Property_Function", base_AppendProperty.Property_Function),					
					new SqlParam("@Property_Control_ID", base_AppendProperty.Property_Control_ID),
					new SqlParam("@Property_Name", base_AppendProperty.Property_Name),
					new SqlParam("@Property_Control_Type", base_AppendProperty.Property_Control_Type),
					new SqlParam("@Property_Control_DataSource", base_AppendProperty.Property_Control_DataSource),
					new SqlParam("@Property_Control_Length", base_AppendProperty.Property_Control_Length),					
					new SqlParam("@Property_Control_Style", base_AppendProperty.Property_Control_Style),					
					new SqlParam("@Property_Colspan", base_AppendProperty.Property_Colspan),					
					new SqlParam("@DeleteMark", base_AppendProperty.DeleteMark),
					new SqlParam("@CreateDate", base_AppendProperty.CreateDate),
					new SqlParam("@CreateUserId", base_AppendProperty.CreateUserId),
					new SqlParam("@CreateUserName", base_AppendProperty.CreateUserName)
				};

            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 修改  
        /// </summary>
        /// <param name="base_AppendProperty">Base_AppendProperty实体类</param>
        /// <returns>修改的结果(int类型)：修改成功返回 1 否则返回 0</returns>
        public int Update(Base_AppendProperty base_AppendProperty)
        {
            // Property_ID is both assigned and matched in WHERE, so the key itself never changes.
            // The other 20 columns, CreateDate and the Create user fields included, are
            // overwritten from the entity, so an entity built from scratch rather than loaded with
            // GetByKey replaces the stored creation data.
            StringBuilder strSql = new StringBuilder();
            // The 1=1 lets the key condition start with AND, the same way every appended condition
            // does.
            strSql.Append("UPDATE Base_AppendProperty SET Property_ID=@Property_ID,Property_Function=@Property_Function,Property_FunctionUrl=@Property_FunctionUrl,Property_Control_ID=@Property_Control_ID,Property_Name=@Property_Name,Property_Control_Type=@Property_Control_Type,Property_Control_DataSource=@Property_Control_DataSource,Property_Control_Length=@Property_Control_Length,Property_Control_Maxlength=@Property_Control_Maxlength,Property_Control_Style=@Property_Control_Style,Property_Control_Validator=@Property_Control_Validator,Property_Colspan=@Property_Colspan,Property_Event=@Property_Event,SortCode=@SortCode,DeleteMark=@DeleteMark,CreateDate=@CreateDate,CreateUserId=@CreateUserId,CreateUserName=@CreateUserName,ModifyDate=@ModifyDate,ModifyUserId=@ModifyUserId,ModifyUserName=@ModifyUserName WHERE 1=1 "
                        + "  AND Property_ID=@Property_ID ");

            SqlParam[] parameters = {
					new SqlParam("@Property_ID", base_AppendProperty.Property_ID),
					new SqlParam("@Property_Function", base_AppendProperty.Property_Function),
					new SqlParam("@Property_FunctionUrl", base_AppendProperty.Property_FunctionUrl),
					new SqlParam("@Property_Control_ID", base_AppendProperty.Property_Control_ID),
					new SqlParam("@Property_Name", base_AppendProperty.Property_Name),
					new SqlParam("@Property_Control_Type", base_AppendProperty.Property_Control_Type),
					new SqlParam("@Property_Control_DataSource", base_AppendProperty.Property_Control_DataSource),
					new SqlParam("@Property_Control_Length", base_AppendProperty.Property_Control_Length),
					new SqlParam("@Property_Control_Maxlength", base_AppendProperty.Property_Control_Maxlength),
					new SqlParam("@Property_Control_Style", base_AppendProperty.Property_Control_Style),
					new SqlParam("@Property_Control_Validator", base_AppendProperty.Property_Control_Validator),
					new SqlParam("@Property_Colspan", base_AppendProperty.Property_Colspan),
					new SqlParam("@Property_Event", base_AppendProperty.Property_Event),
					new SqlParam("@SortCode", base_AppendProperty.SortCode),
					new SqlParam("@DeleteMark", base_AppendProperty.DeleteMark),
					new SqlParam("@CreateDate", base_AppendProperty.CreateDate),
					new SqlParam("@CreateUserId", base_AppendProperty.CreateUserId),
					new SqlParam("@CreateUserName", base_AppendProperty.CreateUserName),
					new SqlParam("@ModifyDate", base_AppendProperty.ModifyDate),
					new SqlParam("@ModifyUserId", base_AppendProperty.ModifyUserId),
					new SqlParam("@ModifyUserName", base_AppendProperty.ModifyUserName) };

            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 删除  
        /// </summary>
        /// <param name="property_ID"></param>
        /// <returns>删除的结果(int类型)：删除成功返回 1 否则返回 0</returns>
        public int Delete(string property_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // Removes the row outright rather than changing DeleteMark, so it also removes rows
            // that GetByKey and GetAll already hide because their DeleteMark is not 1.
            strSql.Append("DELETE Base_AppendProperty WHERE 1=1 "
                        + "  AND Property_ID=@Property_ID ");

            SqlParam[] parameters = {
					new SqlParam("@Property_ID", property_ID)			};

            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 按功能删除  
        /// </summary>
        /// <param name="Property_Function">功能</param>
        /// <returns>删除的记录数</returns>
        public int DeleteList(string Property_Function)
        {
            StringBuilder strSql = new StringBuilder();
            // Matches every row with this Property_Function whatever its DeleteMark, so one call
            // can remove several rows, and a function with no rows deletes nothing.
            strSql.Append("DELETE Base_AppendProperty WHERE"
                        + "  Property_Function=@Property_Function ");

            SqlParam[] parameters = {
					new SqlParam("@Property_Function", Property_Function)			};

            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 主键查询  
        /// </summary>
        /// <param name="property_ID"></param>
        /// <returns>Base_AppendProperty实体类信息</returns>
        public Base_AppendProperty GetByKey(string property_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // Only rows with DeleteMark=1 are visible here, so a Property_ID stored with another
            // DeleteMark value yields null, the same as a missing one.
            strSql.Append("SELECT "
                        + " Property_ID,Property_Function,Property_FunctionUrl,Property_Control_ID,Property_Name,Property_Control_Type,Property_Control_DataSource,Property_Control_Length,Property_Control_Maxlength,Property_Control_Style,Property_Control_Validator,Property_Colspan,Property_Event,SortCode,DeleteMark,CreateDate,CreateUserId,CreateUserName,ModifyDate,ModifyUserId,ModifyUserName FROM Base_AppendProperty WHERE DeleteMark=1 "
                        + "  AND Property_ID=@Property_ID ");

            SqlParam[] parameters = {
					new SqlParam("@Property_ID", property_ID)			};

            // The helper maps each result row to a Base_AppendProperty. Only index 0 is read, so
            // if several rows shared this Property_ID the rest would be ignored.
            IList list = idb.GetDataListBySQL<Base_AppendProperty>(strSql, parameters, "", "", 300);
            if (list.Count > 0)
            {
                return (Base_AppendProperty)list[0];
            }
            else
            {
                // Callers must check for null before using the result.
                return null;
            }
        }

        /// <summary>
        /// 按功能查询  
        /// </summary>
        /// <param name="Property_Function"></param>
        /// <returns>Base_AppendProperty实体类信息</returns>
        public System.Collections.Generic.List<Base_AppendProperty> GetAllByFunction(string Property_Function)
        {
            StringBuilder strSql = new StringBuilder();
            // Uses the same column list and DeleteMark=1 filter as GetByKey, narrowed to one
            // Property_Function. There is no ORDER BY, so row order is whatever the database
            // returns.
            strSql.Append("SELECT "
                        + " Property_ID,Property_Function,Property_FunctionUrl,Property_Control_ID,Property_Name,Property_Control_Type,Property_Control_DataSource,Property_Control_Length,Property_Control_Maxlength,Property_Control_Style,Property_Control_Validator,Property_Colspan,Property_Event,SortCode,DeleteMark,CreateDate,CreateUserId,CreateUserName,ModifyDate,ModifyUserId,ModifyUserName FROM Base_AppendProperty WHERE DeleteMark=1 and Property_Function=@Property_Function ");

            SqlParam[] parameters = {
					new SqlParam("@Property_Function", Property_Function)			};

            // The typed list is returned as is, unlike GetByKey, which unwraps the first element.
            return idb.GetDataListBySQL<Base_AppendProperty>(strSql, parameters, "", "", 300);
        }

        /// <summary>
        /// 查询所有数据  
        /// </summary>
        /// <returns>Base_AppendProperty实体类信息</returns>
        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT "
                        + " Property_ID,Property_Function,Property_FunctionUrl,Property_Control_ID,Property_Name,Property_Control_Type,Property_Control_DataSource,Property_Control_Length,Property_Control_Maxlength,Property_Control_Style,Property_Control_Validator,Property_Colspan,Property_Event,SortCode,DeleteMark,CreateDate,CreateUserId,CreateUserName,ModifyDate,ModifyUserId,ModifyUserName FROM Base_AppendProperty WHERE DeleteMark=1 ");

            // Calls the overload without a parameter array because this query has no placeholders.
            // The method exposes the result as the non-generic IList, so callers cast each item to
            // Base_AppendProperty.
            return idb.GetDataListBySQL<Base_AppendProperty>(strSql, "", "", 300);
        }

        /// <summary>
        /// 不分页查询
        /// </summary>
        /// <param name="sqlwhere">查询条件</param>
        /// <returns>DataTable</returns>
        public DataTable Base_AppendPropertyInstanceGetAll(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Reads the Base_AppendPropertyInstance table, not Base_AppendProperty, with every
            // column and no DeleteMark filter. sqlwhere is appended verbatim after "where 1=1 ",
            // so it must be empty or begin with AND or OR. For example, " AND Property_ID='x'"
            // gives "... where 1=1  AND Property_ID='x'".
            strSql.Append("select * from   Base_AppendPropertyInstance where 1=1 " + sqlwhere);
            // Returns an untyped DataTable, so its column names come straight from the table
            // rather than from an entity class.
            return idb.GetDataTableBySQL(strSql, "", "", 300);
        }


    }
}
