/*
 * Reads and writes the Member_Main table through a single IDbHelper held by each instance. Every
 * method builds its SQL in a StringBuilder and passes values as named SqlParam objects instead of
 * joining them into the text. Add and Update bind all 29 columns from a Member_Main object, and
 * Delete removes by Member_ID; all three return the int from ExecuteBySql. GetByKey and GetAll
 * turn each returned DataRow into a new Member_Main and skip DBNull columns. MemberLogin returns
 * its DataTable as it comes, without mapping it to objects.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using RM.DataBase;
using RM.Common.DotNetCode;
using GARMEREL.Member.Models;
using System.Collections.Generic;

namespace GARMEREL.Member.DAL
{
	/// <summary>
	/// 数据层:会员主表
	/// </summary>
	public class ADOMember_Main
	{
		/// <summary>
		/// Created once per ADOMember_Main instance with an empty string as its only argument, and
		/// shared by every method of that instance.
		/// </summary>
		private IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");
		public ADOMember_Main()
		{ }
		#region  BasicMethod



		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(GARMEREL.Member.Models.Member_Main member_Main)
		{
			// The column list and the VALUES placeholder list must keep the same count (29 each)
			// and the same order. A new column needs an entry in both, a matching SqlParam below
			// and a property on Member_Main.
			StringBuilder strSql = new StringBuilder();
			strSql.Append("INSERT INTO Member_Main (");
			strSql.Append("Member_ID,Member_CODE,Member_Name,PYSimple,Member_ICID,Member_PWD,Member_DATE,Member_Birthday,Member_SEX,Member_PIN,Member_Add,Member_Phone1,Member_Phone2,Member_Email,UserID,UserName,Member_SourceID,Member_Source,DeleteMark,LastPostName,LastPostTime,ReCount,NextReplyDate,VIPLastDate,FIN_BillCount,FIN_ConsumedMoney,FIN_Discount,FIN_DiscountMoney,FIN_AvailableMoney)");
			strSql.Append(" VALUES (");
			strSql.Append("@Member_ID,@Member_CODE,@Member_Name,@PYSimple,@Member_ICID,@Member_PWD,@Member_DATE,@Member_Birthday,@Member_SEX,@Member_PIN,@Member_Add,@Member_Phone1,@Member_Phone2,@Member_Email,@UserID,@UserName,@Member_SourceID,@Member_Source,@DeleteMark,@LastPostName,@LastPostTime,@ReCount,@NextReplyDate,@VIPLastDate,@FIN_BillCount,@FIN_ConsumedMoney,@FIN_Discount,@FIN_DiscountMoney,@FIN_AvailableMoney)");

			// Each SqlParam name must match a placeholder exactly. Unset properties are passed
			// with their defaults as they stand: null for strings, 0 for numbers and
			// DateTime.MinValue for dates.
			SqlParam[] param ={	new SqlParam("@Member_ID",member_Main.Member_ID),	new SqlParam("@Member_CODE",member_Main.Member_CODE),	new SqlParam("@Member_Name",member_Main.Member_Name),	new SqlParam("@PYSimple",member_Main.PYSimple),	new SqlParam("@Member_ICID",member_Main.Member_ICID),	new SqlParam("@Member_PWD",member_Main.Member_PWD),	new SqlParam("@Member_DATE",member_Main.Member_DATE),	new SqlParam("@Member_Birthday",member_Main.Member_Birthday),	new SqlParam("@Member_SEX",member_Main.Member_SEX),	new SqlParam("@Member_PIN",member_Main.Member_PIN),	new SqlParam("@Member_Add",member_Main.Member_Add),	new SqlParam("@Member_Phone1",member_Main.Member_Phone1),	new SqlParam("@Member_Phone2",member_Main.Member_Phone2),	new SqlParam("@Member_Email",member_Main.Member_Email),	new SqlParam("@UserID",member_Main.UserID),	new SqlParam("@UserName",member_Main.UserName),	new SqlParam("@Member_SourceID",member_Main.Member_SourceID),	new SqlParam("@Member_Source",member_Main.Member_Source),	new SqlParam("@DeleteMark",member_Main.DeleteMark),	new SqlParam("@LastPostName",member_Main.LastPostName),	new SqlParam("@LastPostTime",member_Main.LastPostTime),	new SqlParam("@ReCount",member_Main.ReCount),	new SqlParam("@NextReplyDate",member_Main.NextReplyDate),	new SqlParam("@VIPLastDate",member_Main.VIPLastDate),	new SqlParam("@FIN_BillCount",member_Main.FIN_BillCount),	new SqlParam("@FIN_ConsumedMoney",member_Main.FIN_ConsumedMoney),	new SqlParam("@FIN_Discount",member_Main.FIN_Discount),	new SqlParam("@FIN_DiscountMoney",member_Main.FIN_DiscountMoney),	new SqlParam("@FIN_AvailableMoney",member_Main.FIN_AvailableMoney)};
			// Returns the int from ExecuteBySql directly; there is no try/catch in this method.
			return idb.ExecuteBySql(strSql, param);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(GARMEREL.Member.Models.Member_Main member_Main)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("UPDATE Member_Main SET ");
			
			// Sets every column, including Member_ID itself, from the object. A property the
			// caller never set therefore overwrites the stored value with its default. For
			// example, an object built with only Member_ID and Member_Name would write 0 into
			// FIN_AvailableMoney, so a partial change needs the full record, such as one loaded
			// through GetByKey.
			strSql.Append("Member_ID=@Member_ID,Member_CODE=@Member_CODE,Member_Name=@Member_Name,PYSimple=@PYSimple,Member_ICID=@Member_ICID,Member_PWD=@Member_PWD,Member_DATE=@Member_DATE,Member_Birthday=@Member_Birthday,Member_SEX=@Member_SEX,Member_PIN=@Member_PIN,Member_Add=@Member_Add,Member_Phone1=@Member_Phone1,Member_Phone2=@Member_Phone2,Member_Email=@Member_Email,UserID=@UserID,UserName=@UserName,Member_SourceID=@Member_SourceID,Member_Source=@Member_Source,DeleteMark=@DeleteMark,LastPostName=@LastPostName,LastPostTime=@LastPostTime,ReCount=@ReCount,NextReplyDate=@NextReplyDate,VIPLastDate=@VIPLastDate,FIN_BillCount=@FIN_BillCount,FIN_ConsumedMoney=@FIN_ConsumedMoney,FIN_Discount=@FIN_Discount,FIN_DiscountMoney=@FIN_DiscountMoney,FIN_AvailableMoney=@FIN_AvailableMoney");
			// The single @Member_ID parameter both assigns the key and selects the row, so Update
			// cannot move a record to a new key. If no row has that key, nothing changes. WHERE
			// 1=1 is always true and only serves as a prefix for the AND conditions.
			strSql.Append(" WHERE 1=1  AND Member_ID=@Member_ID ");
		
			SqlParam[] param ={	new SqlParam("@Member_ID",member_Main.Member_ID),	new SqlParam("@Member_CODE",member_Main.Member_CODE),	new SqlParam("@Member_Name",member_Main.Member_Name),	new SqlParam("@PYSimple",member_Main.PYSimple),	new SqlParam("@Member_ICID",member_Main.Member_ICID),	new SqlParam("@Member_PWD",member_Main.Member_PWD),	new SqlParam("@Member_DATE",member_Main.Member_DATE),	new SqlParam("@Member_Birthday",member_Main.Member_Birthday),	new SqlParam("@Member_SEX",member_Main.Member_SEX),	new SqlParam("@Member_PIN",member_Main.Member_PIN),	new SqlParam("@Member_Add",member_Main.Member_Add),	new SqlParam("@Member_Phone1",member_Main.Member_Phone1),	new SqlParam("@Member_Phone2",member_Main.Member_Phone2),	new SqlParam("@Member_Email",member_Main.Member_Email),	new SqlParam("@UserID",member_Main.UserID),	new SqlParam("@UserName",member_Main.UserName),	new SqlParam("@Member_SourceID",member_Main.Member_SourceID),	new SqlParam("@Member_Source",member_Main.Member_Source),	new SqlParam("@DeleteMark",member_Main.DeleteMark),	new SqlParam("@LastPostName",member_Main.LastPostName),	new SqlParam("@LastPostTime",member_Main.LastPostTime),	new SqlParam("@ReCount",member_Main.ReCount),	new SqlParam("@NextReplyDate",member_Main.NextReplyDate),	new SqlParam("@VIPLastDate",member_Main.VIPLastDate),	new SqlParam("@FIN_BillCount",member_Main.FIN_BillCount),	new SqlParam("@FIN_ConsumedMoney",member_Main.FIN_ConsumedMoney),	new SqlParam("@FIN_Discount",member_Main.FIN_Discount),	new SqlParam("@FIN_DiscountMoney",member_Main.FIN_DiscountMoney),	new SqlParam("@FIN_AvailableMoney",member_Main.FIN_AvailableMoney)};
			return idb.ExecuteBySql(strSql, param);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(string member_ID)
		{
			System.Text.StringBuilder strSql = new System.Text.StringBuilder();
			// Removes the row outright and does not touch DeleteMark. A member_ID that matches no
			// row changes nothing.
			strSql.Append("DELETE Member_Main");
			strSql.Append(" WHERE 1=1  AND Member_ID=@Member_ID ");
			SqlParam[] param ={ new SqlParam("@Member_ID", member_ID) };
			return idb.ExecuteBySql(strSql, param);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public List<GARMEREL.Member.Models.Member_Main> GetByKey(string member_ID)
		{
           System.Text.StringBuilder strSql = new System.Text.StringBuilder();
			// Returns a list rather than a single object. The list is empty when no row has that
			// Member_ID and holds one item per row if the column has duplicates.
			List<GARMEREL.Member.Models.Member_Main> result = new List<Models.Member_Main>();
			// The column list here must stay in step with the loop below. The loop reads dataRow
			// by column name, and DataRow throws on a name that is not in the result.
			strSql.Append("SELECT  Member_ID,Member_CODE,Member_Name,PYSimple,Member_ICID,Member_PWD,Member_DATE,Member_Birthday,Member_SEX,Member_PIN,Member_Add,Member_Phone1,Member_Phone2,Member_Email,UserID,UserName,Member_SourceID,Member_Source,DeleteMark,LastPostName,LastPostTime,ReCount,NextReplyDate,VIPLastDate,FIN_BillCount,FIN_ConsumedMoney,FIN_Discount,FIN_DiscountMoney,FIN_AvailableMoney FROM Member_Main");
			strSql.Append(" WHERE 1=1  AND Member_ID=@Member_ID ");
			SqlParam[] param ={ new SqlParam("@Member_ID", member_ID) };
			DataTable data = idb.GetDataTableBySQL(strSql, param, "", "", 300);
			foreach (DataRow dataRow in data.Rows)
            {
				GARMEREL.Member.Models.Member_Main member_Main = new Models.Member_Main();
				// A column is copied only when it is not DBNull, so a NULL column leaves the
				// property at its default. For example, a NULL Member_Birthday reads back as
				// DateTime.MinValue and a NULL FIN_BillCount as 0.
				if (dataRow["Member_ID"] != DBNull.Value) member_Main.Member_ID = Convert.ToString(dataRow["Member_ID"]);
				if (dataRow["Member_CODE"] != DBNull.Value) member_Main.Member_CODE = Convert.ToString(dataRow["Member_CODE"]);
				if (dataRow["Member_Name"] != DBNull.Value) member_Main.Member_Name = Convert.ToString(dataRow["Member_Name"]);
				if (dataRow["PYSimple"] != DBNull.Value) member_Main.PYSimple = Convert.ToString(dataRow["PYSimple"]);
				if (dataRow["Member_ICID"] != DBNull.Value) member_Main.Member_ICID = Convert.ToString(dataRow["Member_ICID"]);
				if (dataRow["Member_PWD"] != DBNull.Value) member_Main.Member_PWD = Convert.ToString(dataRow["Member_PWD"]);
				if (dataRow["Member_DATE"] != DBNull.Value) member_Main.Member_DATE = Convert.ToDateTime(dataRow["Member_DATE"]);
				if (dataRow["Member_Birthday"] != DBNull.Value) member_Main.Member_Birthday = Convert.ToDateTime(dataRow["Member_Birthday"]);
				if (dataRow["Member_SEX"] != DBNull.Value) member_Main.Member_SEX = Convert.ToInt32(dataRow["Member_SEX"]);
				if (dataRow["Member_PIN"] != DBNull.Value) member_Main.Member_PIN = Convert.ToString(dataRow["Member_PIN"]);
				if (dataRow["Member_Add"] != DBNull.Value) member_Main.Member_Add = Convert.ToString(dataRow["Member_Add"]);
				if (dataRow["Member_Phone1"] != DBNull.Value) member_Main.Member_Phone1 = Convert.ToString(dataRow["Member_Phone1"]);
				if (dataRow["Member_Phone2"] != DBNull.Value) member_Main.Member_Phone2 = Convert.ToString(dataRow["Member_Phone2"]);
				if (dataRow["Member_Email"] != DBNull.Value) member_Main.Member_Email = Convert.ToString(dataRow["Member_Email"]);
				if (dataRow["UserID"] != DBNull.Value) member_Main.UserID = Convert.ToString(dataRow["UserID"]);
				if (dataRow["UserName"] != DBNull.Value) member_Main.UserName = Convert.ToString(dataRow["UserName"]);
				if (dataRow["Member_SourceID"] != DBNull.Value) member_Main.Member_SourceID = Convert.ToString(dataRow["Member_SourceID"]);
				if (dataRow["Member_Source"] != DBNull.Value) member_Main.Member_Source = Convert.ToString(dataRow["Member_Source"]);
				if (dataRow["DeleteMark"] != DBNull.Value) member_Main.DeleteMark = Convert.ToInt32(dataRow["DeleteMark"]);
				if (dataRow["LastPostName"] != DBNull.Value) member_Main.LastPostName = Convert.ToString(dataRow["LastPostName"]);
				if (dataRow["LastPostTime"] != DBNull.Value) member_Main.LastPostTime = Convert.ToDateTime(dataRow["LastPostTime"]);
				if (dataRow["ReCount"] != DBNull.Value) member_Main.ReCount = Convert.ToInt32(dataRow["ReCount"]);
				if (dataRow["NextReplyDate"] != DBNull.Value) member_Main.NextReplyDate = Convert.ToDateTime(dataRow["NextReplyDate"]);
				if (dataRow["VIPLastDate"] != DBNull.Value) member_Main.VIPLastDate = Convert.ToDateTime(dataRow["VIPLastDate"]);
				if (dataRow["FIN_BillCount"] != DBNull.Value) member_Main.FIN_BillCount = Convert.ToInt32(dataRow["FIN_BillCount"]);
				if (dataRow["FIN_ConsumedMoney"] != DBNull.Value) member_Main.FIN_ConsumedMoney = Convert.ToDouble(dataRow["FIN_ConsumedMoney"]);
				// Convert.ToSingle keeps the nearest float, so a stored 0.85 is held as about
				// 0.8500000238 once it is widened back to double.
				if (dataRow["FIN_Discount"] != DBNull.Value) member_Main.FIN_Discount = Convert.ToSingle(dataRow["FIN_Discount"]);
				if (dataRow["FIN_DiscountMoney"] != DBNull.Value) member_Main.FIN_DiscountMoney = Convert.ToDouble(dataRow["FIN_DiscountMoney"]);
				if (dataRow["FIN_AvailableMoney"] != DBNull.Value) member_Main.FIN_AvailableMoney = Convert.ToDouble(dataRow["FIN_AvailableMoney"]);
				// A new object is created for each row, so the list entries never share state.
				result.Add(member_Main);
			}
			return result;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<GARMEREL.Member.Models.Member_Main> GetAll()
		{
			StringBuilder strSql = new StringBuilder();
			List<GARMEREL.Member.Models.Member_Main> result = new List<Models.Member_Main>();
			// Has no WHERE clause, so every row comes back whatever its DeleteMark. The call below
			// therefore uses the overload that takes no parameters.
			strSql.Append("SELECT  Member_ID,Member_CODE,Member_Name,PYSimple,Member_ICID,Member_PWD,Member_DATE,Member_Birthday,Member_SEX,Member_PIN,Member_Add,Member_Phone1,Member_Phone2,Member_Email,UserID,UserName,Member_SourceID,Member_Source,DeleteMark,LastPostName,LastPostTime,ReCount,NextReplyDate,VIPLastDate,FIN_BillCount,FIN_ConsumedMoney,FIN_Discount,FIN_DiscountMoney,FIN_AvailableMoney FROM Member_Main ");			
			DataTable data = idb.GetDataTableBySQL(strSql, "", "", 300);
			foreach (DataRow dataRow in data.Rows)
			{
				// Same mapping as GetByKey, field for field. A change to a column or conversion in
				// one loop has to be repeated in the other, or the two methods will fill objects
				// differently.
				GARMEREL.Member.Models.Member_Main member_Main = new Models.Member_Main();
				if (dataRow["Member_ID"] != DBNull.Value) member_Main.Member_ID = Convert.ToString(dataRow["Member_ID"]);
				if (dataRow["Member_CODE"] != DBNull.Value) member_Main.Member_CODE = Convert.ToString(dataRow["Member_CODE"]);
				if (dataRow["Member_Name"] != DBNull.Value) member_Main.Member_Name = Convert.ToString(dataRow["Member_Name"]);
				if (dataRow["PYSimple"] != DBNull.Value) member_Main.PYSimple = Convert.ToString(dataRow["PYSimple"]);
				if (dataRow["Member_ICID"] != DBNull.Value) member_Main.Member_ICID = Convert.ToString(dataRow["Member_ICID"]);
				if (dataRow["Member_PWD"] != DBNull.Value) member_Main.Member_PWD = Convert.ToString(dataRow["Member_PWD"]);
				if (dataRow["Member_DATE"] != DBNull.Value) member_Main.Member_DATE = Convert.ToDateTime(dataRow["Member_DATE"]);
				if (dataRow["Member_Birthday"] != DBNull.Value) member_Main.Member_Birthday = Convert.ToDateTime(dataRow["Member_Birthday"]);
				if (dataRow["Member_SEX"] != DBNull.Value) member_Main.Member_SEX = Convert.ToInt32(dataRow["Member_SEX"]);
				if (dataRow["Member_PIN"] != DBNull.Value) member_Main.Member_PIN = Convert.ToString(dataRow["Member_PIN"]);
				if (dataRow["Member_Add"] != DBNull.Value) member_Main.Member_Add = Convert.ToString(dataRow["Member_Add"]);
				if (dataRow["Member_Phone1"] != DBNull.Value) member_Main.Member_Phone1 = Convert.ToString(dataRow["Member_Phone1"]);
				if (dataRow["Member_Phone2"] != DBNull.Value) member_Main.Member_Phone2 = Convert.ToString(dataRow["Member_Phone2"]);
				if (dataRow["Member_Email"] != DBNull.Value) member_Main.Member_Email = Convert.ToString(dataRow["Member_Email"]);
				if (dataRow["UserID"] != DBNull.Value) member_Main.UserID = Convert.ToString(dataRow["UserID"]);
				if (dataRow["UserName"] != DBNull.Value) member_Main.UserName = Convert.ToString(dataRow["UserName"]);
				if (dataRow["Member_SourceID"] != DBNull.Value) member_Main.Member_SourceID = Convert.ToString(dataRow["Member_SourceID"]);
				if (dataRow["Member_Source"] != DBNull.Value) member_Main.Member_Source = Convert.ToString(dataRow["Member_Source"]);
				if (dataRow["DeleteMark"] != DBNull.Value) member_Main.DeleteMark = Convert.ToInt32(dataRow["DeleteMark"]);
				if (dataRow["LastPostName"] != DBNull.Value) member_Main.LastPostName = Convert.ToString(dataRow["LastPostName"]);
				if (dataRow["LastPostTime"] != DBNull.Value) member_Main.LastPostTime = Convert.ToDateTime(dataRow["LastPostTime"]);
				if (dataRow["ReCount"] != DBNull.Value) member_Main.ReCount = Convert.ToInt32(dataRow["ReCount"]);
				if (dataRow["NextReplyDate"] != DBNull.Value) member_Main.NextReplyDate = Convert.ToDateTime(dataRow["NextReplyDate"]);
				if (dataRow["VIPLastDate"] != DBNull.Value) member_Main.VIPLastDate = Convert.ToDateTime(dataRow["VIPLastDate"]);
				if (dataRow["FIN_BillCount"] != DBNull.Value) member_Main.FIN_BillCount = Convert.ToInt32(dataRow["FIN_BillCount"]);
				if (dataRow["FIN_ConsumedMoney"] != DBNull.Value) member_Main.FIN_ConsumedMoney = Convert.ToDouble(dataRow["FIN_ConsumedMoney"]);
				if (dataRow["FIN_Discount"] != DBNull.Value) member_Main.FIN_Discount = Convert.ToSingle(dataRow["FIN_Discount"]);
				if (dataRow["FIN_DiscountMoney"] != DBNull.Value) member_Main.FIN_DiscountMoney = Convert.ToDouble(dataRow["FIN_DiscountMoney"]);
				if (dataRow["FIN_AvailableMoney"] != DBNull.Value) member_Main.FIN_AvailableMoney = Convert.ToDouble(dataRow["FIN_AvailableMoney"]);
				result.Add(member_Main);
			}
			return result;
		}

		/// <summary>
		/// 会员登录
		/// </summary>
		public DataTable MemberLogin(string name,string pwd)
		{
			StringBuilder strSql = new StringBuilder();
			// Also selects Member_State, a column that Member_Main has no property for. The
			// DataTable is returned without mapping, so callers read these six columns by name.
			strSql.Append("Select Member_ID,Member_CODE,Member_Name,Member_PWD,Member_State,DeleteMark from Member_Main where ");
			// The name argument is matched against Member_CODE, not Member_Name, and pwd against
			// Member_PWD; both are bound as parameters, not placed in the text.
			strSql.Append("Member_CODE=@User_Account ");
			strSql.Append("and Member_PWD=@User_Pwd ");
            // Excludes rows whose DeleteMark is 0. Rows where it is NULL are excluded too, because
            // NULL != 0 is not true in SQL. This filter sits only in the login query.
            strSql.Append("and DeleteMark!=0");
            // The parameter names @User_Account and @User_Pwd differ from the column names, but
            // they must match the placeholders in the text above or the query fails.
            SqlParam[] param ={
				new SqlParam("@User_Account",name),
				new SqlParam("@User_Pwd",pwd)
			};
			// Uses the same helper call as GetByKey, with the same trailing arguments; several
			// matching rows all come back in the one table.
			return idb.GetDataTableBySQL(strSql, param, "", "", 300);
		}
		#endregion  BasicMethod
        #region ExtensionMethod

        #endregion  ExtensionMethod
    }
}
