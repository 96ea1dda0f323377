/*
 * Stores and reads rows of the PRINOVIO_CampaignPeople table through one IDbHelper field that all
 * methods share. Each write method builds a fixed parameterized statement in a StringBuilder,
 * binds all seventeen model properties by name and hands both to ExecuteBySql, returning its
 * integer result unchanged. The reads select the same seventeen columns, map rows to
 * PRINOVIO_CampaignPeople through GetDataListBySQL and only see rows whose DeleteMark equals 1,
 * while Delete removes a row outright. No call order is needed: each method stands alone and,
 * except the GetAll overloads, is keyed on CampaignPeople_Id.
 */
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
/// <summary>
/// PRINOVIO_CampaignPeople
/// </summary>
public class ADOTKS_CampaignPeople
{
     #region 属性
       /// <summary>
       /// Every query and command of this instance goes through this helper, and each new
       /// ADOTKS_CampaignPeople object builds its own.
       /// </summary>
       RM.DataBase.IDbHelper idb = new SqlServerHelper("");
	#endregion

    #region  方法



    /// <summary>
    /// 增加一条数据
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public int Add(PRINOVIO_CampaignPeople prinoVio_CampaignPeople)
    {
        StringBuilder strSql = new StringBuilder();
// The key column is taken from the model like any other value, so the caller must set
// CampaignPeople_Id before calling Add, since no value is generated here. DeleteMark is also
// written from the model, so a row added with a DeleteMark other than 1 is stored but never
// returned by GetByKey or either GetAll overload.
strSql.Append("INSERT INTO PRINOVIO_CampaignPeople (CampaignPeople_Id,Campaign_Id,CampaignPeople_No,CampaignPeople_Pwd,CampaignPeople_Name,CampaignPeople_sex,CampaignPeople_CheckTime,CampaignPeople_Flag,CampaignPeople_remark,DeleteMark,CampaignPeople_Company,CampaignPeople_Depart,CampaignPeople_Position,CampaignPeople_Tel,CampaignPeople_Email,CampaignPeople_Photo,CampaignPeople_AddTime) VALUES (@CampaignPeople_Id,@Campaign_Id,@CampaignPeople_No,@CampaignPeople_Pwd,@CampaignPeople_Name,@CampaignPeople_sex,@CampaignPeople_CheckTime,@CampaignPeople_Flag,@CampaignPeople_remark,@DeleteMark,@CampaignPeople_Company,@CampaignPeople_Depart,@CampaignPeople_Position,@CampaignPeople_Tel,@CampaignPeople_Email,@CampaignPeople_Photo,@CampaignPeople_AddTime)");
// Each placeholder in the statement has exactly one entry here, matched by name, so adding a
// column means changing the column list, the VALUES list and this array together.
SqlParam[] parameters = {
         new SqlParam("@CampaignPeople_Id", prinoVio_CampaignPeople.CampaignPeople_Id),
         new SqlParam("@Campaign_Id", prinoVio_CampaignPeople.Campaign_Id),
         new SqlParam("@CampaignPeople_No", prinoVio_CampaignPeople.CampaignPeople_No),
         new SqlParam("@CampaignPeople_Pwd", prinoVio_CampaignPeople.CampaignPeople_Pwd),
         new SqlParam("@CampaignPeople_Name", prinoVio_CampaignPeople.CampaignPeople_Name),
         new SqlParam("@CampaignPeople_sex", prinoVio_CampaignPeople.CampaignPeople_sex),
         new SqlParam("@CampaignPeople_CheckTime", prinoVio_CampaignPeople.CampaignPeople_CheckTime),
         new SqlParam("@CampaignPeople_Flag", prinoVio_CampaignPeople.CampaignPeople_Flag),
         new SqlParam("@CampaignPeople_remark", prinoVio_CampaignPeople.CampaignPeople_remark),
         new SqlParam("@DeleteMark", prinoVio_CampaignPeople.DeleteMark),
         new SqlParam("@CampaignPeople_Company", prinoVio_CampaignPeople.CampaignPeople_Company),
         new SqlParam("@CampaignPeople_Depart", prinoVio_CampaignPeople.CampaignPeople_Depart),
         new SqlParam("@CampaignPeople_Position", prinoVio_CampaignPeople.CampaignPeople_Position),
         new SqlParam("@CampaignPeople_Tel", prinoVio_CampaignPeople.CampaignPeople_Tel),
         new SqlParam("@CampaignPeople_Email", prinoVio_CampaignPeople.CampaignPeople_Email),
         new SqlParam("@CampaignPeople_Photo", prinoVio_CampaignPeople.CampaignPeople_Photo),
          new SqlParam("@CampaignPeople_AddTime", prinoVio_CampaignPeople.CampaignPeople_AddTime)};
        // The integer from ExecuteBySql is passed straight back with no check, and since nothing
        // here catches, any exception from the helper reaches the caller.
        return idb.ExecuteBySql(strSql, parameters);
    }


    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public int Update(PRINOVIO_CampaignPeople prinoVio_CampaignPeople)
    {
        StringBuilder strSql = new StringBuilder();
// Every column is overwritten from the model, DeleteMark and CampaignPeople_AddTime included. A
// model loaded with GetByKey and then partly changed keeps its other values, but a freshly built
// model writes whatever its unset properties hold. The Id is set to the same value it is matched
// by, so the key never changes, and the 1=1 term does not affect which rows match.
strSql.Append("UPDATE PRINOVIO_CampaignPeople SET CampaignPeople_Id=@CampaignPeople_Id,Campaign_Id=@Campaign_Id,CampaignPeople_No=@CampaignPeople_No,CampaignPeople_Pwd=@CampaignPeople_Pwd,CampaignPeople_Name=@CampaignPeople_Name,CampaignPeople_sex=@CampaignPeople_sex,CampaignPeople_CheckTime=@CampaignPeople_CheckTime,CampaignPeople_Flag=@CampaignPeople_Flag,CampaignPeople_remark=@CampaignPeople_remark,DeleteMark=@DeleteMark,CampaignPeople_Company=@CampaignPeople_Company,CampaignPeople_Depart=@CampaignPeople_Depart,CampaignPeople_Position=@CampaignPeople_Position,CampaignPeople_Tel=@CampaignPeople_Tel,CampaignPeople_Email=@CampaignPeople_Email,CampaignPeople_Photo=@CampaignPeople_Photo,CampaignPeople_AddTime=@CampaignPeople_AddTime WHERE 1=1 AND CampaignPeople_Id=@CampaignPeople_Id ");
// These are the same seventeen bindings as in Add; the single @CampaignPeople_Id entry feeds both
// the SET clause and the WHERE clause.
SqlParam[] parameters = {
         new SqlParam("@CampaignPeople_Id", prinoVio_CampaignPeople.CampaignPeople_Id),
         new SqlParam("@Campaign_Id", prinoVio_CampaignPeople.Campaign_Id),
         new SqlParam("@CampaignPeople_No", prinoVio_CampaignPeople.CampaignPeople_No),
         new SqlParam("@CampaignPeople_Pwd", prinoVio_CampaignPeople.CampaignPeople_Pwd),
         new SqlParam("@CampaignPeople_Name", prinoVio_CampaignPeople.CampaignPeople_Name),
         new SqlParam("@CampaignPeople_sex", prinoVio_CampaignPeople.CampaignPeople_sex),
         new SqlParam("@CampaignPeople_CheckTime", prinoVio_CampaignPeople.CampaignPeople_CheckTime),
         new SqlParam("@CampaignPeople_Flag", prinoVio_CampaignPeople.CampaignPeople_Flag),
         new SqlParam("@CampaignPeople_remark", prinoVio_CampaignPeople.CampaignPeople_remark),
         new SqlParam("@DeleteMark", prinoVio_CampaignPeople.DeleteMark),
         new SqlParam("@CampaignPeople_Company", prinoVio_CampaignPeople.CampaignPeople_Company),
         new SqlParam("@CampaignPeople_Depart", prinoVio_CampaignPeople.CampaignPeople_Depart),
         new SqlParam("@CampaignPeople_Position", prinoVio_CampaignPeople.CampaignPeople_Position),
         new SqlParam("@CampaignPeople_Tel", prinoVio_CampaignPeople.CampaignPeople_Tel),
         new SqlParam("@CampaignPeople_Email", prinoVio_CampaignPeople.CampaignPeople_Email),
         new SqlParam("@CampaignPeople_Photo", prinoVio_CampaignPeople.CampaignPeople_Photo),
          new SqlParam("@CampaignPeople_AddTime", prinoVio_CampaignPeople.CampaignPeople_AddTime)};
        // An Id that matches no row gets no special handling here; the helper's integer is
        // returned as it is.
        return idb.ExecuteBySql(strSql, parameters);
    }



    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public int Update1(PRINOVIO_CampaignPeople prinoVio_CampaignPeople)
    {
        StringBuilder strSql = new StringBuilder();
// This matches the same rows as Update because Update's extra 1=1 term is always true. The SET
// list and the bindings are identical, so the two methods have the same effect.
strSql.Append("UPDATE PRINOVIO_CampaignPeople SET CampaignPeople_Id=@CampaignPeople_Id,Campaign_Id=@Campaign_Id,CampaignPeople_No=@CampaignPeople_No,CampaignPeople_Pwd=@CampaignPeople_Pwd,CampaignPeople_Name=@CampaignPeople_Name,CampaignPeople_sex=@CampaignPeople_sex,CampaignPeople_CheckTime=@CampaignPeople_CheckTime,CampaignPeople_Flag=@CampaignPeople_Flag,CampaignPeople_remark=@CampaignPeople_remark,DeleteMark=@DeleteMark,CampaignPeople_Company=@CampaignPeople_Company,CampaignPeople_Depart=@CampaignPeople_Depart,CampaignPeople_Position=@CampaignPeople_Position,CampaignPeople_Tel=@CampaignPeople_Tel,CampaignPeople_Email=@CampaignPeople_Email,CampaignPeople_Photo=@CampaignPeople_Photo,CampaignPeople_AddTime=@CampaignPeople_AddTime WHERE CampaignPeople_Id=@CampaignPeople_Id ");
SqlParam[] parameters = {
         new SqlParam("@CampaignPeople_Id", prinoVio_CampaignPeople.CampaignPeople_Id),
         new SqlParam("@Campaign_Id", prinoVio_CampaignPeople.Campaign_Id),
         new SqlParam("@CampaignPeople_No", prinoVio_CampaignPeople.CampaignPeople_No),
         new SqlParam("@CampaignPeople_Pwd", prinoVio_CampaignPeople.CampaignPeople_Pwd),
         new SqlParam("@CampaignPeople_Name", prinoVio_CampaignPeople.CampaignPeople_Name),
         new SqlParam("@CampaignPeople_sex", prinoVio_CampaignPeople.CampaignPeople_sex),
         new SqlParam("@CampaignPeople_CheckTime", prinoVio_CampaignPeople.CampaignPeople_CheckTime),
         new SqlParam("@CampaignPeople_Flag", prinoVio_CampaignPeople.CampaignPeople_Flag),
         new SqlParam("@CampaignPeople_remark", prinoVio_CampaignPeople.CampaignPeople_remark),
         new SqlParam("@DeleteMark", prinoVio_CampaignPeople.DeleteMark),
         new SqlParam("@CampaignPeople_Company", prinoVio_CampaignPeople.CampaignPeople_Company),
         new SqlParam("@CampaignPeople_Depart", prinoVio_CampaignPeople.CampaignPeople_Depart),
         new SqlParam("@CampaignPeople_Position", prinoVio_CampaignPeople.CampaignPeople_Position),
         new SqlParam("@CampaignPeople_Tel", prinoVio_CampaignPeople.CampaignPeople_Tel),
         new SqlParam("@CampaignPeople_Email", prinoVio_CampaignPeople.CampaignPeople_Email),
         new SqlParam("@CampaignPeople_Photo", prinoVio_CampaignPeople.CampaignPeople_Photo),
          new SqlParam("@CampaignPeople_AddTime", prinoVio_CampaignPeople.CampaignPeople_AddTime)};
        return idb.ExecuteBySql(strSql, parameters);
    }

    /// <summary>
    /// 删除
    /// </summary>
    public int Delete(string campaignPeople_Id)
    {
        StringBuilder strSql = new StringBuilder();
        // The row is removed physically rather than by changing DeleteMark, so this also removes
        // rows the read methods already hide.
        strSql.Append("DELETE PRINOVIO_CampaignPeople WHERE 1=1  AND CampaignPeople_Id=@CampaignPeople_Id ");
        // An Id that matches no row deletes nothing.
        SqlParam[] parameters = { new SqlParam("@CampaignPeople_Id", campaignPeople_Id) };
		return idb.ExecuteBySql(strSql,parameters);
    }

    /// <summary>
    /// 得到一个对象
    /// </summary>
    public PRINOVIO_CampaignPeople GetByKey(string campaignPeople_Id)
    {
        StringBuilder strSql = new StringBuilder();
        // Only rows with DeleteMark=1 are found, so an Id that exists with any other DeleteMark
        // value gives null, just as a missing Id does.
        strSql.Append("SELECT  CampaignPeople_Id,Campaign_Id,CampaignPeople_No,CampaignPeople_Pwd,CampaignPeople_Name,CampaignPeople_sex,CampaignPeople_CheckTime,CampaignPeople_Flag,CampaignPeople_remark,DeleteMark,CampaignPeople_Company,CampaignPeople_Depart,CampaignPeople_Position,CampaignPeople_Tel,CampaignPeople_Email,CampaignPeople_Photo,CampaignPeople_AddTime FROM PRINOVIO_CampaignPeople WHERE DeleteMark=1  AND CampaignPeople_Id=@CampaignPeople_Id ");
        SqlParam[] parameters = { new SqlParam("@CampaignPeople_Id", campaignPeople_Id) };
		// The helper returns a non-generic IList, so the element has to be cast back to the model
		// type below.
		IList list = idb.GetDataListBySQL<PRINOVIO_CampaignPeople>(strSql, parameters, "", "", 300);
// If several rows share the Id, only the first one the helper returns is used and the rest are
// ignored.
if(list.Count>0)
		{
		    return (PRINOVIO_CampaignPeople)list[0];
		}
		else
		{
		    // Null stands both for a missing row and for a row hidden by DeleteMark, so callers
		    // must check for it before use.
		    return null;
		}
    }


    /// <summary>
    /// 得到一个ILIST列表
    /// </summary>
    public IList GetAll()
    {
        StringBuilder strSql = new StringBuilder();
        // No ORDER BY is given, so the order of the rows is left to the database.
        strSql.Append("SELECT  CampaignPeople_Id,Campaign_Id,CampaignPeople_No,CampaignPeople_Pwd,CampaignPeople_Name,CampaignPeople_sex,CampaignPeople_CheckTime,CampaignPeople_Flag,CampaignPeople_remark,DeleteMark,CampaignPeople_Company,CampaignPeople_Depart,CampaignPeople_Position,CampaignPeople_Tel,CampaignPeople_Email,CampaignPeople_Photo,CampaignPeople_AddTime FROM PRINOVIO_CampaignPeople WHERE DeleteMark=1 ");
		return idb.GetDataListBySQL<PRINOVIO_CampaignPeople>(strSql, "", "", 300);
    }
    /// <summary>
    /// 得到一个ILIST列表带参数
    /// </summary>
   public IList GetAll(string sqlstr)
    {
        StringBuilder strSql = new StringBuilder();
        // sqlstr is appended directly after "WHERE DeleteMark=1 ", whose trailing space separates
        // the two, so it should begin with AND or ORDER BY, for example "AND Campaign_Id='7' ORDER
        // BY CampaignPeople_AddTime". A fragment that begins with OR would also bring back rows
        // hidden by DeleteMark. Null or an empty string gives the same rows as GetAll().
        strSql.Append("SELECT  CampaignPeople_Id,Campaign_Id,CampaignPeople_No,CampaignPeople_Pwd,CampaignPeople_Name,CampaignPeople_sex,CampaignPeople_CheckTime,CampaignPeople_Flag,CampaignPeople_remark,DeleteMark,CampaignPeople_Company,CampaignPeople_Depart,CampaignPeople_Position,CampaignPeople_Tel,CampaignPeople_Email,CampaignPeople_Photo,CampaignPeople_AddTime FROM PRINOVIO_CampaignPeople WHERE DeleteMark=1 "+sqlstr);
		// The fragment reaches the helper only inside the statement; the two string arguments stay
		// empty, as in GetAll().
		return idb.GetDataListBySQL<PRINOVIO_CampaignPeople>(strSql, "", "", 300);
    }



	#endregion
}
