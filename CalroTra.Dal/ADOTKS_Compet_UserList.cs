/*
 * Maps rows of PRINOVIO_Compet_UserList, made up of CUID, ExamCompet_Id, User_ID and cu_datetime,
 * to and from the database through one IDbHelper field. Add, Update and Delete run parameterized
 * statements keyed on CUID and return the helper's integer. The reads keep only rows with
 * DeleteMark=1 and turn them into model objects, while GetCount returns a COUNT as an int.
 * GetWhere and GetCount join a caller's SQL fragment onto that same DeleteMark filter.
 */
using 
 System;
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
/// PRINOVIO_Compet_UserList
/// </summary>
public class ADOTKS_Compet_UserList
{
     #region 属性
         /// <summary>
         /// This helper is shared by every method of the instance.
         /// </summary>
         RM.DataBase.IDbHelper idb = new SqlServerHelper("");
	#endregion

    #region  方法


    /// <summary>
    /// 增加一条数据
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public int Add(PRINOVIO_Compet_UserList prinoVio_Compet_UserList)
    {
        StringBuilder strSql = new StringBuilder();
// DeleteMark is not among the inserted columns, so whether a new row shows up in GetByKey, GetAll,
// GetWhere or GetCount depends on the value the table itself gives that column.
strSql.Append("INSERT INTO PRINOVIO_Compet_UserList (CUID,ExamCompet_Id,User_ID,cu_datetime) VALUES (@CUID,@ExamCompet_Id,@User_ID,@cu_datetime)");
SqlParam[] parameters = {
         new SqlParam("@CUID", prinoVio_Compet_UserList.CUID),
         new SqlParam("@ExamCompet_Id", prinoVio_Compet_UserList.ExamCompet_Id),
         new SqlParam("@User_ID", prinoVio_Compet_UserList.User_ID),
         new SqlParam("@cu_datetime", prinoVio_Compet_UserList.Cu_datetime)};
        return idb.ExecuteBySql(strSql, parameters);
    }


    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public int Update(PRINOVIO_Compet_UserList prinoVio_Compet_UserList)
    {
        StringBuilder strSql = new StringBuilder();
// All four columns are rewritten from the model. CUID is both matched and set to the same value,
// so the key never changes.
strSql.Append("UPDATE PRINOVIO_Compet_UserList SET CUID=@CUID,ExamCompet_Id=@ExamCompet_Id,User_ID=@User_ID,cu_datetime=@cu_datetime WHERE 1=1  AND CUID=@CUID ");
SqlParam[] parameters = {
         new SqlParam("@CUID", prinoVio_Compet_UserList.CUID),
         new SqlParam("@ExamCompet_Id", prinoVio_Compet_UserList.ExamCompet_Id),
         new SqlParam("@User_ID", prinoVio_Compet_UserList.User_ID),
         new SqlParam("@cu_datetime", prinoVio_Compet_UserList.Cu_datetime)};
        return idb.ExecuteBySql(strSql, parameters);
    }

    /// <summary>
    /// 删除
    /// </summary>
    public int Delete(string cUID)
    {
        StringBuilder strSql = new StringBuilder();
        // This is a physical delete, so the row disappears even if the reads already hid it
        // through DeleteMark.
        strSql.Append("DELETE PRINOVIO_Compet_UserList WHERE 1=1  AND CUID=@CUID ");
        SqlParam[] parameters = { new SqlParam("@CUID", cUID) };
		return idb.ExecuteBySql(strSql,parameters);
    }

    /// <summary>
    /// 得到一个对象
    /// </summary>
    public PRINOVIO_Compet_UserList GetByKey(string cUID)
    {
        StringBuilder strSql = new StringBuilder();
        strSql.Append("SELECT  CUID,ExamCompet_Id,User_ID,cu_datetime FROM PRINOVIO_Compet_UserList WHERE DeleteMark=1  AND CUID=@CUID ");
        SqlParam[] parameters = { new SqlParam("@CUID", cUID) };
		IList list = idb.GetDataListBySQL<PRINOVIO_Compet_UserList>(strSql, parameters, "", "", 300);
// When no visible row has this CUID, the method returns null; otherwise only the first row is
// used.
if(list.Count>0)
		{
		    return (PRINOVIO_Compet_UserList)list[0];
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
        strSql.Append("SELECT  CUID,ExamCompet_Id,User_ID,cu_datetime FROM PRINOVIO_Compet_UserList WHERE DeleteMark=1 ");
		return idb.GetDataListBySQL<PRINOVIO_Compet_UserList>(strSql, "", "", 300);
    }

    /// <summary>
    /// 按条件得到一个ILIST列表
    /// </summary>
    /// <returns></returns>
    public IList GetWhere(string sqlwhere)
    {
        StringBuilder strSql = new StringBuilder();
        // sqlwhere follows "WHERE DeleteMark=1 " directly, so it should open with AND or ORDER BY.
        // For example, "AND ExamCompet_Id='3'" lists the visible rows for that ExamCompet_Id.
        strSql.Append("SELECT  CUID,ExamCompet_Id,User_ID,cu_datetime FROM PRINOVIO_Compet_UserList WHERE DeleteMark=1 " + sqlwhere);
        return idb.GetDataListBySQL<PRINOVIO_Compet_UserList>(strSql, "", "", 300);
    }
    /// <summary>
    /// 报名人数
    /// </summary>
    public int GetCount(string sqlwhere)
    {
        StringBuilder strSql = new StringBuilder();
        // COUNT(1) counts the matching rows, so with sqlwhere "AND ExamCompet_Id='3'" the result
        // is the number of visible rows for that ExamCompet_Id.
        strSql.Append("SELECT COUNT(1) FROM PRINOVIO_Compet_UserList WHERE DeleteMark=1 " + sqlwhere);
        object count = idb.GetObjectValue(strSql, "", "");
        // A null scalar is mapped to 0. Otherwise the statement is run a second time and that
        // second value is converted, so the count reflects the table at the moment of the second
        // call.
        if (count == null)
        {
            return 0;
        }
        else
        {
            return Convert.ToInt32(idb.GetObjectValue(strSql,"",""));
        }
    }

	#endregion
}
}
