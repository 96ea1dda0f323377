/*
 * Maps PRINOVIO_Skin rows to and from the database through one shared IDbHelper field. Each method
 * builds a parameterized SQL statement in a StringBuilder and hands it, with its SqlParam array,
 * to that helper. Add, Update and Delete pass the helper's integer result straight back. GetByKey
 * and GetAll read PRINOVIO_Skin lists and only see rows whose DeleteMark is 1.
 */
using System.Collections;
using System.Collections.Generic;
using RM.DataBase;
using RM.DataBase.DataBase.SqlServer;
using RM.Common.DotNetCode;
using System.Text;

namespace CalroTra.Dal
{
	/// <summary>
    /// 皮肤表
	/// </summary>
	public class ADOTKS_Skin 
	{
		private IDbHelper idb = new SqlServerHelper("");//注意：构造方法的参数写数据库链接字符串的KEY，如果不写则取默认的连接字符串。

/// <summary>
///Add
/// </summary>
public int Add(PRINOVIO_Skin prinoVio_Skin)
{
var sqlBuilder = new StringBuilder();
sqlBuilder.Append("INSERT INTO PRINOVIO_Skin (Skin_ID,Skin_Uname,Skin_Name,SortIndex,Createdate,deletemark) VALUES (@Skin_ID,@Skin_Uname,@Skin_Name,@SortIndex,@Createdate,@deletemark)");
SqlParam[] param ={
					new SqlParam("@Skin_ID",prinoVio_Skin.Skin_ID),
					new SqlParam("@Skin_Uname",prinoVio_Skin.Skin_Uname),
					new SqlParam("@Skin_Name",prinoVio_Skin.Skin_Name),
					new SqlParam("@SortIndex",prinoVio_Skin.SortIndex),
					new SqlParam("@Createdate",prinoVio_Skin.Createdate),
					new SqlParam("@deletemark",prinoVio_Skin.Deletemark)				};
return idb.ExecuteBySql(sqlBuilder,param);
}

/// <summary>
///Update
/// </summary>
public int Update(PRINOVIO_Skin prinoVio_Skin)
{
var sqlBuilder = new StringBuilder();
// Skin_ID is assigned and matched with the same parameter, so the key never changes, and an entity
// whose Skin_ID matches no row updates nothing.
sqlBuilder.Append(@"UPDATE PRINOVIO_Skin SET Skin_ID=@Skin_ID,Skin_Uname=@Skin_Uname,Skin_Name=@Skin_Name,SortIndex=@SortIndex,Createdate=@Createdate,deletemark=@deletemark WHERE 1=1  AND Skin_ID=@Skin_ID ");
SqlParam[] param ={
					new SqlParam("@Skin_ID",prinoVio_Skin.Skin_ID),
					new SqlParam("@Skin_Uname",prinoVio_Skin.Skin_Uname),
					new SqlParam("@Skin_Name",prinoVio_Skin.Skin_Name),
					new SqlParam("@SortIndex",prinoVio_Skin.SortIndex),
					new SqlParam("@Createdate",prinoVio_Skin.Createdate),
					new SqlParam("@deletemark",prinoVio_Skin.Deletemark)				};
return idb.ExecuteBySql(sqlBuilder,param);
}

/// <summary>
///Delete
/// </summary>
public int Delete(string skin_ID)
{
var sqlBuilder = new StringBuilder();
// The row is removed outright rather than having deletemark changed, so rows that the reads
// already hide are deleted too.
sqlBuilder.Append(@"DELETE PRINOVIO_Skin WHERE 1=1  AND Skin_ID=@Skin_ID ");
SqlParam[] param ={
					new SqlParam("@Skin_ID",skin_ID)		};
return idb.ExecuteBySql(sqlBuilder,param);
}

/// <summary>
///GetByKey
/// </summary>
public PRINOVIO_Skin GetByKey(string skin_ID)
{
var sqlBuilder = new StringBuilder();
// A row that exists but has any deletemark other than 1 makes this return null, just like a
// missing key.
sqlBuilder.Append(@"SELECT  Skin_ID,Skin_Uname,Skin_Name,SortIndex,Createdate,deletemark FROM PRINOVIO_Skin WHERE DeleteMark=1  AND Skin_ID=@Skin_ID ");
SqlParam[] param ={
					new SqlParam("@Skin_ID",skin_ID)		};
var list =idb.GetDataListBySQL<PRINOVIO_Skin>(sqlBuilder, param);
// If several rows share the key, only the first one in the list is returned.
if(list.Count>0)
{
  return (PRINOVIO_Skin )list[0];
}
else
{
  return null;
}
}

/// <summary>
///GetAll
/// </summary>
public IList GetAll()
{
var sqlBuilder = new StringBuilder();
// Uses the helper overload without a parameter array, since the query takes no parameters.
sqlBuilder.Append("SELECT  Skin_ID,Skin_Uname,Skin_Name,SortIndex,Createdate,deletemark FROM PRINOVIO_Skin WHERE DeleteMark=1 ");
return idb.GetDataListBySQL<PRINOVIO_Skin>(sqlBuilder);
}
	}
}
