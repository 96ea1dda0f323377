/*
 * Reads and writes rows of the Mall_Other table through the single SqlServerHelper held in the idb
 * field. Each method builds its SQL text in a StringBuilder, binds values as SqlParam entries and
 * hands both to idb, returning whatever int or list idb produces. The reads see only rows whose
 * DeleteMark is 1, while Delete removes the row itself rather than changing DeleteMark.
 */
using System.Collections;
using System.Collections.Generic;
using RM.DataBase;
using RM.Common.DotNetCode;
using System.Text;
using RM.DataBase.DataBase.SqlServer;
using GARMEREL.Member.Models;
using GARMEREL.Member.DAL;

/// <summary>
/// 类ADOMall_Other。
/// </summary>
public class ADOMall_Other
{
    /// <summary>
    /// 插入一条操作。
    /// </summary>
    public int Add(Mall_Other mall_Other)
    {
        StringBuilder strSql = new StringBuilder();
        strSql.Append("INSERT INTO Mall_Other ");
        strSql.Append("(O_type,O_content,DeleteMark,mate,url)");
        strSql.Append(" VALUES ");
        strSql.Append("(@O_type,@O_content,@DeleteMark,@mate,@url)");
        SqlParam[] parameters =
            {
					new SqlParam("@O_type", mall_Other.O_type),
					new SqlParam("@O_content", mall_Other.O_content),
					new SqlParam("@DeleteMark", mall_Other.DeleteMark),
					new SqlParam("@mate", mall_Other.Mate),
					new SqlParam("@url", mall_Other.Url)};
        // O_id is not listed among the inserted columns, so the new row's key is left to the table
        // definition.
        return idb.ExecuteBySql(strSql, parameters);
    }


    /// <summary>
    /// 更新一条记录。
    /// </summary>
    public int Update(Mall_Other mall_Other)
    {
        StringBuilder strSql = new StringBuilder();
        strSql.Append("UPDATE Mall_Other SET ");
        strSql.Append(" O_type=@O_type,");
        strSql.Append(" O_content=@O_content,");
        strSql.Append(" DeleteMark=@DeleteMark,");
        strSql.Append(" mate=@mate,");
        strSql.Append(" url=@url");
        // WHERE 1=1 is always true, so the O_id match that follows alone decides which row
        // changes; an O_id with no row updates nothing.
        strSql.Append(" WHERE 1=1 ");
        strSql.Append(" AND O_id=@O_id ");
        SqlParam[] parameters =
            {	
					new SqlParam("@O_id", mall_Other.O_id),
					new SqlParam("@O_type", mall_Other.O_type),
					new SqlParam("@O_content", mall_Other.O_content),
					new SqlParam("@DeleteMark", mall_Other.DeleteMark),
					new SqlParam("@mate", mall_Other.Mate),
					new SqlParam("@url", mall_Other.Url)};
        return idb.ExecuteBySql(strSql, parameters);
    }

    /// <summary>
    /// 删除一条记录。
    /// </summary>
    public int Delete(int o_id)
    {
        StringBuilder strSql = new StringBuilder();
        // This is a hard delete: the row is removed outright instead of having its DeleteMark
        // changed.
        strSql.Append("DELETE Mall_Other ");
        strSql.Append("WHERE 1=1 ");
        strSql.Append(" AND O_id=@O_id ");
        SqlParam[] parameters =
            {
					new SqlParam("@O_id", o_id)
			};
        return idb.ExecuteBySql(strSql, parameters);
    }

    /// <summary>
    /// 得到一个对象实体。
    /// </summary>
    public Mall_Other GetByKey(int o_id)
    {
        StringBuilder strSql = new StringBuilder();
        strSql.Append("SELECT ");
        strSql.Append(" O_id,O_type,O_content,DeleteMark,mate,url");
        strSql.Append(" FROM Mall_Other ");
        // Only rows with DeleteMark 1 are found, so an existing row with any other DeleteMark
        // value yields null just like a missing key.
        strSql.Append(" WHERE DeleteMark=1 ");
        strSql.Append(" AND O_id=@O_id ");
        SqlParam[] parameters =
            {
					new SqlParam("@O_id", o_id)
			};
        IList li = idb.GetDataListBySQL<Mall_Other>(strSql, parameters);
        if (li.Count > 0)
        {
            return (Mall_Other)li[0];
        }
        return null;
    }
    /// <summary>
    /// 得到列表。
    /// </summary>

    public IList GetAll()
    {
        StringBuilder strSql = new StringBuilder();
        strSql.Append("SELECT ");
        strSql.Append(" O_id,O_type,O_content,DeleteMark,mate,url");
        strSql.Append(" FROM Mall_Other ");
        strSql.Append(" WHERE DeleteMark=1 ");
        return idb.GetDataListBySQL<Mall_Other>(strSql);
    }

    public IList GetAll(string sqlwhere)
    {
        StringBuilder strSql = new StringBuilder();
        strSql.Append("SELECT ");
        strSql.Append(" * ");
        strSql.Append(" FROM Mall_Other ");
        // sqlwhere is appended directly after the DeleteMark condition, so it must start with a
        // connective such as AND; an empty string returns every row with DeleteMark 1.
        strSql.Append(" WHERE DeleteMark=1 " + sqlwhere);
        return idb.GetDataListBySQL<Mall_Other>(strSql);
    }

    public int UpdateUrl(string id, string url)
    {
        StringBuilder str = new StringBuilder();
        // Unlike Update, this changes only the url column. Null arguments are sent as empty
        // strings, and the id is bound as a string against O_id.
        str.Append("Update Mall_Other set url=@url where O_id=@O_id");
        SqlParam[] parameters =
            {
					new SqlParam("@url", url ?? ""),
					new SqlParam("@O_id", id ?? "")
			};
        return idb.ExecuteBySql(str, parameters);
    }

    /// <summary>
    /// One helper instance per ADOMall_Other object, shared by every method of that object.
    /// </summary>
    private IDbHelper idb = new SqlServerHelper();
}
