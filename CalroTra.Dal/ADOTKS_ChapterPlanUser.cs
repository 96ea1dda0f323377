/*
 * Reads and writes rows of the PRINOVIO_ChapterPlanUser table, each pairing a PUserID with a plan
 * id (CP_id) and class fields, through one IDbHelper per instance. Writes and key lookups send
 * parameterized SQL to ExecuteBySql or GetDataListBySQL. The two GetAll overloads instead splice
 * filter text supplied by the caller into the query. Key lookups and the paged list see only rows
 * with DeleteMark=1, while GetAll(string) applies no such filter.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using RM.DataBase;
using CalroTra.Models;
using RM.Common.DotNetCode;
using RM.DataBase.DataBase.SqlServer;


public class ADOTKS_ChapterPlanUser
{
    /// <summary>
    /// Connection helper built from the DBconnstr app setting each time this class is instantiated;
    /// every method of the instance goes through it.
    /// </summary>
    private IDbHelper idb = new SqlServerHelper(ComConnectionHelper.GetAppSetting("DBconnstr"));

    #region 基本方法

    /// <summary>增加
    /// 
    /// </summary>
    public int Add(PRINOVIO_ChapterPlanUser prinoVio_ChapterPlanUser)
    {
        StringBuilder strSql = new StringBuilder();
        strSql.Append("INSERT INTO PRINOVIO_ChapterPlanUser (PUserID,CP_id,PUserClass,PUserClassID,PUserClassName) VALUES (@PUserID,@CP_id,@PUserClass,@PUserClassID,@PUserClassName)");
        SqlParam[] sqlParam = new SqlParam[] { 
			new SqlParam("@PUserID",prinoVio_ChapterPlanUser.PUserID),
			new SqlParam("@CP_id",prinoVio_ChapterPlanUser.CP_id),
			new SqlParam("@PUserClass",prinoVio_ChapterPlanUser.PUserClass),
			new SqlParam("@PUserClassID",prinoVio_ChapterPlanUser.PUserClassID),
			new SqlParam("@PUserClassName",prinoVio_ChapterPlanUser.PUserClassName)
        };
        return idb.ExecuteBySql(strSql, sqlParam);
    }

    /// <summary>更新
    /// 
    /// </summary>
    public int Update(PRINOVIO_ChapterPlanUser prinoVio_ChapterPlanUser)
    {
        // PUserID is both assigned and matched, so this call cannot change the key, and every row
        // with that PUserID receives the same CP_id and class values.
        StringBuilder strSql = new StringBuilder("UPDATE PRINOVIO_ChapterPlanUser SET PUserID=@PUserID,CP_id=@CP_id,PUserClass=@PUserClass,PUserClassID=@PUserClassID,PUserClassName=@PUserClassName WHERE 1=1 AND PUserID=@PUserID ");
        SqlParam[] sqlParam = new SqlParam[] { 
            new SqlParam("@PUserID",prinoVio_ChapterPlanUser.PUserID),
			new SqlParam("@CP_id",prinoVio_ChapterPlanUser.CP_id),
			new SqlParam("@PUserClass",prinoVio_ChapterPlanUser.PUserClass),
			new SqlParam("@PUserClassID",prinoVio_ChapterPlanUser.PUserClassID),
			new SqlParam("@PUserClassName",prinoVio_ChapterPlanUser.PUserClassName)
                                     };
        return idb.ExecuteBySql(strSql, sqlParam);
    }

    /// <summary>删除
    /// 
    /// </summary>
    public int Delete(string pUserID)
    {
        StringBuilder strSql = new StringBuilder();
        // Removes all rows for the user regardless of DeleteMark; the int returned is whatever
        // ExecuteBySql reports.
        strSql.Append("DELETE PRINOVIO_ChapterPlanUser WHERE 1=1  AND PUserID=@PUserID ");
        SqlParam[] sqlParam = new SqlParam[] { 
            new SqlParam("@PUserID",pUserID)
                                     };
        return idb.ExecuteBySql(strSql, sqlParam);
    }
    /// <summary>
    /// 根据计划id删除
    /// </summary>
    public int Delete2(string CP_ID)
    {
        StringBuilder strSql = new StringBuilder();
        // Clears every user row attached to one plan id, whereas Delete matches on PUserID.
        strSql.Append("DELETE PRINOVIO_ChapterPlanUser WHERE 1=1  AND CP_ID=@CP_ID ");
        SqlParam[] sqlParam = new SqlParam[] { 
            new SqlParam("@CP_ID",CP_ID)
                                     };
        return idb.ExecuteBySql(strSql, sqlParam);
    }
    /// <summary>得到实体集
    /// 
    /// </summary>
    public PRINOVIO_ChapterPlanUser GetByKey(string pUserID)
    {
        StringBuilder strSql = new StringBuilder();
        strSql.Append("SELECT  PUserID,CP_id,PUserClass,PUserClassID,PUserClassName FROM PRINOVIO_ChapterPlanUser WHERE DeleteMark=1  AND PUserID=@PUserID ");
        SqlParam[] sqlParam = new SqlParam[] { 
            new SqlParam("@PUserID",pUserID)
                            };
        IList list = idb.GetDataListBySQL<PRINOVIO_ChapterPlanUser>(strSql, sqlParam);
        // An empty result gives null; if several rows share the PUserID, only the first one
        // returned is used.
        if (list.Count > 0)
        {
            return (PRINOVIO_ChapterPlanUser)list[0];
        }
        return null;
    }

    /// <summary>得到Datatable 集合
    /// 
    /// </summary>
    public IList GetAll(string sqlwhere)
    {
        StringBuilder strSql = new StringBuilder();
        // sqlwhere is appended raw after "WHERE 1=1 ", so it must start with AND, e.g. "AND
        // CP_id='7'" gives "... WHERE 1=1 AND CP_id='7'"; an empty or null string returns every
        // row, including ones whose DeleteMark is not 1.
        strSql.Append("SELECT  PUserID,CP_id,PUserClass,PUserClassID,PUserClassName FROM PRINOVIO_ChapterPlanUser WHERE 1=1 " + sqlwhere);
        return idb.GetDataListBySQL<PRINOVIO_ChapterPlanUser>(strSql);
    }

    /// <summary>得到Datatable 集合
    /// 
    /// </summary>
    public IList GetAll(string whereStr, int pageIndex, int pageSize, string orderkey, string Sort, ref int count)
    {
        StringBuilder strSql = new StringBuilder();
        strSql.Append("SELECT  PUserID,CP_id,PUserClass,PUserClassID,PUserClassName FROM PRINOVIO_ChapterPlanUser WHERE DeleteMark=1 ");
        strSql.Append(whereStr);

        // No parameters are passed, so whereStr must carry its values inline and, as with
        // GetAll(string), begin with AND; orderkey and Sort are handed to GetPageList, which also
        // receives count by reference.
        return idb.GetPageList<PRINOVIO_ChapterPlanUser>(strSql.ToString(), null, orderkey, Sort, pageIndex, pageSize, ref count);

    }




    #endregion


}
