/*
 * Reads and writes rows of the jb_ExaminationPaper table for the Jb_ExaminationPaper model, using
 * one IDbHelper created per instance. Add and Update bind every model property to a named
 * SqlParam, so the placeholder names in the SQL text and the parameter names must stay in step
 * whenever a column is added. The read methods keep only rows with DeleteMark=1, while Delete
 * removes the row outright. A row hidden by writing another DeleteMark through Update is therefore
 * still in the table and can still be updated or deleted by key.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RM.Common.DotNetCode;
using CalroTra.Models;
namespace CalroTra.Dal
{
    /// <summary> 
    ///ADOJb_ExaminationPaper数据访问类
    /// </summary>
    public class ADOJb_ExaminationPaper
    {
        /// <summary>
        /// Each instance gets its own helper from DataBaseType.NewIDbHelper(); every method below
        /// runs its SQL through it, and the class keeps no other state.
        /// </summary>
        private RM.DataBase.IDbHelper idb = DataBaseType.NewIDbHelper();

        /// <summary>
        /// Inserts one row holding all eleven columns taken from the model, including
        /// Examination_EpId and DeleteMark, which the caller must set; a row saved with a
        /// DeleteMark other than 1 is never returned by GetByKey or GetAll. Returns the int that
        /// idb.ExecuteBySql reports.
        /// </summary>
        public int Add(CalroTra.Models.Jb_ExaminationPaper jb_ExaminationPaper)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO jb_ExaminationPaper (");
            strSql.Append("Examination_EpId,Examination_CreateDate,Examination_PassScore,Examination_SumScore,Examination_Name,DeleteMark,Examination_QuestionDate,Examination_Spell,Examination_Discription,Examination_UserName,Examination_UserID");
            strSql.Append(") VALUES (");
            strSql.Append("@Examination_EpId,@Examination_CreateDate,@Examination_PassScore,@Examination_SumScore,@Examination_Name,@DeleteMark,@Examination_QuestionDate,@Examination_Spell,@Examination_Discription,@Examination_UserName,@Examination_UserID");
            strSql.Append(")");
            // One SqlParam for each placeholder in the VALUES list, matched by the same @name.
            SqlParam[] parameters = {
					new SqlParam("@Examination_EpId",  jb_ExaminationPaper.Examination_EpId),
					new SqlParam("@Examination_CreateDate",  jb_ExaminationPaper.Examination_CreateDate),
					new SqlParam("@Examination_PassScore",  jb_ExaminationPaper.Examination_PassScore),
					new SqlParam("@Examination_SumScore",  jb_ExaminationPaper.Examination_SumScore),
					new SqlParam("@Examination_Name",  jb_ExaminationPaper.Examination_Name),
					new SqlParam("@DeleteMark",  jb_ExaminationPaper.DeleteMark),
					new SqlParam("@Examination_QuestionDate",  jb_ExaminationPaper.Examination_QuestionDate),
					new SqlParam("@Examination_Spell",  jb_ExaminationPaper.Examination_Spell),
					new SqlParam("@Examination_Discription",  jb_ExaminationPaper.Examination_Discription),
					new SqlParam("@Examination_UserName",  jb_ExaminationPaper.Examination_UserName),
					new SqlParam("@Examination_UserID",  jb_ExaminationPaper.Examination_UserID)};

            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// Overwrites every column of the row whose Examination_EpId equals the model's key; if no
        /// row has that key, the statement changes nothing. Because DeleteMark is written too,
        /// passing a model whose DeleteMark is not 1 hides the row from the read methods.
        /// </summary>
        public int Update(CalroTra.Models.Jb_ExaminationPaper jb_ExaminationPaper)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE jb_ExaminationPaper SET ");
            strSql.Append("Examination_EpId=@Examination_EpId,");
            strSql.Append("Examination_CreateDate=@Examination_CreateDate,");
            strSql.Append("Examination_PassScore=@Examination_PassScore,");
            strSql.Append("Examination_SumScore=@Examination_SumScore,");
            strSql.Append("Examination_Name=@Examination_Name,");
            strSql.Append("DeleteMark=@DeleteMark,");
            strSql.Append("Examination_QuestionDate=@Examination_QuestionDate,");
            strSql.Append("Examination_Spell=@Examination_Spell,");
            strSql.Append("Examination_Discription=@Examination_Discription,");
            strSql.Append("Examination_UserName=@Examination_UserName,");
            strSql.Append("Examination_UserID=@Examination_UserID");
            // Examination_EpId is both set and matched with the same parameter, so this statement
            // never changes the key itself.
            strSql.Append(" WHERE Examination_EpId=@Examination_EpId ");
            SqlParam[] parameters = {
					new SqlParam("@Examination_EpId",  jb_ExaminationPaper.Examination_EpId),
					new SqlParam("@Examination_CreateDate",  jb_ExaminationPaper.Examination_CreateDate),
					new SqlParam("@Examination_PassScore",  jb_ExaminationPaper.Examination_PassScore),
					new SqlParam("@Examination_SumScore",  jb_ExaminationPaper.Examination_SumScore),
					new SqlParam("@Examination_Name",  jb_ExaminationPaper.Examination_Name),
					new SqlParam("@DeleteMark",  jb_ExaminationPaper.DeleteMark),
					new SqlParam("@Examination_QuestionDate",  jb_ExaminationPaper.Examination_QuestionDate),
					new SqlParam("@Examination_Spell",  jb_ExaminationPaper.Examination_Spell),
					new SqlParam("@Examination_Discription",  jb_ExaminationPaper.Examination_Discription),
					new SqlParam("@Examination_UserName",  jb_ExaminationPaper.Examination_UserName),
					new SqlParam("@Examination_UserID",  jb_ExaminationPaper.Examination_UserID)};

            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// Removes the row physically rather than changing DeleteMark, so it also removes rows that
        /// the read methods already hide.
        /// </summary>
        public int Delete(string Examination_EpId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("DELETE jb_ExaminationPaper ");
            // 1=1 is always true, which leaves the key comparison as the only real filter.
            strSql.Append(" WHERE 1=1 ");
            strSql.Append(" AND Examination_EpId=@Examination_EpId");
            SqlParam[] parameters = {
					new SqlParam("@Examination_EpId", Examination_EpId)			};

            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// Returns the first mapped row for the key, or null when no row matches or the matching
        /// row's DeleteMark is not 1.
        /// </summary>
        public Jb_ExaminationPaper GetByKey(string Examination_EpId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT 	Examination_EpId,	Examination_CreateDate,	Examination_PassScore,	Examination_SumScore,	Examination_Name,	DeleteMark,	Examination_QuestionDate,	Examination_Spell,	Examination_Discription,	Examination_UserName,	Examination_UserID FROM jb_ExaminationPaper ");
            strSql.Append(" WHERE DeleteMark=1 ");
            strSql.Append(" AND Examination_EpId=@Examination_EpId ");
            SqlParam[] parameters = {
					new SqlParam("@Examination_EpId", Examination_EpId)			};

            IList lst = idb.GetDataListBySQL<Jb_ExaminationPaper>(strSql, parameters);
            if (lst.Count > 0) { return lst[0] as Jb_ExaminationPaper; }
            return null;
        }

        /// <summary>
        /// 获各所有数据
        /// </summary>
        public IList GetAll()
        {
            // Lists every row with DeleteMark=1, in whatever order the database returns them since
            // there is no ORDER BY; the result is the untyped IList from GetDataListBySQL.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT 	Examination_EpId,	Examination_CreateDate,	Examination_PassScore,	Examination_SumScore,	Examination_Name,	DeleteMark,	Examination_QuestionDate,	Examination_Spell,	Examination_Discription,	Examination_UserName,	Examination_UserID FROM jb_ExaminationPaper ");
            strSql.Append(" WHERE DeleteMark=1");
            return idb.GetDataListBySQL<Jb_ExaminationPaper>(strSql);
        }

    }
}
