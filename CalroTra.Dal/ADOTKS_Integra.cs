/*
 * Reads and writes rows of the PRINOVIO_Integra table through one SqlServerHelper held in idb.
 * Each method builds its SQL in a StringBuilder and binds values as named SqlParam parameters
 * rather than pasting them into the text. Add and Update map every column of a PRINOVIO_Integra
 * one to one. GetByKey and GetAll return only rows whose DeleteMark is 1. GetUserCredit reads two
 * date settings through ADOTKS_Param, picks a time window relative to the current moment, and sums
 * one user's Integra values inside it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using RM.DataBase;
using RM.DataBase.DataBase.SqlServer;
using RM.Common.DotNetCode;
using CalroTra.Models;
using GARMEREL.Busines;

namespace CalroTra.Dal
{
    /// <summary>
    /// 获取或设置 积分表 数据访问层 实体业务对象 的数据库操作类。
    /// </summary>
    public class ADOTKS_Integra
    {
        /// <summary>
        /// 数据库操作基础类 的全局对象。
        /// </summary>
        private IDbHelper idb = new SqlServerHelper("");

        #region "公共方法"
        #region ADODB基本方法

        /// <summary>
        /// 添加 积分表 数据库操作类 的数据操作方法。
        /// </summary>
        /// <param name="prinoVio_Integra">积分表 模型类实体类 的对象。</param> 
        /// <returns>大于0成功,小于0失败。</returns>
        public int Add(PRINOVIO_Integra prinoVio_Integra)
        {
             StringBuilder strSql=new StringBuilder();

            // Integra_ID is inserted from the model, so the caller must supply a key that is not
            // already in the table.
            strSql.Append("INSERT INTO PRINOVIO_Integra (Integra_ID,Integra_date,User_ID,User_Name,Integra,IntegraExplain,OperUserID,OperUserName,DeleteMark,CSID) VALUES (@Integra_ID,@Integra_date,@User_ID,@User_Name,@Integra,@IntegraExplain,@OperUserID,@OperUserName,@DeleteMark,@CSID)");
            SqlParam[] parameters ={
					    new SqlParam("@Integra_ID", prinoVio_Integra.Integra_ID),
					    new SqlParam("@Integra_date", prinoVio_Integra.Integra_date),
					    new SqlParam("@User_ID", prinoVio_Integra.User_ID),
					    new SqlParam("@User_Name", prinoVio_Integra.User_Name),
					    new SqlParam("@Integra", prinoVio_Integra.Integra),
					    new SqlParam("@IntegraExplain", prinoVio_Integra.IntegraExplain),
					    new SqlParam("@OperUserID", prinoVio_Integra.OperUserID),
					    new SqlParam("@OperUserName", prinoVio_Integra.OperUserName),
					    new SqlParam("@DeleteMark", prinoVio_Integra.DeleteMark),
					    new SqlParam("@CSID", prinoVio_Integra.CSID)};

            // The int returned by the helper is passed straight back, so callers see its row count
            // or error code unchanged.
            int iResult = idb.ExecuteBySql(strSql, parameters);
            return iResult;
        }

        /// <summary>
        /// 更新 积分表 数据库操作类 的数据操作方法。
        /// </summary>
        /// <param name="prinoVio_Integra">积分表 模型类实体类 的对象。</param> 
        /// <returns>大于0成功,小于0失败。</returns>
        public int Update(PRINOVIO_Integra prinoVio_Integra)
        {
             StringBuilder strSql=new StringBuilder();

            // Integra_ID is both assigned and used as the filter, so it only locates the row and
            // its value never changes; an ID with no matching row updates nothing.
            strSql.Append("UPDATE PRINOVIO_Integra SET Integra_ID=@Integra_ID,Integra_date=@Integra_date,User_ID=@User_ID,User_Name=@User_Name,Integra=@Integra,IntegraExplain=@IntegraExplain,OperUserID=@OperUserID,OperUserName=@OperUserName,DeleteMark=@DeleteMark,CSID=@CSID WHERE 1=1 AND Integra_ID=@Integra_ID ");
            SqlParam[] parameters ={
					    new SqlParam("@Integra_ID", prinoVio_Integra.Integra_ID),
					    new SqlParam("@Integra_date", prinoVio_Integra.Integra_date),
					    new SqlParam("@User_ID", prinoVio_Integra.User_ID),
					    new SqlParam("@User_Name", prinoVio_Integra.User_Name),
					    new SqlParam("@Integra", prinoVio_Integra.Integra),
					    new SqlParam("@IntegraExplain", prinoVio_Integra.IntegraExplain),
					    new SqlParam("@OperUserID", prinoVio_Integra.OperUserID),
					    new SqlParam("@OperUserName", prinoVio_Integra.OperUserName),
					    new SqlParam("@DeleteMark", prinoVio_Integra.DeleteMark),
					    new SqlParam("@CSID", prinoVio_Integra.CSID)};

            int iResult = idb.ExecuteBySql(strSql, parameters);
            return iResult;
        }

         /// <summary>
        /// 根据主键删除 积分表 数据库操作类 的数据操作方法。
        /// </summary>
        /// <param name="Integra_ID">积分表 的主键。</param> 
        /// <returns>大于0成功,小于0失败。</returns>
        public int Delete(int Integra_ID)
        {
             StringBuilder strSql=new StringBuilder();

            // This removes the row outright and ignores DeleteMark, unlike the reads below, which
            // merely skip rows whose DeleteMark is not 1.
            strSql.Append("DELETE PRINOVIO_Integra WHERE 1=1  AND Integra_ID=@Integra_ID ");
            SqlParam[] parameters ={
					    new SqlParam("@Integra_ID",Integra_ID)};

            int iResult = idb.ExecuteBySql(strSql, parameters);
            return iResult;
        }

        /// <summary>
        /// 主键 获取 积分表 数据库操作类 的数据操作方法。。
        /// </summary>
         /// <param name="Integra_ID">积分表 的主键。</param> 
        /// <returns>积分表 模型类实体类 的对象。</returns>
        public PRINOVIO_Integra GetByKey(int Integra_ID)
        {
             StringBuilder strSql=new StringBuilder();

            // Because of the DeleteMark=1 filter, a row that exists but has any other DeleteMark
            // value yields null, the same as a missing key.
            strSql.Append("SELECT  Integra_ID,Integra_date,User_ID,User_Name,Integra,IntegraExplain,OperUserID,OperUserName,DeleteMark,CSID FROM PRINOVIO_Integra WHERE DeleteMark=1  AND Integra_ID=@Integra_ID ");
            SqlParam[] parameters ={
					    new SqlParam("@Integra_ID", Integra_ID)};

            IList ilist = idb.GetDataListBySQL<PRINOVIO_Integra>(strSql, parameters, "", "", 300);
             // Only the first mapped row is returned; an empty list falls through to null, so
             // callers must check for null.
             if (ilist.Count > 0)
             {
                 return (PRINOVIO_Integra)ilist[0];
             }
             return null;
        }
  
        /// <summary>
        /// 获取 积分表 数据库操作类 的数据操作方法。
        /// </summary>
        /// <returns>积分表 模型类实体类 的数据缓存集合。</returns>
        public IList GetAll()
        {
             StringBuilder strSql=new StringBuilder();

             // There is no user or date filter, so every row with DeleteMark 1 is loaded.
             strSql.Append("SELECT  Integra_ID,Integra_date,User_ID,User_Name,Integra,IntegraExplain,OperUserID,OperUserName,DeleteMark,CSID FROM PRINOVIO_Integra WHERE DeleteMark=1 ");

             return idb.GetDataListBySQL<PRINOVIO_Integra>(strSql, "", "", 300);
        }
        #endregion

        #region 自定义方法操作

        /// <summary>
        /// 根据用户id(userid),获取用户积分
        /// </summary>
        /// <param name="key">用户id</param>
        /// <returns></returns>
        public string GetUserCredit(string key)
        {
            ADOTKS_Param paramDB = new ADOTKS_Param();

            // The stored setting is taken as a date string and widened to whole days: start is
            // that day at 00:00:00, and end below is the end-date day at 23:59:59. A value that
            // cannot be parsed makes Convert.ToDateTime throw.
            DateTime start = Convert.ToDateTime(paramDB.GetByKey("Integra_Startdate").ParamValue + " 00:00:00");
            DateTime end = Convert.ToDateTime(paramDB.GetByKey("Integra_Enddate").ParamValue + " 23:59:59");
            DateTime now = DateTime.Now;

            string where = "";
            // Three cases decide the window. Before or at start, only entries dated before start
            // count. Inside the period, entries strictly between start and end count. After end,
            // only entries after end count. Because every bound is strict, an entry stamped
            // exactly at start or end is excluded.
            if (now <= start)
            {
                where = " AND Integra_date < @Start ";
            }
            else if (now >= start && now <= end)
            {
                where = " AND Integra_date > @Start AND Integra_date < @End";
            }
            else
                where = " AND Integra_date > @End ";


            StringBuilder strSql = new StringBuilder();
            // ISNULL turns the SUM of no matching rows into 0, so a user with no entries gets "0"
            // rather than a null. DeleteMark is not filtered here, so every row for the user
            // counts.
            strSql.Append("SELECT isnull(SUM(Integra),0) FROM PRINOVIO_Integra WHERE User_ID=@User_ID " + where);
            // Both @Start and @End are always bound, even when the chosen clause uses only one of
            // them.
            SqlParam[] parameters ={
					    new SqlParam("@User_ID", key),
					    new SqlParam("@Start", start),
					    new SqlParam("@End", end)};

            // The scalar total is returned as text, not as a number.
            return idb.GetObjectValue(strSql, parameters, "","").ToString();
        }
        #endregion

        #endregion
    }
}
