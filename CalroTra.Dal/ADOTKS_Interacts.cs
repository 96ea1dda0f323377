/*
 * Stores and queries PRINOVIO_Interacts rows, joining to PRINOVIO_Courseware and
 * PRINOVIO_CoursewareDetail when a courseware or detail name is needed. Every read here filters on
 * DeleteMark=1, and the writes go through ExecuteBySql with named SqlParam values. Lookups by
 * courseware detail come in two shapes: GetInteractsList(cscid, time) returns entries in a 60-unit
 * PlayTime window ending at time, while GetInteractsList2 returns all of the detail's entries,
 * optionally narrowed by a caller-built SQL fragment. GetInteractsWhere and GetInteractsTop_Where
 * also append caller-supplied where text and return DataTables, the first paged through
 * GetPageList with a total count handed back by ref.
 */
using System;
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
	/// ADOTKS_Interacts数据访问层
	/// </summary>
    public class ADOTKS_Interacts
	{
	   private IDbHelper idb=new  SqlServerHelper("");
		#region  添加一条记录
		/// <summary>
		/// 添加一条记录
		/// </summary>
		public int Add(PRINOVIO_Interacts prinoVio_Interacts)
		{
		   StringBuilder strSql=new StringBuilder();
		   // DeleteMark is taken from the object, so the caller sets the initial mark;
		   // Interacts_ToItId and Part are stored as well.
		   strSql.Append("INSERT INTO PRINOVIO_Interacts (Interacts_ItId,Interacts_Datetime,Interacts_CsId,Interacts_AnswerId,Interacts_AnswerName,Interacts_ToAnswerId,Interacts_ToAnswerName,Interacts_IsRead,DeleteMark,Shares_AnswerContext,PlayTime,CoursewareDetail_CdId,Interacts_ToItId,Part) VALUES (@Interacts_ItId,@Interacts_Datetime,@Interacts_CsId,@Interacts_AnswerId,@Interacts_AnswerName,@Interacts_ToAnswerId,@Interacts_ToAnswerName,@Interacts_IsRead,@DeleteMark,@Shares_AnswerContext,@PlayTime,@CoursewareDetail_CdId,@Interacts_ToItId,@Part)");
		   SqlParam[] parameters ={	   
			new SqlParam("@Interacts_ItId", prinoVio_Interacts.Interacts_ItId),				
			new SqlParam("@Interacts_Datetime", prinoVio_Interacts.Interacts_Datetime),				
			new SqlParam("@Interacts_CsId", prinoVio_Interacts.Interacts_CsId),				
			new SqlParam("@Interacts_AnswerId", prinoVio_Interacts.Interacts_AnswerId),				
			new SqlParam("@Interacts_AnswerName", prinoVio_Interacts.Interacts_AnswerName),				
			new SqlParam("@Interacts_ToAnswerId", prinoVio_Interacts.Interacts_ToAnswerId),				
			new SqlParam("@Interacts_ToAnswerName", prinoVio_Interacts.Interacts_ToAnswerName),				
			new SqlParam("@Interacts_IsRead", prinoVio_Interacts.Interacts_IsRead),				
			new SqlParam("@DeleteMark", prinoVio_Interacts.DeleteMark),				
			new SqlParam("@Shares_AnswerContext", prinoVio_Interacts.Shares_AnswerContext),				
			new SqlParam("@PlayTime", prinoVio_Interacts.PlayTime),				
			new SqlParam("@CoursewareDetail_CdId", prinoVio_Interacts.CoursewareDetail_CdId),
            new SqlParam("@Part",prinoVio_Interacts.Part),
            new SqlParam("@Interacts_ToItId",prinoVio_Interacts.Interacts_ToItId)
            								};
           return  idb.ExecuteBySql(strSql, parameters);
        }
		#endregion
        
        #region  修改一条数据
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(PRINOVIO_Interacts prinoVio_Interacts)
		{
            StringBuilder strSql = new StringBuilder();
			strSql.Append("UPDATE PRINOVIO_Interacts ");
			strSql.Append("SET ");
			strSql.Append("Interacts_ItId=@Interacts_ItId,");
			strSql.Append("Interacts_Datetime=@Interacts_Datetime,");
			strSql.Append("Interacts_CsId=@Interacts_CsId,");
			strSql.Append("Interacts_AnswerId=@Interacts_AnswerId,");
			strSql.Append("Interacts_AnswerName=@Interacts_AnswerName,");
			strSql.Append("Interacts_ToAnswerId=@Interacts_ToAnswerId,");
			strSql.Append("Interacts_ToAnswerName=@Interacts_ToAnswerName,");
			strSql.Append("Interacts_IsRead=@Interacts_IsRead,");
			strSql.Append("DeleteMark=@DeleteMark,");
			strSql.Append("Shares_AnswerContext=@Shares_AnswerContext,");
			strSql.Append("PlayTime=@PlayTime,");
			strSql.Append("CoursewareDetail_CdId=@CoursewareDetail_CdId ");
            // The SET list ends at CoursewareDetail_CdId, so Interacts_ToItId and Part keep their
            // stored values; Interacts_ItId selects the row and is rewritten with the same value.
            strSql.Append("WHERE Interacts_ItId=@Interacts_ItId ");
			SqlParam[] parameters = {					
			 new SqlParam("@Interacts_ItId",prinoVio_Interacts.Interacts_ItId),				
			 new SqlParam("@Interacts_Datetime",prinoVio_Interacts.Interacts_Datetime),				
			 new SqlParam("@Interacts_CsId",prinoVio_Interacts.Interacts_CsId),				
			 new SqlParam("@Interacts_AnswerId",prinoVio_Interacts.Interacts_AnswerId),				
			 new SqlParam("@Interacts_AnswerName",prinoVio_Interacts.Interacts_AnswerName),				
			 new SqlParam("@Interacts_ToAnswerId",prinoVio_Interacts.Interacts_ToAnswerId),				
			 new SqlParam("@Interacts_ToAnswerName",prinoVio_Interacts.Interacts_ToAnswerName),				
			 new SqlParam("@Interacts_IsRead",prinoVio_Interacts.Interacts_IsRead),				
			 new SqlParam("@DeleteMark",prinoVio_Interacts.DeleteMark),				
			 new SqlParam("@Shares_AnswerContext",prinoVio_Interacts.Shares_AnswerContext),				
			 new SqlParam("@PlayTime",prinoVio_Interacts.PlayTime),				
			 new SqlParam("@CoursewareDetail_CdId",prinoVio_Interacts.CoursewareDetail_CdId)
		};
            return idb.ExecuteBySql(strSql, parameters);
		}
		#endregion

		#region  删除一条数据
		/// <summary>
		/// 删除数据
		/// </summary>
		public int UpdateDelete(string key)
		{
            StringBuilder strSql = new StringBuilder();
                List<SqlParam> parameters = new List<SqlParam>();
                List<string> names = new List<string>();
                // A null key is treated as empty; the key is split on commas with empty pieces
                // dropped, and each piece is stripped of spaces and single quotes and bound as its
                // own parameter. For "'a', 'b'" the ids become a and b, bound as @Interacts_ItId0
                // and @Interacts_ItId1.
                foreach (string item in (key ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string name = "@Interacts_ItId" + names.Count;
                    names.Add(name);
                    parameters.Add(new SqlParam(name, item.Trim().Trim('\'')));
                }
                // With no ids the list becomes IN(NULL), which matches no row, so the call returns
                // 0 and the SQL stays valid; matched rows get deletemark set to 1.
                strSql.Append("update PRINOVIO_Interacts set deletemark=1 where Interacts_ItId in(" + (names.Count > 0 ? string.Join(",", names.ToArray()) : "NULL") + ")");
                return idb.ExecuteBySql(strSql, parameters.ToArray());
		}
        public int Delete(string interacts_ItId)
        {
            StringBuilder strSql = new StringBuilder();
            // Removes the row outright; the 1=1 term does not change which row matches.
            strSql.Append("DELETE PRINOVIO_Interacts WHERE 1=1  AND Interacts_ItId=@Interacts_ItId ");
            SqlParam[] parameters = { new SqlParam("@Interacts_ItId", interacts_ItId) };
            return idb.ExecuteBySql(strSql, parameters);
        }
        #endregion
	
		#region  根据主键获取一个实体
		/// <summary>
		/// 根据主键获取一个实体
		/// </summary>
		public PRINOVIO_Interacts GetByKey(string interacts_ItId )
		{
             StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  Interacts_ItId,Interacts_Datetime,Interacts_CsId,Interacts_AnswerId,Interacts_AnswerName,Interacts_ToAnswerId,Interacts_ToAnswerName,Interacts_IsRead,DeleteMark,Shares_AnswerContext,PlayTime,CoursewareDetail_CdId,Interacts_ToItId,Part FROM PRINOVIO_Interacts WHERE DeleteMark=1  AND Interacts_ItId=@Interacts_ItId ");
            SqlParam[] parameters = {new SqlParam("@Interacts_ItId", interacts_ItId) };
            // The row must have DeleteMark=1; the first mapped row is returned, or null when none
            // is found.
            IList list = idb.GetDataListBySQL<PRINOVIO_Interacts>(strSql, parameters,"", "", 300);
            if (list.Count > 0)
            {
                return (PRINOVIO_Interacts)list[0];
            }
            else
            {
                return null;
            }
		}
		#endregion

		#region  获取所有记录((PRINOVIO_Interacts))
		public IList GetAll()
		{
            StringBuilder strSql = new StringBuilder();
            // The left join keeps interactions whose courseware row is missing, with
            // Courseware_CsName then null; DeleteMark is not selected by this query.
            strSql.Append("SELECT  Interacts_ItId,Interacts_Datetime,Interacts_CsId,Interacts_AnswerId,Interacts_AnswerName,Interacts_ToAnswerId,Interacts_ToAnswerName,Interacts_IsRead,Shares_AnswerContext,PlayTime,CoursewareDetail_CdId ,Courseware_CsName,Interacts_ToItId,Part ");
            strSql.Append("FROM PRINOVIO_Interacts aa left join dbo.PRINOVIO_Courseware bb on aa.Interacts_CsId = bb.Courseware_CsID  WHERE aa.DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_Interacts>(strSql,"","", 300);
		}
		#endregion

        public IList GetInteractsList(string cscid, double time)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT Interacts_ItId,Interacts_Datetime,Interacts_CsId,Interacts_AnswerId,Interacts_AnswerName,Interacts_ToAnswerId,Interacts_ToAnswerName,Interacts_IsRead,DeleteMark,Shares_AnswerContext,PlayTime,CoursewareDetail_CdId,Interacts_ToItId,Part ");
            // The window is half-open, PlayTime in (time-60, time]: for time=150 that is PlayTime
            // above 90 up to and including 150. @time is bound as DbType.Double and converted to
            // float in SQL, and results are ordered by Part, then PlayTime.
            strSql.Append("FROM PRINOVIO_Interacts where DeleteMark=1 and CoursewareDetail_CdId=@CoursewareDetail_CdId and PlayTime <= convert(float,@time) and PlayTime > convert(float,@time)-60 order by Part, PlayTime asc;");
            SqlParam[] parameters = { new SqlParam("@CoursewareDetail_CdId", cscid), new SqlParam("@time", DbType.Double, time) };
            return idb.GetDataListBySQL<PRINOVIO_Interacts>(strSql, parameters, "", "", 300);
        
        }
        public IList GetInteractsList2(string cscid, string sqlstr = "")
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT Interacts_ItId,Interacts_Datetime,Interacts_CsId,Interacts_AnswerId,Interacts_AnswerName,Interacts_ToAnswerId,Interacts_ToAnswerName,Interacts_IsRead,DeleteMark,Shares_AnswerContext,PlayTime,CoursewareDetail_CdId,Interacts_ToItId,Part ");
            // sqlstr is appended right after the detail condition with no separator, so it has to
            // bring its own leading space and connector such as " and ..."; the default empty
            // string leaves only the detail filter.
            strSql.Append("FROM PRINOVIO_Interacts where DeleteMark=1 and CoursewareDetail_CdId=@CoursewareDetail_CdId" + sqlstr + " order by Part,PlayTime asc;");
            SqlParam[] parameters = { new SqlParam("@CoursewareDetail_CdId", cscid) };
            return idb.GetDataListBySQL<PRINOVIO_Interacts>(strSql, parameters, "GetInteractsList2", cscid + sqlstr, 300);
        }
        public IList GetInteractsList(string csId)
        {
            StringBuilder strSql = new StringBuilder();
            // Filters by courseware (Interacts_CsId) instead of by detail, newest first; PlayTime
            // is returned as an empty string and Interacts_ToItId and Part are not selected.
            strSql.Append(@"SELECT Interacts_ItId,Interacts_Datetime,Interacts_CsId,Interacts_AnswerId,Interacts_AnswerName,
                        Interacts_ToAnswerId,Interacts_ToAnswerName,Interacts_IsRead,DeleteMark,Shares_AnswerContext,
                        '' as PlayTime,CoursewareDetail_CdId 
                        FROM PRINOVIO_Interacts where DeleteMark=1 and Interacts_CsId=@Interacts_CsId ORDER BY Interacts_Datetime DESC");
            SqlParam[] parameters = { new SqlParam("@Interacts_CsId", csId) };
            return idb.GetDataListBySQL<PRINOVIO_Interacts>(strSql,parameters, "GetInteractsList", csId, 300);
        }

        #region 获取所有 记录 分页 where条件
        /// <summary>
        /// 获取所有 分页/where条件
        /// </summary>
        public DataTable GetInteractsWhere(string sqlwhere, int pageCount, int pageIndex, string primaryKey, string order, ref int sumDataCount, string csid = null)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT Interacts_ItId,Interacts_Datetime,Interacts_CsId,Interacts_AnswerId,Interacts_AnswerName,Interacts_ToAnswerId,Interacts_ToAnswerName,Interacts_IsRead,Shares_AnswerContext,PlayTime,CoursewareDetail_Name ,Courseware_CsName,Interacts_ToItId,Part  ");
            // sqlwhere is concatenated right after aa.DeleteMark=1, so it has to start with its
            // own connector such as " and "; the courseware condition appended below follows the
            // same pattern.
            strSql.Append("FROM PRINOVIO_Interacts aa left join PRINOVIO_CoursewareDetail bb  on aa.CoursewareDetail_CdId=bb.CoursewareDetail_CdId left join PRINOVIO_Courseware cc  on aa.Interacts_CsId=cc.Courseware_CsID where aa.DeleteMark=1 " + sqlwhere);
            SqlParam[] parameters = null;
            // A null csid or the literal "error" skips the courseware condition and leaves
            // parameters null, so GetPageList then runs with no bound parameters.
            if (csid != null && !csid.Equals("error"))
            {
                strSql.Append("  and Courseware_CsID = @Courseware_CsID");
                parameters = new SqlParam[] { new SqlParam("@Courseware_CsID", csid) };
            }
            // Paging is handed to GetPageList with primaryKey, order, pageIndex and pageCount, and
            // sumDataCount is passed by ref so it comes back holding the value GetPageList writes.
            DataTable result = idb.GetPageList(strSql.ToString(), parameters, primaryKey, order, pageIndex, pageCount, ref sumDataCount, "", "", 300);
            return result;
        }
        #endregion

        #region 获取所有 记录 分页 where条件
        public List<PRINOVIO_Interacts> GetInteractsByPaging(string sqlStr, int pageCount, int pageIndex, string primaryKey, out int sumDataCount)
        {
            sumDataCount = 0;
            return null;
        }
        #endregion

        #region 获取所有 记录 TOP where条件
        /// <summary>
        /// 获取所有 TOP/where条件
        /// </summary>
        public DataTable GetInteractsTop_Where(string sqlwhere, int size)
        {
            StringBuilder strSql = new StringBuilder();
            // size goes into the TOP clause as text and sqlwhere follows the DeleteMark filter as
            // in GetInteractsWhere; unless sqlwhere ends with its own ORDER BY, which rows fall
            // within the top size is up to the database.
            strSql.Append("SELECT top " + size + @" Interacts_ItId,Interacts_Datetime,Interacts_CsId,Interacts_AnswerId,Interacts_AnswerName,Interacts_ToAnswerId,Interacts_ToAnswerName,Interacts_IsRead,Shares_AnswerContext,PlayTime,CoursewareDetail_Name ,Courseware_CsName,Interacts_ToItId,Part  FROM PRINOVIO_Interacts aa left join PRINOVIO_CoursewareDetail bb  on aa.CoursewareDetail_CdId=bb.CoursewareDetail_CdId left join PRINOVIO_Courseware cc  on aa.Interacts_CsId=cc.Courseware_CsID where aa.DeleteMark=1 " + sqlwhere);
            return idb.GetDataTableBySQL(strSql, "ADOTKS_InteractsGetInteractsTop_Where", sqlwhere + size, 300);
        }
        #endregion

        
    }
}
