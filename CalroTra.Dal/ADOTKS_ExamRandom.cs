/*
 * Reads and writes rows of the PRINOVIO_ExamRandom table, where each row ties an exam to a type, a
 * question count, a proportion, a level and a QtId. Each method builds its SQL in a StringBuilder,
 * binds values as SqlParam where it has them, and hands both to the shared idb helper. That helper
 * runs the writes and maps the reads into PRINOVIO_ExamRandom lists. The read methods return only
 * rows whose DeleteMark is 1, while Delete removes the row itself. GetExamTypeCount instead counts
 * questions reachable from the papers of one exam type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RM.Common.DotNetCode;
using CalroTra.Models;
using RM.DataBase.DataBase.SqlServer;
using RM.DataBase;

namespace CalroTra.Dal
{
    /// <summary>
    /// ADOTKS_ExamRandom
    /// </summary>
    public class ADOTKS_ExamRandom
    {
        /// <summary>
        /// Every method in this class runs its SQL through this one static helper.
        /// </summary>
        private static IDbHelper idb = new SqlServerHelper("");
        /// <summary>
        /// 添加
        /// </summary>
        public static int Add(PRINOVIO_ExamRandom prinoVio_ExamRandom)
        {
            StringBuilder strSql = new StringBuilder();
            // The values travel as named parameters rather than being pasted into the SQL text.
            strSql.Append("INSERT INTO PRINOVIO_ExamRandom (ExamRandom_Id,ExamRandom_ExamId,ExamRandom_TypeId,ExamRandom_QueCount,ExamRandom_Proportion,DeleteMark,ExamRandom_QtId,ExamRandom_Lv) VALUES (@ExamRandom_Id,@ExamRandom_ExamId,@ExamRandom_TypeId,@ExamRandom_QueCount,@ExamRandom_Proportion,@DeleteMark,@ExamRandom_QtId,@ExamRandom_Lv)");
            SqlParam[] parms = 
            {   
                new SqlParam("@ExamRandom_Id",prinoVio_ExamRandom.ExamRandom_Id)
                ,new SqlParam("@ExamRandom_ExamId",prinoVio_ExamRandom.ExamRandom_ExamId)
                ,new SqlParam("@ExamRandom_TypeId",prinoVio_ExamRandom.ExamRandom_TypeId)
                ,new SqlParam("@ExamRandom_QueCount",prinoVio_ExamRandom.ExamRandom_QueCount)
                ,new SqlParam("@ExamRandom_Proportion",prinoVio_ExamRandom.ExamRandom_Proportion)
                ,new SqlParam("@ExamRandom_QtId",prinoVio_ExamRandom.ExamRandom_QtId)
                , new SqlParam("@ExamRandom_Lv", prinoVio_ExamRandom.ExamRandom_Lv)
                 ,new SqlParam("@DeleteMark",prinoVio_ExamRandom.DeleteMark)};
            return idb.ExecuteBySql(strSql, parms);
        }
        /// <summary>
        /// 修改
        /// </summary>
        public static int Update(PRINOVIO_ExamRandom prinoVio_ExamRandom)
        {
            StringBuilder strSql = new StringBuilder();
            // ExamRandom_Id is both set and matched from the same parameter, so this cannot change
            // a row's key. Every other column is overwritten, so a DeleteMark other than 1 hides
            // the row from all the read methods below.
            strSql.Append("UPDATE PRINOVIO_ExamRandom SET ExamRandom_Id=@ExamRandom_Id,ExamRandom_ExamId=@ExamRandom_ExamId,ExamRandom_TypeId=@ExamRandom_TypeId,ExamRandom_QueCount=@ExamRandom_QueCount,ExamRandom_Proportion=@ExamRandom_Proportion,ExamRandom_QtId=@ExamRandom_QtId,ExamRandom_Lv=@ExamRandom_Lv,DeleteMark=@DeleteMark WHERE 1=1  AND ExamRandom_Id=@ExamRandom_Id ");
            SqlParam[] parms = 
            {  
                new SqlParam("@ExamRandom_Id",prinoVio_ExamRandom.ExamRandom_Id)
                ,new SqlParam("@ExamRandom_ExamId",prinoVio_ExamRandom.ExamRandom_ExamId)
                ,new SqlParam("@ExamRandom_TypeId",prinoVio_ExamRandom.ExamRandom_TypeId)
                ,new SqlParam("@ExamRandom_QueCount",prinoVio_ExamRandom.ExamRandom_QueCount)
                ,new SqlParam("@ExamRandom_Proportion",prinoVio_ExamRandom.ExamRandom_Proportion)
                ,new SqlParam("@ExamRandom_QtId",prinoVio_ExamRandom.ExamRandom_QtId)
                , new SqlParam("@ExamRandom_Lv", prinoVio_ExamRandom.ExamRandom_Lv)
                ,new SqlParam("@DeleteMark",prinoVio_ExamRandom.DeleteMark)
                 
                };
            return idb.ExecuteBySql(strSql, parms);
        }
        /// <summary>
        /// 删除
        /// </summary>
        public static int Delete(string examRandom_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // The row is removed whatever its DeleteMark is. An unknown id matches nothing.
            strSql.Append("DELETE PRINOVIO_ExamRandom WHERE 1=1  AND ExamRandom_Id=@ExamRandom_Id ");
            SqlParam[] parms = { new SqlParam("@ExamRandom_Id", examRandom_Id) };
            return idb.ExecuteBySql(strSql, parms);
        }
        /// <summary>
        /// 根据主键获得一个实体类
        /// </summary>
        public static PRINOVIO_ExamRandom GetByKey(string examRandom_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // A row whose DeleteMark is not 1 comes back as null, the same as an id that does not
            // exist.
            strSql.Append("SELECT  ExamRandom_Id,ExamRandom_ExamId,ExamRandom_TypeId,ExamRandom_QueCount,ExamRandom_Proportion,ExamRandom_Lv,ExamRandom_QtId,DeleteMark FROM PRINOVIO_ExamRandom WHERE DeleteMark=1  AND ExamRandom_Id=@ExamRandom_Id ");
            SqlParam[] parms = { new SqlParam("@ExamRandom_Id", examRandom_Id) };
            IList list = idb.GetDataListBySQL<PRINOVIO_ExamRandom>(strSql, parms, "", "", 300);
            // Only the first match is used, since ExamRandom_Id is the key that Update and Delete
            // also match on.
            if (list.Count > 0)
                return (PRINOVIO_ExamRandom)list[0];
            else
                return null;
        }
        /// <summary>
        /// 获得全部实体类
        /// </summary>
        public static IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  ExamRandom_Id,ExamRandom_ExamId,ExamRandom_TypeId,ExamRandom_QueCount,ExamRandom_Proportion,ExamRandom_QtId,ExamRandom_Lv,DeleteMark FROM PRINOVIO_ExamRandom WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_ExamRandom>(strSql, "", "", 300);
        }
        /// <summary>
        /// 根据考试获取随机数
        /// </summary>
		public static IList GetListByExam(string examKey)
        {
            StringBuilder strSql = new StringBuilder();
            // Returns every active row for one exam. An exam with no active rows yields no
            // entries.
            strSql.Append("SELECT  ExamRandom_Id,ExamRandom_ExamId,ExamRandom_TypeId,ExamRandom_QueCount,ExamRandom_Proportion,ExamRandom_QtId,ExamRandom_Lv,DeleteMark FROM PRINOVIO_ExamRandom WHERE DeleteMark=1 AND ExamRandom_ExamId=@ExamRandom_ExamId");
            SqlParam[] parms = { new SqlParam("@ExamRandom_ExamId", examKey) };
  
             return idb.GetDataListBySQL<PRINOVIO_ExamRandom>(strSql, parms, "ADOTKS_ExamRandomGetListByExam", examKey, 300);
        }



        /// <summary>
        /// Unlike the other members this is an instance method, so callers need an
        /// ADOTKS_ExamRandom object to use it.
        /// </summary>
        public int GetExamTypeCount(string type)
        {
            StringBuilder sb = new StringBuilder();
            // A null type becomes an empty string. Each single quote is doubled so the value stays
            // inside the SQL literal, for example a'b becomes a''b.
            string safeType = (type ?? "").Replace("'", "''");
            // Walks from the exam type to its paper ids (Examination_EpId), then to active
            // ExamDetail rows, then to their question ids. Because of IN, a question found on two
            // papers is counted once, and the questions themselves are not filtered by any delete
            // mark.
            sb.Append("select count(*) from PRINOVIO_Questions where Questions_Id in(select ExamDetail_QuestionsId from PRINOVIO_ExamDetail where deletemark=1 and ExamDetail_ExaminationId in( select Examination_EpId from PRINOVIO_ExaminationPaper where Examination_ExamType='" + safeType + "'))");
            // The scalar count(*) result is converted to int.
            return Convert.ToInt32(idb.GetObjectValue(sb, "", ""));
        }
    }
}
