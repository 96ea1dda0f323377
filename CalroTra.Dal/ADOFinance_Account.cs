/*
 * Maps rows of the Finance_Account table to Finance_Account models and back, keyed by Account_ID.
 * Each method assembles its SQL text, binds model properties or arguments as SqlParam values, and
 * passes them to the single idb helper. The helper returns an affected-row count for writes, or a
 * list of mapped objects for reads. GetByKey, GetAll and GetByOrderID only see rows whose
 * DeleteMark equals 1, while Update, Delete and the paged query do not test that column. Paging is
 * left to the helper, which is asked to order by Account_Date descending and to report the total
 * through a ref argument.
 */
using System.Text;
using System.Data.SqlClient;
using System.Collections;
using RM.Common.DotNetCode;
using RM.DataBase;
using RM.DataBase.DataBase.SqlServer;  
using CalroTra.Models;
namespace CalroTra.Dal
{
	public class ADOFinance_Account
	{
		/// <summary>
		/// 增加 Finance_Account
		/// </summary>
        public int Add(Finance_Account finance_Account)
		{
			StringBuilder strSql=new StringBuilder();
			// Writes all thirteen listed columns, including Account_Code. DeleteMark is not among
			// the inserted columns.
			strSql.Append("INSERT INTO Finance_Account (Account_ID,Account_Code,Account_Type,Account_Cash,Account_POS,Account_VIP,Account_OrderID,Member_ID,UserID,UserName,Account_Date,Account_Explain,Account_State) VALUES (@Account_ID,@Account_Code,@Account_Type,@Account_Cash,@Account_POS,@Account_VIP,@Account_OrderID,@Member_ID,@UserID,@UserName,@Account_Date,@Account_Explain,@Account_State)");


			  SqlParam[] parameters =
						{
							new SqlParam("@Account_ID",finance_Account.Account_ID),
										  new SqlParam("@Account_Code",finance_Account.Account_Code),
										  new SqlParam("@Account_Type",finance_Account.Account_Type),
										  new SqlParam("@Account_Cash",finance_Account.Account_Cash),
										  new SqlParam("@Account_POS",finance_Account.Account_POS),
										  new SqlParam("@Account_VIP",finance_Account.Account_VIP),
										  new SqlParam("@Account_OrderID",finance_Account.Account_OrderID),
										  new SqlParam("@Member_ID",finance_Account.Member_ID),
										  new SqlParam("@UserID",finance_Account.UserID),
										  new SqlParam("@UserName",finance_Account.UserName),
										  new SqlParam("@Account_Date",finance_Account.Account_Date),
										  new SqlParam("@Account_Explain",finance_Account.Account_Explain),
										  new SqlParam("@Account_State",finance_Account.Account_State)};

			return idb.ExecuteBySql(strSql,parameters);
		}
		public int addAcount(Finance_Account finance_Account)
		{
			StringBuilder strSql=new StringBuilder();
			// Same insert as Add except Account_Code is left out of both the column list and the
			// parameters, so twelve values are bound. The table decides what Account_Code holds
			// for the new row.
			strSql.Append("INSERT INTO Finance_Account (Account_ID,Account_Type,Account_Cash,Account_POS,Account_VIP,Account_OrderID,Member_ID,UserID,UserName,Account_Date,Account_Explain,Account_State) VALUES (@Account_ID,@Account_Type,@Account_Cash,@Account_POS,@Account_VIP,@Account_OrderID,@Member_ID,@UserID,@UserName,@Account_Date,@Account_Explain,@Account_State)");
			  SqlParam[] parameters =
						{
										  new SqlParam("@Account_ID",finance_Account.Account_ID),
										  new SqlParam("@Account_Type",finance_Account.Account_Type),
										  new SqlParam("@Account_Cash",finance_Account.Account_Cash),
										  new SqlParam("@Account_POS",finance_Account.Account_POS),
										  new SqlParam("@Account_VIP",finance_Account.Account_VIP),
										  new SqlParam("@Account_OrderID",finance_Account.Account_OrderID),
										  new SqlParam("@Member_ID",finance_Account.Member_ID),
										  new SqlParam("@UserID",finance_Account.UserID),
										  new SqlParam("@UserName",finance_Account.UserName),
										  new SqlParam("@Account_Date",finance_Account.Account_Date),
										  new SqlParam("@Account_Explain",finance_Account.Account_Explain),
										  new SqlParam("@Account_State",finance_Account.Account_State)};


			return idb.ExecuteBySql(strSql,parameters);
		}
		/// <summary>
		/// 修改 Finance_Account
		/// </summary> 
        public int Update(Finance_Account finance_Account)
	{
	   StringBuilder strSql = new StringBuilder();
	   // Account_ID appears in SET and in WHERE through one parameter, so the row keeps its key.
	   // The other twelve columns are overwritten from the model in a single statement.
	   strSql.Append("UPDATE Finance_Account SET " +
			  "Account_ID=@Account_ID," +
			  "Account_Code=@Account_Code," +
			  "Account_Type=@Account_Type," +
			  "Account_Cash=@Account_Cash," +
			  "Account_POS=@Account_POS," +
			  "Account_VIP=@Account_VIP," +
			  "Account_OrderID=@Account_OrderID," +
			  "Member_ID=@Member_ID," +
			  "UserID=@UserID," +
			  "UserName=@UserName," +
			  "Account_Date=@Account_Date," +
			  "Account_Explain=@Account_Explain," +
			  "Account_State=@Account_State"+
	          " WHERE 1=1 AND Account_ID=@Account_ID ");

	   SqlParam[] parameters =
				{
							 new SqlParam("@Account_ID",finance_Account.Account_ID),
										 new SqlParam("@Account_Code",finance_Account.Account_Code),
										 new SqlParam("@Account_Type",finance_Account.Account_Type),
										 new SqlParam("@Account_Cash",finance_Account.Account_Cash),
										 new SqlParam("@Account_POS",finance_Account.Account_POS),
										 new SqlParam("@Account_VIP",finance_Account.Account_VIP),
										 new SqlParam("@Account_OrderID",finance_Account.Account_OrderID),
										 new SqlParam("@Member_ID",finance_Account.Member_ID),
										 new SqlParam("@UserID",finance_Account.UserID),
										 new SqlParam("@UserName",finance_Account.UserName),
										 new SqlParam("@Account_Date",finance_Account.Account_Date),
										 new SqlParam("@Account_Explain",finance_Account.Account_Explain),
										 new SqlParam("@Account_State",finance_Account.Account_State)};
          
           return idb.ExecuteBySql(strSql,parameters);

	}
		/// <summary>
		/// 删除 Finance_Account
		/// </summary>
		public int Delete(string account_ID)
		{
			StringBuilder strSql=new StringBuilder();
            // Matches on Account_ID alone, so a row is removed whatever its DeleteMark value,
            // including rows that GetByKey and GetAll do not return.
            strSql.Append("DELETE Finance_Account WHERE 1=1  AND Account_ID=@Account_ID ");    
			SqlParam[] parameters = 
						{
							new SqlParam("@Account_ID",account_ID)};


			return idb.ExecuteBySql(strSql,parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Finance_Account  GetByKey(string account_ID)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("SELECT  ");
			strSql.Append(" Account_ID,Account_Code,Account_Type,Account_Cash,Account_POS,Account_VIP,Account_OrderID,Member_ID,UserID,UserName,Account_Date,Account_Explain,Account_State ");
			strSql.Append(" FROM Finance_Account ");
			// Only rows with DeleteMark=1 match, so a row with any other DeleteMark value returns
			// null, exactly as a missing row does.
			strSql.Append(" WHERE DeleteMark=1  AND Account_ID=@Account_ID ");
			SqlParam[] parameters = 
			    {
					new SqlParam("@Account_ID",account_ID)
				};

			IList ls = idb.GetDataListBySQL<Finance_Account>(strSql,parameters);
			// When more than one row matches, the first row the helper lists is returned and the
			// rest are dropped.
			if(ls.Count>0)
			{  return (Finance_Account)ls[0];  }
			else
			{return null;}
			
		}

		/// <summary>
		/// 得到全部对象实体
		/// </summary>
		public IList GetAll()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("SELECT  ");
			strSql.Append(" Account_ID,Account_Code,Account_Type,Account_Cash,Account_POS,Account_VIP,Account_OrderID,Member_ID,UserID,UserName,Account_Date,Account_Explain,Account_State ");
			strSql.Append(" FROM Finance_Account ");
			// Lists only rows marked DeleteMark=1; rows with any other value are left out.
			strSql.Append(" WHERE DeleteMark=1 ");
		 
			return idb.GetDataListBySQL<Finance_Account>(strSql);
		 
		}
		/// <summary>
		/// Any member filter has to come in sqlwhere, which is placed as text directly after WHERE
		/// and forms the whole predicate, for example "Member_ID='5' AND Account_State=1". It is
		/// not parameterised and no DeleteMark test is added.
		/// </summary>
		public IList GetFinance_AccountByMemberID(int pageindex, int pagesize, string sqlwhere, ref int count)
		{
			string strsql = "select * from Finance_Account WHERE  " + sqlwhere;
			// No SqlParam values are bound. pageindex and pagesize select the slice, and count is
			// passed by ref so the helper can report the total number of matches.
			return idb.GetPageList<Finance_Account>(strsql, null, "Account_Date", "DESC", pageindex, pagesize, ref count);
		}
	
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Finance_Account  GetByOrderID(string Account_OrderID)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("SELECT  ");
			strSql.Append(" Account_ID,Account_Code,Account_Type,Account_Cash,Account_POS,Account_VIP,Account_OrderID,Member_ID,UserID,UserName,Account_Date,Account_Explain,Account_State ");
			strSql.Append(" FROM Finance_Account ");
			// Searches by Account_OrderID instead of the key, again only among DeleteMark=1 rows.
			// If several accounts share an order ID, only the first is returned.
			strSql.Append(" WHERE DeleteMark=1  AND Account_OrderID=@Account_OrderID ");
			SqlParam[] parameters = 
			    {
					new SqlParam("@Account_OrderID",Account_OrderID)
				};

			IList ls = idb.GetDataListBySQL<Finance_Account>(strSql,parameters);
			if(ls.Count>0)
			{  return (Finance_Account)ls[0];  }
			else
			{return null;}		
		}

		/// <summary>
		/// Each instance builds its own helper, and all of that instance's methods use it.
		/// </summary>
		private IDbHelper idb = new SqlServerHelper("");
	}
}
