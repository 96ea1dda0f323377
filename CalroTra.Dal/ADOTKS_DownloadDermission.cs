/*
 * Keeps PRINOVIO_DownloadDermission rows, each linking a DD_CSID to a DD_ClassID with a DD_Type,
 * and counts how far a given user is covered by them. The CRUD methods share one pattern: a
 * parameterized statement built in a StringBuilder and run through a shared IDbHelper, with reads
 * limited to deletemark=1. GetUserDown instead builds a literal query, quoting its two id
 * arguments through EscapeSql. It then counts how many of the user's group, organization, role and
 * user-id links point at a DD_ClassID listed for that DD_CSID.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RM.Common.DotNetCode;
using RM.DataBase.DataBase.SqlServer;
using CalroTra;
using CalroTra.Models;
using System.Data.SqlClient;
using System.Data.OleDb;
using RM.DataBase;
namespace CalroTra.Dal
{
/// <summary>
/// PRINOVIO_DownloadDermission
/// </summary>
public class ADOTKS_DownloadDermission
{
     #region 属性
        /// <summary>
        /// Every query of the instance goes through this one helper, including the scalar query in
        /// GetUserDown.
        /// </summary>
        RM.DataBase.IDbHelper idb = new SqlServerHelper("");
	#endregion

    #region  方法


    /// <summary>
    /// 增加一条数据
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public int Add(PRINOVIO_DownloadDermission prinoVio_DownloadDermission)
    {
        StringBuilder strSql = new StringBuilder();
// The key DD_ID and the deletemark flag both come from the model, so the caller must set them, and
// a row stored with deletemark other than 1 is hidden from GetByKey and both GetAll overloads.
strSql.Append("INSERT INTO PRINOVIO_DownloadDermission (DD_ID,DD_CSID,DD_AttachmentID,DD_ClassID,deletemark,DD_Type,DD_ClassName,DD_Class) VALUES (@DD_ID,@DD_CSID,@DD_AttachmentID,@DD_ClassID,@deletemark,@DD_Type,@DD_ClassName,@DD_Class)");
SqlParam[] parameters = {
         new SqlParam("@DD_ID", prinoVio_DownloadDermission.DD_ID),
         new SqlParam("@DD_CSID", prinoVio_DownloadDermission.DD_CSID),
         new SqlParam("@DD_AttachmentID", prinoVio_DownloadDermission.DD_AttachmentID),
         new SqlParam("@DD_ClassID", prinoVio_DownloadDermission.DD_ClassID),
         new SqlParam("@deletemark", prinoVio_DownloadDermission.Deletemark),
         new SqlParam("@DD_Type", prinoVio_DownloadDermission.DD_Type),
         new SqlParam("@DD_ClassName", prinoVio_DownloadDermission.DD_ClassName),
         new SqlParam("@DD_Class", prinoVio_DownloadDermission.DD_Class)};
        return idb.ExecuteBySql(strSql, parameters);
    }


    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public int Update(PRINOVIO_DownloadDermission prinoVio_DownloadDermission)
    {
        StringBuilder strSql = new StringBuilder();
// Update matches on DD_ID and rewrites all eight columns from the model, DD_CSID included.
strSql.Append("UPDATE PRINOVIO_DownloadDermission SET DD_ID=@DD_ID,DD_CSID=@DD_CSID,DD_AttachmentID=@DD_AttachmentID,DD_ClassID=@DD_ClassID,deletemark=@deletemark,DD_Type=@DD_Type,DD_ClassName=@DD_ClassName,DD_Class=@DD_Class WHERE 1=1  AND DD_ID=@DD_ID ");
SqlParam[] parameters = {
         new SqlParam("@DD_ID", prinoVio_DownloadDermission.DD_ID),
         new SqlParam("@DD_CSID", prinoVio_DownloadDermission.DD_CSID),
         new SqlParam("@DD_AttachmentID", prinoVio_DownloadDermission.DD_AttachmentID),
         new SqlParam("@DD_ClassID", prinoVio_DownloadDermission.DD_ClassID),
         new SqlParam("@deletemark", prinoVio_DownloadDermission.Deletemark),
         new SqlParam("@DD_Type", prinoVio_DownloadDermission.DD_Type),
         new SqlParam("@DD_ClassName", prinoVio_DownloadDermission.DD_ClassName),
         new SqlParam("@DD_Class", prinoVio_DownloadDermission.DD_Class)};
        return idb.ExecuteBySql(strSql, parameters);
    }

    /// <summary>
    /// 删除
    /// </summary>
    public int Delete(string DD_CSID)
    {
        StringBuilder strSql = new StringBuilder();
        // Rows are matched by DD_CSID rather than by the DD_ID key that Update and GetByKey use,
        // so every row sharing that DD_CSID is removed at once.
        strSql.Append("DELETE PRINOVIO_DownloadDermission WHERE 1=1  AND DD_CSID=@DD_CSID ");
        SqlParam[] parameters = { new SqlParam("@DD_CSID", DD_CSID) };
		return idb.ExecuteBySql(strSql,parameters);
    }

    /// <summary>
    /// 得到一个对象
    /// </summary>
    public PRINOVIO_DownloadDermission GetByKey(string dD_ID)
    {
        StringBuilder strSql = new StringBuilder();
        strSql.Append("SELECT  DD_ID,DD_CSID,DD_AttachmentID,DD_ClassID,deletemark,DD_Type,DD_ClassName,DD_Class FROM PRINOVIO_DownloadDermission WHERE DeleteMark=1  AND DD_ID=@DD_ID ");
        SqlParam[] parameters = { new SqlParam("@DD_ID", dD_ID) };
		// If several rows share the DD_ID, the first row returned is used; if none is visible, the
		// result is null.
		IList list = idb.GetDataListBySQL<PRINOVIO_DownloadDermission>(strSql, parameters, "", "", 300);
if(list.Count>0)
		{
		    return (PRINOVIO_DownloadDermission)list[0];
		}
		else
		{
		    return null;
		}
    }


    /// <summary>
    /// 得到一个ILIST列表
    /// </summary>
    public IList GetAll()
    {
        StringBuilder strSql = new StringBuilder();
        strSql.Append("SELECT  DD_ID,DD_CSID,DD_AttachmentID,DD_ClassID,deletemark,DD_Type,DD_ClassName,DD_Class FROM PRINOVIO_DownloadDermission WHERE DeleteMark=1 ");
		return idb.GetDataListBySQL<PRINOVIO_DownloadDermission>(strSql, "", "", 300);
    }
    /// <summary>
    /// 得到一个ILIST列表带参数
    /// </summary>
   public IList GetAll(string sqlwhere)
    {
        StringBuilder strSql = new StringBuilder();
        // sqlwhere is appended after "deletemark=1 " under the same rule as the other filtered
        // reads, so it should start with AND or ORDER BY.
        strSql.Append("select * from PRINOVIO_DownloadDermission where deletemark=1 " + sqlwhere);
        // Unlike the other list reads, this call passes a fixed name and the filter text itself as
        // the two string arguments, where the others pass empty strings.
        return idb.GetDataListBySQL<PRINOVIO_DownloadDermission>(strSql, "ADOTKS_DownloadDermissionGetAll", sqlwhere, 300);
    }

    /// <summary>
    /// The result is 0 when none of the user's links appear among the DD_ClassID values for csid,
    /// and above 0 when at least one does.
    /// </summary>
    public int GetUserDown(string csid,string userid,string type)
    {
        // Escaping happens before the text is built, so a value such as a'b becomes a''b and stays
        // one literal inside its quotes. type is not escaped: it is inserted as SQL, for example
        // "and DD_Type='1'", into each of the four subqueries.
        string csidSql = EscapeSql(csid);
        string useridSql = EscapeSql(userid);
        StringBuilder strSql = new StringBuilder();
        // The four branches are joined with UNION, which drops equal rows. Counts of 1, 1, 0 and 0
        // therefore become the two rows 1 and 0 and sum to 1, not 2. The total is above zero
        // exactly when at least one branch matched, but it can be lower than the real number of
        // links.
        strSql.Append(@"select sum(n) from (
select count(*) n from Base_UserInfoUserGroup where UserGroup_ID in(select DD_CLASSID  from PRINOVIO_DownloadDermission where DD_CSID='" + csidSql+"' "+type+") and User_ID='"+useridSql+@"' union
select count(*)  n from Base_StaffOrganize where Organization_ID in(select DD_CLASSID  from PRINOVIO_DownloadDermission where DD_CSID='"+csidSql+"' "+type+") and User_ID='"+useridSql+@"' union
select count(*)  n from Base_UserRole  where Roles_ID in(select  DD_CLASSID  from PRINOVIO_DownloadDermission where DD_CSID='"+csidSql+"' "+type+") and User_ID='"+useridSql+@"' union
select count(*) n from base_userinfo where user_id in (select  DD_CLASSID  from PRINOVIO_DownloadDermission where DD_CSID='"+csidSql+@"'  "+type+") and User_ID='"+useridSql+"') aa");
        // The method name and the raw, unescaped csid, userid and type are passed to the helper
        // alongside the statement.
        var n = idb.GetObjectValue(strSql, "GetUserDown" , csid+userid+type);
        // A null scalar is treated as no links; any other value is converted to an int by
        // Convert.ToInt32.
        if (n == null)
            return 0;

        return Convert.ToInt32(n);
    }

    /// <summary>
    /// Each single quote is doubled so the value can sit inside a '...' literal. A null input stays
    /// null, and because C# concatenates null as an empty string, the literal then becomes ''.
    /// </summary>
    private static string EscapeSql(string value)
    {
        if (value == null)
            return null;

        return value.Replace("'", "''");
    }
	#endregion
}
}
