/*
 * Stores and reads the links in PRINOVIO_ExamPlanLive between a plan (EPL_PlanID) and a live
 * session (EPL_LiveID), keyed by EPL_ID. Each instance owns one IDbHelper. Inserts, updates and
 * deletes run parameterized SQL through ExecuteBySql and return its int result. Reads go through
 * GetDataListBySQL and are all limited to DeleteMark=1 rows, and GetAll(string) lets the caller
 * append further conditions.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using RM.DataBase;
using RM.Common.DotNetCode;
using RM.DataBase.DataBase.SqlServer;


public class ADOTKS_ExamPlanLive
{
    /// <summary>
    /// One helper per instance, built from the DBconnstr app setting.
    /// </summary>
    private IDbHelper idb = new SqlServerHelper(ComConnectionHelper.GetAppSetting("DBconnstr"));

    #region 基本方法

    /// <summary>增加
    /// 
    /// </summary>
    public int Add(PRINOVIO_ExamPlanLive prinoVio_ExamPlanLive)
    {
        StringBuilder strSql = new StringBuilder();
        // The entity's Deletemark is written as given, so the caller sets the mark a new row
        // starts with; the read methods here return only rows with DeleteMark=1.
        strSql.Append("INSERT INTO PRINOVIO_ExamPlanLive (EPL_ID,EPL_Name,EPL_LiveID,EPL_PlanID,deletemark) VALUES (@EPL_ID,@EPL_Name,@EPL_LiveID,@EPL_PlanID,@deletemark)");
        SqlParam[] sqlParam = new SqlParam[] { 
				new SqlParam("@EPL_ID",prinoVio_ExamPlanLive.EPL_ID),
				new SqlParam("@EPL_Name",prinoVio_ExamPlanLive.EPL_Name),
				new SqlParam("@EPL_LiveID",prinoVio_ExamPlanLive.EPL_LiveID),
				new SqlParam("@EPL_PlanID",prinoVio_ExamPlanLive.EPL_PlanID),
				new SqlParam("@deletemark",prinoVio_ExamPlanLive.Deletemark),
        };
        return idb.ExecuteBySql(strSql, sqlParam);
    }

    /// <summary>更新
    /// 
    /// </summary>
    public int Update(PRINOVIO_ExamPlanLive prinoVio_ExamPlanLive)
    {
        // Overwrites every column, deletemark included, on the row matched by EPL_ID; EPL_ID is
        // set to itself, so this call cannot change the key.
        StringBuilder strSql = new StringBuilder("UPDATE PRINOVIO_ExamPlanLive SET EPL_ID=@EPL_ID,EPL_Name=@EPL_Name,EPL_LiveID=@EPL_LiveID,EPL_PlanID=@EPL_PlanID,deletemark=@deletemark WHERE 1=1 AND EPL_ID=@EPL_ID ");
        SqlParam[] sqlParam = new SqlParam[] { 
                new SqlParam("@EPL_ID",prinoVio_ExamPlanLive.EPL_ID),
				new SqlParam("@EPL_Name",prinoVio_ExamPlanLive.EPL_Name),
				new SqlParam("@EPL_LiveID",prinoVio_ExamPlanLive.EPL_LiveID),
				new SqlParam("@EPL_PlanID",prinoVio_ExamPlanLive.EPL_PlanID),
                new SqlParam("@deletemark",prinoVio_ExamPlanLive.Deletemark)
    
                                };
        return idb.ExecuteBySql(strSql, sqlParam);
    }

    /// <summary>删除
    /// 
    /// </summary>
    public int Delete(string ePL_ID)
    {
        StringBuilder strSql = new StringBuilder();
        // Removes one link by EPL_ID, whatever its mark.
        strSql.Append("DELETE PRINOVIO_ExamPlanLive WHERE 1=1  AND EPL_ID=@EPL_ID ");
        SqlParam[] sqlParam = new SqlParam[] { 
                new SqlParam("@EPL_ID",ePL_ID)
                                };
        return idb.ExecuteBySql(strSql, sqlParam);
    }

    /// <summary>删除
    /// 根据计划ID删除考试直播关系
    /// </summary>
    public int DeleteByEPL_PlanID(string EPL_PlanID)
    {
        StringBuilder strSql = new StringBuilder();
        // Removes every live link of a plan at once, whereas Delete targets a single EPL_ID.
        strSql.Append("DELETE PRINOVIO_ExamPlanLive WHERE 1=1  AND EPL_PlanID=@EPL_PlanID ");
        SqlParam[] sqlParam = new SqlParam[] { 
                new SqlParam("@EPL_PlanID",EPL_PlanID)
                                };
        return idb.ExecuteBySql(strSql, sqlParam);
    }

    /// <summary>得到实体集
    /// 
    /// </summary>
    public PRINOVIO_ExamPlanLive GetByKey(string ePL_ID)
    {
        StringBuilder strSql = new StringBuilder();
        strSql.Append("SELECT  EPL_ID,EPL_Name,EPL_LiveID,EPL_PlanID,deletemark FROM PRINOVIO_ExamPlanLive WHERE DeleteMark=1  AND EPL_ID=@EPL_ID ");
        SqlParam[] sqlParam = new SqlParam[] { 
                new SqlParam("@EPL_ID",ePL_ID)
                                };
        IList list = idb.GetDataListBySQL<PRINOVIO_ExamPlanLive>(strSql, sqlParam);
        // Returns the first matching row, or null when nothing matches or the row's DeleteMark is
        // not 1.
        if (list.Count > 0)
        {
            return (PRINOVIO_ExamPlanLive)list[0];
        }
        return null;
    }

    /// <summary>得到集合
    /// 
    /// </summary>
    public IList GetAll()
    {
        StringBuilder strSql = new StringBuilder();
        strSql.Append("SELECT  EPL_ID,EPL_Name,EPL_LiveID,EPL_PlanID,deletemark FROM PRINOVIO_ExamPlanLive WHERE DeleteMark=1 ");
        return idb.GetDataListBySQL<PRINOVIO_ExamPlanLive>(strSql);
    }

    /// <summary>得到Datatable 集合
    /// 
    /// </summary>
    public IList GetAll(string sqlwhere)
    {
        StringBuilder strSql = new StringBuilder();
        // sqlwhere follows "DeleteMark=1 " directly, so it must begin with AND, e.g. "AND
        // EPL_PlanID='3'"; null or empty yields the same rows as GetAll().
        strSql.Append("SELECT  * FROM PRINOVIO_ExamPlanLive WHERE DeleteMark=1 " + sqlwhere);
        return idb.GetDataListBySQL<PRINOVIO_ExamPlanLive>(strSql);
    }
    #endregion

}
