/*
 * Reads and writes exam questions in PRINOVIO_Questions through one shared SQL helper, with a
 * Redis hash cache in front of several reads. Writes of a single question bind their values as
 * parameters keyed by Questions_Id, while id lists, type lists and extra WHERE fragments are
 * spliced into the SQL text and must arrive already formatted. Readers map rows either by hand or
 * through the helper, attach the type object through ADOTKS_QuestionTypes, and in many paths swap
 * the stored type id for a code from '1' to '9'. Questions_FID links a child to its parent, and
 * '0', '' or NULL marks a top-level question.
 */
using RM.Common.DotNetCode;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Linq;
using System.Text;
using CalroTra.Models;

namespace CalroTra.Dal
{
    public class ADOTKS_Questions
    {
        /// <summary>
        /// Process-wide Redis hash client shared by all members. Cache keys here are a fixed prefix
        /// plus the method's lookup value, and Set calls pass 300 as the expiry argument.
        /// </summary>
        private static RM.Common.DotNetRedis.HashOperator adoredis = new RM.Common.DotNetRedis.HashOperator();//redis
        //数据库
        private static RM.DataBase.IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");
        /// <summary>
        /// Shared type lookup. Every path that fills PRINOVIO_QuestionTypes calls GetByKey on this
        /// instance, except GetByKey in this class, which creates its own ADOTKS_QuestionTypes.
        /// </summary>
        private static ADOTKS_QuestionTypes queTypeAdo = new ADOTKS_QuestionTypes();
        private static Templates temp = new Templates();
        #region 基本方法
        #region -- 新建 --
        /// <summary>
        /// 新建
        /// <summary>
        /// <param name="prinoVio_Questions">对象</param>
        public int Add(CalroTra.Models.PRINOVIO_Questions prinoVio_Questions)
        {
            #region SQL语句

            // Inserts one row with the 28 listed columns. Questions_Id is taken from the caller as
            // it is, so the caller must supply a new unique id. Questions_Yes, Questions_Wrong,
            // Questions_accuracy and Questions_qCount are not listed, so their values are left to
            // the table.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_Questions (Questions_Id,Questions_Title,Questions_Answer,Questions_Level,Questions_ReferencePoint,Questions_Discription,Questions_DefaultScore,Questions_SourceToMember,Questions_SourceToDate,Questions_OptionOne,Questions_OptionTwo,Questions_OptionThree,Questions_OptionFour,Questions_OptionFive,Questions_OptionSix,Questions_OptionSeven,Questions_OptionEight,Questions_OptionNine,Questions_OptionTen,Questions_Count,Questions_LastUpdateDate,Questions_LastUpdateMember,DeleteMark,Questions_QtId,Questions_FID,Questions_Time,Questions_status,Questions_Tags) ");
            strSql.Append(" VALUES (@Questions_Id,@Questions_Title,@Questions_Answer,@Questions_Level,@Questions_ReferencePoint,@Questions_Discription,@Questions_DefaultScore,@Questions_SourceToMember,@Questions_SourceToDate,@Questions_OptionOne,@Questions_OptionTwo,@Questions_OptionThree,@Questions_OptionFour,@Questions_OptionFive,@Questions_OptionSix,@Questions_OptionSeven,@Questions_OptionEight,@Questions_OptionNine,@Questions_OptionTen,@Questions_Count,@Questions_LastUpdateDate,@Questions_LastUpdateMember,@DeleteMark,@Questions_QtId,@Questions_FID,@Questions_Time,@Questions_status,@Questions_Tags)");

            #endregion SQL语句

            #region 参数

            // Each @name in VALUES is bound by name to the model property of the same name, so the
            // order of this array does not have to follow the column list. A name missing from the
            // array would leave an undeclared variable in the statement, and SQL Server would
            // reject it.
            SqlParam[] parameters = {
					new SqlParam("@Questions_Id", prinoVio_Questions.Questions_Id),
					new SqlParam("@Questions_Title", prinoVio_Questions.Questions_Title),
					new SqlParam("@Questions_Answer", prinoVio_Questions.Questions_Answer),
					new SqlParam("@Questions_Level", prinoVio_Questions.Questions_Level),
					new SqlParam("@Questions_ReferencePoint", prinoVio_Questions.Questions_ReferencePoint),
					new SqlParam("@Questions_Discription", prinoVio_Questions.Questions_Discription),
					new SqlParam("@Questions_DefaultScore", prinoVio_Questions.Questions_DefaultScore),
					new SqlParam("@Questions_SourceToMember", prinoVio_Questions.Questions_SourceToMember),
					new SqlParam("@Questions_SourceToDate", prinoVio_Questions.Questions_SourceToDate),
					new SqlParam("@Questions_OptionOne", prinoVio_Questions.Questions_OptionOne),
					new SqlParam("@Questions_OptionTwo", prinoVio_Questions.Questions_OptionTwo),
					new SqlParam("@Questions_OptionThree", prinoVio_Questions.Questions_OptionThree),
					new SqlParam("@Questions_OptionFour", prinoVio_Questions.Questions_OptionFour),
					new SqlParam("@Questions_OptionFive", prinoVio_Questions.Questions_OptionFive),
					new SqlParam("@Questions_OptionSix", prinoVio_Questions.Questions_OptionSix),
					new SqlParam("@Questions_OptionSeven", prinoVio_Questions.Questions_OptionSeven),
					new SqlParam("@Questions_OptionEight", prinoVio_Questions.Questions_OptionEight),
					new SqlParam("@Questions_OptionNine", prinoVio_Questions.Questions_OptionNine),
					new SqlParam("@Questions_OptionTen", prinoVio_Questions.Questions_OptionTen),
					new SqlParam("@Questions_Count", prinoVio_Questions.Questions_Count),
					new SqlParam("@Questions_LastUpdateDate", prinoVio_Questions.Questions_LastUpdateDate),
					new SqlParam("@Questions_LastUpdateMember", prinoVio_Questions.Questions_LastUpdateMember),
					new SqlParam("@DeleteMark", prinoVio_Questions.DeleteMark),
                    new SqlParam("@Questions_QtId", prinoVio_Questions.Questions_QtId),
                    new SqlParam("@Questions_FID", prinoVio_Questions.Questions_FID),
                    new SqlParam("@Questions_Time", prinoVio_Questions.Questions_Time),
                    new SqlParam("@Questions_status", prinoVio_Questions.Questions_status),
                    new SqlParam("@Questions_Tags", prinoVio_Questions.Questions_Tags),
            };

            #endregion 参数

            // Returns the integer from idb.ExecuteBySql unchanged. This method adds no check of
            // its own.
            return idb.ExecuteBySql(strSql, parameters);
        }

        #endregion -- 新建 --

        #region -- 修改 --

        /// <summary>
        /// 修改
        /// <summary>
        /// <param name="prinoVio_Questions">对象</param>
        public int Update(CalroTra.Models.PRINOVIO_Questions prinoVio_Questions)
        {
            #region SQL语句

            // Overwrites the question row whose Questions_Id matches, including Questions_Yes,
            // Questions_Wrong and the last-update fields. Questions_Time, Questions_status,
            // Questions_Tags, Questions_accuracy and Questions_qCount are left alone. Every bound
            // property is written, so a caller that loaded only some fields writes whatever the
            // model holds for the rest, defaults included.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE PRINOVIO_Questions SET Questions_Title=@Questions_Title,Questions_FID=@Questions_FID,Questions_Answer=@Questions_Answer,Questions_Level=@Questions_Level,Questions_ReferencePoint=@Questions_ReferencePoint,Questions_Discription=@Questions_Discription,Questions_DefaultScore=@Questions_DefaultScore,Questions_SourceToMember=@Questions_SourceToMember,Questions_SourceToDate=@Questions_SourceToDate,Questions_OptionOne=@Questions_OptionOne,Questions_OptionTwo=@Questions_OptionTwo,Questions_OptionThree=@Questions_OptionThree,Questions_OptionFour=@Questions_OptionFour,Questions_OptionFive=@Questions_OptionFive,Questions_OptionSix=@Questions_OptionSix,Questions_OptionSeven=@Questions_OptionSeven,Questions_OptionEight=@Questions_OptionEight,Questions_OptionNine=@Questions_OptionNine,Questions_OptionTen=@Questions_OptionTen,Questions_Count=@Questions_Count,Questions_LastUpdateDate=@Questions_LastUpdateDate,Questions_LastUpdateMember=@Questions_LastUpdateMember,DeleteMark=@DeleteMark,Questions_QtId=@Questions_QtId,Questions_Wrong=@Questions_Wrong,Questions_Yes=@Questions_Yes WHERE Questions_Id=@Questions_Id");
            #endregion SQL语句

            #region 参数

            // Binds exactly the 27 names that the SET and WHERE clauses use. The four bound last
            // are referenced in the SET list too, so none of them can be dropped.
            SqlParam[] parameters = { 
					new SqlParam("@Questions_Id", prinoVio_Questions.Questions_Id),
					new SqlParam("@Questions_Title", prinoVio_Questions.Questions_Title),
					new SqlParam("@Questions_Answer", prinoVio_Questions.Questions_Answer),
					new SqlParam("@Questions_Level", prinoVio_Questions.Questions_Level),
					new SqlParam("@Questions_ReferencePoint", prinoVio_Questions.Questions_ReferencePoint),
					new SqlParam("@Questions_Discription", prinoVio_Questions.Questions_Discription),
					new SqlParam("@Questions_DefaultScore", prinoVio_Questions.Questions_DefaultScore),
					new SqlParam("@Questions_SourceToMember", prinoVio_Questions.Questions_SourceToMember),
					new SqlParam("@Questions_SourceToDate", prinoVio_Questions.Questions_SourceToDate),
					new SqlParam("@Questions_OptionOne", prinoVio_Questions.Questions_OptionOne),
					new SqlParam("@Questions_OptionTwo", prinoVio_Questions.Questions_OptionTwo),
					new SqlParam("@Questions_OptionThree", prinoVio_Questions.Questions_OptionThree),
					new SqlParam("@Questions_OptionFour", prinoVio_Questions.Questions_OptionFour),
					new SqlParam("@Questions_OptionFive", prinoVio_Questions.Questions_OptionFive),
					new SqlParam("@Questions_OptionSix", prinoVio_Questions.Questions_OptionSix),
					new SqlParam("@Questions_OptionSeven", prinoVio_Questions.Questions_OptionSeven),
					new SqlParam("@Questions_OptionEight", prinoVio_Questions.Questions_OptionEight),
					new SqlParam("@Questions_OptionNine", prinoVio_Questions.Questions_OptionNine),
					new SqlParam("@Questions_OptionTen", prinoVio_Questions.Questions_OptionTen),
					new SqlParam("@Questions_Count", prinoVio_Questions.Questions_Count),
					new SqlParam("@Questions_LastUpdateDate", prinoVio_Questions.Questions_LastUpdateDate),
					new SqlParam("@Questions_LastUpdateMember", prinoVio_Questions.Questions_LastUpdateMember),
					new SqlParam("@DeleteMark", prinoVio_Questions.DeleteMark),
                    new SqlParam("@Questions_Yes", prinoVio_Questions.Questions_Yes),
                    new SqlParam("@Questions_Wrong",prinoVio_Questions.Questions_Wrong),
                    new SqlParam("@Questions_FID",prinoVio_Questions.Questions_FID),
                    new SqlParam("@Questions_QtId",prinoVio_Questions.Questions_QtId)
            };

            #endregion 参数

            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 修改试题不更改最后编辑时间
        /// <summary>
        /// <param name="prinoVio_Questions">对象</param>
        public int Update2(CalroTra.Models.PRINOVIO_Questions prinoVio_Questions)
        {
            #region SQL语句

            // Writes question content like Update does, but leaves Questions_Level,
            // Questions_ReferencePoint, Questions_Count, Questions_LastUpdateMember, Questions_Yes
            // and Questions_Wrong as stored.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE PRINOVIO_Questions SET Questions_Title=@Questions_Title,Questions_FID=@Questions_FID,Questions_Answer=@Questions_Answer,Questions_Discription=@Questions_Discription,Questions_DefaultScore=@Questions_DefaultScore,Questions_SourceToMember=@Questions_SourceToMember,Questions_SourceToDate=@Questions_SourceToDate,Questions_OptionOne=@Questions_OptionOne,Questions_OptionTwo=@Questions_OptionTwo,Questions_OptionThree=@Questions_OptionThree,Questions_OptionFour=@Questions_OptionFour,Questions_OptionFive=@Questions_OptionFive,Questions_OptionSix=@Questions_OptionSix,Questions_OptionSeven=@Questions_OptionSeven,Questions_OptionEight=@Questions_OptionEight,Questions_OptionNine=@Questions_OptionNine,Questions_OptionTen=@Questions_OptionTen,DeleteMark=@DeleteMark,Questions_QtId=@Questions_QtId WHERE Questions_Id=@Questions_Id");
            #endregion SQL语句

            #region 参数

            // Only the 20 names this statement references are bound. The other model fields are
            // not sent.
            SqlParam[] parameters = {
					new SqlParam("@Questions_Id", prinoVio_Questions.Questions_Id),
					new SqlParam("@Questions_Title", prinoVio_Questions.Questions_Title),
					new SqlParam("@Questions_Answer", prinoVio_Questions.Questions_Answer),
					new SqlParam("@Questions_Discription", prinoVio_Questions.Questions_Discription),
					new SqlParam("@Questions_DefaultScore", prinoVio_Questions.Questions_DefaultScore),
					new SqlParam("@Questions_SourceToMember", prinoVio_Questions.Questions_SourceToMember),
					new SqlParam("@Questions_SourceToDate", prinoVio_Questions.Questions_SourceToDate),
					new SqlParam("@Questions_OptionOne", prinoVio_Questions.Questions_OptionOne),
					new SqlParam("@Questions_OptionTwo", prinoVio_Questions.Questions_OptionTwo),
					new SqlParam("@Questions_OptionThree", prinoVio_Questions.Questions_OptionThree),
					new SqlParam("@Questions_OptionFour", prinoVio_Questions.Questions_OptionFour),
					new SqlParam("@Questions_OptionFive", prinoVio_Questions.Questions_OptionFive),
					new SqlParam("@Questions_OptionSix", prinoVio_Questions.Questions_OptionSix),
					new SqlParam("@Questions_OptionSeven", prinoVio_Questions.Questions_OptionSeven),
					new SqlParam("@Questions_OptionEight", prinoVio_Questions.Questions_OptionEight),
					new SqlParam("@Questions_OptionNine", prinoVio_Questions.Questions_OptionNine),
					new SqlParam("@Questions_OptionTen", prinoVio_Questions.Questions_OptionTen),
					new SqlParam("@DeleteMark", prinoVio_Questions.DeleteMark),
                    new SqlParam("@Questions_FID",prinoVio_Questions.Questions_FID),
                    new SqlParam("@Questions_QtId",prinoVio_Questions.Questions_QtId)
            };

            #endregion 参数

            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// Returns every row whose Questions_FID equals fid, that is, the children of one parent
        /// question. Rows with any DeleteMark value come back, because there is no DeleteMark
        /// filter. The helper does the mapping, and no type object is attached.
        /// </summary>
        public List<PRINOVIO_Questions> GetByFid(string fid)
        {
            StringBuilder strSql = new StringBuilder("select * from PRINOVIO_Questions where Questions_FID=@Questions_FID");
            SqlParam[] parameters = { new SqlParam("@Questions_FID", fid) };
            List<PRINOVIO_Questions> ilist = idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_Questions>(strSql, parameters, "", "");
            return ilist;
        }
        /// <summary>
        /// Changes only Questions_DefaultScore for one question. An id that matches nothing changes
        /// no row.
        /// </summary>
        public int UpdateQuesScore(string questions_Id, float score)
        {
            StringBuilder strSql = new StringBuilder("UPDATE PRINOVIO_Questions SET Questions_DefaultScore=@score WHERE Questions_Id=@questionsId ");
            SqlParam[] parameters = { 
                                     new SqlParam("@score", score),
                                     new SqlParam("@questionsId",questions_Id)
                                 };

            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// Writes type into Questions_ReferencePoint, which other queries here join to
        /// PRINOVIO_CoursewareType.CoursewareType_CtId. The caller must therefore pass a courseware
        /// type id, not a question type id from Questions_QtId.
        /// </summary>
        public int UpdateQuestype(string questions_Id, string type)
        {
            StringBuilder strSql = new StringBuilder("UPDATE PRINOVIO_Questions SET Questions_ReferencePoint=@type WHERE Questions_Id=@questionsId ");
            SqlParam[] parameters = { 
                                     new SqlParam("@type", type),
                                     new SqlParam("@questionsId",questions_Id)
                                 };

            return idb.ExecuteBySql(strSql, parameters);
        }
        #endregion -- 修改 --

        #region -- 删除 --
        /// <summary>
        /// 删除
        /// <summary>
        /// <param name="questions_Id">对象</param>
        public int Delete(string questions_Id)
        {
            #region SQL语句

            // Removes one question row by id. Unlike DelMany, it leaves in place any
            // PRINOVIO_ExamDetail rows and child rows that point at this question. It also leaves
            // any Redis entry for the question until that entry expires.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("DELETE PRINOVIO_Questions ");
            // WHERE 1=1 lets each condition be appended with a leading AND. Only the id condition
            // follows here.
            strSql.Append("WHERE 1=1 ");

            strSql.Append(" AND " + "Questions_Id" + "=@Questions_Id ");
            #endregion SQL语句

            #region 参数

            SqlParam[] parameters = {
					new SqlParam("@Questions_Id",questions_Id)
			};

            #endregion 参数

            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 删除多个
        /// <summary>
        /// <param name="qids">对象</param>
        public int DelMany(string qids)
        {
            #region SQL语句

            // qids goes verbatim into both IN lists, so it must already be a comma-separated list
            // of quoted ids, such as 'a1','b2'. An empty string produces 'in()', which SQL Server
            // rejects.
            StringBuilder strSql = new StringBuilder();
            // Exam-detail rows that reference the questions are deleted first, in the same batch.
            // This way no PRINOVIO_ExamDetail row is left pointing at a question that has just
            // been removed.
            strSql.Append("DELETE PRINOVIO_ExamDetail ");
            strSql.Append("WHERE ExamDetail_QuestionsId in(" + qids + ") ");
            strSql.Append("DELETE PRINOVIO_Questions ");
            strSql.Append("WHERE Questions_Id in(" + qids + ") ");
            #endregion

            // Sends both DELETE statements as one command with no parameters.
            return idb.ExecuteBySql(strSql);
        }
        #endregion -- 删除 --

        #region -- 查询 --

        /// <summary>
        /// GetByKey
        /// <summary>
        /// <param name="questions_Id">对象</param>
        public IList<CalroTra.Models.PRINOVIO_Questions> GetByKey(string questions_Id)
        {
            #region SQL语句

            // Loads one question by id, including the statistics columns Questions_Yes,
            // Questions_Wrong, Questions_accuracy and Questions_qCount, checking Redis first and
            // attaching the question type. It returns a list with one element per matching row.
            // When anything in the cache, query or type path throws, it returns null instead of
            // rethrowing.
            StringBuilder strSql = new StringBuilder();
            IList<CalroTra.Models.PRINOVIO_Questions> result = new List<CalroTra.Models.PRINOVIO_Questions>();
            strSql.Append("SELECT ");
            strSql.Append("Questions_Id,Questions_Title,Questions_Answer,Questions_Level,Questions_ReferencePoint,Questions_Discription,Questions_DefaultScore,Questions_SourceToMember,Questions_SourceToDate,Questions_OptionOne,Questions_OptionTwo,Questions_OptionThree,Questions_OptionFour,Questions_OptionFive,Questions_OptionSix,Questions_OptionSeven,Questions_OptionEight,Questions_OptionNine,Questions_OptionTen,Questions_Count,Questions_LastUpdateDate,Questions_LastUpdateMember,DeleteMark,Questions_QtId,Questions_FID,Questions_Time,Questions_Tags,Questions_Yes,Questions_Wrong,Questions_accuracy,Questions_qCount ");
            strSql.Append(" FROM PRINOVIO_Questions ");
            strSql.Append("WHERE 1=1 ");

            strSql.Append(" AND " + "Questions_Id" + "=@Questions_Id ");
            #endregion SQL语句

            #region 参数

            SqlParam[] parameters = {
					new SqlParam("@Questions_Id",questions_Id)
			};

            #endregion 参数
            // Holds the type id of the last question processed, so the catch block can log it and
            // drop that type's cache entry. It stays empty if the failure comes before the loop.
            string qtId = ""; //为了打印数组越界时错误日志.
            try
            {
                //从redis取
                result = adoredis.Get<List<CalroTra.Models.PRINOVIO_Questions>>("ADOTKS_QuestionsGetByKey" + questions_Id, "ADOTKS_QuestionsGetByKey" + questions_Id);
                // A cached non-empty list is returned as it is. It was stored after its types were
                // attached, so the lookup loop is skipped on a hit. A missing or empty entry falls
                // through to the database.
                if (result != null && result.Count > 0)
                {
                    return result;
                }
                IList<CalroTra.Models.PRINOVIO_Questions> myresult = (IList<CalroTra.Models.PRINOVIO_Questions>)idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_Questions>(strSql, parameters, "ADOTKS_QuestionsGetByKey", questions_Id);
                if (myresult != null && myresult.Count > 0)
                {
                    // This path creates its own ADOTKS_QuestionTypes instead of using the static
                    // queTypeAdo.
                    ADOTKS_QuestionTypes at = new ADOTKS_QuestionTypes();
                    foreach (CalroTra.Models.PRINOVIO_Questions cs in myresult)
                    {
                        qtId = cs.Questions_QtId;
                        // qtId is set before the lookup, so a lookup that throws is logged with
                        // the id that caused it.
                        cs.PRINOVIO_QuestionTypes = at.GetByKey(cs.Questions_QtId);
                    }
                    // Only a non-empty result is cached, with both hash key and field set to the
                    // prefix plus the id and 300 as the expiry argument. An id that matches
                    // nothing therefore reaches the database on every call.
                    adoredis.Set<IList<CalroTra.Models.PRINOVIO_Questions>>("ADOTKS_QuestionsGetByKey" + questions_Id, "ADOTKS_QuestionsGetByKey" + questions_Id, myresult, 300);
                }
                return myresult;
            }
            catch (Exception e)
            {
                // Any exception from Redis, the query or a type lookup lands here. The full
                // exception and the question and type ids are written to the "QUE" log.
                RM.Common.DotNetCode.LogHelper lh = new RM.Common.DotNetCode.LogHelper("QUE");
                lh.WriteLog(e.ToString());
                lh.WriteLog(questions_Id + "|试题类别【id】:" + qtId);
                // Both the question's cache entry and the last type's cache entry are removed, so
                // the next call reads both from the database again. Callers get null, not an empty
                // list, and must check for it.
                adoredis.Remove("ADOTKS_QuestionsGetByKey" + questions_Id);
                adoredis.Remove("ADOTKS_QuestionTypesGetByKey" + qtId);
                return null;
            }
        }

        /// <summary>
        /// GetQuestionType2
        /// <summary>
        /// <param name="questions_Id">对象</param>
        public System.Data.DataTable GetQuestionType2(string questions_Id)
        {
            #region SQL语句

            // Counts the top-level questions of each question type in one exam. The parameter is
            // compared with ExamDetail_ExaminationId, not with a question id. Detail rows without
            // a matching type are dropped by the IS NOT NULL test, child questions are excluded by
            // the Questions_FID test, and groups are sorted by QuestionTypes_SortCode. Example: an
            // exam with 5 questions of type A and 2 of type B yields two rows, with QueSum 5 and
            // 2.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select QuestionTypes_QtId,QuestionTypes_Name,count(1) QueSum,PRINOVIO_QuestionTypes.QuestionTypes_SortCode from PRINOVIO_ExamDetail  left join PRINOVIO_Questions on PRINOVIO_ExamDetail.ExamDetail_QuestionsId=PRINOVIO_Questions.Questions_Id  left join PRINOVIO_QuestionTypes on PRINOVIO_Questions.Questions_QtId=PRINOVIO_QuestionTypes.QuestionTypes_QtId where QuestionTypes_QtId is not null and ( PRINOVIO_Questions.Questions_FID ='0' or PRINOVIO_Questions.Questions_FID ='' or PRINOVIO_Questions.Questions_FID is null ) and PRINOVIO_ExamDetail.ExamDetail_ExaminationId =@Questions_Id group by QuestionTypes_QtId,QuestionTypes_Name,PRINOVIO_QuestionTypes.QuestionTypes_SortCode order by PRINOVIO_QuestionTypes.QuestionTypes_SortCode asc ");
            #endregion SQL语句

            #region 参数

            SqlParam[] parameters = {
					new SqlParam("@Questions_Id",questions_Id)
			};
            // Returns the helper's DataTable directly, with the columns QuestionTypes_QtId,
            // QuestionTypes_Name, QueSum and QuestionTypes_SortCode.
            System.Data.DataTable retultTable = idb.GetDataTableBySQL(strSql, parameters);
            #endregion 参数
            return retultTable;
        }
        /// <summary>
        /// GetByKey3
        /// <summary>
        /// <param name="questions_Id">对象</param>
        public IList<CalroTra.Models.PRINOVIO_Questions> GetByKey3(string questions_Id)
        {
            #region SQL语句

            // Lists the questions of one exam (questions_Id is matched against
            // ExamDetail_ExaminationId) in the exam's own order, ExamDetail_SortCode ascending.
            // Parents and children are both included, since there is no Questions_FID filter. Each
            // row is mapped by hand and gets its type attached.
            StringBuilder strSql = new StringBuilder();
            List<CalroTra.Models.PRINOVIO_Questions> list = new List<CalroTra.Models.PRINOVIO_Questions>();
            strSql.Append("SELECT ");
            strSql.Append("Questions_Id,Questions_Title,Questions_Answer,Questions_Level,Questions_ReferencePoint,Questions_Discription,Questions_DefaultScore,Questions_SourceToMember,Questions_SourceToDate,Questions_OptionOne,Questions_OptionTwo,Questions_OptionThree,Questions_OptionFour,Questions_OptionFive,Questions_OptionSix,Questions_OptionSeven,Questions_OptionEight,Questions_OptionNine,Questions_OptionTen,Questions_Count,Questions_LastUpdateDate,Questions_LastUpdateMember,PRINOVIO_Questions.DeleteMark,Questions_QtId,Questions_FID ");
            strSql.Append(" FROM  PRINOVIO_ExamDetail  left join PRINOVIO_Questions on PRINOVIO_ExamDetail.ExamDetail_QuestionsId=PRINOVIO_Questions.Questions_Id  left join PRINOVIO_QuestionTypes on PRINOVIO_Questions.Questions_QtId=PRINOVIO_QuestionTypes.QuestionTypes_QtId where QuestionTypes_QtId is not null and PRINOVIO_ExamDetail.ExamDetail_ExaminationId =@Questions_Id order by PRINOVIO_ExamDetail.ExamDetail_SortCode asc  ");
     

            #endregion SQL语句

            #region 参数

            SqlParam[] parameters = {
					new SqlParam("@Questions_Id",questions_Id)
			};
            // Rows are copied one column at a time. A DBNull column leaves the model property at
            // its default.
            DataTable myresult = idb.GetDataTableBySQL(strSql, parameters);
            foreach (DataRow dr in myresult.Rows)
            {
                PRINOVIO_Questions prinovio = new PRINOVIO_Questions();
                if (dr["Questions_Id"] != Convert.DBNull)
                {
                    prinovio.Questions_Id = Convert.ToString(dr["Questions_Id"]);
                }
                if (dr["Questions_Title"] != Convert.DBNull)
                {
                    prinovio.Questions_Title = Convert.ToString(dr["Questions_Title"]);
                }
                if (dr["Questions_Answer"] != Convert.DBNull)
                {
                    prinovio.Questions_Answer = Convert.ToString(dr["Questions_Answer"]);
                }
                if (dr["Questions_Level"] != Convert.DBNull)
                {
                    // Convert.ToInt32 here, and Convert.ToSingle and Convert.ToDateTime below,
                    // throw on values they cannot convert. Nothing catches that, so one bad row
                    // aborts the whole list.
                    prinovio.Questions_Level = Convert.ToInt32(dr["Questions_Level"]);
                }
                if (dr["Questions_ReferencePoint"] != Convert.DBNull)
                {
                    prinovio.Questions_ReferencePoint = Convert.ToString(dr["Questions_ReferencePoint"]);
                }
                if (dr["Questions_Discription"] != Convert.DBNull)
                {
                    prinovio.Questions_Discription = Convert.ToString(dr["Questions_Discription"]);
                }
                if (dr["Questions_DefaultScore"] != Convert.DBNull)
                {
                    prinovio.Questions_DefaultScore = Convert.ToSingle(dr["Questions_DefaultScore"]);
                }
                if (dr["Questions_SourceToMember"] != Convert.DBNull)
                {
                    prinovio.Questions_SourceToMember = Convert.ToString(dr["Questions_SourceToMember"]);
                }
                if (dr["Questions_SourceToDate"] != Convert.DBNull)
                {
                    prinovio.Questions_SourceToDate = Convert.ToDateTime(dr["Questions_SourceToDate"]);
                }
                // Option columns use a different guard. The DataRow indexer never returns null, so
                // the test that matters is the trimmed text. DBNull prints as an empty string, so
                // NULL, blank and whitespace-only options all leave the property unset, while a
                // real option keeps its original spacing.
                if (dr["Questions_OptionOne"] != null && dr["Questions_OptionOne"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionOne = Convert.ToString(dr["Questions_OptionOne"]);
                }

                if (dr["Questions_OptionTwo"] != null && dr["Questions_OptionTwo"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionTwo = Convert.ToString(dr["Questions_OptionTwo"]);
                }

                if (dr["Questions_OptionThree"] != null && dr["Questions_OptionThree"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionThree = Convert.ToString(dr["Questions_OptionThree"]);
                }
                if (dr["Questions_OptionFour"] != null && dr["Questions_OptionFour"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionFour = Convert.ToString(dr["Questions_OptionFour"]);
                }
                if (dr["Questions_OptionFive"] != null && dr["Questions_OptionFive"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionFive = Convert.ToString(dr["Questions_OptionFive"]);
                }
                if (dr["Questions_OptionSix"] != null && dr["Questions_OptionSix"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionSix = Convert.ToString(dr["Questions_OptionSix"]);
                }



                if (dr["Questions_OptionSeven"] != null && dr["Questions_OptionSeven"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionSeven = Convert.ToString(dr["Questions_OptionSeven"]);
                }
                if (dr["Questions_OptionEight"] != null && dr["Questions_OptionEight"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionEight = Convert.ToString(dr["Questions_OptionEight"]);
                }

                if (dr["Questions_OptionNine"] != null && dr["Questions_OptionNine"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionNine = Convert.ToString(dr["Questions_OptionNine"]);
                }
                if (dr["Questions_OptionTen"] != null && dr["Questions_OptionTen"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionTen = Convert.ToString(dr["Questions_OptionTen"]);
                }
                if (dr["Questions_Count"] != Convert.DBNull)
                {
                    prinovio.Questions_Count = Convert.ToInt32(dr["Questions_Count"]);
                }
                if (dr["Questions_LastUpdateDate"] != Convert.DBNull)
                {
                    // The model holds this date as text, so Convert.ToString is used. If the
                    // column holds a date, the text follows the current culture's format.
                    prinovio.Questions_LastUpdateDate = Convert.ToString(dr["Questions_LastUpdateDate"]);
                }
                if (dr["Questions_LastUpdateMember"] != Convert.DBNull)
                {
                    prinovio.Questions_LastUpdateMember = Convert.ToString(dr["Questions_LastUpdateMember"]);
                }
                if (dr["DeleteMark"] != Convert.DBNull)
                {
                    prinovio.DeleteMark = Convert.ToInt32(dr["DeleteMark"]);
                }
                if (dr["Questions_FID"] != Convert.DBNull)
                {
                    prinovio.Questions_FID = Convert.ToString(dr["Questions_FID"]);
                }
                if (dr["Questions_QtId"] != Convert.DBNull)
                {
                    prinovio.Questions_QtId = Convert.ToString(dr["Questions_QtId"]);
                }
                // The type is looked up only when a type id was read, so a NULL or empty
                // Questions_QtId leaves PRINOVIO_QuestionTypes null. One lookup is made per row:
                // an exam with 50 questions makes 50 GetByKey calls.
                if (!string.IsNullOrEmpty(prinovio.Questions_QtId))
                    prinovio.PRINOVIO_QuestionTypes = queTypeAdo.GetByKey(prinovio.Questions_QtId);

                // Rows are added in the query's order, so the list keeps the ExamDetail_SortCode
                // sequence.
                list.Add(prinovio);
            }
             #endregion 参数
           
            return list;
        }
       
        public IList<CalroTra.Models.PRINOVIO_Questions> GetByKey2(string questions_Id)
        {
            #region SQL语句

            // Same row shape and mapping as GetByKey3. Only the ORDER BY differs: it sorts the
            // exam's questions by QuestionTypes_SortCode, so questions of one type come together,
            // and their order within a type is left to the server.
            StringBuilder strSql = new StringBuilder();
            List<CalroTra.Models.PRINOVIO_Questions> prinovioList = new List<CalroTra.Models.PRINOVIO_Questions>();
            strSql.Append("SELECT ");
            strSql.Append("Questions_Id,Questions_Title,Questions_Answer,Questions_Level,Questions_ReferencePoint,Questions_Discription,Questions_DefaultScore,Questions_SourceToMember,Questions_SourceToDate,Questions_OptionOne,Questions_OptionTwo,Questions_OptionThree,Questions_OptionFour,Questions_OptionFive,Questions_OptionSix,Questions_OptionSeven,Questions_OptionEight,Questions_OptionNine,Questions_OptionTen,Questions_Count,Questions_LastUpdateDate,Questions_LastUpdateMember,PRINOVIO_Questions.DeleteMark,Questions_QtId,Questions_FID ");
            strSql.Append(" FROM  PRINOVIO_ExamDetail  left join PRINOVIO_Questions on PRINOVIO_ExamDetail.ExamDetail_QuestionsId=PRINOVIO_Questions.Questions_Id  left join PRINOVIO_QuestionTypes on PRINOVIO_Questions.Questions_QtId=PRINOVIO_QuestionTypes.QuestionTypes_QtId where QuestionTypes_QtId is not null and PRINOVIO_ExamDetail.ExamDetail_ExaminationId =@Questions_Id order by PRINOVIO_QuestionTypes.QuestionTypes_SortCode asc  ");

            #endregion SQL语句

            #region 参数

            SqlParam[] parameters = {
					new SqlParam("@Questions_Id",questions_Id)
			};
            DataTable result = idb.GetDataTableBySQL(strSql, parameters);
            
            // The loop body is the same column-by-column copy as in GetByKey3, with the same
            // DBNull and trimmed-option guards.
            foreach (DataRow dr in result.Rows)
            {
                PRINOVIO_Questions prinovio = new PRINOVIO_Questions();
                if (dr["Questions_Id"] != Convert.DBNull)
                {
                    prinovio.Questions_Id = Convert.ToString(dr["Questions_Id"]);
                }
                if (dr["Questions_Title"] != Convert.DBNull)
                {
                    prinovio.Questions_Title = Convert.ToString(dr["Questions_Title"]);
                }
                if (dr["Questions_Answer"] != Convert.DBNull)
                {
                    prinovio.Questions_Answer = Convert.ToString(dr["Questions_Answer"]);
                }
                if (dr["Questions_Level"] != Convert.DBNull)
                {
                    prinovio.Questions_Level = Convert.ToInt32(dr["Questions_Level"]);
                }
                if (dr["Questions_ReferencePoint"] != Convert.DBNull)
                {
                    prinovio.Questions_ReferencePoint = Convert.ToString(dr["Questions_ReferencePoint"]);
                }
                if (dr["Questions_Discription"] != Convert.DBNull)
                {
                    prinovio.Questions_Discription = Convert.ToString(dr["Questions_Discription"]);
                }
                if (dr["Questions_DefaultScore"] != Convert.DBNull)
                {
                    prinovio.Questions_DefaultScore = Convert.ToSingle(dr["Questions_DefaultScore"]);
                }
                if (dr["Questions_SourceToMember"] != Convert.DBNull)
                {
                    prinovio.Questions_SourceToMember = Convert.ToString(dr["Questions_SourceToMember"]);
                }
                if (dr["Questions_SourceToDate"] != Convert.DBNull)
                {
                    prinovio.Questions_SourceToDate = Convert.ToDateTime(dr["Questions_SourceToDate"]);
                }
                if (dr["Questions_OptionOne"] != null && dr["Questions_OptionOne"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionOne = Convert.ToString(dr["Questions_OptionOne"]);
                }

                if (dr["Questions_OptionTwo"] != null && dr["Questions_OptionTwo"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionTwo = Convert.ToString(dr["Questions_OptionTwo"]);
                }

                if (dr["Questions_OptionThree"] != null && dr["Questions_OptionThree"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionThree = Convert.ToString(dr["Questions_OptionThree"]);
                }
                if (dr["Questions_OptionFour"] != null && dr["Questions_OptionFour"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionFour = Convert.ToString(dr["Questions_OptionFour"]);
                }
                if (dr["Questions_OptionFive"] != null && dr["Questions_OptionFive"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionFive = Convert.ToString(dr["Questions_OptionFive"]);
                }
                if (dr["Questions_OptionSix"] != null && dr["Questions_OptionSix"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionSix = Convert.ToString(dr["Questions_OptionSix"]);
                }



                if (dr["Questions_OptionSeven"] != null && dr["Questions_OptionSeven"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionSeven = Convert.ToString(dr["Questions_OptionSeven"]);
                }
                if (dr["Questions_OptionEight"] != null && dr["Questions_OptionEight"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionEight = Convert.ToString(dr["Questions_OptionEight"]);
                }

                if (dr["Questions_OptionNine"] != null && dr["Questions_OptionNine"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionNine = Convert.ToString(dr["Questions_OptionNine"]);
                }
                if (dr["Questions_OptionTen"] != null && dr["Questions_OptionTen"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionTen = Convert.ToString(dr["Questions_OptionTen"]);
                }
                if (dr["Questions_Count"] != Convert.DBNull)
                {
                    prinovio.Questions_Count = Convert.ToInt32(dr["Questions_Count"]);
                }
                if (dr["Questions_LastUpdateDate"] != Convert.DBNull)
                {
                    prinovio.Questions_LastUpdateDate = Convert.ToString(dr["Questions_LastUpdateDate"]);
                }
                if (dr["Questions_LastUpdateMember"] != Convert.DBNull)
                {
                    prinovio.Questions_LastUpdateMember = Convert.ToString(dr["Questions_LastUpdateMember"]);
                }
                if (dr["DeleteMark"] != Convert.DBNull)
                {
                    prinovio.DeleteMark = Convert.ToInt32(dr["DeleteMark"]);
                }
                if (dr["Questions_FID"] != Convert.DBNull)
                {
                    prinovio.Questions_FID = Convert.ToString(dr["Questions_FID"]);
                }
                if (dr["Questions_QtId"] != Convert.DBNull)
                {
                    prinovio.Questions_QtId = Convert.ToString(dr["Questions_QtId"]);
                }
                if (!string.IsNullOrEmpty(prinovio.Questions_QtId))
                    prinovio.PRINOVIO_QuestionTypes = queTypeAdo.GetByKey(prinovio.Questions_QtId);
                // Entries are added in the type-sorted order from the query.
                prinovioList.Add(prinovio);
            }
            #endregion 参数
            return prinovioList;
        }

        /// <summary>
        /// GetAll
        /// <summary>
        public IList<CalroTra.Models.PRINOVIO_Questions> GetAll()
        {
            #region SQL语句

            // Reads the entire PRINOVIO_Questions table with no DeleteMark or Questions_FID
            // filter. Rows of every mark, parents and children alike, come back in whatever order
            // the server picks. One type lookup runs per row, so the cost grows with the table.
            StringBuilder strSql = new StringBuilder();
            IList<CalroTra.Models.PRINOVIO_Questions> retu = new List<CalroTra.Models.PRINOVIO_Questions>();
            strSql.Append("SELECT ");
            strSql.Append("Questions_Id,Questions_Title,Questions_Answer,Questions_Level,Questions_ReferencePoint,Questions_Discription,Questions_DefaultScore,Questions_SourceToMember,Questions_SourceToDate,Questions_OptionOne,Questions_OptionTwo,Questions_OptionThree,Questions_OptionFour,Questions_OptionFive,Questions_OptionSix,Questions_OptionSeven,Questions_OptionEight,Questions_OptionNine,Questions_OptionTen,Questions_Count,Questions_LastUpdateDate,Questions_LastUpdateMember,DeleteMark,Questions_QtId,Questions_FID");
            strSql.Append(" FROM PRINOVIO_Questions ");
            #endregion SQL语句
            DataTable result = idb.GetDataTableBySQL(strSql);
            // Same per-column copy and option guards as the exam readers above.
            foreach (DataRow dr in result.Rows)
            {
                PRINOVIO_Questions prinovio = new PRINOVIO_Questions();
                if (dr["Questions_Id"] != Convert.DBNull)
                {
                    prinovio.Questions_Id = Convert.ToString(dr["Questions_Id"]);
                }
                if (dr["Questions_Title"] != Convert.DBNull)
                {
                    prinovio.Questions_Title = Convert.ToString(dr["Questions_Title"]);
                }
                if (dr["Questions_Answer"] != Convert.DBNull)
                {
                    prinovio.Questions_Answer = Convert.ToString(dr["Questions_Answer"]);
                }
                if (dr["Questions_Level"] != Convert.DBNull)
                {
                    prinovio.Questions_Level = Convert.ToInt32(dr["Questions_Level"]);
                }
                if (dr["Questions_ReferencePoint"] != Convert.DBNull)
                {
                    prinovio.Questions_ReferencePoint = Convert.ToString(dr["Questions_ReferencePoint"]);
                }
                if (dr["Questions_Discription"] != Convert.DBNull)
                {
                    prinovio.Questions_Discription = Convert.ToString(dr["Questions_Discription"]);
                }
                if (dr["Questions_DefaultScore"] != Convert.DBNull)
                {
                    prinovio.Questions_DefaultScore = Convert.ToSingle(dr["Questions_DefaultScore"]);
                }
                if (dr["Questions_SourceToMember"] != Convert.DBNull)
                {
                    prinovio.Questions_SourceToMember = Convert.ToString(dr["Questions_SourceToMember"]);
                }
                if (dr["Questions_SourceToDate"] != Convert.DBNull)
                {
                    prinovio.Questions_SourceToDate = Convert.ToDateTime(dr["Questions_SourceToDate"]);
                }
                if (dr["Questions_OptionOne"] != null && dr["Questions_OptionOne"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionOne = Convert.ToString(dr["Questions_OptionOne"]);
                }

                if (dr["Questions_OptionTwo"] != null && dr["Questions_OptionTwo"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionTwo = Convert.ToString(dr["Questions_OptionTwo"]);
                }

                if (dr["Questions_OptionThree"] != null && dr["Questions_OptionThree"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionThree = Convert.ToString(dr["Questions_OptionThree"]);
                }
                if (dr["Questions_OptionFour"] != null && dr["Questions_OptionFour"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionFour = Convert.ToString(dr["Questions_OptionFour"]);
                }
                if (dr["Questions_OptionFive"] != null && dr["Questions_OptionFive"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionFive = Convert.ToString(dr["Questions_OptionFive"]);
                }
                if (dr["Questions_OptionSix"] != null && dr["Questions_OptionSix"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionSix = Convert.ToString(dr["Questions_OptionSix"]);
                }



                if (dr["Questions_OptionSeven"] != null && dr["Questions_OptionSeven"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionSeven = Convert.ToString(dr["Questions_OptionSeven"]);
                }
                if (dr["Questions_OptionEight"] != null && dr["Questions_OptionEight"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionEight = Convert.ToString(dr["Questions_OptionEight"]);
                }

                if (dr["Questions_OptionNine"] != null && dr["Questions_OptionNine"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionNine = Convert.ToString(dr["Questions_OptionNine"]);
                }
                if (dr["Questions_OptionTen"] != null && dr["Questions_OptionTen"].ToString().Trim() != "")
                {
                    prinovio.Questions_OptionTen = Convert.ToString(dr["Questions_OptionTen"]);
                }
                if (dr["Questions_Count"] != Convert.DBNull)
                {
                    prinovio.Questions_Count = Convert.ToInt32(dr["Questions_Count"]);
                }
                if (dr["Questions_LastUpdateDate"] != Convert.DBNull)
                {
                    prinovio.Questions_LastUpdateDate = Convert.ToString(dr["Questions_LastUpdateDate"]);
                }
                if (dr["Questions_LastUpdateMember"] != Convert.DBNull)
                {
                    prinovio.Questions_LastUpdateMember = Convert.ToString(dr["Questions_LastUpdateMember"]);
                }
                if (dr["DeleteMark"] != Convert.DBNull)
                {
                    prinovio.DeleteMark = Convert.ToInt32(dr["DeleteMark"]);
                }
                if (dr["Questions_FID"] != Convert.DBNull)
                {
                    prinovio.Questions_FID = Convert.ToString(dr["Questions_FID"]);
                }
                if (dr["Questions_QtId"] != Convert.DBNull)
                {
                    prinovio.Questions_QtId = Convert.ToString(dr["Questions_QtId"]);
                }
                if (!string.IsNullOrEmpty(prinovio.Questions_QtId))
                {
                    prinovio.PRINOVIO_QuestionTypes = queTypeAdo.GetByKey(prinovio.Questions_QtId);
                }
                retu.Add(prinovio);
            }
            return retu;
        }

        /// <summary>
        /// 查询试题类型是否为应用题
        /// </summary>
        /// <param name="questionId"></param>
        /// <returns></returns>
        public string GetQuestionType(string questionId)
        {
            #region SQL语句

            // Only rows with DeleteMark=1 count, so a question with any other mark gives the same
            // answer as a missing one.
            StringBuilder strSql = new StringBuilder("SELECT [Questions_QtId] FROM [PRINOVIO_Questions] WHERE Questions_Id=@Questions_Id AND [DeleteMark]=1");

            #endregion SQL语句
            #region 参数

            SqlParam[] parameters = {
                new SqlParam("@Questions_Id",questionId)
            };
            #endregion 参数
            object queType = idb.GetObjectValue(strSql, parameters);

            // A null result becomes string.Empty. Otherwise the text of the stored Questions_QtId
            // is returned, so callers compare it with a type id.
            return queType != null ? queType.ToString() : string.Empty;
        }

        #endregion -- 查询 --
        #endregion 基本方法

        public static IList<CalroTra.Models.PRINOVIO_Questions> GetQuestionListByPage(int currIndex, int pageSize, ref int count, string quesType = null, string keyWords = null, string sqlwhere = null)
        {
            #region SQL语句
            // Pages through live top-level questions: DeleteMark=1 on both question and type, and
            // Questions_FID '0', '' or NULL. They can be narrowed by courseware type ids, a title
            // keyword and a raw extra filter. The text has no ORDER BY because GetPageList
            // receives the sort separately: newest Questions_SourceToDate first.
            StringBuilder strSql = new StringBuilder("SELECT PRINOVIO_Questions.*,PRINOVIO_QuestionTypes.QuestionTypes_Name FROM PRINOVIO_Questions INNER JOIN PRINOVIO_QuestionTypes ON PRINOVIO_QuestionTypes.QuestionTypes_QtId=PRINOVIO_Questions.Questions_QtId WHERE PRINOVIO_Questions.DELETEMARK=1 AND PRINOVIO_QuestionTypes.DELETEMARK=1 and (PRINOVIO_Questions.Questions_FID='0' OR PRINOVIO_Questions.Questions_FID='' OR PRINOVIO_Questions.Questions_FID IS NULL )  ");
            #endregion
            // Stays null unless a keyword is given. The helper then gets either no parameters or
            // only @Questions_Title.
            SqlParam[] parameters = null;
            if (!string.IsNullOrEmpty(quesType))
            {
                // quesType goes into IN (...) unchanged, so it must already be a quoted,
                // comma-separated list of courseware type ids.
                strSql.AppendFormat(" AND Questions_ReferencePoint in ({0}) ", quesType);
            }
            else
            {
                // The ' and 1=1 ' filters nothing. It only keeps the text shape the same in both
                // branches.
                strSql.Append(" and 1=1 ");
            }

            if (!string.IsNullOrEmpty(keyWords))
            {
                // The keyword is bound as a parameter and wrapped in % on the server, so 'pump'
                // matches any title containing 'pump'. A % or _ typed inside the keyword still
                // acts as a LIKE wildcard.
                strSql.AppendFormat(" AND Questions_Title LIKE '%'+@Questions_Title+'%' ");
                parameters = new SqlParam[] { new SqlParam("@Questions_Title", keyWords) };
            }
            if (!string.IsNullOrEmpty(sqlwhere))
            {
                // sqlwhere is appended verbatim after the built conditions. It must start with a
                // space and its own AND to join the WHERE clause.
                strSql.Append(sqlwhere);
            }
            IList<CalroTra.Models.PRINOVIO_Questions> retu = new List<CalroTra.Models.PRINOVIO_Questions>();
            // count is passed by reference, so whatever total GetPageList assigns reaches the
            // caller. currIndex and pageSize are passed through unchanged, so their base is
            // whatever GetPageList expects.
            DataTable result = idb.GetPageList(strSql.ToString(), parameters, "Questions_SourceToDate", "DESC", currIndex, pageSize, ref count);
            // A null or empty page returns an empty list, not null.
            if (result != null && result.Rows.Count > 0)
            {
                CalroTra.Models.PRINOVIO_Questions ques;
                foreach (DataRow dr in result.Rows)
                {
                    ques = new PRINOVIO_Questions();
                    // An empty type object is created for each row, so QuestionTypes_Name can be
                    // set from the joined column. No GetByKey lookup is made in this method.
                    ques.PRINOVIO_QuestionTypes = new CalroTra.Models.PRINOVIO_QuestionTypes();

                    // Here every guard is "not null and text not empty". DBNull prints as '', so
                    // NULL columns are skipped, but whitespace is kept, unlike the trimmed option
                    // guards elsewhere.
                    if (dr["Questions_Id"] != null && dr["Questions_Id"].ToString() != "")
                    {
                        ques.Questions_Id = Convert.ToString(dr["Questions_Id"]);
                    }
                    if (dr["Questions_Title"] != null && dr["Questions_Title"].ToString() != "")
                    {
                        ques.Questions_Title = Convert.ToString(dr["Questions_Title"]);
                    }
                    if (dr["Questions_Answer"] != null && dr["Questions_Answer"].ToString() != "")
                    {
                        ques.Questions_Answer = Convert.ToString(dr["Questions_Answer"]);
                    }

                    if (dr["Questions_ReferencePoint"] != null && dr["Questions_ReferencePoint"].ToString() != "")
                    {
                        ques.Questions_ReferencePoint = Convert.ToString(dr["Questions_ReferencePoint"]);
                    }
                    // Only a subset of columns is copied into each page entry. Options, dates,
                    // level and the update fields stay unset.
                    if (dr["Questions_DefaultScore"] != null && dr["Questions_DefaultScore"].ToString() != "")
                    {
                        ques.Questions_DefaultScore = Convert.ToSingle(dr["Questions_DefaultScore"]);
                    }

                    if (dr["DeleteMark"] != null && dr["DeleteMark"].ToString() != "")
                    {
                        ques.DeleteMark = Convert.ToInt32(dr["DeleteMark"]);
                    }
                    if (dr["Questions_Discription"] != null && dr["Questions_Discription"].ToString() != "")
                    {
                        ques.Questions_Discription = Convert.ToString(dr["QuestionTypes_Name"]);
                    }

                    if (dr["QuestionTypes_Name"] != null && dr["QuestionTypes_Name"].ToString() != "")
                    {
                        ques.PRINOVIO_QuestionTypes.QuestionTypes_Name = Convert.ToString(dr["QuestionTypes_Name"]);
                    }
                    // Replaces the stored type id with a short code. Each of the nine listed ids
                    // maps to '1' through '9', any other id falls to the default '1', and a NULL
                    // id leaves Questions_QtId null. The same table appears in every mapping
                    // switch in this class and, reversed, in GetQuesListByWhere, so adding a type
                    // means changing all of them together.
                    if (dr["Questions_QtId"] != Convert.DBNull && dr["Questions_QtId"] != null)
                    {
                        switch (dr["Questions_QtId"].ToString())
                        {
                            case "ae393b43-9163-4c1a-8ae7-33c8c3b19271":
                                ques.Questions_QtId = "1"; break;
                            case "9fa3b2b4-c5e5-400a-99a4-2033c00ac776":
                                ques.Questions_QtId = "2"; break;
                            case "33404960-f317-4fdc-8d4b-ede53436afe3":
                                ques.Questions_QtId = "3"; break;
                            case "50367a53-a774-40fa-8cfa-d21e9ca43b9e":
                                ques.Questions_QtId = "4"; break;
                            case "bb393b43-9162-5e6b-8ae7-33c8z3b19221":
                                ques.Questions_QtId = "5"; break;
                            case "ae393b43-9163-4c1a-8ae7-33c8c3b12":
                                ques.Questions_QtId = "6"; break;
                            case "bb393b43-9162-5e6b-8ae7-33c8z12":
                                ques.Questions_QtId = "7"; break;
                            case "czp67a53-a774-40fa-8cfa-d21e9ca43czp":
                                ques.Questions_QtId = "8"; break;
                            case "67aczp53-a774-40fa-8cfa-d21e9cczpa43":
                                ques.Questions_QtId = "9"; break;
                            default:
                                ques.Questions_QtId = "1"; break;
                        }
                    }
                    
                    retu.Add(ques);
                }
            }
            return retu;
        }
        /// <summary>
        /// 根据ID列表查询试题
        /// </summary>
        /// <param name="idList"></param>
        /// <returns></returns>
        public static IList GetQuestionListById(string idList)
        {
            // Returns anonymous objects rather than models: one per top-level question in the
            // result, each with its option texts as a string array and its child questions in
            // Questions_Parts. Code outside this assembly can read them only through dynamic,
            // reflection or a serializer.
            IList ilist = new System.Collections.ArrayList();
            #region SQL语句
            // Both the question and its type must have DeleteMark=1. Questions without a matching
            // type row are dropped by the inner join.
            StringBuilder strSql = new StringBuilder("SELECT PRINOVIO_Questions.*,PRINOVIO_QuestionTypes.QuestionTypes_Name FROM PRINOVIO_Questions INNER JOIN PRINOVIO_QuestionTypes ON PRINOVIO_QuestionTypes.QuestionTypes_QtId=PRINOVIO_Questions.Questions_QtId WHERE PRINOVIO_Questions.DELETEMARK=1 AND PRINOVIO_QuestionTypes.DELETEMARK=1 ");
            #endregion
            #region
            // idList fills both IN lists, so the query returns the listed questions plus every
            // child whose Questions_FID is among them. idList must already be a quoted,
            // comma-separated list.
            strSql.AppendFormat(" AND (PRINOVIO_Questions.Questions_Id IN ({0}) or Questions_FID IN ({0})) ", idList);
            #endregion

            IList<CalroTra.Models.PRINOVIO_Questions> retu = new List<CalroTra.Models.PRINOVIO_Questions>();
            DataTable result = idb.GetDataTableBySQL(strSql);
            if (result != null && result.Rows.Count > 0)
            {
                object[] bb = null;
                // Splits the fetched rows in memory. These are the top-level rows, and each
                // becomes one output object. A child is output only inside its parent's
                // Questions_Parts, so a listed child whose parent is not in the result does not
                // appear.
                DataRow[] fidRow = result.Select(" Questions_FID = '0' or Questions_FID is null or Questions_FID = '' ");
                for (int i = 0; i < fidRow.Length; i++)
                {
                    DataRow quesDa = fidRow[i];
                    CalroTra.Models.PRINOVIO_Questions ques;
                    ques = new PRINOVIO_Questions();
                    ques.PRINOVIO_QuestionTypes = new CalroTra.Models.PRINOVIO_QuestionTypes();
                    // j indexes bb, which is sized to this parent's child count, so each child
                    // fills one slot in DataTable order.
                    int j = 0;
                    //父级试题处理
                    bb = new object[result.Select(" Questions_FID = '" + quesDa["Questions_Id"] + "'").Length];
                    foreach (DataRow dr in result.Select(" Questions_FID = '" + quesDa["Questions_Id"] + "'"))
                    {
                        IList ilist1 = new System.Collections.ArrayList();
                        // A child's options are taken whenever the column is not NULL, so an empty
                        // or blank option becomes an empty string in its array. The parent's
                        // options below skip blank text instead.
                        if (dr["Questions_OptionOne"] != DBNull.Value)
                        {
                            ilist1.Add(dr["Questions_OptionOne"].ToString());
                        }
                        if (dr["Questions_OptionTwo"] != DBNull.Value)
                        {
                            ilist1.Add(dr["Questions_OptionTwo"].ToString());
                        }
                        if (dr["Questions_OptionThree"] != DBNull.Value)
                        {
                            ilist1.Add(dr["Questions_OptionThree"].ToString());
                        }
                        if (dr["Questions_OptionFour"] != DBNull.Value)
                        {
                            ilist1.Add(dr["Questions_OptionFour"].ToString());
                        }
                        if (dr["Questions_OptionFive"] != DBNull.Value)
                        {
                            ilist1.Add(dr["Questions_OptionFive"].ToString());
                        }
                        if (dr["Questions_OptionSix"] != DBNull.Value)
                        {
                            ilist1.Add(dr["Questions_OptionSix"].ToString());
                        }
                        if (dr["Questions_OptionSeven"] != DBNull.Value)
                        {
                            ilist1.Add(dr["Questions_OptionSeven"].ToString());
                        }
                        if (dr["Questions_OptionEight"] != DBNull.Value)
                        {
                            ilist1.Add(dr["Questions_OptionEight"].ToString());
                        }
                        if (dr["Questions_OptionNine"] != DBNull.Value)
                        {
                            ilist1.Add(dr["Questions_OptionNine"].ToString());
                        }
                        if (dr["Questions_OptionTen"] != DBNull.Value)
                        {
                            ilist1.Add(dr["Questions_OptionTen"].ToString());
                        }
                        if (quesDa["Questions_Discription"] != null && quesDa["Questions_Discription"].ToString() != "")
                        {
                            ques.Questions_Discription = Convert.ToString(quesDa["QuestionTypes_Name"]);
                        }
                        if (quesDa["QuestionTypes_Name"] != null && quesDa["QuestionTypes_Name"].ToString() != "")
                        {
                            ques.PRINOVIO_QuestionTypes.QuestionTypes_Name = Convert.ToString(quesDa["QuestionTypes_Name"]);
                        }
                        // The child's type code is computed on the shared ques object, so
                        // ques.Questions_QtId briefly holds the child's code. After the loop, the
                        // parent's own code overwrites it.
                        if (dr["Questions_QtId"] != Convert.DBNull)
                        {
                            switch (dr["Questions_QtId"].ToString())
                            {
                                case "ae393b43-9163-4c1a-8ae7-33c8c3b19271":
                                    ques.Questions_QtId = "1"; break;
                                case "9fa3b2b4-c5e5-400a-99a4-2033c00ac776":
                                    ques.Questions_QtId = "2"; break;
                                case "33404960-f317-4fdc-8d4b-ede53436afe3":
                                    ques.Questions_QtId = "3"; break;
                                case "50367a53-a774-40fa-8cfa-d21e9ca43b9e":
                                    ques.Questions_QtId = "4"; break;
                                case "bb393b43-9162-5e6b-8ae7-33c8z3b19221":
                                    ques.Questions_QtId = "5"; break;
                                case "ae393b43-9163-4c1a-8ae7-33c8c3b12":
                                    ques.Questions_QtId = "6"; break;
                                case "bb393b43-9162-5e6b-8ae7-33c8z12":
                                    ques.Questions_QtId = "7"; break;
                                case "czp67a53-a774-40fa-8cfa-d21e9ca43czp":
                                    ques.Questions_QtId = "8"; break;
                                case "67aczp53-a774-40fa-8cfa-d21e9cczpa43":
                                    ques.Questions_QtId = "9"; break;
                                default:
                                    ques.Questions_QtId = "1"; break;
                            }
                        }
                        
                        // The option list is copied into a string[] so the anonymous object
                        // exposes a plain array. Order runs from option one to ten with gaps
                        // closed: options one, two and four present give a three-element array.
                        string[] bbb = new string[ilist1.Count];
                        for (int m = 0; m < ilist1.Count; m++)
                        {
                            bbb[m] = ilist1[m] + "";
                        }
                        // Each child's fields are the raw column text via ToString, so a NULL
                        // score becomes ''. Questions_FID carries the parent's id.
                        var qp = new
                        {
                            Questions_Id = dr["Questions_Id"].ToString(),
                            Questions_Answer = dr["Questions_Answer"].ToString(),
                            Questions_FID = quesDa["Questions_Id"].ToString(),
                            Questions_Options = bbb,
                            Questions_Title = dr["Questions_Title"].ToString(),
                            Questions_DefaultScore = dr["Questions_DefaultScore"].ToString(),
                            Questions_QtId = ques.Questions_QtId,
                            Questions_Discription = dr["Questions_Discription"].ToString()
                        };
                        bb[j] = qp;
                        j++;
                    }
                    // After the children are built, the parent's own fields are copied from quesDa
                    // into ques.
                    if (quesDa["Questions_Id"] != DBNull.Value)
                    {
                        ques.Questions_Id = Convert.ToString(quesDa["Questions_Id"]);
                    }
                    if (quesDa["Questions_Title"] != DBNull.Value)
                    {
                        ques.Questions_Title = Convert.ToString(quesDa["Questions_Title"]);
                    }
                    if (quesDa["Questions_Answer"] != DBNull.Value)
                    {
                        ques.Questions_Answer = Convert.ToString(quesDa["Questions_Answer"]);
                    }
                    IList ilist2 = new System.Collections.ArrayList();
                    // Parent options skip NULL and blank text before being packed into strArr.
                    // Option one is tested without Trim, the others after Trim.
                    if (quesDa["Questions_OptionOne"] != null && quesDa["Questions_OptionOne"].ToString() != "")
                    {
                        ilist2.Add(quesDa["Questions_OptionOne"].ToString());
                    }

                    if (quesDa["Questions_OptionTwo"] != null && quesDa["Questions_OptionTwo"].ToString().Trim() != "")
                    {
                        ilist2.Add(quesDa["Questions_OptionTwo"].ToString());
                    }

                    if (quesDa["Questions_OptionThree"] != null && quesDa["Questions_OptionThree"].ToString().Trim() != "")
                    {
                        ilist2.Add(quesDa["Questions_OptionThree"].ToString());
                    }
                    if (quesDa["Questions_OptionFour"] != null && quesDa["Questions_OptionFour"].ToString().Trim() != "")
                    {
                        ilist2.Add(quesDa["Questions_OptionFour"].ToString());
                    }
                    if (quesDa["Questions_OptionFive"] != null && quesDa["Questions_OptionFive"].ToString().Trim() != "")
                    {
                        ilist2.Add(quesDa["Questions_OptionFive"].ToString());
                    }
                    if (quesDa["Questions_OptionSix"] != null && quesDa["Questions_OptionSix"].ToString().Trim() != "")
                    {
                        ilist2.Add(quesDa["Questions_OptionSix"].ToString());
                    }
                    if (quesDa["Questions_OptionSeven"] != null && quesDa["Questions_OptionSeven"].ToString().Trim() != "")
                    {
                        ilist2.Add(quesDa["Questions_OptionSeven"].ToString());
                    }
                    if (quesDa["Questions_OptionEight"] != null && quesDa["Questions_OptionEight"].ToString().Trim() != "")
                    {
                        ilist2.Add(quesDa["Questions_OptionEight"].ToString());
                    }
                    if (quesDa["Questions_OptionNine"] != null && quesDa["Questions_OptionNine"].ToString().Trim() != "")
                    {
                        ilist2.Add(quesDa["Questions_OptionNine"].ToString());
                    }
                    if (quesDa["Questions_OptionTen"] != null && quesDa["Questions_OptionTen"].ToString().Trim() != "")
                    {
                        ilist2.Add(quesDa["Questions_OptionTen"].ToString());
                    }
                    if (quesDa["Questions_Discription"] != DBNull.Value)
                    {
                        ques.Questions_Discription = quesDa["Questions_Discription"].ToString();
                    }
                    if (quesDa["Questions_DefaultScore"] != DBNull.Value)
                    {
                        // The parent's score is converted to float, while the child objects above
                        // keep their score as text.
                        ques.Questions_DefaultScore = Convert.ToSingle(quesDa["Questions_DefaultScore"]);
                    }
                    if (quesDa["QuestionTypes_Name"] != null && quesDa["QuestionTypes_Name"].ToString() != "")
                    {
                        ques.PRINOVIO_QuestionTypes.QuestionTypes_Name = Convert.ToString(quesDa["QuestionTypes_Name"]);
                    }
                    string[] strArr = new string[ilist2.Count];
                    for (int m = 0; m < ilist2.Count; m++)
                    {
                        strArr[m] = ilist2[m] + "";
                    }
                    // The inner join guarantees a type id, so this always sets the parent's code,
                    // replacing any child code left in ques.
                    if (quesDa["Questions_QtId"] != DBNull.Value)
                    {
                        switch (quesDa["Questions_QtId"].ToString())
                        {
                            case "ae393b43-9163-4c1a-8ae7-33c8c3b19271":
                                ques.Questions_QtId = "1"; break;
                            case "9fa3b2b4-c5e5-400a-99a4-2033c00ac776":
                                ques.Questions_QtId = "2"; break;
                            case "33404960-f317-4fdc-8d4b-ede53436afe3":
                                ques.Questions_QtId = "3"; break;
                            case "50367a53-a774-40fa-8cfa-d21e9ca43b9e":
                                ques.Questions_QtId = "4"; break;
                            case "bb393b43-9162-5e6b-8ae7-33c8z3b19221":
                                ques.Questions_QtId = "5"; break;
                            case "ae393b43-9163-4c1a-8ae7-33c8c3b12":
                                ques.Questions_QtId = "6"; break;
                            case "bb393b43-9162-5e6b-8ae7-33c8z12":
                                ques.Questions_QtId = "7"; break;
                            case "czp67a53-a774-40fa-8cfa-d21e9ca43czp":
                                ques.Questions_QtId = "8"; break;
                            case "67aczp53-a774-40fa-8cfa-d21e9cczpa43":
                                ques.Questions_QtId = "9"; break;
                            default:
                                ques.Questions_QtId = "1"; break;
                        }
                    }
                    retu.Add(ques);
                    // Built from the populated parent model, strArr and the child array bb. This
                    // object is what gets added to the returned list for this parent.
                    var cha = new
                    {
                        Questions_Id = ques.Questions_Id,
                        Questions_Answer = ques.Questions_Answer,
                        Questions_FID = ques.Questions_FID,
                        Questions_Options = strArr,
                        Questions_Title = ques.Questions_Title,
                        Questions_DefaultScore = ques.Questions_DefaultScore,
                        Questions_QtId = ques.Questions_QtId,
                        Questions_Discription = ques.Questions_Discription,
                        Questions_Parts = bb
                    };
                    ilist.Add(cha);
                }
            }
            // Returns an empty ArrayList when nothing matched.
            return ilist;
        }

        #region 根据case条件循环查询
        public static List<PRINOVIO_Questions> GetQuestionsByRandom(string type, int count, int score, string sqlwhere)
        {
            StringBuilder str = new StringBuilder();
            // Picks count random live questions: ORDER BY NEWID() shuffles, and TOP keeps the
            // first count. Parents and children can both be drawn. The select item
            // [Questions_DefaultScore]={1} returns score in place of the stored score, without
            // changing the table. Example: count 5 and score 2 return up to five random questions,
            // each with Questions_DefaultScore 2. sqlwhere is spliced in raw and must start with
            // AND.
            str.AppendFormat("SELECT TOP {0} [Questions_Id] ,[Questions_Title],[Questions_Answer] ,[Questions_Level],[Questions_ReferencePoint],[Questions_Discription],[Questions_DefaultScore]={1},[Questions_SourceToMember],[Questions_SourceToDate],[Questions_OptionOne],[Questions_OptionTwo],[Questions_OptionThree],[Questions_OptionFour],[Questions_OptionFive],[Questions_OptionSix],[Questions_OptionSeven],[Questions_OptionEight],[Questions_OptionNine],[Questions_OptionTen],[Questions_Count],[Questions_LastUpdateDate],[Questions_FID],[Questions_LastUpdateMember],[DeleteMark],[Questions_QtId] FROM PRINOVIO_Questions WHERE deletemark=1 " + sqlwhere + " ORDER BY NEWID()", count, score);
            List<PRINOVIO_Questions> ilist = idb.GetDataListBySQL<PRINOVIO_Questions>(str);
            // Each drawn question gets its type attached. An empty draw returns null rather than
            // an empty list, so callers must test for null.
            if (ilist != null && ilist.Count > 0)
            {
                for (int i = 0; i < ilist.Count; i++)
                {
                    ((PRINOVIO_Questions)ilist[i]).PRINOVIO_QuestionTypes = queTypeAdo.GetByKey(((PRINOVIO_Questions)ilist[i]).Questions_QtId);
                }
                return ilist;
            }
            return null;

        }

        public static IList GetQuestionsByRandom(string type, int count, int score, string sqlwhere, string bili_sql)
        {
            StringBuilder str = new StringBuilder();
            // Same draw as the overload above, with bili_sql appended straight after sqlwhere.
            // Both fragments must read as consecutive conditions, each with its own leading space
            // and AND.
            str.AppendFormat("SELECT TOP {0} [Questions_Id] ,[Questions_Title],[Questions_Answer] ,[Questions_Level],[Questions_ReferencePoint],[Questions_Discription],[Questions_DefaultScore]={1},[Questions_SourceToMember],[Questions_SourceToDate],[Questions_OptionOne],[Questions_OptionTwo],[Questions_OptionThree],[Questions_OptionFour],[Questions_OptionFive],[Questions_OptionSix],[Questions_OptionSeven],[Questions_OptionEight],[Questions_OptionNine],[Questions_OptionTen],[Questions_Count],[Questions_LastUpdateDate],[Questions_FID],[Questions_LastUpdateMember],[DeleteMark],[Questions_QtId] FROM PRINOVIO_Questions WHERE deletemark=1 " + sqlwhere + bili_sql + " ORDER BY NEWID()", count, score);
            // Typed as the non-generic IList, so the loop casts each element back to
            // PRINOVIO_Questions.
            IList ilist = idb.GetDataListBySQL<PRINOVIO_Questions>(str);
            if (ilist != null && ilist.Count > 0)
            {
                for (int i = 0; i < ilist.Count; i++)
                {
                    ((PRINOVIO_Questions)ilist[i]).PRINOVIO_QuestionTypes = queTypeAdo.GetByKey(((PRINOVIO_Questions)ilist[i]).Questions_QtId);
                }
                return ilist;
            }
            return null;

        }

        #endregion

        #region 移动端试题
        public static IList<CalroTra.Models.PRINOVIO_Questions> GetQuestionListByKeys(string keys)
        {
            #region SQL语句
            // Reads the questions named in keys and keeps a slim set of fields: id, title, answer,
            // the ten options, description and the type code. keys is spliced into IN (...) and
            // must already be a quoted, comma-separated list.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"SELECT * FROM SELECT [Questions_Id]
                                  ,[Questions_Title]
                                  ,[Questions_Answer]
                                  ,[Questions_Level]
                                  ,[Questions_ReferencePoint]
                                  ,[Questions_Discription]
                                  ,[Questions_DefaultScore]
                                  ,[Questions_SourceToMember]
                                  ,[Questions_SourceToDate]
                                  ,[Questions_OptionOne]
                                  ,[Questions_OptionTwo]
                                  ,[Questions_OptionThree]
                                  ,[Questions_OptionFour]
                                  ,[Questions_OptionFive]
                                  ,[Questions_OptionSix]
                                  ,[Questions_OptionSeven]
                                  ,[Questions_OptionEight]
                                  ,[Questions_OptionNine]
                                  ,[Questions_OptionTen]
                                  ,[Questions_Count]
                                  ,[Questions_LastUpdateDate]
                                  ,[Questions_LastUpdateMember]
                                  ,[DeleteMark]
                                  ,[Questions_QtId]
                                    FROM [PRINOVIO_Questions] WHERE Questions_Id IN ({0})", keys);

            #endregion

            IList<CalroTra.Models.PRINOVIO_Questions> retu = new List<CalroTra.Models.PRINOVIO_Questions>();
            DataTable result = idb.GetDataTableBySQL(strSql);
            if (result != null && result.Rows.Count > 0)
            {
                foreach (DataRow dr in result.Rows)
                {
                    CalroTra.Models.PRINOVIO_Questions ques;
                    ques = new PRINOVIO_Questions();
                    if (dr["Questions_Id"] != DBNull.Value)
                    {
                        ques.Questions_Id = Convert.ToString(dr["Questions_Id"]);
                    }
                    if (dr["Questions_Title"] != DBNull.Value)
                    {
                        ques.Questions_Title = Convert.ToString(dr["Questions_Title"]);
                    }
                    if (dr["Questions_Answer"] != DBNull.Value)
                    {
                        ques.Questions_Answer = Convert.ToString(dr["Questions_Answer"]);
                    }
                    // Options are kept only when their trimmed text is non-empty, as in the other
                    // hand-written mappers.
                    if (dr["Questions_OptionOne"] != null && dr["Questions_OptionOne"].ToString().Trim() != "")
                    {
                        ques.Questions_OptionOne = dr["Questions_OptionOne"].ToString();
                    }

                    if (dr["Questions_OptionTwo"] != null && dr["Questions_OptionTwo"].ToString().Trim() != "")
                    {
                        ques.Questions_OptionTwo = dr["Questions_OptionTwo"].ToString();
                    }

                    if (dr["Questions_OptionThree"] != null && dr["Questions_OptionThree"].ToString().Trim() != "")
                    {
                        ques.Questions_OptionThree = dr["Questions_OptionThree"].ToString();
                    }
                    if (dr["Questions_OptionFour"] != null && dr["Questions_OptionFour"].ToString().Trim() != "")
                    {
                        ques.Questions_OptionFour = dr["Questions_OptionFour"].ToString();
                    }
                    if (dr["Questions_OptionFive"] != null && dr["Questions_OptionFive"].ToString().Trim() != "")
                    {
                        ques.Questions_OptionFive = dr["Questions_OptionFive"].ToString();
                    }
                    if (dr["Questions_OptionSix"] != null && dr["Questions_OptionSix"].ToString().Trim() != "")
                    {
                        ques.Questions_OptionSix = dr["Questions_OptionSix"].ToString();
                    }

                    if (dr["Questions_OptionSeven"] != null && dr["Questions_OptionSeven"].ToString().Trim() != "")
                    {
                        ques.Questions_OptionSeven = dr["Questions_OptionSeven"].ToString();
                    }
                    if (dr["Questions_OptionEight"] != null && dr["Questions_OptionEight"].ToString().Trim() != "")
                    {
                        ques.Questions_OptionEight = dr["Questions_OptionEight"].ToString();
                    }

                    if (dr["Questions_OptionNine"] != null && dr["Questions_OptionNine"].ToString().Trim() != "")
                    {
                        ques.Questions_OptionNine = dr["Questions_OptionNine"].ToString();
                    }
                    if (dr["Questions_OptionTen"] != null && dr["Questions_OptionTen"].ToString().Trim() != "")
                    {
                        ques.Questions_OptionTen = dr["Questions_OptionTen"].ToString();
                    }

                    if (dr["Questions_Discription"] != DBNull.Value)
                    {
                        ques.Questions_Discription = dr["Questions_Discription"].ToString();
                    }

                    // Uses the same id-to-code table as the other readers. No type object is
                    // attached here, so PRINOVIO_QuestionTypes stays unset.
                    if (dr["Questions_QtId"] != Convert.DBNull)
                    {
                        switch (dr["Questions_QtId"].ToString())
                        {
                            case "ae393b43-9163-4c1a-8ae7-33c8c3b19271":
                                ques.Questions_QtId = "1"; break;
                            case "9fa3b2b4-c5e5-400a-99a4-2033c00ac776":
                                ques.Questions_QtId = "2"; break;
                            case "33404960-f317-4fdc-8d4b-ede53436afe3":
                                ques.Questions_QtId = "3"; break;
                            case "50367a53-a774-40fa-8cfa-d21e9ca43b9e":
                                ques.Questions_QtId = "4"; break;
                            case "bb393b43-9162-5e6b-8ae7-33c8z3b19221":
                                ques.Questions_QtId = "5"; break;
                            case "ae393b43-9163-4c1a-8ae7-33c8c3b12":
                                ques.Questions_QtId = "6"; break;
                            case "bb393b43-9162-5e6b-8ae7-33c8z12":
                                ques.Questions_QtId = "7"; break;
                            case "czp67a53-a774-40fa-8cfa-d21e9ca43czp":
                                ques.Questions_QtId = "8"; break;
                            case "67aczp53-a774-40fa-8cfa-d21e9cczpa43":
                                ques.Questions_QtId = "9"; break;
                            default:
                                ques.Questions_QtId = "1"; break;
                        }
                    }
                    
                    retu.Add(ques);
                }
            }
            // An empty result gives an empty list.
            return retu;
        }


        /// <summary>
        /// 查询试题提供给移动端
        /// </summary>
        /// <param name="idList"></param>
        /// <returns></returns>
        public static IList<CalroTra.Models.PRINOVIO_Questions> GetQuestionListByKeyList(string idList, string userid = "")
        {
            #region
            // Loads live questions with live types for the listed ids. The list is cached in a
            // Redis hash whose key includes userid and whose field is the idList text itself. The
            // same ids for two users are cached separately, and the same ids in a different order
            // form a separate entry.
            StringBuilder strSql = new StringBuilder("SELECT * FROM PRINOVIO_Questions INNER JOIN PRINOVIO_QuestionTypes ON PRINOVIO_QuestionTypes.QuestionTypes_QtId=PRINOVIO_Questions.Questions_QtId WHERE PRINOVIO_Questions.DELETEMARK=1 AND PRINOVIO_QuestionTypes.DELETEMARK=1 ");
            #endregion

            // idList is inserted verbatim, so it must already be a quoted, comma-separated id
            // list.
            strSql.AppendFormat(" AND PRINOVIO_Questions.Questions_Id IN ({0}) ", idList);

            IList<CalroTra.Models.PRINOVIO_Questions> ilist = new List<CalroTra.Models.PRINOVIO_Questions>();

            try
            {
                ilist = adoredis.Get<IList<CalroTra.Models.PRINOVIO_Questions>>("ADOTKS_QuestionsGetQuestionListByKeyList" + userid, idList);
            }
            catch (Exception ex)
            {
                RM.Common.DotNetCode.LogHelper log = new RM.Common.DotNetCode.LogHelper("Question");
                log.WriteLog("有事这个王八蛋GetQuestionListByKeyList" + ex.ToString());
                // A Redis failure is logged and treated as a miss, so the database is still
                // queried.
                ilist = null;
            }


            #region
            // On a hit, the type objects are fetched again for every question.
            if (ilist != null && ilist.Count > 0)
            {
                foreach (CalroTra.Models.PRINOVIO_Questions q in ilist)
                {
                    CalroTra.Models.PRINOVIO_Questions question=q;
                    if (!string.IsNullOrEmpty(question.Questions_QtId)) 
                    question.PRINOVIO_QuestionTypes = queTypeAdo.GetByKey(question.Questions_QtId);
                }
                return ilist;
            }
            else
            {
                ilist = (IList<CalroTra.Models.PRINOVIO_Questions>)idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_Questions>(strSql);
                if (ilist != null && ilist.Count > 0)
                {
                    // The list is stored before its types are attached, and the hit branch
                    // attaches types itself, so neither path depends on the cache holding type
                    // objects. An empty result is not cached and is returned as the helper gave
                    // it.
                    adoredis.Set<IList<CalroTra.Models.PRINOVIO_Questions>>("ADOTKS_QuestionsGetQuestionListByKeyList" + userid, idList, ilist, 300);
                    foreach (CalroTra.Models.PRINOVIO_Questions q in ilist)
                    {
                        CalroTra.Models.PRINOVIO_Questions question = q;
                        if (!string.IsNullOrEmpty(question.Questions_QtId))
                            question.PRINOVIO_QuestionTypes = queTypeAdo.GetByKey(question.Questions_QtId);
                    }
                }
                return ilist;
            }
            #endregion

        }

        /// <summary>
        /// 查询试题提供给移动端
        /// </summary>
        /// <param name="idList"></param>
        /// <returns></returns>
        public static IList<CalroTra.Models.PRINOVIO_Questions> GetQuestionListByKeyList2(string idList)
        {
            #region SQL语句
            // Returns the listed questions plus every child whose Questions_FID is in the list.
            // All columns are mapped by hand and types are attached. No cache is used, and rows
            // come back in the server's order.
            StringBuilder strSql = new StringBuilder("SELECT PRINOVIO_Questions.*,PRINOVIO_QuestionTypes.QuestionTypes_Name FROM PRINOVIO_Questions INNER JOIN PRINOVIO_QuestionTypes ON PRINOVIO_QuestionTypes.QuestionTypes_QtId=PRINOVIO_Questions.Questions_QtId WHERE PRINOVIO_Questions.DELETEMARK=1 AND PRINOVIO_QuestionTypes.DELETEMARK=1 ");
            #endregion

            // idList fills both IN lists verbatim, so it must be a quoted, comma-separated list.
            strSql.AppendFormat(" AND (PRINOVIO_Questions.Questions_Id IN ({0}) OR PRINOVIO_Questions.Questions_FID  IN ({0}) )", idList);

            IList<CalroTra.Models.PRINOVIO_Questions> ilist = new List<CalroTra.Models.PRINOVIO_Questions>();
            DataTable dt = idb.GetDataTableBySQL(strSql);
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    CalroTra.Models.PRINOVIO_Questions prinovio = new PRINOVIO_Questions();

                    if (dr["Questions_Id"] != Convert.DBNull)
                    {
                        prinovio.Questions_Id = Convert.ToString(dr["Questions_Id"]);
                    }
                    if (dr["Questions_Title"] != Convert.DBNull)
                    {
                        prinovio.Questions_Title = Convert.ToString(dr["Questions_Title"]);
                    }
                    if (dr["Questions_Answer"] != Convert.DBNull)
                    {
                        prinovio.Questions_Answer = Convert.ToString(dr["Questions_Answer"]);
                    }
                    if (dr["Questions_Level"] != Convert.DBNull)
                    {
                        prinovio.Questions_Level = Convert.ToInt32(dr["Questions_Level"]);
                    }
                    if (dr["Questions_ReferencePoint"] != Convert.DBNull)
                    {
                        prinovio.Questions_ReferencePoint = Convert.ToString(dr["Questions_ReferencePoint"]);
                    }
                    if (dr["Questions_Discription"] != Convert.DBNull)
                    {
                        prinovio.Questions_Discription = Convert.ToString(dr["Questions_Discription"]);
                    }
                    if (dr["Questions_DefaultScore"] != Convert.DBNull)
                    {
                        prinovio.Questions_DefaultScore = Convert.ToSingle(dr["Questions_DefaultScore"]);
                    }
                    if (dr["Questions_SourceToMember"] != Convert.DBNull)
                    {
                        prinovio.Questions_SourceToMember = Convert.ToString(dr["Questions_SourceToMember"]);
                    }
                    if (dr["Questions_SourceToDate"] != Convert.DBNull)
                    {
                        prinovio.Questions_SourceToDate = Convert.ToDateTime(dr["Questions_SourceToDate"]);
                    }
                    if (dr["Questions_OptionOne"] != null && dr["Questions_OptionOne"].ToString().Trim() != "")
                    {
                        prinovio.Questions_OptionOne = Convert.ToString(dr["Questions_OptionOne"]);
                    }

                    if (dr["Questions_OptionTwo"] != null && dr["Questions_OptionTwo"].ToString().Trim() != "")
                    {
                        prinovio.Questions_OptionTwo = Convert.ToString(dr["Questions_OptionTwo"]);
                    }

                    if (dr["Questions_OptionThree"] != null && dr["Questions_OptionThree"].ToString().Trim() != "")
                    {
                        prinovio.Questions_OptionThree = Convert.ToString(dr["Questions_OptionThree"]);
                    }
                    if (dr["Questions_OptionFour"] != null && dr["Questions_OptionFour"].ToString().Trim() != "")
                    {
                        prinovio.Questions_OptionFour = Convert.ToString(dr["Questions_OptionFour"]);
                    }
                    if (dr["Questions_OptionFive"] != null && dr["Questions_OptionFive"].ToString().Trim() != "")
                    {
                        prinovio.Questions_OptionFive = Convert.ToString(dr["Questions_OptionFive"]);
                    }
                    if (dr["Questions_OptionSix"] != null && dr["Questions_OptionSix"].ToString().Trim() != "")
                    {
                        prinovio.Questions_OptionSix = Convert.ToString(dr["Questions_OptionSix"]);
                    }

                    if (dr["Questions_OptionSeven"] != null && dr["Questions_OptionSeven"].ToString().Trim() != "")
                    {
                        prinovio.Questions_OptionSeven = Convert.ToString(dr["Questions_OptionSeven"]);
                    }
                    if (dr["Questions_OptionEight"] != null && dr["Questions_OptionEight"].ToString().Trim() != "")
                    {
                        prinovio.Questions_OptionEight = Convert.ToString(dr["Questions_OptionEight"]);
                    }

                    if (dr["Questions_OptionNine"] != null && dr["Questions_OptionNine"].ToString().Trim() != "")
                    {
                        prinovio.Questions_OptionNine = Convert.ToString(dr["Questions_OptionNine"]);
                    }
                    if (dr["Questions_OptionTen"] != null && dr["Questions_OptionTen"].ToString().Trim() != "")
                    {
                        prinovio.Questions_OptionTen = Convert.ToString(dr["Questions_OptionTen"]);
                    }
                    if (dr["Questions_Count"] != Convert.DBNull)
                    {
                        prinovio.Questions_Count = Convert.ToInt32(dr["Questions_Count"]);
                    }
                    if (dr["Questions_LastUpdateDate"] != Convert.DBNull)
                    {
                        prinovio.Questions_LastUpdateDate = Convert.ToString(dr["Questions_LastUpdateDate"]);
                    }
                    if (dr["Questions_LastUpdateMember"] != Convert.DBNull)
                    {
                        prinovio.Questions_LastUpdateMember = Convert.ToString(dr["Questions_LastUpdateMember"]);
                    }
                    if (dr["DeleteMark"] != Convert.DBNull)
                    {
                        prinovio.DeleteMark = Convert.ToInt32(dr["DeleteMark"]);
                    }
                    if (dr["Questions_QtId"] != Convert.DBNull)
                    {
                        prinovio.Questions_QtId = Convert.ToString(dr["Questions_QtId"]);
                    }
                    if (dr["Questions_FID"] != Convert.DBNull)
                    {
                        prinovio.Questions_FID = Convert.ToString(dr["Questions_FID"]);
                    }
                    // One type lookup is made per row with a type id.
                    if (!string.IsNullOrEmpty(prinovio.Questions_QtId))
                        prinovio.PRINOVIO_QuestionTypes = queTypeAdo.GetByKey(prinovio.Questions_QtId);
                    ilist.Add(prinovio);
                }
            }
            return ilist;


        }


        /// <summary>
        ///  作用：修改试卷试题类型 当试卷没有试题类型时
        /// </summary>
        /// <param name="examId"></param>
        /// <param name="examType"></param>
        /// <returns></returns>
        public int UpdateExamQuestionType(string examId, string examType)
        {
            #region SQL语句
            // Sets Questions_ReferencePoint to examType for every question of one exam whose value
            // is still NULL. A question that already has a value, even an empty string, keeps it.
            // The subquery matches on ExamDetail_ExaminationId, so a question shared with other
            // exams is changed for all of them.
            StringBuilder strSql = new StringBuilder("UPDATE PRINOVIO_Questions SET Questions_ReferencePoint=@Questions_ReferencePoint WHERE Questions_Id IN ( SELECT ExamDetail_QuestionsId FROM PRINOVIO_ExamDetail WHERE ExamDetail_ExaminationId=@ExamDetail_ExaminationId ) and Questions_ReferencePoint is null ");
            #endregion
            #region 参数
            SqlParam[] parameters = {
                                     new SqlParam("@Questions_ReferencePoint", examType),
                                     new SqlParam("@ExamDetail_ExaminationId",examId)
                                 };
            #endregion
            object obj = idb.ExecuteBySql(strSql, parameters);
            // ExecuteBySql already returns an int, so the object round-trip and null test leave
            // its value as it was.
            return obj == null ? 0 : Convert.ToInt32(obj);
        }



        #endregion
        #region 异步获取试题
        /// <summary>
        /// 异步获取试题
        /// </summary>
        /// <param name="quesType"></param>
        /// <param name="rs"></param>
        /// <returns></returns>
        public static IList<CalroTra.Models.PRINOVIO_Questions> GetQuestionListByPage(string quesType = null, string rs = "")
        {
            #region SQL语句
            // Despite the name, returns all live questions for the given courseware types in one
            // list, newest Questions_LastUpdateDate first, parents and children alike. Only the
            // listed columns are selected, so model fields outside them, Questions_OptionTen among
            // them, stay unset.
            StringBuilder strSql = new StringBuilder("SELECT PRINOVIO_Questions.Questions_DefaultScore,PRINOVIO_Questions.Questions_Id,PRINOVIO_Questions.Questions_Title,PRINOVIO_Questions.Questions_Answer,PRINOVIO_Questions.Questions_Level,PRINOVIO_Questions.Questions_OptionOne,PRINOVIO_Questions.Questions_OptionTwo,PRINOVIO_Questions.Questions_OptionThree,PRINOVIO_Questions.Questions_OptionFour,PRINOVIO_Questions.Questions_OptionFive,PRINOVIO_Questions.Questions_OptionSix,PRINOVIO_Questions.Questions_OptionSeven,PRINOVIO_Questions.Questions_OptionEight,PRINOVIO_Questions.Questions_OptionNine,PRINOVIO_Questions.Questions_Discription,PRINOVIO_Questions.Questions_ReferencePoint,PRINOVIO_Questions.DeleteMark,PRINOVIO_Questions.Questions_QtId,PRINOVIO_QuestionTypes.QuestionTypes_Name,PRINOVIO_Questions.Questions_FID  FROM PRINOVIO_Questions INNER JOIN PRINOVIO_QuestionTypes ON PRINOVIO_QuestionTypes.QuestionTypes_QtId=PRINOVIO_Questions.Questions_QtId WHERE PRINOVIO_Questions.DELETEMARK=1 AND PRINOVIO_QuestionTypes.DELETEMARK=1 ");
            #endregion
            if (!string.IsNullOrEmpty(quesType))
            {
                strSql.AppendFormat(" AND Questions_ReferencePoint in ( {0} )", quesType);
            }
            else
            {
                // Without quesType, ' and 2=1 ' makes the query return no rows. An empty filter
                // therefore means an empty list, not every question.
                strSql.Append(" and 2=1 ");
            }

            strSql.Append(" order by Questions_LastUpdateDate DESC ");
            IList<CalroTra.Models.PRINOVIO_Questions> ret = new List<CalroTra.Models.PRINOVIO_Questions>();

            // rs becomes the cache suffix in GetQuestionList, and the query text is not part of
            // the key. Two calls with the same rs share one cached list until it expires, even if
            // quesType differs.
            ret = GetQuestionList(strSql, null, rs);

            return ret;
        }

        public static IList<CalroTra.Models.PRINOVIO_Questions> GetQuesListByErrCount(string cishu = null)
        {
            // Lists live questions that have rows in PRINOVIO_QuestionsErr, optionally only those
            // whose Errcount equals cishu, which is bound as a parameter. A question with several
            // error rows appears once per row because of the inner join.
            StringBuilder strSql = new StringBuilder("SELECT PRINOVIO_Questions.*,PRINOVIO_QuestionTypes.QuestionTypes_Name FROM PRINOVIO_QuestionsErr INNER join PRINOVIO_Questions ON PRINOVIO_QuestionsErr.Questions_Id=PRINOVIO_Questions.Questions_Id INNER JOIN PRINOVIO_QuestionTypes ON PRINOVIO_QuestionTypes.QuestionTypes_QtId=PRINOVIO_Questions.Questions_QtId WHERE PRINOVIO_Questions.DELETEMARK=1 AND PRINOVIO_QuestionTypes.DELETEMARK=1 ");
            SqlParam[] parameters = null;
            if (!string.IsNullOrEmpty(cishu))
            {
                strSql.Append(" AND PRINOVIO_QuestionsErr.Errcount=@Errcount ");
                parameters = new SqlParam[] { new SqlParam("@Errcount", cishu) };
            }
            strSql.Append(" order by Questions_LastUpdateDate DESC ");
            IList<CalroTra.Models.PRINOVIO_Questions> ret = new List<CalroTra.Models.PRINOVIO_Questions>();
            // The empty resultKey makes this share the cache entry
            // 'ADOTKS_QuestionsGetQuestionList' with every other caller that passes an empty key.
            // Different cishu values therefore read the same cached list while it lasts.
            ret = GetQuestionList(strSql, parameters, "");

            return ret;
        }

        /// <summary>
        /// 根据错题IDs获取错题
        /// </summary>
        /// <param name="kemu"></param>
        /// <param name="queids"></param>
        /// <returns></returns>
        public static IList<CalroTra.Models.PRINOVIO_Questions> GetErrorQuesListByWhere(string kemu, string queids)
        {

            // Fetches live questions for the listed ids, together with their type name and the
            // kemu column of their courseware type. Questions whose Questions_ReferencePoint has
            // no PRINOVIO_CoursewareType row are dropped by the inner join. queids must be a
            // quoted, comma-separated list.
            StringBuilder strSql = new StringBuilder("SELECT PRINOVIO_Questions.*,PRINOVIO_QuestionTypes.QuestionTypes_Name,PRINOVIO_CoursewareType.kemu FROM PRINOVIO_Questions INNER JOIN PRINOVIO_QuestionTypes ON PRINOVIO_QuestionTypes.QuestionTypes_QtId=PRINOVIO_Questions.Questions_QtId inner join PRINOVIO_CoursewareType on PRINOVIO_CoursewareType.CoursewareType_CtId = PRINOVIO_Questions.Questions_ReferencePoint WHERE PRINOVIO_Questions.DELETEMARK=1 AND PRINOVIO_QuestionTypes.DELETEMARK=1  ");
            strSql.Append(" and PRINOVIO_Questions.Questions_ID  in (" + queids + ") ");

            IList<CalroTra.Models.PRINOVIO_Questions> ret = new List<CalroTra.Models.PRINOVIO_Questions>();

            // Cached under the empty resultKey, the same entry used by GetQuesListByErrCount.
            ret = GetQuestionList(strSql, null, "");

            return ret;
        }

        /// <summary>
        /// 根据错题IDs获取错题
        /// </summary>
        /// <param name="queids"></param>
        /// <returns></returns>
        public static IList<CalroTra.Models.PRINOVIO_Questions> GetErrorQuesListByWhere2(string queids)
        {

            // Like the kemu variant above, but returns CoursewareType_CtName instead of kemu.
            StringBuilder strSql = new StringBuilder("SELECT PRINOVIO_Questions.*,PRINOVIO_QuestionTypes.QuestionTypes_Name,PRINOVIO_CoursewareType.CoursewareType_CtName FROM PRINOVIO_Questions INNER JOIN PRINOVIO_QuestionTypes ON PRINOVIO_QuestionTypes.QuestionTypes_QtId=PRINOVIO_Questions.Questions_QtId inner join PRINOVIO_CoursewareType on PRINOVIO_CoursewareType.CoursewareType_CtId = PRINOVIO_Questions.Questions_ReferencePoint WHERE PRINOVIO_Questions.DELETEMARK=1 AND PRINOVIO_QuestionTypes.DELETEMARK=1  ");
            strSql.Append(" and PRINOVIO_Questions.Questions_ID  in (" + queids + ") ");

            IList<CalroTra.Models.PRINOVIO_Questions> ret = new List<CalroTra.Models.PRINOVIO_Questions>();

            // Caches under the id list text itself, so each distinct queids string gets its own
            // entry.
            ret = GetQuestionList(strSql, null, queids);

            return ret;
        }

        /// <summary>
        /// 根据错题IDs获取错题
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="ctid"></param>
        /// <returns></returns>
        public static IList<CalroTra.Models.PRINOVIO_Questions> GetErrorQuesListByWhere2(string uid, string ctid)
        {

            // A UNION of two sets for one user. The first is the user's own error questions. The
            // second is the parent questions of any child the user got wrong. Both are limited to
            // the courseware types in ctid, and UNION drops duplicate rows. Example: if the user
            // missed child C of parent P and question Q, the result holds C, Q and P.
            StringBuilder strSql = new StringBuilder("SELECT PRINOVIO_Questions.*,PRINOVIO_QuestionTypes.QuestionTypes_Name,PRINOVIO_CoursewareType.CoursewareType_CtName FROM PRINOVIO_QuestionsErr left join PRINOVIO_Questions on PRINOVIO_QuestionsErr.Questions_Id=PRINOVIO_Questions.Questions_Id INNER JOIN PRINOVIO_QuestionTypes ON PRINOVIO_QuestionTypes.QuestionTypes_QtId=PRINOVIO_Questions.Questions_QtId inner join PRINOVIO_CoursewareType on PRINOVIO_CoursewareType.CoursewareType_CtId = PRINOVIO_Questions.Questions_ReferencePoint WHERE PRINOVIO_Questions.DELETEMARK=1 AND PRINOVIO_QuestionTypes.DELETEMARK=1 and PRINOVIO_QuestionsErr.User_ID=@userid ");
            if (!string.IsNullOrEmpty(ctid))
            {
                strSql.Append(" and PRINOVIO_Questions.Questions_ReferencePoint  in (" + ctid + ") ");
            }
            else
            {
                // Without ctid, each half gets ' and 2=1', so the whole result is empty.
                strSql.Append(" and 2=1");
            }
            strSql.Append(" union ");
            // The subquery collects the distinct non-empty Questions_FID values of the user's
            // error questions. The ctid condition appended next applies to the outer query, that
            // is, to the parent's own courseware type.
            strSql.Append(" SELECT PRINOVIO_Questions.*,PRINOVIO_QuestionTypes.QuestionTypes_Name,PRINOVIO_CoursewareType.CoursewareType_CtName FROM PRINOVIO_Questions left join PRINOVIO_QuestionsErr on PRINOVIO_QuestionsErr.Questions_Id=PRINOVIO_Questions.Questions_Id INNER JOIN PRINOVIO_QuestionTypes ON PRINOVIO_QuestionTypes.QuestionTypes_QtId=PRINOVIO_Questions.Questions_QtId inner join PRINOVIO_CoursewareType on PRINOVIO_CoursewareType.CoursewareType_CtId = PRINOVIO_Questions.Questions_ReferencePoint WHERE PRINOVIO_Questions.DELETEMARK=1 AND PRINOVIO_QuestionTypes.DELETEMARK=1 and  PRINOVIO_Questions.Questions_Id in(SELECT distinct(PRINOVIO_Questions.Questions_FID) FROM PRINOVIO_QuestionsErr left join PRINOVIO_Questions on PRINOVIO_QuestionsErr.Questions_Id=PRINOVIO_Questions.Questions_Id where (PRINOVIO_Questions.Questions_FID is not null and PRINOVIO_Questions.Questions_FID!='' and PRINOVIO_Questions.Questions_FID!='0') and PRINOVIO_QuestionsErr.User_ID=@userid )");
            if (!string.IsNullOrEmpty(ctid))
            {
                strSql.Append(" and PRINOVIO_Questions.Questions_ReferencePoint  in (" + ctid + ") ");
            }
            else
            {
                strSql.Append(" and 2=1");
            }
            // @userid appears in both halves of the UNION and is bound once.
            SqlParam[] param = { new SqlParam("@userid", uid) };

            IList<CalroTra.Models.PRINOVIO_Questions> ret = new List<CalroTra.Models.PRINOVIO_Questions>();

            // The cache key joins uid and ctid, so each user and type selection has its own cached
            // list.
            ret = GetQuestionList(strSql, param, "ADOTKS_QuestionsGetErrorQuesListByWhere2" + uid + ctid);

            return ret;
        }

        /// <summary>
        /// 获取父级试题
        /// </summary>
        /// <param name="queids"></param>
        /// <param name="kemu"></param>
        /// <returns></returns>
        public static DataTable GetQuesFIDs(string queids, string kemu=null)
        {
            // Returns the distinct parent ids of the given live questions. The != tests also drop
            // NULL Questions_FID, because a comparison with NULL is never true, so only real
            // parent ids remain. queids must be a quoted, comma-separated list.
            StringBuilder strSql = new StringBuilder("select distinct(Questions_FID) from  PRINOVIO_Questions left join PRINOVIO_CoursewareType on PRINOVIO_CoursewareType.CoursewareType_CtId=PRINOVIO_Questions.Questions_ReferencePoint  where questions_id in (" + queids + ") and PRINOVIO_Questions.DELETEMARK=1 and Questions_FID!='0' and Questions_FID!='' ");
            SqlParam[] parameters = null;
            // A non-null kemu keeps only questions whose courseware type has that kemu. Because
            // the filter is on the left-joined table, questions without a courseware type row are
            // then excluded too. An empty string still filters; only null skips the filter.
            if (kemu != null)
            {
                strSql.Append("and PRINOVIO_CoursewareType.kemu=@kemu ");
                parameters = new SqlParam[] { new SqlParam("@kemu", kemu) };
            }
            // queids+kemu forms the extra key passed to the helper. A null kemu adds nothing to
            // that text.
            DataTable d = idb.GetDataTableBySQL(strSql, parameters,"ADOTKS_QuestionsGetQuesFIDs",queids+kemu);
            return d;
        }
        /// <summary>
        /// 根据题型及课别等获取试题
        /// </summary>
        /// <param name="Ctids"></param>
        /// <param name="queNum"></param>
        /// <param name="rank"></param>
        /// <param name="items_type"></param>
        /// <param name="item_tag"></param>
        /// <returns></returns>
        public static IList<CalroTra.Models.PRINOVIO_Questions> GetQuesListByWhere(string Ctids, string queNum, string rank = null, string items_type=null,string item_tag=null)
        {

            // Selection in two stages. This inner query picks up to queNum top-level question ids
            // that match the filters, and the outer query below returns those questions plus all
            // their children. queNum is spliced after TOP, so it must be a number in text form.
            // #DECLARE# and #TABLE# are placeholders that are removed further down.
            StringBuilder strSql = new StringBuilder(" #DECLARE# SELECT top "+queNum+" PRINOVIO_Questions.questions_id FROM PRINOVIO_Questions INNER JOIN PRINOVIO_QuestionTypes ON PRINOVIO_QuestionTypes.QuestionTypes_QtId=PRINOVIO_Questions.Questions_QtId inner join PRINOVIO_CoursewareType on PRINOVIO_CoursewareType.CoursewareType_CtId = PRINOVIO_Questions.Questions_ReferencePoint #TABLE# WHERE PRINOVIO_Questions.DELETEMARK=1 AND PRINOVIO_QuestionTypes.DELETEMARK=1 AND ( PRINOVIO_Questions.Questions_FID='' or PRINOVIO_Questions.Questions_FID='0' or PRINOVIO_Questions.Questions_FID is null ) ");

            if (!string.IsNullOrEmpty(Ctids))
            {
                // Ctids must be a quoted, comma-separated list of courseware type ids.
                strSql.Append(" and PRINOVIO_Questions.questions_referencepoint in (" + Ctids + ")");
            }
            else
            {
                // Without Ctids, ' and 2=1 ' empties the result.
                strSql.Append(" and 2=1 ");
            }
            //离职考卷试题类型特殊处理 
            if (!string.IsNullOrEmpty(items_type))
            {
                string leave_tmpType = "";
                // items_type '1' to '9' selects the stored type id that GetQuestionList later maps
                // back to the same digit, so '3' in gives '3' out. '0' and any other value give
                // the sentinel text, which adds no type condition.
                switch (items_type)
                {
                    case "0":
                        leave_tmpType = "随机题";
                        break;
                    case "1":
                        leave_tmpType = "ae393b43-9163-4c1a-8ae7-33c8c3b19271";
                        break;
                    case "2":
                        leave_tmpType = "9fa3b2b4-c5e5-400a-99a4-2033c00ac776";
                        break;
                    case "3":
                        leave_tmpType = "33404960-f317-4fdc-8d4b-ede53436afe3";
                        break;
                    case "4":
                        leave_tmpType = "50367a53-a774-40fa-8cfa-d21e9ca43b9e";
                        break;
                    case "5":
                        leave_tmpType = "bb393b43-9162-5e6b-8ae7-33c8z3b19221";
                        break;
                    case "6":
                        leave_tmpType = "ae393b43-9163-4c1a-8ae7-33c8c3b12";
                        break;
                    case "7":
                        leave_tmpType = "bb393b43-9162-5e6b-8ae7-33c8z12";
                        break;
                    case "8":
                        leave_tmpType = "czp67a53-a774-40fa-8cfa-d21e9ca43czp";
                        break;
                    case "9":
                        leave_tmpType = "67aczp53-a774-40fa-8cfa-d21e9cczpa43";
                        break;
                    default:
                        leave_tmpType = "随机题";
                        break;
                }
                // Only a real type id adds a condition; the sentinel leaves the type open.
                if (leave_tmpType != "随机题")
                {
                    strSql.Append(" and PRINOVIO_QuestionTypes.QuestionTypes_QtId='" + leave_tmpType + "'");
                }
            }
           
            if (!string.IsNullOrEmpty(rank))
            {
                // rank is spliced in unquoted as the Questions_Level value. An empty rank adds
                // nothing.
                strSql.Append(" and Questions_Level=" + rank + " ");
            }
            if (!string.IsNullOrEmpty(item_tag) && item_tag != "-1")
            {
                // item_tag must equal the whole Questions_Tags value, not one tag inside a comma
                // list. '-1' or an empty tag skips the filter, and single quotes are doubled
                // before splicing.
                strSql.Append(" and Questions_Tags = '" + item_tag.Replace("'", "''") + "' ");
            }
            IList<CalroTra.Models.PRINOVIO_Questions> ret = new List<CalroTra.Models.PRINOVIO_Questions>();

            // Both placeholders are always in the starting text, so both replacements always run
            // and leave the inner query free of them.
            if (strSql.ToString().IndexOf("#DECLARE#") >= 0) {
                strSql.Replace("#DECLARE#", "");
            }
            if (strSql.ToString().IndexOf("#TABLE#") >= 0)
            {
                strSql.Replace("#TABLE#", "");
            }
            // The inner query is embedded twice: once to fetch the chosen parents by Questions_ID,
            // and once to fetch their children by Questions_FID. ORDER BY NewID() shuffles parents
            // and children together, so a child need not sit next to its parent.
            StringBuilder strSql2 = new StringBuilder(" SELECT PRINOVIO_Questions.*,PRINOVIO_QuestionTypes.QuestionTypes_Name,PRINOVIO_CoursewareType.kemu FROM PRINOVIO_Questions INNER JOIN PRINOVIO_QuestionTypes ON PRINOVIO_QuestionTypes.QuestionTypes_QtId=PRINOVIO_Questions.Questions_QtId inner join PRINOVIO_CoursewareType on PRINOVIO_CoursewareType.CoursewareType_CtId = PRINOVIO_Questions.Questions_ReferencePoint "+ " " +" WHERE PRINOVIO_Questions.DELETEMARK=1 AND PRINOVIO_QuestionTypes.DELETEMARK=1 AND ( PRINOVIO_Questions.Questions_ID in ("+strSql+") or PRINOVIO_Questions.Questions_FID in ("+strSql+") ) ");
            strSql2.Append(" order by NewID() ");
			
			// The inner SQL text is the cache suffix. Identical filters return the same cached
			// selection, in the same shuffled order, until the entry expires; changing any filter
			// gives a new key.
			ret = GetQuestionList(strSql2, null, strSql.ToString());
			
            return ret;
        }



        /// <summary>
        /// 封装异步获取试题
        /// </summary>
        /// <param name="sqlStr"></param>
        /// <returns></returns>
        private static IList<CalroTra.Models.PRINOVIO_Questions> GetQuestionList(StringBuilder sqlStr, SqlParam[] sqlparam = null, string resultKey = "")
        {
            // Cache-aside reader behind the list methods above. Hash key and field are both the
            // prefix plus resultKey, so resultKey alone decides which cached list is served,
            // whatever sqlStr holds.
            IList<CalroTra.Models.PRINOVIO_Questions> ret = new List<CalroTra.Models.PRINOVIO_Questions>();

            ret = adoredis.Get<IList<CalroTra.Models.PRINOVIO_Questions>>("ADOTKS_QuestionsGetQuestionList" + resultKey, "ADOTKS_QuestionsGetQuestionList" + resultKey);
            // A non-empty cached list is returned with its codes already mapped. An empty one
            // counts as a miss.
            if (ret != null && ret.Count > 0)
            {

                return ret;
            }
            // The extra arguments give the helper the same prefix and resultKey.
            ret = (IList<CalroTra.Models.PRINOVIO_Questions>)idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_Questions>(sqlStr, sqlparam, "ADOTKS_QuestionsGetQuestionList", resultKey);

            foreach (CalroTra.Models.PRINOVIO_Questions q in ret)
            {
                if (!string.IsNullOrEmpty(q.Questions_QtId))
                {
                    // The type object must be fetched before the switch. The switch replaces the
                    // stored type id with its short code, after which the id is no longer
                    // available for the lookup.
                    q.PRINOVIO_QuestionTypes = queTypeAdo.GetByKey(q.Questions_QtId);
                    // Example: a question whose type id matches the second case leaves with
                    // Questions_QtId '2', and an unlisted id leaves as '1'.
                    switch (q.Questions_QtId)
                    {
                        case "ae393b43-9163-4c1a-8ae7-33c8c3b19271":
                            q.Questions_QtId = "1"; break;
                        case "9fa3b2b4-c5e5-400a-99a4-2033c00ac776":
                            q.Questions_QtId = "2"; break;
                        case "33404960-f317-4fdc-8d4b-ede53436afe3":
                            q.Questions_QtId = "3"; break;
                        case "50367a53-a774-40fa-8cfa-d21e9ca43b9e":
                            q.Questions_QtId = "4"; break;
                        case "bb393b43-9162-5e6b-8ae7-33c8z3b19221":
                            q.Questions_QtId = "5"; break;
                        case "ae393b43-9163-4c1a-8ae7-33c8c3b12":
                            q.Questions_QtId = "6"; break;
                        case "bb393b43-9162-5e6b-8ae7-33c8z12":
                            q.Questions_QtId = "7"; break;
                        case "czp67a53-a774-40fa-8cfa-d21e9ca43czp":
                            q.Questions_QtId = "8"; break;
                        case "67aczp53-a774-40fa-8cfa-d21e9cczpa43":
                            q.Questions_QtId = "9"; break;
                        default:
                            q.Questions_QtId = "1"; break;
                    }
                }
            }

            // The list is cached even when empty. Since an empty cached list counts as a miss
            // above, empty results are queried again on every call.
            adoredis.Set<IList<CalroTra.Models.PRINOVIO_Questions>>("ADOTKS_QuestionsGetQuestionList" + resultKey, "ADOTKS_QuestionsGetQuestionList" + resultKey, ret, 300);

            return ret;
        }

        public void UpdateNum(bool flag,string qid) 
        {
            SqlParam[] parameters = {
					new SqlParam("@Questions_Id",qid)
			};
            // The question is loaded through GetByKey, cache first, only to learn its courseware
            // type from Questions_ReferencePoint.
            IList<PRINOVIO_Questions> thad= new ADOTKS_Questions().GetByKey(qid);
            //根据试题id从redis取试题实体
            ADOTKS_QuestionspartRedis re = new ADOTKS_QuestionspartRedis();
            // The counters live in a record read through ADOTKS_QuestionspartRedis. This method
            // reads, changes and writes that record back, so the table columns with the same names
            // are not updated here.
            PRINOVIO_QuestionspartRedis trr = re.GetQues(qid);
            // true counts a correct answer and false a wrong one; the attempt total rises either
            // way.
            if (flag)
            {
                trr.Questions_Yes +=1;
            }
            else {
                trr.Questions_Wrong += 1;
            }
            trr.Questions_qCount += 1;
            // Accuracy is correct answers over attempts as a percentage, computed in double.
            // Example: Yes 3 of qCount 4 gives 75; one more correct answer makes Yes 4 of 5, which
            // gives 80.
            trr.Questions_accuracy = Convert.ToDouble(Convert.ToDouble(trr.Questions_Yes) / Convert.ToDouble(trr.Questions_qCount) * 100);
            re.SetQuest(trr);
            //根据课别从redis中取课别信息
            PRINOVIO_CoursewareTypepartRedis ctr = re.GetType(thad[0].Questions_ReferencePoint);
            // The same yes/wrong/count update and accuracy formula is applied to the courseware
            // type record, so one answer moves both the question's statistics and its type's.
            if (flag)
            {
                ctr.CoursewareType_Yes += 1;
            }
            else
            {
                ctr.CoursewareType_Wrong += 1;
            }
            ctr.CoursewareType_Count += 1;
            ctr.CoursewareType_accuracy = Convert.ToDouble(Convert.ToDouble(ctr.CoursewareType_Yes) / Convert.ToDouble(ctr.CoursewareType_Count) * 100);
            // The two records are written back by separate calls. If SetType fails after SetQuest
            // has run, only the question's counters have changed.
            re.SetType(ctr);
        }

        #endregion

        #region 调查
        public IList GetAll(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Live questions filtered by a raw fragment, which must start with a space and AND. An
            // empty sqlwhere returns every row with DeleteMark=1. No type is attached.
            strSql.Append("select * from PRINOVIO_Questions where deletemark=1 " + sqlwhere);
            return idb.GetDataListBySQL<PRINOVIO_Questions>(strSql);

        }

        public IList<CalroTra.Models.PRINOVIO_Questions> GetCollentAll()
        {
            // Returns live questions listed in PRINOVIO_QuestionsCollect with deletemark 1,
            // limited to questions that have both a type row and a courseware type row. Because
            // the filter is an IN subquery, a question collected several times appears once.
            StringBuilder strSql = new StringBuilder("select PRINOVIO_Questions.*,PRINOVIO_QuestionTypes.QuestionTypes_QtId,PRINOVIO_QuestionTypes.QuestionTypes_Name from PRINOVIO_Questions  INNER JOIN PRINOVIO_QuestionTypes ON PRINOVIO_QuestionTypes.QuestionTypes_QtId=PRINOVIO_Questions.Questions_QtId inner join PRINOVIO_CoursewareType on PRINOVIO_CoursewareType.CoursewareType_CtId = PRINOVIO_Questions.Questions_ReferencePoint where PRINOVIO_Questions.deletemark=1 and Questions_Id in (select Questions_Id from dbo.PRINOVIO_QuestionsCollect where deletemark = 1)");
            IList<CalroTra.Models.PRINOVIO_Questions> ts = (IList<CalroTra.Models.PRINOVIO_Questions>)idb.GetDataListBySQL<PRINOVIO_Questions>(strSql);
            foreach (CalroTra.Models.PRINOVIO_Questions q in ts)
            {
                if (!string.IsNullOrEmpty(q.Questions_QtId))
                {
                    // Follows the same order as GetQuestionList: the type lookup first, then the
                    // id-to-code switch.
                    q.PRINOVIO_QuestionTypes = queTypeAdo.GetByKey(q.Questions_QtId);
                    switch (q.Questions_QtId)
                    {
                        case "ae393b43-9163-4c1a-8ae7-33c8c3b19271":
                            q.Questions_QtId = "1"; break;
                        case "9fa3b2b4-c5e5-400a-99a4-2033c00ac776":
                            q.Questions_QtId = "2"; break;
                        case "33404960-f317-4fdc-8d4b-ede53436afe3":
                            q.Questions_QtId = "3"; break;
                        case "50367a53-a774-40fa-8cfa-d21e9ca43b9e":
                            q.Questions_QtId = "4"; break;
                        case "bb393b43-9162-5e6b-8ae7-33c8z3b19221":
                            q.Questions_QtId = "5"; break;
                        case "ae393b43-9163-4c1a-8ae7-33c8c3b12":
                            q.Questions_QtId = "6"; break;
                        case "bb393b43-9162-5e6b-8ae7-33c8z12":
                            q.Questions_QtId = "7"; break;
                        case "czp67a53-a774-40fa-8cfa-d21e9ca43czp":
                            q.Questions_QtId = "8"; break;
                        case "67aczp53-a774-40fa-8cfa-d21e9cczpa43":
                            q.Questions_QtId = "9"; break;
                        default:
                            q.Questions_QtId = "1"; break;
                    }
                }
            }
            return ts;

        }
        //应急考试
        public List<PRINOVIO_Questions> GetDeleteMark2(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Same shape as GetAll(sqlwhere), but returns only rows with DeleteMark=2. sqlwhere
            // must begin with a space and AND.
            strSql.Append("select * from PRINOVIO_Questions where deletemark=2 " + sqlwhere);
            return idb.GetDataListBySQL<PRINOVIO_Questions>(strSql);

        }
        /// <summary>
        /// 批量修改标签
        /// </summary>
        /// <param name="key"></param>
        /// <param name="Dis"></param>
        /// <returns></returns>
        public int Update(string key, string Dis)
        {
            #region SQL语句

            StringBuilder strSql = new StringBuilder();
            // Appends one tag to each listed question. An empty or NULL Questions_Tags becomes
            // just the new tag; otherwise ',' and the tag are added. Example: 'a' plus 'b' gives
            // 'a,b', and NULL plus 'b' gives 'b'. key must be a quoted, comma-separated id list,
            // and a tag already present is appended again.
            strSql.Append("UPDATE PRINOVIO_Questions SET Questions_Tags= (case when (Questions_Tags is null or Questions_Tags='') then '' else Questions_Tags+',' end)+@Questions_Tags WHERE Questions_Id in(" + key + ") ");
            #endregion SQL语句
            #region 参数

            SqlParam[] parameters = { 
					new SqlParam("@Questions_Tags", Dis)
			  };

            #endregion 参数
            return idb.ExecuteBySql(strSql, parameters);
        }
        public int Deletemark2(string sqlwhere)
        {
            #region SQL语句

            StringBuilder strSql = new StringBuilder();
            // Deletes matching rows from the table. The base condition is 1=1, so an empty
            // sqlwhere deletes every row.
            strSql.Append("delete PRINOVIO_Questions where 1=1 " + sqlwhere);
            #endregion SQL语句

            return idb.ExecuteBySql(strSql);
        }
        public int UpdateDeletemark(string sqlwhere)
        {
            #region SQL语句

            StringBuilder strSql = new StringBuilder();
            // Sets DeleteMark to 1, the value the readers here treat as live, on rows matching the
            // fragment. An empty sqlwhere changes every row.
            strSql.Append("Update PRINOVIO_Questions set DeleteMark=1 where 1=1 " + sqlwhere);
            #endregion SQL语句

            return idb.ExecuteBySql(strSql);
        }
        /// <summary>
        /// 获取所有标签
        /// </summary>
        /// <returns></returns>
        public List<QueTag> GetQueTags(string sqlwhere)
        {
            #region SQL语句

            StringBuilder strSql = new StringBuilder();
            #endregion SQL语句
            #region SQL语句

            // sqlwhere sits directly before 'group by' with no space between, so a non-empty
            // fragment must start with AND and end with a space. Grouping returns each distinct
            // stored tag string once, sorted.
            strSql.Append(" select Questions_Tags from  PRINOVIO_Questions where DeleteMark=1 and Questions_Tags is not null and Questions_Tags!='' " + sqlwhere + "group by Questions_Tags order by Questions_Tags ");
            #endregion SQL语句

            // Any entry already in the tag hash is returned at once, whatever sqlwhere asks for.
            // The filter takes effect only when the hash is empty.
            List<QueTag> queTagRedis = adoredis.GetAll<QueTag>("ADOTKS_QuestionsGetQueTags");
            if (queTagRedis != null && queTagRedis.Count > 0)
            {
                return queTagRedis;
            }

            // The extra argument hands the helper the hash key.
            queTagRedis = (List<QueTag>)idb.GetDataListBySQL<QueTag>(strSql, "ADOTKS_QuestionsGetQueTags");
            // The hash is cleared before it is rebuilt, so tags from an earlier build do not mix
            // with the new ones.
            adoredis.Remove("ADOTKS_QuestionsGetQueTags", "ADOTKS_QuestionsGetQueTags");
            if (queTagRedis != null && queTagRedis.Count > 0)
            {
                List<string> tagList;
                foreach (QueTag queTag in queTagRedis)
                {
                    tagList = new List<string>();
                    string[] tagArr;
                    string[] tagArr2;
                    string tag;

                    // A stored value may separate tags with the ASCII comma, the full-width comma
                    // '，', or both. A mixed value is split on ',' first, and any piece still
                    // holding '，' is split again. Example: 'a,b，c' gives a, b and c.
                    if (queTag.Questions_Tags.Contains(',') && queTag.Questions_Tags.Contains('，'))
                    {
                        tagArr = queTag.Questions_Tags.Split(',');
                        foreach (string tagStr in tagArr)
                        {
                            if (tagStr.Contains('，'))
                            {
                                tagArr2 = tagStr.Split('，');
                                foreach (string subTagStr in tagArr2)
                                {
                                    tag = subTagStr;
                                    tagList.Add(tag);
                                }
                            }
                            else
                            {
                                tagList.Add(tagStr);
                            }
                        }
                    }
                    else
                    {
                        // A value with only one kind of separator is split once. Only values
                        // holding at least one separator produce entries in tagList.
                        if (queTag.Questions_Tags.Contains(','))
                        {
                            tagArr = queTag.Questions_Tags.Split(',');
                            foreach (string tagStr in tagArr)
                            {
                                tag = tagStr;
                                tagList.Add(tag);
                            }
                        }
                        else if (queTag.Questions_Tags.Contains('，'))
                        {
                            tagArr = queTag.Questions_Tags.Split('，');
                            foreach (string tagStr in tagArr)
                            {
                                tag = tagStr;
                                tagList.Add(tag);
                            }
                        }
                    }
                    foreach (string tag2 in tagList)
                    {
                        // Empty pieces from doubled or trailing separators are skipped. A tag
                        // already present as a hash field is left alone, so each distinct tag is
                        // stored once.
                        if (!string.IsNullOrEmpty(tag2))
                        {
                            QueTag qtemp = adoredis.Get<QueTag>("ADOTKS_QuestionsGetQueTags", tag2);
                            if (qtemp == null)
                            {
                                // The row object itself is stored, with Questions_Tags set to the
                                // single tag, under a field named by that tag, with expiry
                                // argument 300.
                                queTag.Questions_Tags = tag2;
                                adoredis.Set<QueTag>("ADOTKS_QuestionsGetQueTags", tag2, queTag, 300);
                            }
                        }
                    }
                }
            }
            // The result is read back from the hash rather than built locally, so it holds one
            // entry per distinct tag.
            return adoredis.GetAll<QueTag>("ADOTKS_QuestionsGetQueTags");
        }
        public static IList GetQuestionsByRandomType(int top, string sqlwhere)
        {
            StringBuilder str = new StringBuilder();
            // Takes the first top live rows that match sqlwhere. There is no ORDER BY, so the
            // server decides which rows those are.
            str.AppendFormat("SELECT top " + top + " * FROM PRINOVIO_Questions WHERE deletemark=1 " + sqlwhere);
            return idb.GetDataListBySQL<PRINOVIO_Questions>(str);
        }
        /// <summary>
        /// 根据多个试题类型，按照勾选比例及设置的时间随机抽题
        /// </summary>
        /// <param name="sqlwhere"></param>
        /// <returns></returns>
        public static IList GetQuestionsByRandom1(string sqlwhere, int top = 1)
        {
            StringBuilder str = new StringBuilder();
            // Draws top random live questions with ORDER BY NEWID(); top 3 returns at most three
            // shuffled rows. The extra arguments give the helper a prefix and a key built from
            // sqlwhere, so the same filter text always maps to the same key.
            str.AppendFormat("SELECT TOP " + top + " * FROM PRINOVIO_Questions WHERE deletemark=1 " + sqlwhere + " ORDER BY NEWID()");
            return idb.GetDataListBySQL<PRINOVIO_Questions>(str, "ADOTKS_QuestionsGetQuestionsByRandom1", "GetQuestionsByRandom1" + sqlwhere);
        }
        #endregion

        #region ADO 统计
        /// <summary>
        /// 按考试 查询课别统计
        /// </summary>
        /// <param name="cstype_id">课别ID</param>
        /// <returns></returns>
        public static DataTable GetStatisticsByCsType(string cstype_id="")
        {
            StringBuilder strSql = new StringBuilder();
            string sqlwhere = "";
            SqlParam[] parameters = null;
            // A null or empty id leaves the filter out and reports every courseware type.
            // Otherwise the id is bound as @cstype_id.
            if(cstype_id!=null && cstype_id != "")
            {
                sqlwhere =sqlwhere+ "  and Questions_ReferencePoint =@cstype_id";
                parameters = new SqlParam[] { new SqlParam("@cstype_id", cstype_id) };
             }
            // COUNT(column) counts the non-NULL values in each group. yes, no and qcount are
            // therefore the numbers of questions per courseware type whose Questions_Yes,
            // Questions_Wrong and Questions_qCount are not NULL. Courseware types with no
            // questions do not appear, because the WHERE works as an inner join.
            strSql.Append("select Questions_ReferencePoint,CoursewareType_CtName,count(Questions_Yes) as yes,count(Questions_Wrong) as no, count(Questions_qCount) as qcount from PRINOVIO_Questions,PRINOVIO_CoursewareType where Questions_ReferencePoint = CoursewareType_CtId " + sqlwhere+ " group by Questions_ReferencePoint,CoursewareType_CtName");
            // The id doubles as the helper's extra key, and an empty id stands for the unfiltered
            // report.
            return idb.GetDataTableBySQL(strSql,parameters,"ADOTKS_QuestionsGetStatisticsByCsType",cstype_id);
        }
        #endregion
        
        public static IList GetQuestionsByRandom(string sqlwhere, int top = 1)
        {
            StringBuilder str = new StringBuilder();
            // Random draw like GetQuestionsByRandom1, but with an explicit column list that
            // includes Questions_Tags and keeps the stored Questions_DefaultScore. No type objects
            // are attached and no extra key arguments are passed.
            str.AppendFormat("SELECT TOP " + top + " [Questions_Id] ,[Questions_Title],[Questions_Answer] ,[Questions_Level],[Questions_ReferencePoint],[Questions_Discription],[Questions_DefaultScore],[Questions_SourceToMember],[Questions_SourceToDate],[Questions_OptionOne],[Questions_OptionTwo],[Questions_OptionThree],[Questions_OptionFour],[Questions_OptionFive],[Questions_OptionSix],[Questions_OptionSeven],[Questions_OptionEight],[Questions_OptionNine],[Questions_OptionTen],[Questions_Count],[Questions_LastUpdateDate],[Questions_FID],[Questions_LastUpdateMember],[DeleteMark],[Questions_QtId],[Questions_Tags] FROM PRINOVIO_Questions WHERE deletemark=1 " + sqlwhere + " ORDER BY NEWID()");
            return idb.GetDataListBySQL<PRINOVIO_Questions>(str);
        }
    }
}
