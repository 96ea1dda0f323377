/*
 * Reads and writes rows of the PRINOVIO_ExamDetail table, each linking one question to one
 * examination paper with a sort position, type, score and DeleteMark flag. Add, Update and Delete
 * send parameterized statements through the idb helper. Two further updates change only the score,
 * either for one detail row or for every row that uses a given question. The read methods turn
 * rows into PRINOVIO_ExamDetail objects and then attach the related paper and the first matching
 * question, calling the paper and question data classes once per row. GetQuestionsByExamId also
 * copies the row's score onto the question and rewrites the question's Questions_QtId from its
 * type id.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using CalroTra.Models;
using RM.DataBase;
using RM.Common.DotNetCode;
using RM.DataBase.Model;
using CalroTra.Models;
using RM.DataBase.DataBase.SqlServer;

namespace CalroTra.Dal
{
    /// <summary>
    /// Each instance creates its own database helper, paper and question data objects and logger
    /// when it is constructed, so instances share none of them.
    /// </summary>
    public class ADOTKS_ExamDetail
    {
        /// <summary>
        /// All SQL in this class goes through this helper, and every read call here passes 300 as
        /// the last argument.
        /// </summary>
        private IDbHelper idb = new SqlServerHelper("");
        /// <summary>
        /// Used by the read methods to load the paper that each detail row points to, with one call
        /// per row that has an ExaminationId.
        /// </summary>
        private ADOTKS_ExaminationPaper examAdo = new ADOTKS_ExaminationPaper();
        /// <summary>
        /// Used to load the question that each row points to; its GetByKey returns a list, and only
        /// the first element is kept.
        /// </summary>
        private ADOTKS_Questions queAdo = new ADOTKS_Questions();
        /// <summary>
        /// Written to only in GetQuestionsByExamId, when loading a question throws.
        /// </summary>
        private LogHelper Logger = new LogHelper("QUESTIONS");

        /// <summary>
        /// 添加考卷子项.
        /// </summary>
        /// <param name="prinoVio_ExamDetail"></param>
        /// <returns></returns>
        public int Add(PRINOVIO_ExamDetail prinoVio_ExamDetail)
        {
            StringBuilder strSql = new StringBuilder();

            // The caller supplies ExamDetail_Id, since nothing here generates it; all seven
            // columns are written, bound by the same names in the array below.
            strSql.Append("INSERT INTO PRINOVIO_ExamDetail (ExamDetail_Id,ExamDetail_ExaminationId,ExamDetail_QuestionsId,ExamDetail_SortCode,ExamDetail_ExamType,DeleteMark,ExamDetail_Fen) VALUES (@ExamDetail_Id,@ExamDetail_ExaminationId,@ExamDetail_QuestionsId,@ExamDetail_SortCode,@ExamDetail_ExamType,@DeleteMark,@ExamDetail_Fen)");

            SqlParam[] arrParams = {
                                         new SqlParam( "@ExamDetail_Id",prinoVio_ExamDetail.ExamDetail_Id),
                                         new SqlParam( "@ExamDetail_ExaminationId",prinoVio_ExamDetail.ExamDetail_ExaminationId),
                                         new SqlParam( "@ExamDetail_QuestionsId",prinoVio_ExamDetail.ExamDetail_QuestionsId),
                                         new SqlParam( "@ExamDetail_SortCode",prinoVio_ExamDetail.ExamDetail_SortCode),
                                         new SqlParam( "@ExamDetail_ExamType",prinoVio_ExamDetail.ExamDetail_ExamType),
                                         new SqlParam( "@DeleteMark",prinoVio_ExamDetail.DeleteMark),
                                         new SqlParam( "@ExamDetail_Fen",prinoVio_ExamDetail.ExamDetail_Fen)};

            // Returns the value of idb.ExecuteBySql unchanged.
            return idb.ExecuteBySql(strSql, arrParams);
        }

        /// <summary>
        /// 修改考房子项.
        /// </summary>
        /// <param name="prinoVio_ExamDetail"></param>
        /// <returns></returns>
        public int Update(PRINOVIO_ExamDetail prinoVio_ExamDetail)
        {
            StringBuilder strSql = new StringBuilder();


            // The row is found by ExamDetail_Id, and every listed column, the id included, is
            // overwritten from the object, so any property left at its default on the object is
            // written as that default.
            strSql.Append("UPDATE PRINOVIO_ExamDetail SET ExamDetail_Id=@ExamDetail_Id,ExamDetail_ExaminationId=@ExamDetail_ExaminationId,ExamDetail_QuestionsId=@ExamDetail_QuestionsId,ExamDetail_SortCode=@ExamDetail_SortCode,ExamDetail_ExamType=@ExamDetail_ExamType,DeleteMark=@DeleteMark,ExamDetail_Fen=@ExamDetail_Fen WHERE 1=1  AND ExamDetail_Id=@ExamDetail_Id ");

            SqlParam[] arrParams = {
                                         new SqlParam( "@ExamDetail_Id",prinoVio_ExamDetail.ExamDetail_Id),
                                         new SqlParam( "@ExamDetail_ExaminationId",prinoVio_ExamDetail.ExamDetail_ExaminationId),
                                         new SqlParam( "@ExamDetail_QuestionsId",prinoVio_ExamDetail.ExamDetail_QuestionsId),
                                         new SqlParam( "@ExamDetail_SortCode",prinoVio_ExamDetail.ExamDetail_SortCode),
                                         new SqlParam( "@ExamDetail_ExamType",prinoVio_ExamDetail.ExamDetail_ExamType),
                                         new SqlParam( "@DeleteMark",prinoVio_ExamDetail.DeleteMark),
                                         new SqlParam( "@ExamDetail_Fen",prinoVio_ExamDetail.ExamDetail_Fen)};

            return idb.ExecuteBySql(strSql, arrParams);
        }

        /// <summary>
        /// 删除考房子项.
        /// </summary>
        /// <param name="examDetail_Id"></param>
        /// <returns></returns>
        public int Delete(string examDetail_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // Removes the row outright; the DeleteMark column is neither checked nor set here.
            strSql.Append("DELETE PRINOVIO_ExamDetail WHERE 1=1  AND ExamDetail_Id=@ExamDetail_Id ");

            SqlParam[] arrParams = {
                                       new SqlParam( "@ExamDetail_Id",examDetail_Id)};

            return idb.ExecuteBySql(strSql, arrParams);
        }

        /// <summary>
        /// 根据试题Id查找该试题的分值.
        /// </summary>
        /// <param name="Questions_Id"></param>
        /// <returns></returns>
        public DataTable GetExamDetail_FenForTable(string Questions_Id)
        {
            // A question can be used in several papers, so this returns one ExamDetail_Fen row per
            // detail row that references it, for example three rows if three papers use the
            // question; DeleteMark does not filter them.
            StringBuilder strSql = new StringBuilder("select ExamDetail_Fen from PRINOVIO_ExamDetail where ExamDetail_Questionsid=@ExamDetail_Questionsid");
            SqlParam[] arrParams = {
                                       new SqlParam( "@ExamDetail_Questionsid",Questions_Id)};
            return idb.GetDataTableBySQL(strSql, arrParams, "", "", 300);
        }

        /// <summary>
        /// 修改子表分数
        /// </summary>
        /// <param name="examDetail_Id"></param>
        /// <returns></returns>
        public int UpdatePRINOVIO_ExamDetailGetExamDetail_Fen(string examDetail_Id, int ExamDetail_Fen)
        {
            StringBuilder strSql = new StringBuilder();
            // Only the score column of the rows matched by examdetail_id changes; the new value is
            // bound under the name @avgFenCount.
            strSql.Append("Update PRINOVIO_ExamDetail set ExamDetail_Fen = @avgFenCount where examdetail_id=@examdetail_id");

            SqlParam[] arrParams = {
                                       new SqlParam( "@examdetail_id",examDetail_Id),
                                       new SqlParam( "@avgFenCount",ExamDetail_Fen)
        };

            return idb.ExecuteBySql(strSql, arrParams);
        }

        /// <summary>
        /// Sets the same score on every detail row that references the question, across all papers;
        /// if two papers use it, both rows get the new ExamDetail_Fen.
        /// </summary>
        public int UpdatePRINOVIO_ExamDetailGetExamDetail_FenByQuestion_Id(string ExamDetail_Questionsid, int ExamDetail_Fen)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Update PRINOVIO_ExamDetail set ExamDetail_Fen = @avgFenCount where ExamDetail_Questionsid=@ExamDetail_Questionsid");

            SqlParam[] arrParams = {
                                       new SqlParam( "@ExamDetail_Questionsid",ExamDetail_Questionsid),
                                       new SqlParam( "@avgFenCount",ExamDetail_Fen)
        };

            return idb.ExecuteBySql(strSql, arrParams);
        }
        /// <summary>
        /// Returns every row with the given ExamDetail_Id as a list; an unknown id gives an empty
        /// list rather than null. Each row then triggers one paper lookup and one question lookup.
        /// </summary>
        public List<PRINOVIO_ExamDetail> GetByKey(string examDetail_Id)
        {
            StringBuilder strSql = new StringBuilder();
            List<PRINOVIO_ExamDetail> sources = new List<PRINOVIO_ExamDetail>();

            strSql.Append("SELECT  ExamDetail_Id,ExamDetail_ExaminationId,ExamDetail_QuestionsId,ExamDetail_SortCode,ExamDetail_ExamType,DeleteMark,ExamDetail_Fen FROM PRINOVIO_ExamDetail WHERE 1=1  AND ExamDetail_Id=@ExamDetail_Id ");

            SqlParam[] arrParams = {
                                       new SqlParam( "@ExamDetail_Id",examDetail_Id)};

            // Rows are mapped by hand below; a DBNull column leaves the matching property at its
            // default value.
            DataTable dt = idb.GetDataTableBySQL(strSql, arrParams, "", "", 300);
            foreach (DataRow dr in dt.Rows)
            {
                PRINOVIO_ExamDetail source = new PRINOVIO_ExamDetail();
                if (dr["ExamDetail_Id"] != System.DBNull.Value)
                    source.ExamDetail_Id = Convert.ToString(dr["ExamDetail_Id"]);
                if (dr["ExamDetail_ExaminationId"] != System.DBNull.Value)
                    source.ExamDetail_ExaminationId = Convert.ToString(dr["ExamDetail_ExaminationId"]);
                // This check relies on ExaminationId having been read just above; if that column
                // was NULL, no paper is loaded.
                if (!string.IsNullOrEmpty(source.ExamDetail_ExaminationId))
                {
                    source.PRINOVIO_ExaminationPaper = examAdo.GetByKey(source.ExamDetail_ExaminationId);
                }
                if (dr["ExamDetail_QuestionsId"] != System.DBNull.Value)
                    source.ExamDetail_QuestionsId = Convert.ToString(dr["ExamDetail_QuestionsId"]);
                if (!string.IsNullOrEmpty(source.ExamDetail_QuestionsId))
                {
                    IList<PRINOVIO_Questions> questions = queAdo.GetByKey(source.ExamDetail_QuestionsId);
                    // Only the first returned question is kept; a null or empty list leaves
                    // PRINOVIO_Questions null.
                    source.PRINOVIO_Questions = (questions != null && questions.Count >= 1) ? questions[0] : null;
                }
                if (dr["ExamDetail_SortCode"] != System.DBNull.Value)
                    source.ExamDetail_SortCode = Convert.ToInt32(dr["ExamDetail_SortCode"]);
                if (dr["ExamDetail_ExamType"] != System.DBNull.Value)
                    source.ExamDetail_ExamType = Convert.ToString(dr["ExamDetail_ExamType"]);
                if (dr["DeleteMark"] != System.DBNull.Value)
                    source.DeleteMark = Convert.ToInt32(dr["DeleteMark"]);
                if (dr["ExamDetail_Fen"] != System.DBNull.Value)
                    source.ExamDetail_Fen = Convert.ToInt32(dr["ExamDetail_Fen"]);
                sources.Add(source);
            }
            return sources;
        }

        /// <summary>
        /// Loads every row in the table with no DeleteMark filter and maps it the same way as
        /// GetByKey, so each row costs one paper query and one question query on top of the main
        /// select.
        /// </summary>
        public List<PRINOVIO_ExamDetail> GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            List<PRINOVIO_ExamDetail> sources = new List<PRINOVIO_ExamDetail>();
            strSql.Append("SELECT  ExamDetail_Id,ExamDetail_ExaminationId,ExamDetail_QuestionsId,ExamDetail_SortCode,ExamDetail_ExamType,DeleteMark,ExamDetail_Fen FROM PRINOVIO_ExamDetail ");
            // Uses the overload without a parameter array because this query has no parameters.
            DataTable dt = idb.GetDataTableBySQL(strSql, "", "", 300);
            foreach (DataRow dr in dt.Rows)
            {
                PRINOVIO_ExamDetail source = new PRINOVIO_ExamDetail();
                if (dr["ExamDetail_Id"] != System.DBNull.Value)
                    source.ExamDetail_Id = Convert.ToString(dr["ExamDetail_Id"]);
                if (dr["ExamDetail_ExaminationId"] != System.DBNull.Value)
                    source.ExamDetail_ExaminationId = Convert.ToString(dr["ExamDetail_ExaminationId"]);
                if (!string.IsNullOrEmpty(source.ExamDetail_ExaminationId))
                {
                    source.PRINOVIO_ExaminationPaper = examAdo.GetByKey(source.ExamDetail_ExaminationId);
                }
                if (dr["ExamDetail_QuestionsId"] != System.DBNull.Value)
                    source.ExamDetail_QuestionsId = Convert.ToString(dr["ExamDetail_QuestionsId"]);
                if (!string.IsNullOrEmpty(source.ExamDetail_QuestionsId))
                {
                    IList<PRINOVIO_Questions> questions = queAdo.GetByKey(source.ExamDetail_QuestionsId);
                    source.PRINOVIO_Questions = (questions != null && questions.Count >= 1) ? questions[0] : null;
                }
                if (dr["ExamDetail_SortCode"] != System.DBNull.Value)
                    source.ExamDetail_SortCode = Convert.ToInt32(dr["ExamDetail_SortCode"]);
                if (dr["ExamDetail_ExamType"] != System.DBNull.Value)
                    source.ExamDetail_ExamType = Convert.ToString(dr["ExamDetail_ExamType"]);
                if (dr["DeleteMark"] != System.DBNull.Value)
                    source.DeleteMark = Convert.ToInt32(dr["DeleteMark"]);
                if (dr["ExamDetail_Fen"] != System.DBNull.Value)
                    source.ExamDetail_Fen = Convert.ToInt32(dr["ExamDetail_Fen"]);
                sources.Add(source);
            }

            return sources;
        }

        /// <summary>
        /// 根据考场ID获取该考场下的试题.
        /// </summary>
        /// <param name="examId"></param>
        /// <returns></returns>
        public List<PRINOVIO_ExamDetail> GetQuestionsByExamId(string examId)
        {
            StringBuilder strSql = new StringBuilder();
            List<PRINOVIO_ExamDetail> sources = new List<PRINOVIO_ExamDetail>();
            // Only rows with DeleteMark=1 are returned, ordered by ExamDetail_SortCode, so the
            // list follows the paper's question order.
            strSql.Append("SELECT  *  FROM PRINOVIO_ExamDetail WHERE 1=1  AND ExamDetail_ExaminationId=@ExamDetail_ExaminationId AND  DeleteMark=1 ORDER BY ExamDetail_SortCode");

            SqlParam[] arrParams = {
                                       new SqlParam( "@ExamDetail_ExaminationId",examId)};

            // Unlike the other reads here, rows are mapped by GetDataListBySQL, which receives a
            // fixed name and the exam id as its third and fourth arguments where other calls pass
            // empty strings; the result is cast to List, so the helper must return that type or
            // the cast throws.
            sources = (List<PRINOVIO_ExamDetail>)idb.GetDataListBySQL<PRINOVIO_ExamDetail>(strSql, arrParams, "ADOTKS_ExamDetailGetQuestionsByExamId", examId, 300);
            // A null or empty result is returned as it is, with no further lookups.
            if (sources != null && sources.Count > 0)
            {
                foreach (PRINOVIO_ExamDetail source in sources)
                {
                    if (!string.IsNullOrEmpty(source.ExamDetail_ExaminationId))
                    {
                        source.PRINOVIO_ExaminationPaper = examAdo.GetByKey(source.ExamDetail_ExaminationId);
                    }
                    if (!string.IsNullOrEmpty(source.ExamDetail_QuestionsId))
                    {
                        IList<PRINOVIO_Questions> questions = null;
                        try
                        {
                            // A failure while loading one question is caught and logged with its
                            // id, and questions stays null, so that detail row gets no question
                            // and the loop moves on to the next row.
                            questions = queAdo.GetByKey(source.ExamDetail_QuestionsId);
                        }
                        catch
                        {
                            // The log line holds only the question id; the exception itself is
                            // discarded.
                            Logger.WriteLog("错误试题ID:" + source.ExamDetail_QuestionsId + "\r\n");
                        }
                        if (questions != null && questions.Count > 0)
                        {
                            source.PRINOVIO_Questions = (questions != null && questions.Count >= 1) ? questions[0] : null;
                            // Because the score is copied onto the question object, a question
                            // shared by several papers carries the score from the paper being
                            // loaded by this call.
                            source.PRINOVIO_Questions.ExamDetail_Fen = source.ExamDetail_Fen; //该题在本试卷中的分数
                            //使id识别
                            switch (source.PRINOVIO_Questions.PRINOVIO_QuestionTypes.QuestionTypes_QtId)
                            {
                                // The question's type id chooses a short numeric string that
                                // overwrites Questions_QtId; for example, a type id equal to the
                                // first case sets "7".
                                case "bb393b43-9162-5e6b-8ae7-33c8z12":  //选择 多选
                                    source.PRINOVIO_Questions.Questions_QtId = "7";
                                    break;
                                case "ae393b43-9163-4c1a-8ae7-33c8c3b12":  //排序
                                    source.PRINOVIO_Questions.Questions_QtId = "6";
                                    break;
                                case "9fa3b2b4-c5e5-400a-99a4-2033c00ac776":  //判断
                                    source.PRINOVIO_Questions.Questions_QtId = "2";
                                    break;
                                case "33404960-f317-4fdc-8d4b-ede53436afe3"://辨识
                                    source.PRINOVIO_Questions.Questions_QtId = "3";
                                    break;
                                case "50367a53-a774-40fa-8cfa-d21e9ca43b9e"://填空
                                    source.PRINOVIO_Questions.Questions_QtId = "4";
                                    break;
                                case "bb393b43-9162-5e6b-8ae7-33c8z3b19221"://选择 单选
                                    source.PRINOVIO_Questions.Questions_QtId = "5";
                                    break;
                                case "czp67a53-a774-40fa-8cfa-d21e9ca43czp":  //起表 连线
                                    source.PRINOVIO_Questions.Questions_QtId = "8";
                                    break;
                                case "67aczp53-a774-40fa-8cfa-d21e9cczpa43":  //三表里的 分组
                                    source.PRINOVIO_Questions.Questions_QtId = "9";
                                    break;
                                case "ae393b43-9163-4c1a-8ae7-33c8c3b19271":  //修改 单选
                                    source.PRINOVIO_Questions.Questions_QtId = "1";
                                    break;
                                // Any type id not listed falls back to "1", the same code the last
                                // explicit case sets.
                                default:
                                    source.PRINOVIO_Questions.Questions_QtId = "1";
                                    break;
                            }
                        }
                    }
                }
            }

            // Returns the helper's list itself, with each question filled in place.
            return sources;
        }
    }
}
