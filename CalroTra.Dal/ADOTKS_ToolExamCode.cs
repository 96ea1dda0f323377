/*
 * Static data access for the PRINOVIO_ToolExamCode table, in which every method shares one static
 * idb helper. Add, Update, Delete and GetByKey each bind their values as SqlParam and hand a
 * single statement to that helper, and GetByKey returns the first row or null. DeleteData removes
 * an exam code together with the rows in three other tables that refer to it by the same ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetCode;
using RM.DataBase;
using CalroTra.Models;
using RM.DataBase.DataBase.SqlServer;
namespace CalroTra.Dal
{ 
    public class ADOTKS_ToolExamCode
    {
        /// <summary>
        /// Being static, this one helper serves every call on the class, with no instance needed.
        /// </summary>
        private static IDbHelper idb = new SqlServerHelper("");
        public static int Add(PRINOVIO_ToolExamCode prinoVio_ToolExamCode)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_ToolExamCode (ToolExamCode_Id,ToolExamCode_Name,ToolExamCode_Spell,ToolExamCode_Date) VALUES (@ToolExamCode_Id,@ToolExamCode_Name,@ToolExamCode_Spell,@ToolExamCode_Date)");
            SqlParam[] parameters ={
                    new SqlParam("@ToolExamCode_Id", prinoVio_ToolExamCode.ToolExamCode_Id),
					new SqlParam("@ToolExamCode_Name", prinoVio_ToolExamCode.ToolExamCode_Name),
					new SqlParam("@ToolExamCode_Spell", prinoVio_ToolExamCode.ToolExamCode_Spell),
					new SqlParam("@ToolExamCode_Date", prinoVio_ToolExamCode.ToolExamCode_Date)
              };
            return idb.ExecuteBySql(strSql, parameters);
        }

        public static int Update(PRINOVIO_ToolExamCode prinoVio_ToolExamCode)
        {
            StringBuilder strSql = new StringBuilder();
            // Only the name and spelling change, and ToolExamCode_Date keeps the value written by
            // Add.
            strSql.Append("UPDATE PRINOVIO_ToolExamCode SET ToolExamCode_Name=@ToolExamCode_Name,ToolExamCode_Spell=@ToolExamCode_Spell WHERE ToolExamCode_Id=@ToolExamCode_Id");
            SqlParam[] parameters ={
                    new SqlParam("@ToolExamCode_Id", prinoVio_ToolExamCode.ToolExamCode_Id),
					new SqlParam("@ToolExamCode_Name", prinoVio_ToolExamCode.ToolExamCode_Name),
					new SqlParam("@ToolExamCode_Spell", prinoVio_ToolExamCode.ToolExamCode_Spell)
               };
            return idb.ExecuteBySql(strSql, parameters);
        }
        public static int Delete(string toolExamCode_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // The 1=1 clause lets the AND condition follow. Only the code row itself is removed,
            // and rows in other tables that name the same exam code are left to DeleteData.
            strSql.Append("DELETE PRINOVIO_ToolExamCode WHERE 1=1 " +
                                    " AND ToolExamCode_Id=@ToolExamCode_Id ");
            SqlParam[] parameters ={  
					 new SqlParam("@ToolExamCode_Id",toolExamCode_Id),
               };
            return idb.ExecuteBySql(strSql, parameters);
        }

        public static PRINOVIO_ToolExamCode GetByKey(string  toolExamCode_Id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  ToolExamCode_Id,ToolExamCode_Name,ToolExamCode_Spell FROM PRINOVIO_ToolExamCode WHERE ToolExamCode_Id=@ToolExamCode_Id ");
            SqlParam[] parameters ={  
					 new SqlParam("@ToolExamCode_Id",toolExamCode_Id),
               };
            IList list = idb.GetDataListBySQL<PRINOVIO_ToolExamCode>(strSql, parameters, "", "", 300);
            // The first matching row is returned, or null when the ID is not found.
            if (list.Count>0)return (PRINOVIO_ToolExamCode)list[0];else return null;
        }

        public static IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT ToolExamCode_Id,ToolExamCode_Name,ToolExamCode_Spell FROM PRINOVIO_ToolExamCode");
            // There is no WHERE clause, so every row in the table is returned.
            return idb.GetDataListBySQL<PRINOVIO_ToolExamCode>(strSql, "", "", 300);
        }
        public static int DeleteData(string toolExamCode_Id)
        {
            // Four statements run as one batch, all bound to the same parameter. Result, source
            // and status rows naming the code are removed first and the code row last, so no rows
            // pointing to it remain afterwards.
            StringBuilder strSql =
                new StringBuilder(
                    "DELETE FROM [PRINOVIO_ToolClassResult] WHERE ToolClassResult_ExamCode_Id=@ToolExamCode_Id;DELETE FROM PRINOVIO_ToolResuSou WHERE ToolResuSou_ExamCode_Id=@ToolExamCode_Id;DELETE FROM PRINOVIO_ToolStaResu WHERE ToolStaResu_ExamCode_Id=@ToolExamCode_Id;DELETE FROM PRINOVIO_ToolExamCode WHERE ToolExamCode_Id=@ToolExamCode_Id");
            SqlParam[] parameters ={
                                    new SqlParam("@ToolExamCode_Id", toolExamCode_Id) 
                                };

            object obj = idb.ExecuteBySql(strSql, parameters);

            // A null result is mapped to -1, and any other result is converted to int and
            // returned.
            return obj == null ? -1 : Convert.ToInt32(obj);
        }
    }
}
