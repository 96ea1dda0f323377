/*
 * Reads and writes PRINOVIO_QA question rows through one SqlServerHelper held in idb. Writes build
 * parameterized INSERT, UPDATE or DELETE text and return the ExecuteBySql result, while reads map
 * rows into PRINOVIO_QA through GetDataListBySQL or GetPageList. DeleteMark decides visibility:
 * most reads see only DeleteMark=1, GetCheck lists DeleteMark=2, and QA_Check moves a row to 1.
 * Several list methods take a raw sqlwhere fragment appended after the DeleteMark filter, and some
 * add reply statistics drawn from PRINOVIO_QADetail.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using RM.DataBase;
using RM.Common.DotNetCode;
using System.Text;
using System.Collections;
using CalroTra.Models;
using RM.Common.DotNetData;
namespace CalroTra.Dal
{
	public class ADOTKS_QA
	{
		/// <summary>
		/// idbhelper
		/// </summary>
		private IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");
	
		
		/// <summary>
		/// Add
		/// </summary>
		public int Add(PRINOVIO_QA prinoVio_QA)
		{
			// Full insert: all seventeen columns are bound one to one from the model, so the
			// caller supplies QA_ID, DeleteMark and the counters.
			StringBuilder strSql = new StringBuilder();
			strSql.Append("INSERT INTO PRINOVIO_QA " );
			strSql.Append("(QA_ID,QA_Title,QA_Content,QA_TypeId,QA_TypeName,QA_UserID,QA_UserName,QA_CreateDate,QA_Explain,QA_Take,QA_FaceUserName,QA_FaceUserId,QA_OtherId,QA_OtherName,QA_Order,QA_Count,DeleteMark) VALUES " );
			strSql.Append("(@QA_ID,@QA_Title,@QA_Content,@QA_TypeId,@QA_TypeName,@QA_UserID,@QA_UserName,@QA_CreateDate,@QA_Explain,@QA_Take,@QA_FaceUserName,@QA_FaceUserId,@QA_OtherId,@QA_OtherName,@QA_Order,@QA_Count,@DeleteMark)"); 
            SqlParam[] paras = new[]{
            new SqlParam("@QA_ID",prinoVio_QA.QA_ID),new SqlParam("@QA_Title",prinoVio_QA.QA_Title),new SqlParam("@QA_Content",prinoVio_QA.QA_Content),new SqlParam("@QA_TypeId",prinoVio_QA.QA_TypeId),new SqlParam("@QA_TypeName",prinoVio_QA.QA_TypeName),new SqlParam("@QA_UserID",prinoVio_QA.QA_UserID),new SqlParam("@QA_UserName",prinoVio_QA.QA_UserName),new SqlParam("@QA_CreateDate",prinoVio_QA.QA_CreateDate),new SqlParam("@QA_Explain",prinoVio_QA.QA_Explain),new SqlParam("@QA_Take",prinoVio_QA.QA_Take),new SqlParam("@QA_FaceUserName",prinoVio_QA.QA_FaceUserName),new SqlParam("@QA_FaceUserId",prinoVio_QA.QA_FaceUserId),new SqlParam("@QA_OtherId",prinoVio_QA.QA_OtherId),new SqlParam("@QA_OtherName",prinoVio_QA.QA_OtherName),new SqlParam("@QA_Order",prinoVio_QA.QA_Order),new SqlParam("@QA_Count",prinoVio_QA.QA_Count),new SqlParam("@DeleteMark",prinoVio_QA.DeleteMark)};
            return idb.ExecuteBySql(strSql, paras);
		}

        /// <summary>
        /// AddQaInfo
        /// </summary>
        public int AddQaInfo(PRINOVIO_QA prinoVio_QA)
        {
            // Shorter insert: only id, title, content, type, author, date and deletemark are
            // written, and the remaining columns are left unset by this statement.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_QA ");
			strSql.Append("(QA_ID,QA_Title,QA_Content,QA_TypeId,QA_TypeName,QA_UserID,QA_UserName,QA_CreateDate,deletemark) VALUES ");
			strSql.Append("(@QA_ID,@QA_Title,@QA_Content,@QA_TypeId,@QA_TypeName,@QA_UserID,@QA_UserName,@QA_CreateDate,@deletemark)");
            SqlParam[] paras = new[]{
            new SqlParam("@QA_ID",prinoVio_QA.QA_ID),new SqlParam("@QA_Title",prinoVio_QA.QA_Title),new SqlParam("@QA_Content",prinoVio_QA.QA_Content),new SqlParam("@QA_TypeId",prinoVio_QA.QA_TypeId),new SqlParam("@QA_TypeName",prinoVio_QA.QA_TypeName),new SqlParam("@QA_UserID",prinoVio_QA.QA_UserID),new SqlParam("@QA_UserName",prinoVio_QA.QA_UserName),new SqlParam("@QA_CreateDate",prinoVio_QA.QA_CreateDate),new SqlParam("@deletemark",prinoVio_QA.DeleteMark)};
            return idb.ExecuteBySql(strSql, paras);
        }
		
		/// <summary>
		/// Update
		/// </summary>
		public int Update(PRINOVIO_QA prinoVio_QA)
		{
			// Changes only title, content, type and deletemark by QA_ID; author, dates, QA_Take
			// and counters stay as stored, and setting DeleteMark away from 1 hides the row from
			// the DeleteMark=1 reads.
			StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE PRINOVIO_QA SET QA_Title=@QA_Title,QA_Content=@QA_Content,QA_TypeId=@QA_TypeId,QA_TypeName=@QA_TypeName,deletemark=@deletemark WHERE QA_ID=@QA_ID ");  
             SqlParam[] paras = new[]{
             new SqlParam("@QA_ID",prinoVio_QA.QA_ID),new SqlParam("@QA_Title",prinoVio_QA.QA_Title),new SqlParam("@QA_Content",prinoVio_QA.QA_Content),new SqlParam("@QA_TypeId",prinoVio_QA.QA_TypeId),new SqlParam("@QA_TypeName",prinoVio_QA.QA_TypeName),new SqlParam("@deletemark",prinoVio_QA.DeleteMark)};
			return idb.ExecuteBySql(strSql, paras);
		}
		
		/// <summary>
		/// Delete
		/// </summary>
		public int Delete(string qA_ID)
		{
			// Removes the row outright whatever its DeleteMark, unlike Update, which can only hide
			// it.
			StringBuilder strSql = new StringBuilder();
			strSql.Append("DELETE PRINOVIO_QA WHERE 1=1  AND QA_ID=@QA_ID " );SqlParam[] paras = new[]{new SqlParam("@QA_ID",qA_ID)};
			return idb.ExecuteBySql(strSql,paras);
		}

		/// <summary>
		/// UpdateTake
		/// </summary>
		public int UpdateTake(string qaid)
		{
			// Marks the question with QA_Take='1'; a null id is replaced by an empty string before
			// binding.
			StringBuilder strsql = new StringBuilder();
			strsql.Append("Update PRINOVIO_QA set QA_Take='1' where QA_ID=@QA_ID");
			SqlParam[] paras = new[]{new SqlParam("@QA_ID",qaid ?? "")};
			return idb.ExecuteBySql(strsql, paras);

		}
		
		/// <summary>
		/// Details
		/// </summary>
		public  PRINOVIO_QA GetByKey(string qA_ID)
		{
			// Only DeleteMark=1 rows match, so a row still at DeleteMark=2 returns null here just
			// like a missing id.
			StringBuilder strSql = new StringBuilder();
			strSql.Append("SELECT  QA_ID,QA_Title,QA_Content,QA_TypeId,QA_TypeName,QA_UserID,QA_UserName,QA_CreateDate,QA_Explain,QA_Take,QA_FaceUserName,QA_FaceUserId,QA_OtherId,QA_OtherName,QA_Order,QA_Count,DeleteMark FROM PRINOVIO_QA WHERE DeleteMark=1 "); 
			strSql.Append(" AND QA_ID=@QA_ID ");  
			SqlParam[] paras = new[]{
			new SqlParam("@QA_ID",qA_ID)			};
			IList list= idb.GetDataListBySQL<PRINOVIO_QA>(strSql, paras, "", "", 300);
			if (list.Count>0)
			{
				// QA_ID is the lookup key, so only the first mapped row is used.
				return (PRINOVIO_QA)list[0];
			}
			return null;
		}


		/// <summary>
		/// 更改问题数量
		/// </summary>
        public int UpdateQAByCount(PRINOVIO_QA qa)
		{
			// Writes the QA_Count value carried by the model; any counting is left to the caller.
			StringBuilder strSql = new StringBuilder();
			strSql.Append("Update  PRINOVIO_QA set QA_Count=@QA_Count where QA_ID=@QA_ID");
			SqlParam[] paras = new[]{new SqlParam("@QA_Count",qa.QA_Count),new SqlParam("@QA_ID",qa.QA_ID)};
			return idb.ExecuteBySql(strSql, paras);

		}
		/// <summary>
		/// GetAll
		/// </summary>
		public IList GetAll()
		{
			// Unpaged list of visible questions, oldest first by QA_CreateDate.
			StringBuilder strSql = new StringBuilder();
			strSql.Append("SELECT  QA_ID,QA_Title,QA_Content,QA_TypeId,QA_TypeName,QA_UserID,QA_UserName,QA_CreateDate,QA_Explain,QA_Take,QA_FaceUserName,QA_FaceUserId,QA_OtherId,QA_OtherName,QA_Order,QA_Count,DeleteMark FROM PRINOVIO_QA WHERE DeleteMark=1 order by QA_CreateDate");
			
			return idb.GetDataListBySQL<PRINOVIO_QA>(strSql, "", "", 300);
		}

		/// <summary>
		/// GetCheck
		/// </summary>
		public System.Collections.Generic.List<PRINOVIO_QA> GetCheck()
		{
			StringBuilder strSql = new StringBuilder();
			// Rows at DeleteMark=2 are the ones QA_Check later moves to 1; this query has no ORDER
			// BY.
			strSql.Append("SELECT  QA_ID,QA_Title,QA_Content,QA_TypeId,QA_TypeName,QA_UserID,QA_UserName,QA_CreateDate,QA_Explain,QA_Take,QA_FaceUserName,QA_FaceUserId,QA_OtherId,QA_OtherName,QA_Order,QA_Count,DeleteMark FROM PRINOVIO_QA WHERE DeleteMark=2 ");

			return idb.GetDataListBySQL<PRINOVIO_QA>(strSql, "", "", 300);
		}
	

	
		/// <summary>
		/// 根据查询获取GetAllPage
		/// </summary>
		public DataTable GetAllPage(string sqlwhere, string order,  int PageIndex, int PageSize, ref int count)
		{
			 // Empty parameter array because every condition arrives in sqlwhere; the sort column
			 // comes from order and the direction is fixed to desc.
			 SqlParam[] paras = new SqlParam[]{};
			// The [count] column counts every PRINOVIO_QADetail row for the question with no
			// deletemark filter, whereas QA_COUNT is the stored counter that UpdateQAByCount sets.
			string sql = "select QA_ID,QA_title,QA_UserName,QA_CreateDate,QA_TypeName,(select count(*) from PRINOVIO_QADetail where PRINOVIO_QADetail.QA_ID=PRINOVIO_QA.QA_ID) as [count],QA_COUNT  from PRINOVIO_QA where DeleteMark=1  "+sqlwhere+"";
			return idb.GetPageList(sql, paras, order, "desc",PageIndex, PageSize, ref count, "", "", 300 );
		}
		/// <summary>
		/// GetAll
		/// </summary>
        public System.Collections.Generic.List<PRINOVIO_QA> GetAll(string sqlwhere, string orderfile, string ordertype, int Pageindex, int Pagesize, ref int count)
		{
            // For each visible question, LastUserName and LastDataTime come from its newest live
            // detail row by QADetail_CrateDate, and LastCount counts its live detail rows.
            string sql = "select *,(select top 1 QADetail_UserName from PRINOVIO_QADetail where QA_ID=PRINOVIO_QA.QA_ID and deletemark=1 order by QADetail_CrateDate desc) as LastUserName,(select top 1 QADetail_CrateDate from PRINOVIO_QADetail where QA_ID=PRINOVIO_QA.QA_ID and deletemark=1 order by QADetail_CrateDate desc) as LastDataTime,(select count(*) from PRINOVIO_QADetail where QA_ID=PRINOVIO_QA.QA_ID and deletemark=1) as LastCount  from PRINOVIO_QA where deletemark=1 "+sqlwhere+"";
            // Sort column and direction are chosen by the caller; count is passed by ref straight
            // through to GetPageList.
            return idb.GetPageList<PRINOVIO_QA>(sql, null, orderfile, ordertype, Pageindex, Pagesize, ref count, "", "", 300);
		}

		/// <summary>
		/// GetAll
		/// </summary>
		public IList GetAll(int size,string sqlwhere)
		{
            StringBuilder strSql = new StringBuilder();
            // size is concatenated into TOP, so 5 gives "select top 5 *"; the query adds no ORDER
            // BY, so the caller's sqlwhere must supply one if the order matters.
            strSql.Append("select top "+size+" *,(select top 1 QADetail_UserName from PRINOVIO_QADetail where QA_ID=PRINOVIO_QA.QA_ID and deletemark=1 order by QADetail_CrateDate desc) as LastUserName,(select top 1 QADetail_CrateDate from PRINOVIO_QADetail where QA_ID=PRINOVIO_QA.QA_ID and deletemark=1 order by QADetail_CrateDate desc) as LastDataTime,(select count(*) from PRINOVIO_QADetail where QA_ID=PRINOVIO_QA.QA_ID and deletemark=1) as LastCount from PRINOVIO_QA where deletemark=1 "+sqlwhere+"");

			return idb.GetDataListBySQL<PRINOVIO_QA>(strSql, "", "", 300);
		}
		
		/// <summary>
		/// GetCount
		/// </summary>
		public int GetCount(string sqlwhere)
		{
			StringBuilder strSql = new StringBuilder();
			// sqlwhere is appended with no space after deletemark=1, so it must start with one,
			// e.g. " AND QA_TypeId=3".
			strSql.Append("select count(1) from PRINOVIO_QA where deletemark=1"+sqlwhere+"");

			// The single scalar from count(1) is converted to int.
			return Convert.ToInt32(idb.GetObjectValue(strSql, "", ""));
		}

		/// <summary>
		/// QA_Check
		/// </summary>
		public int QA_Check(string Id)
		{
			StringBuilder strSql = new StringBuilder();
			// Setting DeleteMark to 1 makes a row listed by GetCheck visible to GetByKey and the
			// other DeleteMark=1 queries.
			strSql.Append("Update  PRINOVIO_QA set DeleteMark=1 where QA_ID=@QA_ID");
			SqlParam[] paras = new[]{new SqlParam("@QA_ID",Id ?? "")};
			return idb.ExecuteBySql(strSql, paras);
		}

		/// <summary>
		/// GetAll
		/// </summary>
		public IList GetAll(string size)
		{
			int top;
			// If size does not parse, top stays 0 and the query is "select top 0", which returns
			// no rows.
			int.TryParse(size, out top);
			StringBuilder strSql = new StringBuilder();
			strSql.Append("select top " + top + " * from PRINOVIO_QA where deletemark=1 order by QA_CreateDate");
			// Unlike the other list calls, this one passes a non-empty pair of strings built from
			// the raw size, e.g. "10" gives "ADOTKS_QAGetAll10" for both.
			return idb.GetDataListBySQL<PRINOVIO_QA>(strSql, "ADOTKS_QAGetAll" + size + "", "ADOTKS_QAGetAll" + size + "", 300);
		}

        /// <summary>
        /// 获取问题列表
        /// </summary>
        public System.Collections.Generic.List<PRINOVIO_QA> GetPageAll(string sqlwhere,string OrderFile,string OrderType,int pageIndex,int pageSize,ref int count)
		{

            StringBuilder strSql = new StringBuilder();
            // Adds only LastCount, the number of live detail rows, to each visible question;
            // sorting and paging come from OrderFile, OrderType, pageIndex and pageSize.
            strSql.Append("select *,(select count(*) from PRINOVIO_QADetail where deletemark=1 and PRINOVIO_QADetail.QA_ID =PRINOVIO_QA.QA_ID) as LastCount  from PRINOVIO_QA where DeleteMark=1 " + sqlwhere + "");
            return idb.GetPageList<PRINOVIO_QA>(strSql.ToString(), null, OrderFile, OrderType, pageIndex, pageSize, ref count, "", "", 300);
		}

		/// <summary>
		/// GetTopSize
		/// </summary>
		public IList GetTopSize(int size, string sqlwhere)
		{
			StringBuilder strSql = new StringBuilder();
			// As in GetCount, sqlwhere follows deletemark=1 directly and must begin with a space;
			// with no ORDER BY here, which top rows come back depends on sqlwhere.
			strSql.Append("select top "+size+" * from PRINOVIO_QA where deletemark=1"+sqlwhere+"");

			return idb.GetDataListBySQL<PRINOVIO_QA>(strSql, "", "", 300);
		}

		
	}
}
