/*
 * Stores and queries questionnaire answer rows in PRINOVIO_QueNaiDetail. Each row carries ten
 * option columns, a free-text Questions_As, the respondent's name, id and IP, and a link to a
 * PRINOVIO_QueNaiLeft row. The CRUD methods bind model properties as named parameters and pass
 * them to one IDbHelper per instance. The other methods join to PRINOVIO_QueNaiLeft to fetch
 * answers by left id or to sum option columns per question and exam. They also count earlier
 * answers by IP or user id, page the free-text answers for a question, and count that question's
 * answers.
 */
using RM.DataBase.DataBase.Attribute;
using RM.DataBase.DataBase.SqlServer;
using GARMEREL.Busines;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using RM.Common.DotNetJson;
using RM.DataBase;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using CalroTra.Models;

namespace CalroTra.Dal
{
    ///<summary>
    ///PRINOVIO_QueNaiDetailADO
    ///</summary>	
    public class ADOTKS_QueNaiDetail
    {
        /// <summary>
        /// Created once per instance and shared by every method of that object.
        /// </summary>
        IDbHelper idb = new SqlServerHelper("");

        /// <summary>
        /// Inserts seventeen columns, including PRINOVIO_QueNaiLeft_Id, which is the link the join
        /// queries below depend on. DeleteMark is not written, so it takes whatever the table
        /// supplies, while GetByKey and GetAll return only rows where it is 1.
        /// </summary>
        public int Add(PRINOVIO_QueNaiDetail prinoVio_QueNaiDetail)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_QueNaiDetail (PRINOVIO_QueNaiDetail_Id,PRINOVIO_QueNaiDetail_QuestionsId,PRINOVIO_QueNaiDetail_UserName,PRINOVIO_QueNaiDetail_UserId,PRINOVIO_QueNaiDetail_IP,Questions_OptionOne,Questions_OptionTwo,Questions_OptionThree,Questions_OptionFour,Questions_OptionFive,Questions_OptionSix,Questions_OptionSeven,Questions_OptionEight,Questions_OptionNine,Questions_OptionTen,Questions_As,PRINOVIO_QueNaiLeft_Id) VALUES (@PRINOVIO_QueNaiDetail_Id,@PRINOVIO_QueNaiDetail_QuestionsId,@PRINOVIO_QueNaiDetail_UserName,@PRINOVIO_QueNaiDetail_UserId,@PRINOVIO_QueNaiDetail_IP,@Questions_OptionOne,@Questions_OptionTwo,@Questions_OptionThree,@Questions_OptionFour,@Questions_OptionFive,@Questions_OptionSix,@Questions_OptionSeven,@Questions_OptionEight,@Questions_OptionNine,@Questions_OptionTen,@Questions_As,@PRINOVIO_QueNaiLeft_Id)");
            SqlParam[] parameters ={
					new SqlParam("@PRINOVIO_QueNaiDetail_Id",prinoVio_QueNaiDetail.PRINOVIO_QueNaiDetail_Id),
					new SqlParam("@PRINOVIO_QueNaiDetail_QuestionsId",prinoVio_QueNaiDetail.PRINOVIO_QueNaiDetail_QuestionsId),
					new SqlParam("@PRINOVIO_QueNaiDetail_UserName",prinoVio_QueNaiDetail.PRINOVIO_QueNaiDetail_UserName),
					new SqlParam("@PRINOVIO_QueNaiDetail_UserId",prinoVio_QueNaiDetail.PRINOVIO_QueNaiDetail_UserId),
					new SqlParam("@PRINOVIO_QueNaiDetail_IP",prinoVio_QueNaiDetail.PRINOVIO_QueNaiDetail_IP),
					new SqlParam("@Questions_OptionOne",prinoVio_QueNaiDetail.Questions_OptionOne),
					new SqlParam("@Questions_OptionTwo",prinoVio_QueNaiDetail.Questions_OptionTwo),
					new SqlParam("@Questions_OptionThree",prinoVio_QueNaiDetail.Questions_OptionThree),
					new SqlParam("@Questions_OptionFour",prinoVio_QueNaiDetail.Questions_OptionFour),
					new SqlParam("@Questions_OptionFive",prinoVio_QueNaiDetail.Questions_OptionFive),
					new SqlParam("@Questions_OptionSix",prinoVio_QueNaiDetail.Questions_OptionSix),
					new SqlParam("@Questions_OptionSeven",prinoVio_QueNaiDetail.Questions_OptionSeven),
					new SqlParam("@Questions_OptionEight",prinoVio_QueNaiDetail.Questions_OptionEight),
					new SqlParam("@Questions_OptionNine",prinoVio_QueNaiDetail.Questions_OptionNine),
					new SqlParam("@Questions_OptionTen",prinoVio_QueNaiDetail.Questions_OptionTen),
					new SqlParam("@Questions_As",prinoVio_QueNaiDetail.Questions_As),
					new SqlParam("@PRINOVIO_QueNaiLeft_Id",prinoVio_QueNaiDetail.PRINOVIO_QueNaiLeft_Id)			};
            return this.idb.ExecuteBySql(strSql, parameters);
        }

        public int Update(PRINOVIO_QueNaiDetail prinoVio_QueNaiDetail)
        {
            StringBuilder strSql = new StringBuilder();
            // Rewrites the sixteen columns in the SET list for the row with the given id.
            // PRINOVIO_QueNaiLeft_Id is not among them and has no parameter, so an update never
            // moves an answer to another left row.
            strSql.Append("UPDATE PRINOVIO_QueNaiDetail SET PRINOVIO_QueNaiDetail_Id=@PRINOVIO_QueNaiDetail_Id,PRINOVIO_QueNaiDetail_QuestionsId=@PRINOVIO_QueNaiDetail_QuestionsId,PRINOVIO_QueNaiDetail_UserName=@PRINOVIO_QueNaiDetail_UserName,PRINOVIO_QueNaiDetail_UserId=@PRINOVIO_QueNaiDetail_UserId,PRINOVIO_QueNaiDetail_IP=@PRINOVIO_QueNaiDetail_IP,Questions_OptionOne=@Questions_OptionOne,Questions_OptionTwo=@Questions_OptionTwo,Questions_OptionThree=@Questions_OptionThree,Questions_OptionFour=@Questions_OptionFour,Questions_OptionFive=@Questions_OptionFive,Questions_OptionSix=@Questions_OptionSix,Questions_OptionSeven=@Questions_OptionSeven,Questions_OptionEight=@Questions_OptionEight,Questions_OptionNine=@Questions_OptionNine,Questions_OptionTen=@Questions_OptionTen,Questions_As=@Questions_As WHERE 1=1 AND PRINOVIO_QueNaiDetail_Id=@PRINOVIO_QueNaiDetail_Id ");
            SqlParam[] parameters ={
					new SqlParam("@PRINOVIO_QueNaiDetail_Id",prinoVio_QueNaiDetail.PRINOVIO_QueNaiDetail_Id),
					new SqlParam("@PRINOVIO_QueNaiDetail_QuestionsId",prinoVio_QueNaiDetail.PRINOVIO_QueNaiDetail_QuestionsId),
					new SqlParam("@PRINOVIO_QueNaiDetail_UserName",prinoVio_QueNaiDetail.PRINOVIO_QueNaiDetail_UserName),
					new SqlParam("@PRINOVIO_QueNaiDetail_UserId",prinoVio_QueNaiDetail.PRINOVIO_QueNaiDetail_UserId),
					new SqlParam("@PRINOVIO_QueNaiDetail_IP",prinoVio_QueNaiDetail.PRINOVIO_QueNaiDetail_IP),
					new SqlParam("@Questions_OptionOne",prinoVio_QueNaiDetail.Questions_OptionOne),
					new SqlParam("@Questions_OptionTwo",prinoVio_QueNaiDetail.Questions_OptionTwo),
					new SqlParam("@Questions_OptionThree",prinoVio_QueNaiDetail.Questions_OptionThree),
					new SqlParam("@Questions_OptionFour",prinoVio_QueNaiDetail.Questions_OptionFour),
					new SqlParam("@Questions_OptionFive",prinoVio_QueNaiDetail.Questions_OptionFive),
					new SqlParam("@Questions_OptionSix",prinoVio_QueNaiDetail.Questions_OptionSix),
					new SqlParam("@Questions_OptionSeven",prinoVio_QueNaiDetail.Questions_OptionSeven),
					new SqlParam("@Questions_OptionEight",prinoVio_QueNaiDetail.Questions_OptionEight),
					new SqlParam("@Questions_OptionNine",prinoVio_QueNaiDetail.Questions_OptionNine),
					new SqlParam("@Questions_OptionTen",prinoVio_QueNaiDetail.Questions_OptionTen),
					new SqlParam("@Questions_As",prinoVio_QueNaiDetail.Questions_As)			};
            return this.idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// Deletes the row outright. The counting and paging methods below read rows regardless of
        /// DeleteMark, so only a deleted row drops out of them; a row hidden by DeleteMark does
        /// not.
        /// </summary>
        public int Delete(string prinoVio_QueNaiDetail_Id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("DELETE PRINOVIO_QueNaiDetail WHERE 1=1  AND PRINOVIO_QueNaiDetail_Id=@PRINOVIO_QueNaiDetail_Id ");
            SqlParam[] parameters ={
					new SqlParam("@PRINOVIO_QueNaiDetail_Id",prinoVio_QueNaiDetail_Id)			};
            return this.idb.ExecuteBySql(strSql, parameters);
        }

        public PRINOVIO_QueNaiDetail GetByKey(string prinoVio_QueNaiDetail_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // Returns null when no row with this id has DeleteMark 1. PRINOVIO_QueNaiLeft_Id is
            // not in the column list, so the returned object carries no value read for it.
            strSql.Append("SELECT  PRINOVIO_QueNaiDetail_Id,PRINOVIO_QueNaiDetail_QuestionsId,PRINOVIO_QueNaiDetail_UserName,PRINOVIO_QueNaiDetail_UserId,PRINOVIO_QueNaiDetail_IP,Questions_OptionOne,Questions_OptionTwo,Questions_OptionThree,Questions_OptionFour,Questions_OptionFive,Questions_OptionSix,Questions_OptionSeven,Questions_OptionEight,Questions_OptionNine,Questions_OptionTen,Questions_As FROM PRINOVIO_QueNaiDetail WHERE DeleteMark=1  AND PRINOVIO_QueNaiDetail_Id=@PRINOVIO_QueNaiDetail_Id ");
            SqlParam[] parameters ={
					new SqlParam("@PRINOVIO_QueNaiDetail_Id",prinoVio_QueNaiDetail_Id)			};
            IList list = this.idb.GetDataListBySQL<PRINOVIO_QueNaiDetail>(strSql, parameters, "", "");
            // If several rows share the id, the first in list order is returned.
            if (list.Count > 0)
            {
                return (PRINOVIO_QueNaiDetail)list[0];
            }
            else
            {
                return null;
            }
        }

        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            // Returns all rows with DeleteMark 1, using the same column list as GetByKey. There is
            // no ORDER BY, so the order is whatever the database returns.
            strSql.Append("SELECT  PRINOVIO_QueNaiDetail_Id,PRINOVIO_QueNaiDetail_QuestionsId,PRINOVIO_QueNaiDetail_UserName,PRINOVIO_QueNaiDetail_UserId,PRINOVIO_QueNaiDetail_IP,Questions_OptionOne,Questions_OptionTwo,Questions_OptionThree,Questions_OptionFour,Questions_OptionFive,Questions_OptionSix,Questions_OptionSeven,Questions_OptionEight,Questions_OptionNine,Questions_OptionTen,Questions_As FROM PRINOVIO_QueNaiDetail WHERE DeleteMark=1 ");
            return this.idb.GetDataListBySQL<PRINOVIO_QueNaiDetail>(strSql);
        }

        /// <summary>
        /// 获取全部问题答案
        /// </summary>
        /// <param name="Lfetid"></param>
        /// <returns></returns>
        public List<PRINOVIO_QueNaiDetail> GetAllByUserIdAndLeftId(string Lfetid)
        {
            StringBuilder strSql = new StringBuilder();
            // Filters only on PRINOVIO_QueNaiLeft_Id; despite the method name, no user condition
            // is applied and DeleteMark is not checked. The left join brings in the columns of the
            // matching PRINOVIO_QueNaiLeft row plus QQ and Phone, and the helper maps each result
            // row onto PRINOVIO_QueNaiDetail.
            strSql.Append("select * ,QQ,Phone from PRINOVIO_QueNaiDetail left join PRINOVIO_QueNaiLeft on PRINOVIO_QueNaiDetail.PRINOVIO_QueNaiLeft_Id=PRINOVIO_QueNaiLeft.PRINOVIO_QueNaiLeft_Id" +
                " where  PRINOVIO_QueNaiDetail.PRINOVIO_QueNaiLeft_Id =@PRINOVIO_QueNaiLeft_Id");
            SqlParam[] parameters ={
					new SqlParam("@PRINOVIO_QueNaiLeft_Id",Lfetid)			};
            return this.idb.GetDataListBySQL<PRINOVIO_QueNaiDetail>(strSql, parameters, "", "");
        }


        /// <summary>
        /// 统计问卷选项
        /// </summary>
        /// <param name="questionId"></param>
        /// <param name="eid"></param>
        /// <returns></returns>
        public PRINOVIO_QueNaiDetail GetStatisticsByQuesion(string questionId, string eid)
        {
            // Starts with a fresh model, so any option whose sum comes back NULL keeps the
            // property's default value.
            PRINOVIO_QueNaiDetail model = new PRINOVIO_QueNaiDetail();
            // SUM without GROUP BY yields exactly one row, with one sum per option column across
            // all answers to the question in the given exam. Because the WHERE tests
            // PRINOVIO_QueNaiLeft_ExamId, answers without a matching left row drop out, so the
            // left join acts like an inner join. For example, three answers with
            // Questions_OptionOne of 1, 0 and 1 give 2.
            StringBuilder strSql = new StringBuilder(@"SELECT SUM(Questions_OptionOne),SUM(Questions_OptionTwo),SUM(Questions_OptionThree),SUM(Questions_OptionFour),SUM(Questions_OptionFive),SUM(Questions_OptionSix),SUM(Questions_OptionSeven),SUM(Questions_OptionEight),SUM(Questions_OptionNine),SUM(Questions_OptionTen) FROM PRINOVIO_QueNaiDetail left join PRINOVIO_QueNaiLeft on PRINOVIO_QueNaiDetail.Prinovio_queNaileft_id=PRINOVIO_QueNaiLeft.Prinovio_queNaileft_id WHERE PRINOVIO_QueNaiDetail_QuestionsId=@PRINOVIO_QueNaiDetail_QuestionsId and PRINOVIO_QueNaiLeft_ExamId=@PRINOVIO_QueNaiLeft_ExamId ");
            SqlParam[] parameters ={
											new SqlParam("@PRINOVIO_QueNaiDetail_QuestionsId",questionId),
                                            new SqlParam("@PRINOVIO_QueNaiLeft_ExamId",eid)};
            DataTable dt = idb.GetDataTableBySQL(strSql, parameters);
            // The loop body runs once, for the single aggregate row. When no answers match, every
            // SUM is NULL, each DBNull check fails and the model is returned with its defaults.
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr[0]!=DBNull.Value)
                    model.Questions_OptionOne = Convert.ToInt32(Convert.ToString(dr[0]));
                    if (dr[1]!=DBNull.Value)
                        model.Questions_OptionTwo = Convert.ToInt32(Convert.ToString(dr[1]));
                    if (dr[2]!=DBNull.Value)
                        model.Questions_OptionThree = Convert.ToInt32(Convert.ToString(dr[2]));
                    if (dr[3]!=DBNull.Value)
                        model.Questions_OptionFour = Convert.ToInt32(Convert.ToString(dr[3]));
                    if (dr[4] != DBNull.Value)
                        model.Questions_OptionFive = Convert.ToInt32(Convert.ToString(dr[4]));
                    if (dr[5] != DBNull.Value)
                        model.Questions_OptionSix = Convert.ToInt32(Convert.ToString(dr[5]));
                    if (dr[6] != DBNull.Value)
                        model.Questions_OptionSeven = Convert.ToInt32(Convert.ToString(dr[6]));
                    if (dr[7] != DBNull.Value)
                        model.Questions_OptionEight = Convert.ToInt32(Convert.ToString(dr[7]));
                    if (dr[8] != DBNull.Value)
                        model.Questions_OptionNine = Convert.ToInt32(Convert.ToString(dr[8]));
                    if (dr[9] != DBNull.Value)
                        model.Questions_OptionTen = Convert.ToInt32(Convert.ToString(dr[9]));
                }
            }
            return model;
        }

        /// <summary>
        /// 是否回答过
        /// </summary>
        /// <param name="type"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public int GetIsQueNai(int type, string data)
        {
            // The count covers the whole table, with no question, questionnaire or DeleteMark
            // filter; only the IP or user id condition added below narrows it.
            StringBuilder strSql = new StringBuilder(@"SELECT COUNT(1) FROM [PRINOVIO_QueNaiDetail] WHERE 1=1 ");

            SqlParam parameter = null;
            // Type 1 counts answers from the IP passed in data. Any other type value, including 0
            // and negatives, counts by user id instead. Each branch appends its own condition and
            // creates the matching parameter, so the SQL and the single parameter always agree.
            switch (type)
            {
                case 1:
                    strSql.Append(" AND [PRINOVIO_QueNaiDetail_IP]=@PRINOVIO_QueNaiDetail_IP ");
                    parameter=new SqlParam("@PRINOVIO_QueNaiDetail_IP",data);
                     break;
                default:
                     strSql.Append(" AND [PRINOVIO_QueNaiDetail_UserId]=@PRINOVIO_QueNaiDetail_UserId");
                     parameter=new SqlParam("@PRINOVIO_QueNaiDetail_UserId",data);
                     break;
            }
            object behavior = idb.GetObjectValue(strSql, parameter);
            // COUNT without GROUP BY always returns a row, so a non-null result is the match
            // count. Any value above zero means at least one earlier answer exists for that IP or
            // user id.
            return behavior == null ? 0 : Convert.ToInt32(behavior);
        }

        /// <summary>
        /// 获取问题答案
        /// </summary>
        /// <param name="queId"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public DataTable GetQnaiTxtByQuestionId(string queId, int pageIndex, int pageSize = 10)
        {
            StringBuilder strSql = new StringBuilder();
            // pageIndex is 1-based. Rows are numbered by PRINOVIO_QueNaiDetail_Id, and a page
            // keeps rowNum in ((pageIndex-1)*pageSize, pageIndex*pageSize]. For example, pageIndex
            // 3 with the default pageSize 10 keeps rows 21 to 30, and pageIndex 0 gives an empty
            // table. Both ints are formatted into the text, while the question id stays a bound
            // parameter. DeleteMark is not checked.
            strSql.AppendFormat(@"SELECT TEMP.[Questions_As],TEMP.[PRINOVIO_QueNaiDetail_UserName] FROM 
                                                        (
                                                        SELECT ROW_NUMBER() Over (Order By PRINOVIO_QueNaiDetail_Id) as rowNum,[Questions_As],[PRINOVIO_QueNaiDetail_UserName] 
                                                        FROM [PRINOVIO_QueNaiDetail] WHERE
                                                        [PRINOVIO_QueNaiDetail_QuestionsId]=@PRINOVIO_QueNaiDetail_QuestionsId
                                                        ) AS TEMP
                                                        WHERE rowNum>(({0}-1)*{1}) AND rowNum<={0}*{1}", pageIndex, pageSize);
            SqlParam[] parameters ={
                                       new SqlParam("@PRINOVIO_QueNaiDetail_QuestionsId",queId)};
            // Only the free-text answer and the respondent's name come back; the row number is
            // used for filtering and left out of the result.
            DataTable dt = idb.GetDataTableBySQL(strSql, parameters);
            return dt;
        }


        /// <summary>
        /// 问卷回答人数
        /// </summary>
        /// <param name="queId"></param>
        /// <returns></returns>
        public int GetQnaiTxtByQuestionId(string queId)
        {
            // Counts every answer row for the question, with no DeleteMark or exam filter,
            // matching the rows the paged overload draws from. For example, 25 answers with
            // pageSize 10 fill pages 1 to 3 there.
            StringBuilder strSql = new StringBuilder(@"SELECT COUNT(1) FROM [PRINOVIO_QueNaiDetail] WHERE [PRINOVIO_QueNaiDetail_QuestionsId]=@PRINOVIO_QueNaiDetail_QuestionsId");
            SqlParam[] parameters ={
                                       new SqlParam("@PRINOVIO_QueNaiDetail_QuestionsId",queId)};
            object behavior = idb.GetObjectValue(strSql, parameters);
            return behavior == null ? 0 : Convert.ToInt32(behavior);
        }
    }
}
