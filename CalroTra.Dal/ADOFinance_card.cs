/*
 * Reads and writes rows of the Finance_card table through one SqlServerHelper, building each SQL
 * statement in a StringBuilder and binding values as named SqlParam entries. Add, Update, Delete
 * and UpdateCardMoney return the count from ExecuteBySql, while the lookups either map rows onto
 * Finance_card objects or hand back a DataTable. GetByKey and GetAll only see rows with
 * DeleteMark=1; GetMaxCard, GetCardNum and GetIDandPwdbyEndTime do not filter on it.
 * UpdateCardMoney sets Card_EndTime to -1, the exact value GetIDandPwdbyEndTime excludes with its
 * Card_EndTime > -1 test, so a card updated that way stops matching that query.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Data;
using CalroTra.Models;
using RM.Common.DotNetCode;
using RM.DataBase;
using RM.Common.DotNetBean;
using RM.DataBase.DataBase.SqlServer;



namespace  CalroTra.Dal
{   /// <summary>
	/// Finance_cardservice 数据访问层
	/// </summary>
    public class ADOFinance_card
	{
	   	#region 私有变量
		
		 //用来链接数据的连接对象
        private IDbHelper idb = new SqlServerHelper("");
		#endregion
		#region  添加一条记录
		/// <summary>
		/// 添加一条记录
		/// </summary>
		public int Add(Finance_card finance_card)
		{
		   StringBuilder strSql=new StringBuilder();
		   // Values bind by parameter name, so the order of the SqlParam entries below does not
		   // have to follow this column list.
		   strSql.Append("INSERT INTO Finance_card (Card_BatchNum,Card_ID,Card_Pwd,Card_MarkCount,Card_EndTime,Card_Money) VALUES (@Card_BatchNum,@Card_ID,@Card_Pwd,@Card_MarkCount,@Card_EndTime,@Card_Money)");
		   SqlParam[] parameters ={	   
			new SqlParam("@Card_BatchNum", finance_card.Card_BatchNum),				
			new SqlParam("@Card_ID", finance_card.Card_ID),				
			new SqlParam("@Card_Pwd", finance_card.Card_Pwd),				
			new SqlParam("@Card_MarkCount", finance_card.Card_MarkCount),				
			new SqlParam("@Card_EndTime", finance_card.Card_EndTime),		
			new SqlParam("@Card_Money", finance_card.Card_Money)								
		   };
           return  idb.ExecuteBySql(strSql, parameters);
        }
		#endregion
        
        #region  修改一条数据
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Finance_card finance_card)
		{
            StringBuilder strSql = new StringBuilder();
			strSql.Append("UPDATE Finance_card ");
			strSql.Append("SET ");
			strSql.Append("Card_BatchNum=@Card_BatchNum,");
			strSql.Append("Card_ID=@Card_ID,");
			strSql.Append("Card_Pwd=@Card_Pwd,");
			strSql.Append("Card_MarkCount=@Card_MarkCount,");
			strSql.Append("Card_EndTime=@Card_EndTime,");
			strSql.Append("Card_Money=@Card_Money ");
			// Card_ID is both a SET column and the WHERE key, so the row is found by the incoming
			// Card_ID and that column is rewritten with the same value; a card's ID cannot be
			// changed through this method.
			strSql.Append("WHERE Card_ID=@Card_ID ");
			SqlParam[] parameters = {					
			 new SqlParam("@Card_BatchNum",finance_card.Card_BatchNum),				
			 new SqlParam("@Card_ID",finance_card.Card_ID),				
			 new SqlParam("@Card_Pwd",finance_card.Card_Pwd),				
			 new SqlParam("@Card_MarkCount",finance_card.Card_MarkCount),				
			 new SqlParam("@Card_EndTime",finance_card.Card_EndTime),				
			 new SqlParam("@Card_Money",finance_card.Card_Money)
		};
            return idb.ExecuteBySql(strSql, parameters);
		}
		#endregion

		#region  删除一条数据
		/// <summary>
		/// 删除一条数据
		/// </summary>
        public int Delete(string card_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // Removes the row outright rather than changing DeleteMark; the 1=1 term does not
            // affect which rows match, and the result is 0 when no card has that ID.
            strSql.Append("DELETE Finance_card WHERE 1=1  AND Card_ID=@Card_ID ");
            SqlParam[] parameters = { new SqlParam("@Card_ID", card_ID) };
            return idb.ExecuteBySql(strSql, parameters);
        }
		#endregion
	
		#region  根据主键获取一个实体
		/// <summary>
		/// 根据主键获取一个实体
		/// </summary>
		public Finance_card GetByKey(string card_ID )
		{
             StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  Card_BatchNum,Card_ID,Card_Pwd,Card_MarkCount,Card_EndTime,Card_Money FROM Finance_card WHERE DeleteMark=1  AND Card_ID=@Card_ID ");
            SqlParam[] parameters = {new SqlParam("@Card_ID", card_ID) };
            // The row must also carry DeleteMark=1, so a card stored with any other mark comes
            // back as null; when rows are found only the first is returned.
            IList list = idb.GetDataListBySQL<Finance_card>(strSql, parameters, "","", 300);
            if (list.Count > 0)
            {
                return (Finance_card)list[0];
            }
            else
            {
                return null;
            }
		}
		#endregion

		#region  获取所有记录
		/// <summary>
		/// Returns every card with DeleteMark=1 as Finance_card objects; no ORDER BY is given, so
		/// row order is up to the database.
		/// </summary>
		public IList GetAll()
		{
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  Card_BatchNum,Card_ID,Card_Pwd,Card_MarkCount,Card_EndTime,Card_Money ");
            strSql.Append("FROM Finance_card WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<Finance_card>(strSql,"", "", 300); ;
		}
        public int GetMaxCard()
        {
            StringBuilder strSql = new StringBuilder();
            // MAX over an empty table gives SQL NULL, which arrives as DBNull and becomes 0 below;
            // otherwise the value goes through Convert.ToInt32, so a largest batch number of 17
            // returns 17.
            strSql.Append("select Max(Card_BatchNum) from Finance_card");
            object num = idb.GetObjectValue(strSql, "", "");
            if (num is DBNull)
            {
                return 0;
            }
            else return Convert.ToInt32(num);
        }
        public string GetCardNum(string Card_BatchNum)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select Card_BatchNum from Finance_card where Card_BatchNum=@Card_BatchNum");
            SqlParam[] parameters = { new SqlParam("@Card_BatchNum", Card_BatchNum) };
            DataTable dt = idb.GetDataTableBySQL(strSql, parameters, "", "", 300);
            if (dt != null && dt.Rows.Count > 0)
            {
                // Echoes the batch number back when at least one card carries it and returns an
                // empty string otherwise; concatenating with "" also turns a DBNull cell into an
                // empty string.
                return dt.Rows[0][0] + "";
            }
            return "";
        }

        public DataTable GetIDandPwdbyEndTime(string loginID, string loginpwd)
        {
            StringBuilder strSql = new StringBuilder();
            // ID and password must both match and Card_EndTime must be above -1, so a card that
            // UpdateCardMoney has already stamped with -1 yields an empty table.
            strSql.Append("SELECT * FROM Finance_card WHERE  Card_ID=@Card_ID and Card_Pwd=@Card_Pwd and Card_EndTime > -1 ");
           
            SqlParam[] parameters ={
					new SqlParam("@Card_ID",loginID),
        			new SqlParam("@Card_Pwd",loginpwd)
        	};
            return idb.GetDataTableBySQL(strSql, parameters,"","", 300);
        }

        public int UpdateCardMoney(int money,string id)
        {
            StringBuilder strSql = new StringBuilder();
            // Sets Card_Money and Card_EndTime in one statement; the -1 end time takes the card
            // out of GetIDandPwdbyEndTime's results.
            strSql.Append("update Finance_card set Card_Money='" + money + "',Card_EndTime='-1' where Card_ID=@Card_ID");
            SqlParam[] parameters = { new SqlParam("@Card_ID", id) };
             return idb.ExecuteBySql(strSql, parameters);
        }
		#endregion
    }
}
