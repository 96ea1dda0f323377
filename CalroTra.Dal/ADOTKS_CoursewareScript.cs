/*
 * Maps PRINOVIO_CoursewareScript objects to and from the PRINOVIO_CoursewareScript table through
 * one SqlServerHelper instance. Writes go through ExecuteBySql and return its row count; reads use
 * GetDataListBySQL for typed lists or GetDataTableBySQL for a DataTable. The reads only return
 * rows with DeleteMark=1, and both delete methods set DeleteMark to 0 instead of removing the row,
 * so deleted scripts drop out of GetByKey, GetAll and GetScript while staying in the table.
 * GetScript filters on Script_CS_ID, and DeleteById flags every script sharing a Script_PranterID.
 */
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Data;
using RM.Common.DotNetCode;
using RM.DataBase;
using CalroTra.Models;
using RM.Common.DotNetBean;
using RM.DataBase.DataBase.SqlServer;

namespace  CalroTra.Dal
{   /// <summary>
	/// ADOTKS_CoursewareScript数据访问层
	/// </summary>
    public class ADOTKS_CoursewareScript
	{
	   /// <summary>
	   /// Shared by every method of the instance; each call builds its own StringBuilder and
	   /// parameter array, so the class keeps no per-call state.
	   /// </summary>
	   private IDbHelper idb=new  SqlServerHelper("");
		#region  添加一条记录
		/// <summary>
		/// 添加一条记录
		/// </summary>
		public int Add(PRINOVIO_CoursewareScript prinoVio_CoursewareScript)
		{
		   StringBuilder strSql=new StringBuilder();
		   // The INSERT does not name DeleteMark, so whether a new script shows up in the
		   // DeleteMark=1 reads depends on that column's database default.
		   strSql.Append("INSERT INTO PRINOVIO_CoursewareScript (Script_ID,Script_CSID,Script_CS_ID,Script_Time,Script_Title,Script_Type,Script_path,Script_Content,Script_function,Script_PranterID) VALUES (@Script_ID,@Script_CSID,@Script_CS_ID,@Script_Time,@Script_Title,@Script_Type,@Script_path,@Script_Content,@Script_function,@Script_PranterID)");
		   SqlParam[] parameters ={	   
			new SqlParam("@Script_ID", prinoVio_CoursewareScript.Script_ID),				
			new SqlParam("@Script_CSID", prinoVio_CoursewareScript.Script_CSID),				
			new SqlParam("@Script_CS_ID", prinoVio_CoursewareScript.Script_CS_ID),				
			new SqlParam("@Script_Time", prinoVio_CoursewareScript.Script_Time),				
			new SqlParam("@Script_Title", prinoVio_CoursewareScript.Script_Title),				
			new SqlParam("@Script_Type", prinoVio_CoursewareScript.Script_Type),				
			new SqlParam("@Script_path", prinoVio_CoursewareScript.Script_path),				
			new SqlParam("@Script_Content", prinoVio_CoursewareScript.Script_Content),				
			new SqlParam("@Script_function", prinoVio_CoursewareScript.Script_function),				
			new SqlParam("@Script_PranterID", prinoVio_CoursewareScript.Script_PranterID)								};
           return  idb.ExecuteBySql(strSql, parameters);
        }
		#endregion
        
        #region  修改一条数据
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(PRINOVIO_CoursewareScript prinoVio_CoursewareScript)
		{
            StringBuilder strSql = new StringBuilder();
			strSql.Append("UPDATE PRINOVIO_CoursewareScript ");
			strSql.Append("SET ");
			strSql.Append("Script_ID=@Script_ID,");
			strSql.Append("Script_CSID=@Script_CSID,");
			strSql.Append("Script_CS_ID=@Script_CS_ID,");
			strSql.Append("Script_Time=@Script_Time,");
			strSql.Append("Script_Title=@Script_Title,");
			strSql.Append("Script_Type=@Script_Type,");
			strSql.Append("Script_path=@Script_path,");
			strSql.Append("Script_Content=@Script_Content,");
			strSql.Append("Script_function=@Script_function,");
			strSql.Append("Script_PranterID=@Script_PranterID ");
			// Script_ID selects the row and is also rewritten with its own value, so it cannot be
			// changed here; DeleteMark is not in the SET list, so updating a flagged script does
			// not bring it back.
			strSql.Append("WHERE Script_ID=@Script_ID ");
			SqlParam[] parameters = {					
			 new SqlParam("@Script_ID",prinoVio_CoursewareScript.Script_ID),				
			 new SqlParam("@Script_CSID",prinoVio_CoursewareScript.Script_CSID),				
			 new SqlParam("@Script_CS_ID",prinoVio_CoursewareScript.Script_CS_ID),				
			 new SqlParam("@Script_Time",prinoVio_CoursewareScript.Script_Time),				
			 new SqlParam("@Script_Title",prinoVio_CoursewareScript.Script_Title),				
			 new SqlParam("@Script_Type",prinoVio_CoursewareScript.Script_Type),				
			 new SqlParam("@Script_path",prinoVio_CoursewareScript.Script_path),				
			 new SqlParam("@Script_Content",prinoVio_CoursewareScript.Script_Content),				
			 new SqlParam("@Script_function",prinoVio_CoursewareScript.Script_function),				
			 new SqlParam("@Script_PranterID",prinoVio_CoursewareScript.Script_PranterID)
		};
            return idb.ExecuteBySql(strSql, parameters);
		}
		#endregion

        #region  删除一条数据
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(string script_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // Flags one script by setting DeleteMark to 0 instead of deleting it, which makes the
            // reads in this class skip it.
            strSql.Append("Update PRINOVIO_CoursewareScript SET DeleteMark=0 WHERE Script_ID=@script_ID ");
            SqlParam[] parameters = {
					new SqlParam("@Script_ID",script_ID)};
            return idb.ExecuteBySql(strSql, parameters);
        }
        public int DeleteById(string id)
        {
            StringBuilder strSql = new StringBuilder();
            // Flags every script whose Script_PranterID equals id in a single statement, so the
            // returned count can be any number, including 0 when nothing matches.
            strSql.Append("Update PRINOVIO_CoursewareScript SET DeleteMark=0 where Script_PranterID=@Script_PranterID");
            SqlParam[] parameters = { new SqlParam("@Script_PranterID", id) };
            return idb.ExecuteBySql(strSql, parameters);
        }
        #endregion
	
		#region  根据主键获取一个实体
		/// <summary>
		/// 根据主键获取一个实体
		/// </summary>
		public PRINOVIO_CoursewareScript GetByKey(string script_ID )
		{
             StringBuilder strSql = new StringBuilder();
			strSql.Append("SELECT  Script_ID,Script_CSID,Script_CS_ID,Script_Time,Script_Title,Script_Type,Script_path,Script_Content,Script_function,Script_PranterID ");
            strSql.Append("FROM PRINOVIO_CoursewareScript  WHERE DeleteMark=1  AND Script_ID=@Script_ID ");
             SqlParam[] parameters ={
					new SqlParam("@Script_ID",script_ID)};
            // Returns the first mapped row, or null when no row with DeleteMark=1 has that key.
            IList list = idb.GetDataListBySQL<PRINOVIO_CoursewareScript>(strSql, parameters,"","", 300);
            if (list.Count > 0)
            {
                return (PRINOVIO_CoursewareScript)list[0];
            }
            else
            {
                return null;
            }
		}
		#endregion

		#region  获取所有记录((PRINOVIO_CoursewareScript))
		public IList GetAll()
		{
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  Script_ID,Script_CSID,Script_CS_ID,Script_Time,Script_Title,Script_Type,Script_path,Script_Content,Script_function,Script_PranterID ");
            strSql.Append("FROM PRINOVIO_CoursewareScript WHERE DeleteMark=1 ");
            // Lists all scripts with DeleteMark=1 as typed objects with no ordering applied.
            return idb.GetDataListBySQL<PRINOVIO_CoursewareScript>(strSql, "", "", 300);
		}
        public DataTable GetScript(string cs_id)
        {
            StringBuilder strSql = new StringBuilder();
            // Selects a narrower column set than GetByKey, leaving out Script_CSID, Script_Content
            // and Script_function, for one Script_CS_ID value.
            strSql.Append("select Script_ID,Script_CS_ID,Script_Time,Script_title,Script_PranterID,Script_Type,Script_path from PRINOVIO_CoursewareScript where Script_CS_ID=@Script_CS_ID and DeleteMark=1");
            SqlParam[] parameters = { new SqlParam("@Script_CS_ID", cs_id) };
            // Unlike the other reads in this class, this call passes "GetScript" and cs_id as the
            // two string arguments that the others leave empty.
            return idb.GetDataTableBySQL(strSql, parameters, "GetScript", cs_id, 300);
        }
		#endregion
	}
}
