/*
 * Reads and writes rows of the Base_pwdRetriev table, mapping each row to a Base_pwdRetriev model
 * that is identified by namemd. Each method builds its SQL text, binds any inputs as named
 * SqlParam values, and hands both to the shared idb helper. The helper returns an affected-row
 * count for writes, or a list of mapped objects for reads. Nothing is kept between calls except
 * that one helper.
 */
using System.Text;
using System.Data.SqlClient;
using System.Collections;
using RM.Common.DotNetCode;
using RM.DataBase;
using RM.DataBase.DataBase.SqlServer;
using CalroTra.Models;

public class ADOBase_pwdRetriev
{
	/// <summary>
	/// 增加 Base_pwdRetriev
	/// </summary>
	public int Add(Base_pwdRetriev base_pwdRetriev)
	{
		StringBuilder strSql=new StringBuilder();
		strSql.Append("INSERT INTO Base_pwdRetriev (namemd,useremail,useraccount,retriveDate,effectime) VALUES (@namemd,@useremail,@useraccount,@retriveDate,@effectime)");

		SqlParam[] parameters =
					{
						new SqlParam("@namemd",base_pwdRetriev.Namemd),
						new SqlParam("@useremail",base_pwdRetriev.Useremail),
						new SqlParam("@useraccount",base_pwdRetriev.Useraccount),
						new SqlParam("@retriveDate",base_pwdRetriev.RetriveDate),
						new SqlParam("@effectime",base_pwdRetriev.Effectime)};


		// The count from ExecuteBySql is passed straight back to the caller.
		return idb.ExecuteBySql(strSql,parameters);
	}
	/// <summary>
	/// 修改 Base_pwdRetriev
	/// </summary> 
	public int Update(Base_pwdRetriev base_pwdRetriev)
{
   StringBuilder strSql = new StringBuilder();
   // namemd is both a SET column and the WHERE key, and both use the same @namemd value, so the
   // key never changes. The other four columns are overwritten on every row whose namemd matches.
   strSql.Append("UPDATE Base_pwdRetriev SET " +
		"namemd=@namemd," +
		"useremail=@useremail," +
		"useraccount=@useraccount," +
		"retriveDate=@retriveDate," +
		"effectime=@effectime" +
        " WHERE 1=1 AND namemd=@namemd ");

   SqlParam[] parameters =
			{
						new SqlParam("@namemd",base_pwdRetriev.Namemd),
						new SqlParam("@useremail",base_pwdRetriev.Useremail),
						new SqlParam("@useraccount",base_pwdRetriev.Useraccount),
						new SqlParam("@retriveDate",base_pwdRetriev.RetriveDate),
						new SqlParam("@effectime",base_pwdRetriev.Effectime)};

      return idb.ExecuteBySql(strSql,parameters);
}
	/// <summary>
	/// 删除 Base_pwdRetriev
	/// </summary>
	public int Delete(string namemd)
	{			
		StringBuilder strSql=new StringBuilder();
	    // Removes every row with the given namemd, whatever its other columns hold.
	    strSql.Append("DELETE Base_pwdRetriev WHERE 1=1  AND namemd=@namemd ");    
		SqlParam[] parameters = 
					{
						new SqlParam("@namemd",namemd)};
		return idb.ExecuteBySql(strSql,parameters);
	}

	/// <summary>
	/// 得到一个对象实体
	/// </summary>
	public Base_pwdRetriev  GetByKey(string namemd)
	{
		StringBuilder strSql=new StringBuilder();
		strSql.Append("SELECT  ");
		strSql.Append(" namemd,useremail,useraccount,retriveDate,effectime ");
		strSql.Append(" FROM Base_pwdRetriev ");
		strSql.Append(" WHERE namemd=@namemd ");
		SqlParam[] parameters = 
		    {
				new SqlParam("@namemd",namemd)
			};

		IList ls = idb.GetDataListBySQL<Base_pwdRetriev>(strSql,parameters);
		// If several rows share a namemd, only the first mapped row is returned. No match yields
		// null, so callers must check for null.
		if(ls.Count>0)
		{  return (Base_pwdRetriev)ls[0];  }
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
		strSql.Append(" namemd,useremail,useraccount,retriveDate,effectime ");
		strSql.Append(" FROM Base_pwdRetriev ");
		// WHERE 1=1 filters nothing, so every row in the table is listed.
		strSql.Append(" WHERE 1=1 ");
		return idb.GetDataListBySQL<Base_pwdRetriev>(strSql);
	 
	}
	/// <summary>
	///根据条件得到一个对象实体
	/// </summary>
	public Base_pwdRetriev GetBywhere(string sqlwhere)
	{
		StringBuilder strSql = new StringBuilder();
		strSql.Append("SELECT  ");
		strSql.Append(" namemd,useremail,useraccount,retriveDate,effectime ");
		strSql.Append(" FROM Base_pwdRetriev ");
		// sqlwhere is appended as text after "and", with no parameters, so it must be a complete
		// SQL predicate such as "useraccount='abc'". Only the first matching row is returned, or
		// null when none match.
		strSql.Append(" WHERE 1=1 and " + sqlwhere);
		IList ls = idb.GetDataListBySQL<Base_pwdRetriev>(strSql);
		if (ls.Count > 0)
		{ return (Base_pwdRetriev)ls[0]; }
		else
		{ return null; }

	}

	/// <summary>
	/// Created once per instance and used by every method of this class.
	/// </summary>
	private IDbHelper idb = new SqlServerHelper("");
}
