/*
 * Maps rows of the PRINOVIO_AskVolume table to and from CalroTra.Models.PRINOVIO_AskVolume
 * entities through the single helper in idb. Every method builds its SQL text in a StringBuilder,
 * binds values as named SqlParam objects and hands both to idb. Writes return the int from
 * ExecuteBySql, and reads return entities from GetDataListBySQL. No state other than idb is kept
 * between calls, so the methods can be called in any order. The reads filter differently: GetByKey
 * matches on AskVolume_ID alone, while both GetAll overloads return only rows whose DeleteMark is
 * 1.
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

using CalroTra.Models;

namespace CalroTra.Dal
{
    /// <summary>
    /// 表 PRINOVIO_AskVolume 的数据封装类。
    /// </summary 
    public class ADOTKS_AskVolume
    {
        /// <summary>
        /// Shared by every method of the instance; it is set once in the constructor and never
        /// replaced.
        /// </summary>
        private RM.DataBase.IDbHelper idb;


        public ADOTKS_AskVolume()
        {

            this.idb = new SqlServerHelper("");
        }



        #region 增,删,改


        /// <summary>
        /// 增加一条新记录在表 PRINOVIO_AskVolume 中。
        /// </summary>
        /// <param name="prinoVio_AskVolume">CalroTra.Models.PRINOVIO_AskVolume 的新增对象实体</param>

        public int Add(CalroTra.Models.PRINOVIO_AskVolume prinoVio_AskVolume)
        {
            // The caller supplies every mapped column, AskVolume_ID included. DeleteMark is not in
            // the column list, so the new row gets whatever the table holds for an omitted column,
            // and GetAll shows the row only if that value is 1.
            StringBuilder sb = new StringBuilder();
            // Each placeholder matches a column in the list by position, and each needs a SqlParam
            // of the same name below. To add a column, change all three together.
            sb.Append("INSERT INTO PRINOVIO_AskVolume (AskVolume_ID,AskVolume_Name,CreateTime,AskVolume_Start,AskVolume_End,AskVolume_UserName,AskVolume_UserID,AskVolume_OpenPwd,AskVolume_Pwd,AskVolume_Dis,AskVolume_BtnDis,AskVolume_Count) VALUES (@AskVolume_ID,@AskVolume_Name,@CreateTime,@AskVolume_Start,@AskVolume_End,@AskVolume_UserName,@AskVolume_UserID,@AskVolume_OpenPwd,@AskVolume_Pwd,@AskVolume_Dis,@AskVolume_BtnDis,@AskVolume_Count)");

            SqlParam[] prams = 
        {
        new SqlParam("@AskVolume_ID",prinoVio_AskVolume.AskVolume_ID),
        new SqlParam("@AskVolume_Name",prinoVio_AskVolume.AskVolume_Name),
        new SqlParam("@CreateTime",prinoVio_AskVolume.CreateTime),
        new SqlParam("@AskVolume_Start",prinoVio_AskVolume.AskVolume_Start),
        new SqlParam("@AskVolume_End",prinoVio_AskVolume.AskVolume_End),
        new SqlParam("@AskVolume_UserName",prinoVio_AskVolume.AskVolume_UserName),
        new SqlParam("@AskVolume_UserID",prinoVio_AskVolume.AskVolume_UserID),
        new SqlParam("@AskVolume_OpenPwd",prinoVio_AskVolume.AskVolume_OpenPwd),
        new SqlParam("@AskVolume_Pwd",prinoVio_AskVolume.AskVolume_Pwd),
        new SqlParam("@AskVolume_Dis",prinoVio_AskVolume.AskVolume_Dis),
        new SqlParam("@AskVolume_BtnDis",prinoVio_AskVolume.AskVolume_BtnDis),
        new SqlParam("@AskVolume_Count",prinoVio_AskVolume.AskVolume_Count)
        };

            return this.idb.ExecuteBySql(sb, prams);
        }

        /// <summary>
        /// 更新数据到表 PRINOVIO_AskVolume 中
        /// </summary>
        /// <param name="prinoVio_AskVolume">CalroTra.Models.PRINOVIO_AskVolume 的更新对象实体</param>
        public int Update(CalroTra.Models.PRINOVIO_AskVolume prinoVio_AskVolume)
        {
            // Every column except the key is overwritten from the entity, so a partly filled
            // entity replaces stored values with its unset properties. Loading the row with
            // GetByKey and changing only the needed fields keeps the other columns intact.
            StringBuilder sb = new StringBuilder();
            sb.Append("UPDATE PRINOVIO_AskVolume SET AskVolume_Name=@AskVolume_Name,CreateTime=@CreateTime,AskVolume_Start=@AskVolume_Start,AskVolume_End=@AskVolume_End,AskVolume_UserName=@AskVolume_UserName,AskVolume_UserID=@AskVolume_UserID,AskVolume_OpenPwd=@AskVolume_OpenPwd,AskVolume_Pwd=@AskVolume_Pwd,AskVolume_Dis=@AskVolume_Dis,AskVolume_BtnDis=@AskVolume_BtnDis,AskVolume_Count=@AskVolume_Count WHERE 1=1 and AskVolume_ID=@AskVolume_ID ");
            SqlParam[] prams = 
        {
        new SqlParam("@AskVolume_ID",prinoVio_AskVolume.AskVolume_ID),
        new SqlParam("@AskVolume_Name",prinoVio_AskVolume.AskVolume_Name),
        new SqlParam("@CreateTime",prinoVio_AskVolume.CreateTime),
        new SqlParam("@AskVolume_Start",prinoVio_AskVolume.AskVolume_Start),
        new SqlParam("@AskVolume_End",prinoVio_AskVolume.AskVolume_End),
        new SqlParam("@AskVolume_UserName",prinoVio_AskVolume.AskVolume_UserName),
        new SqlParam("@AskVolume_UserID",prinoVio_AskVolume.AskVolume_UserID),
        new SqlParam("@AskVolume_OpenPwd",prinoVio_AskVolume.AskVolume_OpenPwd),
        new SqlParam("@AskVolume_Pwd",prinoVio_AskVolume.AskVolume_Pwd),
        new SqlParam("@AskVolume_Dis",prinoVio_AskVolume.AskVolume_Dis),
        new SqlParam("@AskVolume_BtnDis",prinoVio_AskVolume.AskVolume_BtnDis),
        new SqlParam("@AskVolume_Count",prinoVio_AskVolume.AskVolume_Count)
        };
            return this.idb.ExecuteBySql(sb, prams);
        }

        /// <summary>
        /// 计数加一
        /// </summary>
        /// <param name="prinovio_AskVolumeId"></param>
        /// <returns></returns>
        public int UpdateCountAutoAdd(string prinovio_AskVolumeId)
        {
            // The increment happens inside the single UPDATE, so the new value comes from the
            // stored count rather than from a value the caller read earlier; for example, a stored
            // 4 becomes 5. Under SQL rules, a stored NULL stays NULL, because NULL+1 is NULL.
            StringBuilder sb = new StringBuilder();
            sb.Append("update PRINOVIO_AskVolume set AskVolume_Count=(AskVolume_Count+1) where AskVolume_ID=@AskVolume_ID");
            SqlParam[] prams = 
        {
        new SqlParam("@AskVolume_ID",prinovio_AskVolumeId ?? "")
        };
            return this.idb.ExecuteBySql(sb, prams);
        }

        /// <summary>
        /// 从表 PRINOVIO_AskVolume 中删除一条数据。
        /// </summary>
        /// <param name="askVolume_ID">CalroTra.Models.PRINOVIO_AskVolume的主键</param>	
        public int Delete(string askVolume_ID)
        {
            // Removes the row itself rather than changing its DeleteMark.
            StringBuilder sb = new StringBuilder();
            // The always-true 1=1 lets each further filter be appended with a leading AND, as the
            // next line does.
            sb.Append("DELETE PRINOVIO_AskVolume WHERE 1=1");
            sb.Append(" AND AskVolume_ID=@AskVolume_ID ");
            SqlParam[] prams = 
        {
        new SqlParam("@AskVolume_ID",askVolume_ID)
        };
            return this.idb.ExecuteBySql(sb, prams);
        }
        #endregion 增,删,改

        #region 查询

        /// <summary>
        /// 从表 PRINOVIO_AskVolume 中读取一行数据，并且以一个CalroTra.Models.PRINOVIO_AskVolume实体类返回。
        /// </summary>
        /// <param name="askVolume_ID">CalroTra.Models.PRINOVIO_AskVolume的主键</param>	
        public CalroTra.Models.PRINOVIO_AskVolume GetByKey(string askVolume_ID)
        {
            // Unlike GetAll, no DeleteMark filter is applied, so a row is found whatever its
            // DeleteMark holds.
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT  AskVolume_ID,AskVolume_Name,CreateTime,AskVolume_Start,AskVolume_End,AskVolume_UserName,AskVolume_UserID,AskVolume_OpenPwd,AskVolume_Pwd,AskVolume_Dis,AskVolume_BtnDis,AskVolume_Count FROM PRINOVIO_AskVolume WHERE   AskVolume_ID=@AskVolume_ID ");

            SqlParam[] prams = 
        {
        new SqlParam("@AskVolume_ID",askVolume_ID)
        };


            IList list = this.idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_AskVolume>(sb, prams, "", "", 300);

            // An unmatched key gives an empty list and a null result. If several rows share the
            // key, the first row returned is used.
            if (list.Count > 0)
            {
                return (CalroTra.Models.PRINOVIO_AskVolume)list[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 从表 PRINOVIO_AskVolume 中读取所有数据，并且以一个CalroTra.Models.PRINOVIO_AskVolume列表返回。
        /// </summary>	
        public IList GetAll()
        {
            StringBuilder sb = new StringBuilder();
            // The list holds PRINOVIO_AskVolume items but is typed as the non-generic IList, so
            // callers cast each element.
            sb.Append("SELECT  AskVolume_ID,AskVolume_Name,CreateTime,AskVolume_Start,AskVolume_End,AskVolume_UserName,AskVolume_UserID,AskVolume_OpenPwd,AskVolume_Pwd,AskVolume_Dis,AskVolume_BtnDis,AskVolume_Count FROM PRINOVIO_AskVolume WHERE DeleteMark=1 ");
            IList list = this.idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_AskVolume>(sb, "", "", 300);

            return list;
        }

        public IList GetAll(string sqlwhere)
        {
            StringBuilder sb = new StringBuilder();
            // sqlwhere is appended directly after "DeleteMark=1 ", so it must start with a
            // connective such as " AND ..." or with a clause such as " ORDER BY CreateTime". A
            // null or empty sqlwhere yields the same query as GetAll().
            sb.Append("SELECT  AskVolume_ID,AskVolume_Name,CreateTime,AskVolume_Start,AskVolume_End,AskVolume_UserName,AskVolume_UserID,AskVolume_OpenPwd,AskVolume_Pwd,AskVolume_Dis,AskVolume_BtnDis,AskVolume_Count FROM PRINOVIO_AskVolume WHERE DeleteMark=1 " + sqlwhere);
            IList list = this.idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_AskVolume>(sb, "", "", 300);

            return list;

        }

        #endregion 查询
    }
}
