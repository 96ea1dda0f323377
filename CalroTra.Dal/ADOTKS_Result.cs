/*
 * Reads and writes exam result rows in the SQL Server table PRINOVIO_Result through one IDbHelper
 * instance shared by every method. Each method builds its SQL in a StringBuilder, binds values as
 * named SqlParam parameters where it uses them, and passes the text to the helper to execute,
 * count, or map rows onto PRINOVIO_Result objects, DataTables or DataSets. Many reads keep only
 * rows with DeleteMark=1, while Delete removes a row outright. Add inserts a row; Update,
 * UpdateResult and the two-argument Update rewrite it by Result_Id, and only UpdateResult writes
 * Result_AnswerTime. Several methods append caller-supplied SQL text as is, so those callers must
 * pass well-formed fragments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using RM.Common.DotNetCode;
using RM.DataBase;
using CalroTra.Models;
using System.Data;

namespace CalroTra.Dal
{

    /// <summary>
    ///ADO数据连接类
    ///</summary>
   public class ADOTKS_Result
    {
        /// <summary>
        /// Created once per ADOTKS_Result instance and used by every method below, so all queries
        /// from one instance go through this same helper.
        /// </summary>
        private IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");

            #region  插入一条记录
            /// <summary>
            /// 插入数据库
            /// </summary>
        public int Add(PRINOVIO_Result prinoVio_Result)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_Result (");
            // The column list here and the VALUES list below must stay in the same order;
            // Result_AnswerTime is not part of the insert, so a new row gets no answer time from
            // this method.
            strSql.Append("Result_Id,Result_ToUserName,Result_ExamPlanId,Result_State,Result_IsCorrect,Result_ExamId,Result_Accuracy,Result_WrongQuestion,Result_RightQuestion,Result_NotQuestion,Result_SumScore,Result_IsThrough,Result_CreateDate,Result_ResultToMember,Result_FilePath,Result_Discription,DeleteMark");
            strSql.Append(") VALUES (");
            strSql.Append("@Result_Id,@Result_ToUserName,@Result_ExamPlanId,@Result_State,@Result_IsCorrect,@Result_ExamId,@Result_Accuracy,@Result_WrongQuestion,@Result_RightQuestion,@Result_NotQuestion,@Result_SumScore,@Result_IsThrough,@Result_CreateDate,@Result_ResultToMember,@Result_FilePath,@Result_Discription,@DeleteMark");
            strSql.Append(")");
            // The array order differs from the column order (Result_State comes before
            // Result_ToUserName here); each value is tied to its placeholder by the parameter
            // name, not by position.
            SqlParam[] parameters = {
                            new SqlParam("@Result_Id", prinoVio_Result.Result_Id),
                            new SqlParam("@Result_ExamPlanId", prinoVio_Result.Result_ExamPlanId),
                            new SqlParam("@Result_State", prinoVio_Result.Result_State),
                            new SqlParam("@Result_ToUserName", prinoVio_Result.Result_ToUserName),
                            new SqlParam("@Result_IsCorrect", prinoVio_Result.Result_IsCorrect),
                            new SqlParam("@Result_ExamId", prinoVio_Result.Result_ExamId),
                            new SqlParam("@Result_Accuracy", prinoVio_Result.Result_Accuracy),
                            new SqlParam("@Result_WrongQuestion", prinoVio_Result.Result_WrongQuestion),
                            new SqlParam("@Result_RightQuestion", prinoVio_Result.Result_RightQuestion),
                            new SqlParam("@Result_NotQuestion", prinoVio_Result.Result_NotQuestion),
                            new SqlParam("@Result_SumScore", prinoVio_Result.Result_SumScore),
                            new SqlParam("@Result_IsThrough", prinoVio_Result.Result_IsThrough), 
                            new SqlParam("@Result_CreateDate", prinoVio_Result.Result_CreateDate),
                            new SqlParam("@Result_ResultToMember", prinoVio_Result.Result_ResultToMember),
                            new SqlParam("@Result_FilePath", prinoVio_Result.Result_FilePath),
                            new SqlParam("@Result_Discription", prinoVio_Result.Result_Discription),
                            new SqlParam("@DeleteMark", prinoVio_Result.DeleteMark)};
            // Returns whatever the helper's ExecuteBySql reports for the insert.
            return idb.ExecuteBySql(strSql, parameters);
        }
             #endregion
            #region  查询一批元素
            /// <summary>
            /// 查询一批元素
            /// </summary>
        public List<PRINOVIO_Result> Select(string Result_ExamPlanId, string Result_ToUserName)
        {
            StringBuilder strSql = new StringBuilder();
            // The plan id is bound to the placeholder named @Result_ExamId and compared with
            // Result_ExamPlanId, and the second argument is compared with Result_ResultToMember,
            // not Result_ToUserName. TOP 1 with ORDER BY Result_Accuracy DESC means the list holds
            // at most one row, the one with the highest accuracy.
            strSql.Append("select top 1 * from PRINOVIO_Result where Result_ExamPlanId = @Result_ExamId and Result_ResultToMember = @Result_ResultToMember order by Result_Accuracy desc ");
            SqlParam[] parameters = {
                                        new SqlParam("@Result_ExamId", Result_ExamPlanId),
                                        new SqlParam("@Result_ResultToMember", Result_ToUserName)
                                    };
            // With no matching row the list has no entries, so callers must check the count before
            // reading item 0.
            return idb.GetDataListBySQL<PRINOVIO_Result>(strSql, parameters);
        }
        #endregion
            #region  修改一条记录
        /// <summary>
        /// 修改一条记录
        /// </summary>
        public int Update(PRINOVIO_Result prinoVio_Result)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("UPDATE PRINOVIO_Result SET ");
            // Result_Id is set to the same value the WHERE clause matches, so the key never
            // changes. Result_CreateDate and Result_AnswerTime are not in the SET list and keep
            // their stored values.
            strSql.Append("Result_Id=@Result_Id,Result_ExamPlanId=@Result_ExamPlanId,Result_ToUserName=@Result_ToUserName,Result_State=@Result_State,Result_IsCorrect=@Result_IsCorrect,Result_ExamId=@Result_ExamId,Result_Accuracy=@Result_Accuracy,Result_WrongQuestion=@Result_WrongQuestion,Result_RightQuestion=@Result_RightQuestion,Result_NotQuestion=@Result_NotQuestion,Result_SumScore=@Result_SumScore,Result_IsThrough=@Result_IsThrough,Result_ResultToMember=@Result_ResultToMember,Result_FilePath=@Result_FilePath,Result_Discription=@Result_Discription,DeleteMark=@DeleteMark ");
            // WHERE 1=1 has no effect on the match; only the Result_Id comparison picks the row.
            // An unknown id updates nothing.
            strSql.Append(" WHERE 1=1 AND Result_Id=@Result_Id ");
                        SqlParam[] parameters = {
                            new SqlParam("@Result_Id", prinoVio_Result.Result_Id),
                            new SqlParam("@Result_ExamPlanId", prinoVio_Result.Result_ExamPlanId),
                            new SqlParam("@Result_ToUserName", prinoVio_Result.Result_ToUserName),
                            new SqlParam("@Result_IsCorrect", prinoVio_Result.Result_IsCorrect),
                            new SqlParam("@Result_State", prinoVio_Result.Result_State),
                            new SqlParam("@Result_ExamId", prinoVio_Result.Result_ExamId),
                            new SqlParam("@Result_Accuracy", prinoVio_Result.Result_Accuracy),
                            new SqlParam("@Result_WrongQuestion", prinoVio_Result.Result_WrongQuestion),
                            new SqlParam("@Result_RightQuestion", prinoVio_Result.Result_RightQuestion),
                            new SqlParam("@Result_NotQuestion", prinoVio_Result.Result_NotQuestion),
                new SqlParam("@Result_SumScore", prinoVio_Result.Result_SumScore),
                            new SqlParam("@Result_IsThrough", prinoVio_Result.Result_IsThrough),
                             new SqlParam("@Result_ResultToMember", prinoVio_Result.Result_ResultToMember),
                            new SqlParam("@Result_FilePath", prinoVio_Result.Result_FilePath),
                            new SqlParam("@Result_Discription", prinoVio_Result.Result_Discription),
                            new SqlParam("@DeleteMark", prinoVio_Result.DeleteMark)};
    return idb.ExecuteBySql(strSql, parameters);
       }

        /// <summary>
        /// Rewrites only Result_Discription of the row whose Result_Id equals key, leaving every
        /// other column untouched.
        /// </summary>
        public int Update(string key,string Dis)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE PRINOVIO_Result SET ");
            strSql.Append("Result_Discription=@Result_Discription ");
            strSql.Append("WHERE Result_Id=@Result_Id ");
            SqlParam[] parameters = {
                                        new SqlParam("@Result_Id", key),
                                        new SqlParam("@Result_Discription", Dis)
                                    };
    return idb.ExecuteBySql(strSql, parameters);
       }

               #endregion

        #region  更新状态为结束考试 和计算分数等
        /// <summary>
        /// 修改一条记录
        /// </summary>
        public int UpdateResult(PRINOVIO_Result prinoVio_Result)
        {
            StringBuilder strSql = new StringBuilder();
            // Writes the scoring columns plus Result_AnswerTime, the only method here that does
            // so. Result_Id, the exam and plan ids, the member, the file path and DeleteMark are
            // not changed.
            strSql.Append("UPDATE PRINOVIO_Result SET Result_State=@Result_State,Result_IsCorrect=@Result_IsCorrect,Result_Accuracy=@Result_Accuracy,Result_WrongQuestion=@Result_WrongQuestion,Result_RightQuestion=@Result_RightQuestion,Result_NotQuestion=@Result_NotQuestion,Result_SumScore=@Result_SumScore,Result_IsThrough=@Result_IsThrough,Result_Discription=@Result_Discription,Result_AnswerTime=@Result_AnswerTime ");
            // The object's Result_Id selects the row; the other properties of prinoVio_Result that
            // are not in the SET list are ignored.
            strSql.Append(" WHERE 1=1 AND Result_Id=@Result_Id");
            SqlParam[] parameters = {
                                        new SqlParam("@Result_Id", prinoVio_Result.Result_Id),
                                        new SqlParam("@Result_State", prinoVio_Result.Result_State),
                                        new SqlParam("@Result_IsCorrect", prinoVio_Result.Result_IsCorrect),
                                        new SqlParam("@Result_Accuracy", prinoVio_Result.Result_Accuracy),
                                        new SqlParam("@Result_WrongQuestion", prinoVio_Result.Result_WrongQuestion),
                                        new SqlParam("@Result_RightQuestion", prinoVio_Result.Result_RightQuestion),
                                        new SqlParam("@Result_NotQuestion", prinoVio_Result.Result_NotQuestion),
                                        new SqlParam("@Result_SumScore", prinoVio_Result.Result_SumScore),
                                        new SqlParam("@Result_IsThrough", prinoVio_Result.Result_IsThrough),
                                        new SqlParam("@Result_Discription", prinoVio_Result.Result_Discription),
                                        new SqlParam("@Result_AnswerTime", prinoVio_Result.Result_AnswerTime)
                                    };
            return idb.ExecuteBySql(strSql, parameters);
        }
        #endregion
        #region  删除一条数据
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete( string result_Id)
        {
            StringBuilder strSql=new StringBuilder();
            // T-SQL accepts DELETE without FROM, so this reads as DELETE PRINOVIO_Result WHERE ...
            // and removes the row, whatever its DeleteMark value.
            strSql.Append("DELETE ");
            strSql.Append("PRINOVIO_Result");
            strSql.Append(" WHERE 1=1 ");
                        strSql.Append("  AND Result_Id=@Result_Id ");
		SqlParam[] parameters = {
new SqlParam("@Result_Id", result_Id)};
    return idb.ExecuteBySql(strSql, parameters);
       }
            #endregion

       #region  获取实体类
            /// <summary>
            /// 获取实体类
            /// </summary>
        public PRINOVIO_Result GetByKey(  string result_Id)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("SELECT  * FROM PRINOVIO_Result ");
            // Only rows with DeleteMark=1 are found, so a row whose mark was changed by Update
            // returns null here even though it still exists.
            strSql.Append(" WHERE DeleteMark=1 ");
                        strSql.Append("   AND Result_Id=@Result_Id ");
SqlParam[] parameters = {
new SqlParam("@Result_Id", result_Id)};
// This overload also takes a name string and the key; the same pattern of name plus a key built
// from the arguments is repeated in the other lookups below.
IList list= idb.GetDataListBySQL<PRINOVIO_Result>(strSql, parameters, "ADOTKS_ResultGetByKey", result_Id);
            // The list is cast item by item because the helper's result is held as a non-generic
            // IList; with no match the method returns null.
            if (list.Count > 0) {
               return(PRINOVIO_Result)list[0];
                }
            return null;
        }
       #endregion
        #region  获取多个对象
            /// <summary>
            ///获取多个实体类对象类
            /// </summary>
     public IList GetAll(){
            StringBuilder strSql=new StringBuilder();
            // The explicit column list leaves out Result_AnswerTime, so objects from this overload
            // never get that column from the query.
            strSql.Append("SELECT  Result_Id,Result_ExamId,Result_ExamPlanId,Result_ToUserName,Result_State,Result_IsCorrect,Result_Accuracy,Result_WrongQuestion,Result_RightQuestion,Result_NotQuestion,Result_SumScore,Result_IsThrough,Result_CreateDate,Result_ResultToMember,Result_FilePath,Result_Discription,DeleteMark FROM PRINOVIO_Result ");
            strSql.Append(" WHERE DeleteMark=1 ");
   return idb.GetDataListBySQL<PRINOVIO_Result>(strSql);
  }
     public List<PRINOVIO_Result> GetAll(string sqlwhere) {
         StringBuilder strSql = new StringBuilder();
         // sqlwhere is appended after deletemark=1 as is, so it must start with a connector such
         // as "and Result_State=1"; an empty string returns every live row. The same text is
         // passed with the query name to the helper.
         strSql.Append("select * from PRINOVIO_Result where deletemark=1 " + sqlwhere + "");
         return idb.GetDataListBySQL<PRINOVIO_Result>(strSql, "ADOTKS_ResultGetAll", sqlwhere);
     }

        #endregion

     //获取最后一次考试结果
     public object GetLastResultByExamId(string examKey) {
         // Without a member filter this picks, among live rows for the exam with RESULT_STATE=1,
         // the one with the latest Result_CreateDate across all members.
         StringBuilder strSql = new StringBuilder("SELECT TOP 1 Result_Id,Result_ExamId,Result_ExamPlanId,Result_IsCorrect,Result_ToUserName,Result_State,Result_Accuracy,Result_WrongQuestion,Result_RightQuestion,Result_NotQuestion,Result_SumScore,Result_IsThrough,Result_CreateDate,Result_ResultToMember,Result_FilePath,Result_Discription,DeleteMark FROM PRINOVIO_Result WHERE DeleteMark=1 AND RESULT_EXAMID=@RESULT_EXAMID AND RESULT_STATE=1 ORDER BY Result_CreateDate DESC");
         SqlParam[] pms ={
                             new SqlParam("@RESULT_EXAMID",examKey)
                         };
         IList lst= idb.GetDataListBySQL<PRINOVIO_Result>(strSql, pms);
         // Returns the first PRINOVIO_Result typed as object, or null when the list is null or
         // empty; callers must cast it back.
         return lst != null && lst.Count >=1 ? lst[0] : null;
     }

     //获取最后一次考试结果
     public object GetLastResultByExamId(string examKey, string userid) {
         // Same as the one-argument overload but restricted to one member through
         // Result_ResultToMember; the helper also receives examKey + userid as a single
         // concatenated string.
         StringBuilder strSql = new StringBuilder("SELECT TOP 1 Result_Id,Result_ExamId,Result_ExamPlanId,Result_IsCorrect,Result_ToUserName,Result_State,Result_Accuracy,Result_WrongQuestion,Result_RightQuestion,Result_NotQuestion,Result_SumScore,Result_IsThrough,Result_CreateDate,Result_ResultToMember,Result_FilePath,Result_Discription,DeleteMark FROM PRINOVIO_Result WHERE DeleteMark=1 AND RESULT_EXAMID=@RESULT_EXAMID AND Result_ResultToMember=@Result_ResultToMember AND RESULT_STATE=1 ORDER BY Result_CreateDate DESC");
         SqlParam[] pms ={
                             new SqlParam("@RESULT_EXAMID",examKey),
                             new SqlParam("@Result_ResultToMember",userid)
                         };
         // The concatenated key has no separator, so for example exam "A1" with user "2" and exam
         // "A" with user "12" both give "A12".
         IList lst = idb.GetDataListBySQL<PRINOVIO_Result>(strSql, pms, "ADOTKS_ResultGetLastResultByExamId", examKey + userid);
         return lst != null && lst.Count >= 1 ? lst[0] : null;
     }


     //获取做过此试卷的次数（取有效结果的次数）
     public int GetResultCountByExamPlan(string examKey, string examPlan, string userId)
     {
         // A row counts only if its accuracy is non-zero or it has an answer time. A row inserted
         // by Add with zero accuracy is therefore not counted until UpdateResult writes a non-null
         // Result_AnswerTime or a non-zero accuracy.
         StringBuilder strSql = new StringBuilder("SELECT COUNT(1) FROM PRINOVIO_RESULT WHERE (Result_Accuracy <>0 or Result_AnswerTime is not null)  AND Result_ResultToMember=@Result_ResultToMember AND DELETEMARK=1 AND Result_ExamId=@Result_ExamId ");          
         SqlParam[] parameters = null;
         // A null examPlan switches to an IS NULL test, because comparing the column with a null
         // parameter using = would match nothing; the plan parameter is then left out of the
         // array.
         if (examPlan == null)//没有考试计划的考试
         {
             strSql.Append(" AND Result_ExamPlanId is null ");
             parameters = new SqlParam[]{
                                        new SqlParam("@Result_ResultToMember", userId),
                                        new SqlParam("@Result_ExamId", examKey)
                                    };
         }
         else//具有考试计划的考试
         {
             // With a plan given, the plan id is bound as a third parameter alongside the member
             // and exam ids.
             strSql.Append(" AND Result_ExamPlanId=@Result_ExamPlanId ");
             parameters = new SqlParam[]{
                                        new SqlParam("@Result_ExamPlanId", examPlan),
                                        new SqlParam("@Result_ResultToMember", userId),
                                        new SqlParam("@Result_ExamId", examKey)
                                    };
         }
         // The key string joins userId, examKey and examPlan; a null examPlan adds nothing to the
         // concatenation.
         object r = idb.GetObjectValue(strSql, parameters, "ADOTKS_ResultGetResultCountByExamPlan", userId + examKey + examPlan);
         // A null scalar becomes 0; otherwise the COUNT value is converted to int.
         return r == null ? 0 : Convert.ToInt32(r);
     }

     //获取做过此试卷的次数
     public int GetResultCountByExamPlan(string examKey, string examPlan, string userId,string sqlwhere)
     {
         // sqlwhere is inserted before the plan condition is appended, so it must be a fragment
         // such as "AND Result_State=1" that stays valid when " AND Result_ExamPlanId..." follows.
         // Unlike the three-argument overload there is no accuracy or answer-time condition.
         StringBuilder strSql = new StringBuilder("SELECT COUNT(1) FROM PRINOVIO_RESULT WHERE  Result_ResultToMember=@Result_ResultToMember AND DELETEMARK=1 AND Result_ExamId=@Result_ExamId "+sqlwhere+"");
         SqlParam[] parameters = null;
         if (examPlan == null)//没有考试计划的考试
         {
             strSql.Append(" AND Result_ExamPlanId is null ");
             parameters = new SqlParam[]{
                                        new SqlParam("@Result_ResultToMember", userId),
                                        new SqlParam("@Result_ExamId", examKey)
                                    };
         }
         else//具有考试计划的考试
         {
             strSql.Append(" AND Result_ExamPlanId=@Result_ExamPlanId ");
             parameters = new SqlParam[]{
                                        new SqlParam("@Result_ExamPlanId", examPlan),
                                        new SqlParam("@Result_ResultToMember", userId),
                                        new SqlParam("@Result_ExamId", examKey)
                                    };
         }
         // sqlwhere is part of the key string as well, so different fragments give different keys.
         object r = idb.GetObjectValue(strSql, parameters, "ADOTKS_ResultGetResultCountByExamPlan", userId + examKey + examPlan+sqlwhere);
         return r == null ? 0 : Convert.ToInt32(r);
     }



     /// <summary>
     /// Counts the member's live rows for this plan and exam whose Result_State is 0, the state
     /// value GetUserHistory also selects.
     /// </summary>
     public int GetResultCountByExamPlanEndExam(string examPlan, string userId,string examid) {
         StringBuilder strSql = new StringBuilder("SELECT COUNT(1) FROM PRINOVIO_RESULT WHERE Result_ExamPlanId=@Result_ExamPlanId AND Result_ResultToMember=@Result_ResultToMember and Result_ExamId=@Result_ExamId AND DELETEMARK=1 AND Result_State=0 ");
         SqlParam[] parameters = { 
                                        new SqlParam("@Result_ExamPlanId", examPlan),
                                        new SqlParam("@Result_ExamId", examid),
                                        new SqlParam("@Result_ResultToMember", userId)
                                    };
         object r = idb.GetObjectValue(strSql, parameters, "ADOTKS_ResulGetResultCountByExamPlanEndExamt", examPlan + userId + examid);
         return r == null ? 0 : Convert.ToInt32(r);
     }

     //根据考试计划获得成绩
     public IList GetResultByUserId(string examid, string planid,string userid) {
         // convert(varchar(10),getdate(),120) yields today's date as yyyy-mm-dd, which SQL Server
         // compares as midnight today, so only results created today are returned. For example, a
         // row created yesterday at 23:59 is excluded. Rows come back highest score first, with no
         // DeleteMark filter.
         StringBuilder strSql = new StringBuilder("select * from PRINOVIO_Result  where  Result_ExamId=@Result_ExamId and Result_ExamPlanId=@Result_ExamPlanId and Result_ResultToMember=@Result_ResultToMember and Result_CreateDate>=  convert(varchar(10),getdate(),120)  order by Result_SumScore desc");
         SqlParam[] parameters = {
                                        new SqlParam("@Result_ExamId", examid),
                                        new SqlParam("@Result_ExamPlanId", planid),
                                        new SqlParam("@Result_ResultToMember", userid)
                                    };
         return idb.GetDataListBySQL<PRINOVIO_Result>(strSql, parameters);
     }

     //获得单次计划中单个用户的最好成绩
     public int GetPlanResultByUserId(string examid,string userid)
     {
         // Despite the name, only the exam id and member filter the rows, so the maximum spans
         // every plan and ignores DeleteMark.
         StringBuilder strSql = new StringBuilder("select Max(Result_SumScore) from PRINOVIO_Result  where  Result_ExamId=@Result_ExamId and  Result_ResultToMember=@Result_ResultToMember ");
         SqlParam[] parameters = {
                                        new SqlParam("@Result_ExamId", examid),
                                        new SqlParam("@Result_ResultToMember", userid)
                                    };
        object obj= idb.GetObjectValue(strSql, parameters);
        // MAX over no rows yields SQL NULL, which arrives as DBNull; both that and a null object
        // map to 0, so "no attempts" and "best score 0" look the same to callers.
        if (obj == null || obj is System.DBNull)
        {
            return 0;
        }
        return Convert.ToInt32(obj);
     }

     //根据考试计划获得成绩
     public IList GetPlanResultOBJByUserId(string examid, string planid, string userid)
     {
         // TOP 1 ordered by Result_SumScore DESC returns a list with at most one element, the
         // member's highest-scoring row for that exam and plan.
         StringBuilder strSql = new StringBuilder("select top 1 * from PRINOVIO_Result  where  Result_ExamId=@Result_ExamId and Result_ExamPlanId=@Result_ExamPlanId and Result_ResultToMember=@Result_ResultToMember order by Result_SumScore desc");
         SqlParam[] parameters = {
                                        new SqlParam("@Result_ExamId", examid),
                                        new SqlParam("@Result_ExamPlanId", planid),
                                        new SqlParam("@Result_ResultToMember", userid)
                                    };
         return idb.GetDataListBySQL<PRINOVIO_Result>(strSql, parameters);
     }

     //根据考试计划获得成绩
     public IList GetPlanTONGResultByUserId(string examid, string planid, string userid)
     {
         // Keeps only rows with Result_IsThrough=1 for the exam, plan and member, highest score
         // first; the list may hold several rows or none.
         StringBuilder strSql = new StringBuilder("select * from PRINOVIO_Result  where  Result_ExamId=@Result_ExamId and Result_ExamPlanId=@Result_ExamPlanId and Result_IsThrough=1 and Result_ResultToMember=@Result_ResultToMember order by Result_SumScore desc");
         SqlParam[] parameters = {
                                        new SqlParam("@Result_ExamId", examid),
                                        new SqlParam("@Result_ExamPlanId", planid),
                                        new SqlParam("@Result_ResultToMember", userid)
                                    };
         return idb.GetDataListBySQL<PRINOVIO_Result>(strSql, parameters);
     }


#region 用户历史考试成绩
     public DataTable GetUserMaxResult( string userid,string Planid)
     {
         StringBuilder strSql = new StringBuilder();
         // The inner query takes the highest accuracy and score per paper and member, joined to
         // the paper name. The outer filter keeps papers whose Examination_EpId occurs anywhere
         // inside the plan's ExamPlan_ExamId text (CHARINDEX > 0), and the member test there
         // refers to the inner query's Result_ResultToMember.
         strSql.Append(" select result_accuracy,examname,result_sumscore,result_examid from ( select  max(Result_accuracy) Result_accuracy , MAX(result_sumscore) result_sumscore,Result_ResultToMember,result_examid,ee.Examination_Name as examname from PRINOVIO_Result  left join PRINOVIO_ExaminationPaper as ee on ee.Examination_EpId=result_examid group by result_examid,Result_ResultToMember,ee.Examination_Name ) b  where result_examid in( select eper.Examination_EpId from PRINOVIO_ExamPlan as eplan left join PRINOVIO_ExaminationPaper as eper  on CHARINDEX(Examination_EpId,ExamPlan_ExamId)>0 where ExamPlan_Id=@Planid and Result_ResultToMember=@userid) ");
         SqlParam[] parameters = {
                                        new SqlParam("@Planid", Planid),
                                        new SqlParam("@userid", userid)
                                    };
         return idb.GetDataTableBySQL(strSql, parameters);
     }
#endregion

     public int GetResultCountByExamId(string examid, string userid)
     {
         StringBuilder strSqlcount = new StringBuilder();
         // Counts every row for the member and exam, ignoring DeleteMark and state; COUNT always
         // returns one row, so the conversion gets a number.
         strSqlcount.Append("select count(*) from PRINOVIO_Result where  Result_ResultToMember=@Result_ResultToMember and Result_ExamId =@Result_ExamId");
         SqlParam[] parameters = {
                                        new SqlParam("@Result_ResultToMember", userid),
                                        new SqlParam("@Result_ExamId", examid)
                                    };
         return Convert.ToInt32(idb.GetObjectValue(strSqlcount, parameters));
     }



    public  int GetUserResultExamCount(string examid,string userid)
    { 
         StringBuilder strSqlcount = new StringBuilder();
         // examid is a list of quoted ids, and a row matches when its id wrapped in single quotes
         // occurs in that text. For example, with examid "'E1','E2'", a row for E1 matches because
         // "'E1'" occurs in it, and several rows for E1 still count once because of DISTINCT.
         strSqlcount.Append("select count(distinct(Result_ExamId)) from PRINOVIO_Result where Result_ResultToMember=@Result_ResultToMember and CHARINDEX('''' + Result_ExamId + '''', @Result_ExamId)>0");
         SqlParam[] parameters = {
                                        new SqlParam("@Result_ResultToMember", userid),
                                        new SqlParam("@Result_ExamId", examid)
                                    };
         return Convert.ToInt32(idb.GetObjectValue(strSqlcount, parameters));
    }

     //排行榜获得数据源
     public DataSet GetUserByOrgPm(StringBuilder sql)
     {
         // Runs SQL built entirely by the caller and returns the helper's DataSet unchanged.
         return this.idb.GetDataSetBySQL(sql);
     }    

    public DataSet GetUserByID(string userid)
     {
         // Returns every live row for the member in a DataSet, with no ordering.
         StringBuilder strSqlcount = new StringBuilder("select * from PRINOVIO_Result where deletemark=1 and Result_ResultToMember=@userid");
         SqlParam[] param = new SqlParam[] { 
                                              new SqlParam("@userid",userid)
                                              
                                            };
         return this.idb.GetDataSetBySQL(strSqlcount, param);
     }

     //获取最新前几条记录
     public DataTable GetNewTopResult(int size,string sqlwhere) {
         StringBuilder strSql = new StringBuilder();
         // size is written into TOP as text and sqlwhere is appended after deletemark=1, so it
         // must begin with a connector and may carry an ORDER BY. The dq column is the member's
         // city, looked up in Base_UserInfo where User_ID equals Result_ResultToMember.
         strSql.Append("select top " + size + " *,(select city from Base_UserInfo where User_ID=Result_ResultToMember) as dq from PRINOVIO_Result where deletemark=1 " + sqlwhere);
         DataTable dt=idb.GetDataTableBySQL(strSql);
         if (dt != null && dt.Rows.Count > 0) {
             foreach (DataRow dr in dt.Rows) {
                 // Each row's Result_CreateDate is overwritten with its yyyy-MM-dd text, which
                 // drops the time of day for callers of the table.
                 dr["Result_CreateDate"] = Convert.ToDateTime(dr["Result_CreateDate"]).ToString("yyyy-MM-dd");
             }
         }
         return dt;
     }

     #region 预发布 结果统计
     //获取做过此试卷的次数
     public int GetResultCountByExamPlan(string examKey, string examPlan)
     {
         // Counts live rows for the plan and exam with Result_State=1, for every member at once.
         StringBuilder strSql = new StringBuilder("SELECT COUNT(1) FROM PRINOVIO_RESULT WHERE Result_ExamPlanId=@Result_ExamPlanId and Result_State=1 AND DELETEMARK=1 AND Result_ExamId=@Result_ExamId ");
         SqlParam[] parameters = {
                                        new SqlParam("@Result_ExamPlanId", examPlan),
                                        new SqlParam("@Result_ExamId", examKey)
                                    };
         object r = idb.GetObjectValue(strSql, parameters);
         return r == null ? 0 : Convert.ToInt32(r);
     }

     #endregion


     #region  学生观后评论

     public DataTable GetStuLiveReview(string sqlwhere)
     {
         StringBuilder strSql = new StringBuilder();
         // The WHERE test on a.LiveTelecast_ID drops telecasts that have no review. A user is
         // joined when Student_id equals the telecast id, a dash and the user's User_ID. sqlwhere
         // is appended after that test and must begin with a connector.
         strSql.Append(" select a.score ,a.review,a.CreateDate,b.LiveTelecast_Name,c.User_Code,c.User_Name from PRINOVIO_LiveTelecast b left join PRINOVIO_StuReview a  on a.LiveTelecast_ID=b.LiveTelecast_Id left join Base_UserInfo c on a.Student_id=a.LiveTelecast_ID+'-'+c.User_ID where a.LiveTelecast_ID  is not null " + sqlwhere);
         DataTable dt = idb.GetDataTableBySQL(strSql, "", "", 300);
         return dt;
     }
     #endregion

     #region  幸运大抽奖 功能


     /// <summary>
     /// 查询当前考试计划幸运大抽奖 
     /// </summary>
     /// <param name="sqlwhere">抽奖规则 成绩达到多少分</param>
     /// <param name="nums">抽奖人数</param>
     /// <returns>当前查询的考试计划 抽奖规则 成绩达到多少分</returns>
     public DataTable GetLuckDraw(string sqlwhere, string nums)
     {      
         StringBuilder strSql = new StringBuilder();
         // sqlwhere supplies the comparison on Result_SumScore and nums the row count. For
         // example, sqlwhere ">=80" and nums "5" give "select top 5 * ... where Result_SumScore
         // >=80 order by newID()". Ordering by newID() shuffles the rows, so each call picks a
         // different random set. DeleteMark is not checked.
         strSql.Append("select top " + nums + " * from dbo.PRINOVIO_Result where Result_SumScore  " + sqlwhere + "  order by newID()");
         DataTable dt = idb.GetDataTableBySQL(strSql, "", "", 300);
         return dt;
     }
     #endregion

     #region 获取用户历史考试历史
     public IList GetUserHistory(string userid)
     {
         StringBuilder strSql = new StringBuilder();
         // Returns the member's live rows with Result_State=0, newest first by Result_CreateDate,
         // mapped to PRINOVIO_Result objects.
         strSql.Append("select * from PRINOVIO_Result where deletemark=1 and [Result_State]=0 and Result_ResultToMember=@Result_ResultToMember order by [Result_CreateDate] desc");
         SqlParam[] parameters = {
                                        new SqlParam("@Result_ResultToMember", userid)
                                    };
         return idb.GetDataListBySQL<PRINOVIO_Result>(strSql, parameters, "ADOTKS_ResultGetUserHistory", userid);
     }
     #endregion
    }
}
