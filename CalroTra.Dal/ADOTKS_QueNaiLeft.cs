/*
 * Stores and reads PRINOVIO_QueNaiLeft rows, each tying an exam ID to a user ID with a creation
 * date, a user name and the QQ and Phone fields, through one SQL Server helper per instance. Add
 * writes all eight columns, but Update, GetByKey and GetAll handle only five of them. As a result,
 * the user name, QQ and Phone are set on insert and are neither changed nor read back through this
 * class. Delete removes a row outright, while both reads filter to DeleteMark=1.
 */
using System.Collections.Generic;
using CalroTra.Models;
using System.Text;
using RM.Common.DotNetCode;
using CalroTra.Models;

namespace CalroTra.Dal
{
    /// <summary>
    /// 数据访问类:ADOTKS_QueNaiLeft
    /// </summary>
    public class ADOTKS_QueNaiLeft
    {
        /// <summary>
        /// Helper used by every query below, created once per instance from the shared connection
        /// string.
        /// </summary>
        private RM.DataBase.IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper(DbConnStr.DBConnStr);
        /// <summary>
        /// 新增一条数据
        /// </summary>
        public int Add(PRINOVIO_QueNaiLeft prinoVio_QueNaiLeft)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_QueNaiLeft (");
            strSql.Append("PRINOVIO_QueNaiLeft_Id,PRINOVIO_QueNaiLeft_ExamId,PRINOVIO_QueNaiLeft_CreateDate,prinoVio_QueNaiLeft_UserId,Deletemark,PRINOVIO_QueNaiLeft_UserName,QQ,Phone");
            strSql.Append(") VALUES (");
            strSql.Append("@PRINOVIO_QueNaiLeft_Id,@PRINOVIO_QueNaiLeft_ExamId,@PRINOVIO_QueNaiLeft_CreateDate,@prinoVio_QueNaiLeft_UserId,@Deletemark,@PRINOVIO_QueNaiLeft_UserName,@QQ,@Phone");
            strSql.Append(") ");
            SqlParam[] parameters = {
				 new SqlParam("@PRINOVIO_QueNaiLeft_Id",prinoVio_QueNaiLeft.PRINOVIO_QueNaiLeft_Id),
				 new SqlParam("@PRINOVIO_QueNaiLeft_ExamId",prinoVio_QueNaiLeft.PRINOVIO_QueNaiLeft_ExamId),
				 new SqlParam("@PRINOVIO_QueNaiLeft_CreateDate",prinoVio_QueNaiLeft.PRINOVIO_QueNaiLeft_CreateDate),
				 new SqlParam("@prinoVio_QueNaiLeft_UserId",prinoVio_QueNaiLeft.PRINOVIO_QueNaiLeft_UserId),
                    new SqlParam("@PRINOVIO_QueNaiLeft_UserName",prinoVio_QueNaiLeft.PRINOVIO_QueNaiLeft_UserName),
                     new SqlParam("@QQ",prinoVio_QueNaiLeft.QQ),
                      new SqlParam("@Phone",prinoVio_QueNaiLeft.Phone),
				 new SqlParam("@Deletemark",prinoVio_QueNaiLeft.Deletemark)			};

            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(PRINOVIO_QueNaiLeft prinoVio_QueNaiLeft)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE PRINOVIO_QueNaiLeft SET ");
            // Only these five columns change, so UserName, QQ and Phone keep their stored values.
            // The Id is assigned its own value because the WHERE clause matches on the same
            // parameter.
            strSql.Append("PRINOVIO_QueNaiLeft_Id=@PRINOVIO_QueNaiLeft_Id,PRINOVIO_QueNaiLeft_ExamId=@PRINOVIO_QueNaiLeft_ExamId,PRINOVIO_QueNaiLeft_CreateDate=@PRINOVIO_QueNaiLeft_CreateDate,prinoVio_QueNaiLeft_UserId=@prinoVio_QueNaiLeft_UserId,Deletemark=@Deletemark");
            strSql.Append(" WHERE 1=1 ");
            // Matches the row by its Id. If no row has that Id, nothing is changed.
            strSql.Append("  AND PRINOVIO_QueNaiLeft_Id=@PRINOVIO_QueNaiLeft_Id ");
            SqlParam[] parameters = {
				new SqlParam("@PRINOVIO_QueNaiLeft_Id",prinoVio_QueNaiLeft.PRINOVIO_QueNaiLeft_Id),
				new SqlParam("@PRINOVIO_QueNaiLeft_ExamId",prinoVio_QueNaiLeft.PRINOVIO_QueNaiLeft_ExamId),
				new SqlParam("@PRINOVIO_QueNaiLeft_CreateDate",prinoVio_QueNaiLeft.PRINOVIO_QueNaiLeft_CreateDate),
				new SqlParam("@prinoVio_QueNaiLeft_UserId",prinoVio_QueNaiLeft.PRINOVIO_QueNaiLeft_UserId),
				new SqlParam("@Deletemark",prinoVio_QueNaiLeft.Deletemark)};

            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(string prinoVio_QueNaiLeft_Id)
        {

            // Removes the row physically rather than changing Deletemark, so GetByKey and GetAll
            // can never find it afterwards.
            StringBuilder strSql = new StringBuilder("DELETE PRINOVIO_QueNaiLeft");
            strSql.Append(" WHERE 1=1 ");
            strSql.Append("  AND PRINOVIO_QueNaiLeft_Id=@PRINOVIO_QueNaiLeft_Id ");

            SqlParam[] parameters = {
					new SqlParam("@PRINOVIO_QueNaiLeft_Id",prinoVio_QueNaiLeft_Id)			};



            return idb.ExecuteBySql(strSql, parameters);
        }

 


        /// <summary>
        /// 根据主键得到一个对象实体
        /// </summary>
        public PRINOVIO_QueNaiLeft GetByKey(string prinoVio_QueNaiLeft_Id)
        {

            StringBuilder strSql = new StringBuilder(" SELECT ");
            // UserName, QQ and Phone are not selected, so the returned object does not carry their
            // stored values.
            strSql.Append(" PRINOVIO_QueNaiLeft_Id,PRINOVIO_QueNaiLeft_ExamId,PRINOVIO_QueNaiLeft_CreateDate,prinoVio_QueNaiLeft_UserId,Deletemark");
            strSql.Append(" FROM PRINOVIO_QueNaiLeft WHERE DeleteMark=1 ");
            strSql.Append("  AND PRINOVIO_QueNaiLeft_Id=@PRINOVIO_QueNaiLeft_Id ");
            SqlParam[] parameters = {
					new SqlParam("@PRINOVIO_QueNaiLeft_Id",prinoVio_QueNaiLeft_Id)			};
            System.Collections.IList list = idb.GetDataListBySQL<PRINOVIO_QueNaiLeft>(strSql, parameters);
            // Returns null when no DeleteMark=1 row has this Id; otherwise returns the first row
            // the helper gives back.
            if (list.Count > 0)
            {
                return (PRINOVIO_QueNaiLeft)list[0];
            }
            else
            {
                return null;
            }

        }
        /// <summary>
        /// 得到数据集合
        /// </summary>
        public System.Collections.IList GetAll()
        {
            StringBuilder strSql = new StringBuilder(" SELECT ");
            strSql.Append(" PRINOVIO_QueNaiLeft_Id,PRINOVIO_QueNaiLeft_ExamId,PRINOVIO_QueNaiLeft_CreateDate,prinoVio_QueNaiLeft_UserId,Deletemark");
            // Returns every DeleteMark=1 row with the same five columns as GetByKey. No ordering
            // is requested, so the row order is whatever the database returns.
            strSql.Append(" FROM PRINOVIO_QueNaiLeft WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_QueNaiLeft>(strSql);
        }

        #region  分表

        #endregion
    }
}
