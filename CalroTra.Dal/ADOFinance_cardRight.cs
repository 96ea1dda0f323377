/*
 * Stores and reads Finance_cardRight rows through one IDbHelper per instance. Each method writes
 * SQL into a StringBuilder, binds @-named parameters from the model or key, and passes both to the
 * helper. Insert, update and delete go through ExecuteBySql, whose int result is returned; reads
 * go through GetDataListBySQL, mapped onto the Finance_cardRight model. The methods share only the
 * helper field and need no set call order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using RM.DataBase.DataBase.SqlServer;
using RM.Common.DotNetCode;
using RM.DataBase;
namespace CalroTra.Dal
{
public class ADOFinance_cardRight
{
 	IDbHelper idb = new SqlServerHelper("");
	//插入一条记录
	public int Add(CalroTra.Models.Finance_cardRight finance_cardRight)
	{
		StringBuilder strSql = new StringBuilder();
		// All five columns are written from the model, so Card_Rid comes from the caller rather
		// than being generated here.
		strSql.Append("INSERT INTO Finance_cardRight (Card_Rid,Othid,OthName,Card_BatchNum,OthDis) VALUES (@Card_Rid,@Othid,@OthName,@Card_BatchNum,@OthDis)");
		SqlParam[] parm = 	{ 
					new SqlParam("@Card_Rid",finance_cardRight.Card_Rid),
					new SqlParam("@Othid",finance_cardRight.Othid),
					new SqlParam("@OthName",finance_cardRight.OthName),
					new SqlParam("@Card_BatchNum",finance_cardRight.Card_BatchNum),
					new SqlParam("@OthDis",finance_cardRight.OthDis)
				};
		return idb.ExecuteBySql(strSql,parm);
	}
	
	
	//更新一条记录
	public int Update(CalroTra.Models.Finance_cardRight finance_cardRight)
	{
		StringBuilder strSql = new StringBuilder();
		// The row is found by Card_Rid, and Card_Rid is also set to that same value, so this
		// method never changes a record's key.
		strSql.Append("UPDATE Finance_cardRight SET Card_Rid=@Card_Rid,Othid=@Othid,OthName=@OthName,Card_BatchNum=@Card_BatchNum,OthDis=@OthDis WHERE 1=1 AND Card_Rid=@Card_Rid ");
		SqlParam[] parm = 	{ 
					new SqlParam("@Card_Rid",finance_cardRight.Card_Rid),
					new SqlParam("@Othid",finance_cardRight.Othid),
					new SqlParam("@OthName",finance_cardRight.OthName),
					new SqlParam("@Card_BatchNum",finance_cardRight.Card_BatchNum),
					new SqlParam("@OthDis",finance_cardRight.OthDis)
				};
		return idb.ExecuteBySql(strSql,parm);
	}
	
	//删除一条记录
	public int Delete( string card_Rid)
	{
		StringBuilder strSql = new StringBuilder();
		strSql.Append("DELETE Finance_cardRight WHERE 1=1  AND Card_Rid=@Card_Rid ");
		SqlParam[] parm=	{ 
				new SqlParam("@Card_Rid",card_Rid)			};
		
			return idb.ExecuteBySql(strSql,parm);       
	}
	
	//查询主键获取一条记录
	public CalroTra.Models.Finance_cardRight GetByKey( string card_Rid)
	{
		StringBuilder strSql = new StringBuilder();
		// Only rows with DeleteMark=1 are found here, whereas the parameterless GetAll below has
		// no DeleteMark filter.
		strSql.Append("SELECT  Card_Rid,Othid,OthName,Card_BatchNum,OthDis FROM Finance_cardRight WHERE DeleteMark=1  AND Card_Rid=@Card_Rid ");
		SqlParam[] parm=	{ 
				new SqlParam("@Card_Rid",card_Rid)			};
		IList list = idb.GetDataListBySQL<CalroTra.Models.Finance_cardRight>(strSql, parm);
		// The first mapped row is returned; with no match the result is null, so callers must
		// check for it.
		if (list.Count > 0)
        {
            return (CalroTra.Models.Finance_cardRight)list[0];
        }
        return null;
	}
	
	//获取所有记录列表
	public IList GetAll()
	{
	      StringBuilder strSql = new StringBuilder();
        strSql.Append("SELECT  Card_Rid,Othid,OthName,Card_BatchNum,OthDis FROM Finance_cardRight  ");
        return idb.GetDataListBySQL<CalroTra.Models.Finance_cardRight>(strSql);
	}
	
	//根据条件获取列表
	public List<CalroTra.Models.Finance_cardRight> GetAll(string sqlwhere)
	{
	      StringBuilder strSql = new StringBuilder();
        // sqlwhere is appended right after "where 1=1 ", so it must start with a connector such as
        // " AND ..."; an empty string returns every row.
        strSql.Append("select * from Finance_cardRight where 1=1  " + sqlwhere);
        return idb.GetDataListBySQL<CalroTra.Models.Finance_cardRight>(strSql);
	}
}
}
