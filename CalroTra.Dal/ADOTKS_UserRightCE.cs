/*
 * Reads and writes PRINOVIO_UserRightCE rows that link a User_ID to a CEId, each with a Status and
 * a deletemark flag. All statements run through the instance's helper. Add records Status and
 * Update leaves it as stored. Delete removes rows by user and status together, not by the URC_ID
 * key that Update and GetByKey use.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using RM.DataBase.DataBase.SqlServer;
using RM.Common.DotNetCode;
using RM.DataBase;
namespace CalroTra.Dal
{
public class ADOTKS_UserRightCE
{
 	IDbHelper idb = new SqlServerHelper("");
	//插入一条记录
	public int Add(CalroTra.Models.PRINOVIO_UserRightCE prinoVio_UserRightCE)
	{
		StringBuilder strSql = new StringBuilder();
		// Status is written only by this insert; later updates keep whatever value is stored here.
		strSql.Append("INSERT INTO PRINOVIO_UserRightCE (URC_ID,User_ID,CEId,deletemark,Status) VALUES (@URC_ID,@User_ID,@CEId,@deletemark,@Status)");
		SqlParam[] parm = 	{ 
					new SqlParam("@URC_ID",prinoVio_UserRightCE.URC_ID),
					new SqlParam("@User_ID",prinoVio_UserRightCE.User_ID),
					new SqlParam("@CEId",prinoVio_UserRightCE.CEId),
                    new SqlParam("@Status",prinoVio_UserRightCE.Status),
					new SqlParam("@deletemark",prinoVio_UserRightCE.Deletemark)
				};
		return idb.ExecuteBySql(strSql,parm);
	}
	
	
	//更新一条记录
	public int Update(CalroTra.Models.PRINOVIO_UserRightCE prinoVio_UserRightCE)
	{
		StringBuilder strSql = new StringBuilder();
		// Status is not in the SET list, so it keeps its inserted value, while URC_ID both keys
		// the row and is rewritten unchanged.
		strSql.Append("UPDATE PRINOVIO_UserRightCE SET URC_ID=@URC_ID,User_ID=@User_ID,CEId=@CEId,deletemark=@deletemark WHERE 1=1 AND URC_ID=@URC_ID ");
		SqlParam[] parm = 	{ 
					new SqlParam("@URC_ID",prinoVio_UserRightCE.URC_ID),
					new SqlParam("@User_ID",prinoVio_UserRightCE.User_ID),
					new SqlParam("@CEId",prinoVio_UserRightCE.CEId),
					new SqlParam("@deletemark",prinoVio_UserRightCE.Deletemark)
				};
		return idb.ExecuteBySql(strSql,parm);
	}
	
	//删除一条记录
	public int Delete( string User_ID,int Status )
	{
		StringBuilder strSql = new StringBuilder();
		// Every row of the user with the given Status is removed; User_ID "u1" with Status 1
		// deletes all of u1's Status 1 rows and leaves u1's rows with other Status values.
		strSql.Append("DELETE PRINOVIO_UserRightCE WHERE  User_ID=@User_ID and Status=@Status ");
		SqlParam[] parm=	{ 
            new SqlParam("@Status",Status),
				new SqlParam("@User_ID",User_ID)			};
		
			return idb.ExecuteBySql(strSql,parm);       
	}
	
	//查询主键获取一条记录
	public CalroTra.Models.PRINOVIO_UserRightCE GetByKey( string uRC_ID)
	{
		StringBuilder strSql = new StringBuilder();
		strSql.Append("SELECT  URC_ID,User_ID,CEId,deletemark,Status FROM PRINOVIO_UserRightCE WHERE DeleteMark=1  AND URC_ID=@URC_ID ");
		SqlParam[] parm=	{ 
				new SqlParam("@URC_ID",uRC_ID)			};
		IList list = idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_UserRightCE>(strSql, parm);
		// The first row with DeleteMark=1 is returned, or null when the key has no such row.
		if (list.Count > 0)
        {
            return (CalroTra.Models.PRINOVIO_UserRightCE)list[0];
        }
        return null;
	}
	
	//获取所有记录列表
	public IList GetAll()
	{
	      StringBuilder strSql = new StringBuilder();
        strSql.Append("SELECT  URC_ID,User_ID,CEId,deletemark,Status FROM PRINOVIO_UserRightCE WHERE DeleteMark=1 ");
        return idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_UserRightCE>(strSql);
	}
	
	//根据条件获取列表
	public List<CalroTra.Models.PRINOVIO_UserRightCE> GetAll(string sqlwhere)
	{
	      StringBuilder strSql = new StringBuilder();
        // No DeleteMark filter is added here, and sqlwhere must begin with a connector such as
        // AND, since it follows "WHERE 1=1 " directly; an empty string returns every row.
        strSql.Append("SELECT  * FROM PRINOVIO_UserRightCE WHERE 1=1 " + sqlwhere);
        return idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_UserRightCE>(strSql);
	}
}
}
