/*
 * Stores and reads rows of PRINOVIO_notes for the PRINOVIO_notes model through a per-instance
 * IDbHelper. GetByKey, Update, updateContext and Delete all match on notes_ItId. Update rewrites
 * every column, while updateContext rewrites only Shares_AnswerContext. GetAll and GetNotesList2
 * return lists, and GetNotesList2 narrows them to one answerer's notes for one courseware detail,
 * sorted by PlayTime. Every read keeps only rows with DeleteMark=1.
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
    ///ADOTKS_notes数据访问类
    /// </summary>
    public class ADOTKS_notes
    {
        /// <summary>
        /// Per-instance helper from DataBaseType.NewIDbHelper(); all statements below run through
        /// it.
        /// </summary>
        private RM.DataBase.IDbHelper idb = DataBaseType.NewIDbHelper();

        /// <summary>
        /// Inserts all ten columns from the model. notes_ItId comes from the caller, and DeleteMark
        /// must be 1 for GetByKey, GetAll and GetNotesList2 to return the row.
        /// </summary>
        public int Add(CalroTra.Models.PRINOVIO_notes prinoVio_notes)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_notes (");
            strSql.Append("notes_ItId,notes_Datetime,notes_CsId,notes_AnswerId,notes_AnswerName,DeleteMark,Shares_AnswerContext,PlayTime,CoursewareDetail_CdId,notes_ImgPath");
            strSql.Append(") VALUES (");
            strSql.Append("@notes_ItId,@notes_Datetime,@notes_CsId,@notes_AnswerId,@notes_AnswerName,@DeleteMark,@Shares_AnswerContext,@PlayTime,@CoursewareDetail_CdId,@notes_ImgPath");
            strSql.Append(")");
            SqlParam[] parameters = {
					new SqlParam("@notes_ItId",  prinoVio_notes.Notes_ItId),
					new SqlParam("@notes_Datetime",  prinoVio_notes.Notes_Datetime),
					new SqlParam("@notes_CsId",  prinoVio_notes.Notes_CsId),
					new SqlParam("@notes_AnswerId",  prinoVio_notes.Notes_AnswerId),
					new SqlParam("@notes_AnswerName",  prinoVio_notes.Notes_AnswerName),
					new SqlParam("@DeleteMark",  prinoVio_notes.DeleteMark),
					new SqlParam("@Shares_AnswerContext",  prinoVio_notes.Shares_AnswerContext),
                    new SqlParam("@PlayTime",  prinoVio_notes.PlayTime),
                    new SqlParam("@CoursewareDetail_CdId",  prinoVio_notes.CoursewareDetail_CdId),
                    new SqlParam("@notes_ImgPath",  prinoVio_notes.Notes_ImgPath)
                 };

            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// Replaces every column of the row matched by notes_ItId, including notes_Datetime,
        /// PlayTime and notes_ImgPath. A caller who only has new text should use updateContext, so
        /// the other stored values are not overwritten from the model.
        /// </summary>
        public int Update(CalroTra.Models.PRINOVIO_notes prinoVio_notes)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE PRINOVIO_notes SET ");
            strSql.Append("notes_ItId=@notes_ItId,");
            strSql.Append("notes_Datetime=@notes_Datetime,");
            strSql.Append("notes_CsId=@notes_CsId,");
            strSql.Append("notes_AnswerId=@notes_AnswerId,");
            strSql.Append("notes_AnswerName=@notes_AnswerName,");
            strSql.Append("DeleteMark=@DeleteMark,");
            strSql.Append("Shares_AnswerContext=@Shares_AnswerContext,");
            strSql.Append("PlayTime=@PlayTime,");
            strSql.Append("CoursewareDetail_CdId=@CoursewareDetail_CdId,");
            strSql.Append("notes_ImgPath=@notes_ImgPath");
            // notes_ItId is set and matched with the same parameter, so the key stays unchanged,
            // and nothing is written when no row has it.
            strSql.Append(" WHERE notes_ItId=@notes_ItId ");
            SqlParam[] parameters = {
					new SqlParam("@notes_ItId",  prinoVio_notes.Notes_ItId),
					new SqlParam("@notes_Datetime",  prinoVio_notes.Notes_Datetime),
					new SqlParam("@notes_CsId",  prinoVio_notes.Notes_CsId),
					new SqlParam("@notes_AnswerId",  prinoVio_notes.Notes_AnswerId),
					new SqlParam("@notes_AnswerName",  prinoVio_notes.Notes_AnswerName),
					new SqlParam("@DeleteMark",  prinoVio_notes.DeleteMark),
					new SqlParam("@Shares_AnswerContext",  prinoVio_notes.Shares_AnswerContext),
                    new SqlParam("@PlayTime",  prinoVio_notes.PlayTime),
                    new SqlParam("@CoursewareDetail_CdId",  prinoVio_notes.CoursewareDetail_CdId),
                    new SqlParam("@notes_ImgPath",  prinoVio_notes.Notes_ImgPath)
                 };

            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// Changes only Shares_AnswerContext of the row whose notes_ItId matches, and ignores every
        /// other property of the passed model. DeleteMark is not checked, so a row hidden from the
        /// reads is updated too.
        /// </summary>
        public int updateContext(PRINOVIO_notes prinoVio_notes)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE PRINOVIO_notes SET Shares_AnswerContext=@Shares_AnswerContext WHERE notes_ItId=@notes_ItId ");
            SqlParam[] parameters = { 
                                       new SqlParam("@notes_ItId",  prinoVio_notes.Notes_ItId),
                                       new SqlParam("@Shares_AnswerContext",  prinoVio_notes.Shares_AnswerContext)};
            return idb.ExecuteBySql(strSql, parameters);
        }


        /// <summary>
        /// Physical delete by notes_ItId regardless of DeleteMark; the always-true 1=1 leaves the
        /// key as the only filter.
        /// </summary>
        public int Delete(string notes_ItId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("DELETE PRINOVIO_notes ");
            strSql.Append(" WHERE 1=1 ");
            strSql.Append(" AND notes_ItId=@notes_ItId");
            SqlParam[] parameters = {
					new SqlParam("@notes_ItId", notes_ItId)			};

            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// Returns the first row for the id with DeleteMark=1, or null when there is none.
        /// </summary>
        public PRINOVIO_notes GetByKey(string notes_ItId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT 	notes_ItId,	notes_Datetime,	notes_CsId,	notes_AnswerId,	notes_AnswerName,	DeleteMark,	Shares_AnswerContext,	PlayTime,	CoursewareDetail_CdId,	notes_ImgPath FROM PRINOVIO_notes ");
            strSql.Append(" WHERE DeleteMark=1 ");
            strSql.Append(" AND notes_ItId=@notes_ItId ");
            SqlParam[] parameters = {
					new SqlParam("@notes_ItId", notes_ItId)			};

            IList lst = idb.GetDataListBySQL<PRINOVIO_notes>(strSql, parameters);
            if (lst.Count > 0) { return lst[0] as PRINOVIO_notes; }
            return null;
        }

        /// <summary>
        /// 获各所有数据
        /// </summary>
        public IList GetAll()
        {
            // Returns every note with DeleteMark=1, in no set order.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT 	notes_ItId,	notes_Datetime,	notes_CsId,	notes_AnswerId,	notes_AnswerName,	DeleteMark,	Shares_AnswerContext,	PlayTime,	CoursewareDetail_CdId,	notes_ImgPath FROM PRINOVIO_notes ");
            strSql.Append(" WHERE DeleteMark=1");
            return idb.GetDataListBySQL<PRINOVIO_notes>(strSql);
        }

        /// <summary>
        /// 获取课程教师笔记根据课程和发布着id
        /// </summary>
        public IList GetNotesList2(string cscid, string uid)
        {
            // cscid is matched against CoursewareDetail_CdId and uid against notes_AnswerId, and
            // only rows with DeleteMark=1 qualify. The result is sorted by ascending PlayTime, as
            // that column's type compares.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT 	notes_ItId,	notes_Datetime,	notes_CsId,	notes_AnswerId,	notes_AnswerName,	DeleteMark,	Shares_AnswerContext,	PlayTime,	CoursewareDetail_CdId,	notes_ImgPath FROM PRINOVIO_notes where DeleteMark=1");
            strSql.Append(" and CoursewareDetail_CdId=@CoursewareDetail_CdId   and notes_AnswerId=@uid order by PlayTime asc");
            // @uid is only the parameter name; its value fills the notes_AnswerId comparison.
            SqlParam[] parameters = {
					new SqlParam("@CoursewareDetail_CdId",cscid),new SqlParam("@uid",uid)			};

            return idb.GetDataListBySQL<PRINOVIO_notes>(strSql, parameters);
        }

    }
}
