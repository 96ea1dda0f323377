/*
 * Maps rows of the PRINOVIO_Campaign table to and from PRINOVIO_Campaign entities through the
 * helper held in idb. Each method composes its SQL in a StringBuilder, binds named SqlParam values
 * and passes both to idb. Writes return the int from ExecuteBySql, and reads return entities from
 * GetDataListBySQL. Both reads require DeleteMark=1, and Add and Update write Deletemark from the
 * entity, so the value a caller sets decides whether GetByKey and GetAll can see the row. Delete
 * removes the row outright.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Common;
using RM.DataBase.DataBase.SqlServer;
using RM.DataBase;
using RM.Common.DotNetCode;
using GARMEREL.Busines;



/// <summary>
/// 表 PRINOVIO_Campaign 的数据封装类。
/// </summary 
public class ADOTKS_Campaign
{
    /// <summary>
    /// Created once in the constructor and used by every method.
    /// </summary>
    private RM.DataBase.IDbHelper idb;


    public ADOTKS_Campaign()
    {

        this.idb = new SqlServerHelper("");
    }



    #region 增,删,改


    /// <summary>
    /// 增加一条新记录在表 PRINOVIO_Campaign 中。
    /// </summary>
    /// <param name="prinoVio_Campaign">PRINOVIO_Campaign 的新增对象实体</param>

    public int Add(PRINOVIO_Campaign prinoVio_Campaign)
    {
        // All fifteen columns, including the key Campaign_Id, come from the entity. Each
        // placeholder needs a SqlParam of the same name in prams below, and adding a column means
        // changing the column list, the placeholders and prams together.
        StringBuilder sb = new StringBuilder();
        sb.Append("INSERT INTO PRINOVIO_Campaign (Campaign_Id,Campaign_Name,Campaign_CreateTime,Campaign_OpenTime,Campaign_EndTime,Campaign_CreatePeople,Campaign_CreatePeopleID,Campaign_Address,Campaign_Info,Deletemark,Campaign_CodePath,Campaign_CodePath_bm,Campaign_Remark,Campaign_CloseTime,Campaign_DIC) VALUES (@Campaign_Id,@Campaign_Name,@Campaign_CreateTime,@Campaign_OpenTime,@Campaign_EndTime,@Campaign_CreatePeople,@Campaign_CreatePeopleID,@Campaign_Address,@Campaign_Info,@Deletemark,@Campaign_CodePath,@Campaign_CodePath_bm,@Campaign_Remark,@Campaign_CloseTime,@Campaign_DIC)");

        SqlParam[] prams = 
        {
        new SqlParam("@Campaign_Id",prinoVio_Campaign.Campaign_Id),
        new SqlParam("@Campaign_Name",prinoVio_Campaign.Campaign_Name),
        new SqlParam("@Campaign_CreateTime",prinoVio_Campaign.Campaign_CreateTime),
        new SqlParam("@Campaign_OpenTime",prinoVio_Campaign.Campaign_OpenTime),
        new SqlParam("@Campaign_EndTime",prinoVio_Campaign.Campaign_EndTime),
        new SqlParam("@Campaign_CreatePeople",prinoVio_Campaign.Campaign_CreatePeople),
        new SqlParam("@Campaign_CreatePeopleID",prinoVio_Campaign.Campaign_CreatePeopleID),
        new SqlParam("@Campaign_Address",prinoVio_Campaign.Campaign_Address),
        new SqlParam("@Campaign_Info",prinoVio_Campaign.Campaign_Info),
        new SqlParam("@Deletemark",prinoVio_Campaign.Deletemark),
        new SqlParam("@Campaign_CodePath",prinoVio_Campaign.Campaign_CodePath),
        new SqlParam("@Campaign_CodePath_bm",prinoVio_Campaign.Campaign_CodePath_bm),
        new SqlParam("@Campaign_Remark",prinoVio_Campaign.Campaign_Remark),
        new SqlParam("@Campaign_CloseTime",prinoVio_Campaign.Campaign_CloseTime),
        new SqlParam("@Campaign_DIC",prinoVio_Campaign.Campaign_DIC)
        };

        return this.idb.ExecuteBySql(sb, prams);
    }

    /// <summary>
    /// 更新数据到表 PRINOVIO_Campaign 中
    /// </summary>
    /// <param name="prinoVio_Campaign">PRINOVIO_Campaign 的更新对象实体</param>
    public int Update(PRINOVIO_Campaign prinoVio_Campaign)
    {
        // Every column is overwritten from the entity, Deletemark included, so saving an entity
        // whose mark is not 1 drops it from GetByKey and GetAll results. Campaign_Id is set to the
        // same value it is matched by, so this statement cannot change the key.
        StringBuilder sb = new StringBuilder();
        sb.Append("UPDATE PRINOVIO_Campaign SET Campaign_Id=@Campaign_Id,Campaign_Name=@Campaign_Name,Campaign_CreateTime=@Campaign_CreateTime,Campaign_OpenTime=@Campaign_OpenTime,Campaign_EndTime=@Campaign_EndTime,Campaign_CreatePeople=@Campaign_CreatePeople,Campaign_CreatePeopleID=@Campaign_CreatePeopleID,Campaign_Address=@Campaign_Address,Campaign_Info=@Campaign_Info,Deletemark=@Deletemark,Campaign_CodePath=@Campaign_CodePath,Campaign_CodePath_bm=@Campaign_CodePath_bm,Campaign_Remark=@Campaign_Remark,Campaign_CloseTime=@Campaign_CloseTime,Campaign_DIC=@Campaign_DIC WHERE 1=1 AND Campaign_Id=@Campaign_Id ");
        SqlParam[] prams = 
        {
        new SqlParam("@Campaign_Id",prinoVio_Campaign.Campaign_Id),
        new SqlParam("@Campaign_Name",prinoVio_Campaign.Campaign_Name),
        new SqlParam("@Campaign_CreateTime",prinoVio_Campaign.Campaign_CreateTime),
        new SqlParam("@Campaign_OpenTime",prinoVio_Campaign.Campaign_OpenTime),
        new SqlParam("@Campaign_EndTime",prinoVio_Campaign.Campaign_EndTime),
        new SqlParam("@Campaign_CreatePeople",prinoVio_Campaign.Campaign_CreatePeople),
        new SqlParam("@Campaign_CreatePeopleID",prinoVio_Campaign.Campaign_CreatePeopleID),
        new SqlParam("@Campaign_Address",prinoVio_Campaign.Campaign_Address),
        new SqlParam("@Campaign_Info",prinoVio_Campaign.Campaign_Info),
        new SqlParam("@Deletemark",prinoVio_Campaign.Deletemark),
        new SqlParam("@Campaign_CodePath",prinoVio_Campaign.Campaign_CodePath),
        new SqlParam("@Campaign_CodePath_bm",prinoVio_Campaign.Campaign_CodePath_bm),
        new SqlParam("@Campaign_Remark",prinoVio_Campaign.Campaign_Remark),
        new SqlParam("@Campaign_CloseTime",prinoVio_Campaign.Campaign_CloseTime),
        new SqlParam("@Campaign_DIC",prinoVio_Campaign.Campaign_DIC)
        };
        return this.idb.ExecuteBySql(sb, prams);
    }

    /// <summary>
    /// 从表 PRINOVIO_Campaign 中删除一条数据。
    /// </summary>
    /// <param name="campaign_Id">PRINOVIO_Campaign的主键</param>	
    public int Delete(string campaign_Id)
    {
        // Removes the row itself rather than changing its Deletemark, so the row is gone for every
        // read.
        StringBuilder sb = new StringBuilder();
        // The always-true 1=1 lets the key filter on the next line be appended with a leading AND.
        sb.Append("DELETE PRINOVIO_Campaign WHERE 1=1");
        sb.Append(" AND Campaign_Id=@Campaign_Id ");
        SqlParam[] prams = 
        {
        new SqlParam("@Campaign_Id",campaign_Id)
        };
        return this.idb.ExecuteBySql(sb, prams);
    }
    #endregion 增,删,改

    #region 查询

    /// <summary>
    /// 从表 PRINOVIO_Campaign 中读取一行数据，并且以一个TKS_Campaign实体类返回。
    /// </summary>
    /// <param name="campaign_Id">PRINOVIO_Campaign的主键</param>	
    public PRINOVIO_Campaign GetByKey(string campaign_Id)
    {
        // Filters on DeleteMark=1 as well as on the key, so an existing campaign with any other
        // mark gives null, just as a missing key does.
        StringBuilder sb = new StringBuilder();
        sb.Append("SELECT  Campaign_Id,Campaign_Name,Campaign_CreateTime,Campaign_OpenTime,Campaign_EndTime,Campaign_CreatePeople,Campaign_CreatePeopleID,Campaign_Address,Campaign_Info,Deletemark,Campaign_CodePath,Campaign_CodePath_bm,Campaign_Remark,Campaign_CloseTime,Campaign_DIC FROM PRINOVIO_Campaign WHERE DeleteMark=1 ");
        sb.Append(" AND Campaign_Id=@Campaign_Id ");

        SqlParam[] prams = 
        {
        new SqlParam("@Campaign_Id",campaign_Id)
        };


        IList list = this.idb.GetDataListBySQL<PRINOVIO_Campaign>(sb, prams, "", "", 300);

        // When more than one row matches, only the first is returned.
        if (list.Count > 0)
        {
            return (PRINOVIO_Campaign)list[0];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 从表 PRINOVIO_Campaign 中读取所有数据，并且以一个TKS_Campaign列表返回。
    /// </summary>	
    public IList GetAll()
    {
        StringBuilder sb = new StringBuilder();
        // Returns every campaign whose DeleteMark is 1 as a non-generic IList, whose elements
        // callers cast to PRINOVIO_Campaign.
        sb.Append("SELECT  Campaign_Id,Campaign_Name,Campaign_CreateTime,Campaign_OpenTime,Campaign_EndTime,Campaign_CreatePeople,Campaign_CreatePeopleID,Campaign_Address,Campaign_Info,Deletemark,Campaign_CodePath,Campaign_CodePath_bm,Campaign_Remark,Campaign_CloseTime,Campaign_DIC FROM PRINOVIO_Campaign WHERE DeleteMark=1 ");
        IList list = this.idb.GetDataListBySQL<PRINOVIO_Campaign>(sb, "", "", 300);

        return list;
    }

    #endregion 查询
}
