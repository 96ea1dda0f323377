/*
 * Keeps per-user counts of right, wrong and total answers for each question. PRINOVIO_QuestionsErr
 * rows are handled through IDbHelper with plain CRUD, an in-place counter Update and three
 * aggregate reports returned as DataTables. AddUpdateCount keeps the same counters in a Redis hash
 * for each user and never touches SQL. Nothing here copies one store into the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RM.DataBase;
using CalroTra.Models;
using RM.Common.DotNetRedis;

namespace CalroTra.Dal
{
    public class ADOTKS_QuestionsErr
    {
        private HashOperator adoredis = new HashOperator();
        private IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");

        #region 增、删、改、查
        /// <summary>
        /// 增加记录，返回受影响的记录数
        /// </summary>
        public Int32 Add(PRINOVIO_QuestionsErr prinoVio_QuestionsErr)
        {

            StringBuilder str = new StringBuilder();
            str.Append("INSERT INTO PRINOVIO_QuestionsErr (QE_id,Questions_Id,ErrCount,User_ID,YesCount,SumCount) VALUES (@QE_id,@Questions_Id,@ErrCount,@User_ID,@YesCount,@SumCount)");
            RM.Common.DotNetCode.SqlParam[] param ={
                         
          		new RM.Common.DotNetCode.SqlParam("@QE_id",prinoVio_QuestionsErr.QE_id)
         		,new RM.Common.DotNetCode.SqlParam("@Questions_Id",prinoVio_QuestionsErr.Questions_Id)
         		,new RM.Common.DotNetCode.SqlParam("@ErrCount",prinoVio_QuestionsErr.ErrCount)
         		,new RM.Common.DotNetCode.SqlParam("@User_ID",prinoVio_QuestionsErr.User_ID)
         		,new RM.Common.DotNetCode.SqlParam("@YesCount",prinoVio_QuestionsErr.YesCount)
         		,new RM.Common.DotNetCode.SqlParam("@SumCount",prinoVio_QuestionsErr.SumCount)};
            return idb.ExecuteBySql(str, param);
        }
        /// <summary>
        /// 按题目和用户累加答对或答错次数，返回受影响的记录数，出错时返回0
        /// </summary>
        public Int32 Update(PRINOVIO_QuestionsErr prinoVio_QuestionsErr, Boolean flag)
        {
            // Any exception becomes 0, the same value as matching no row, so callers cannot tell
            // the two apart.
            try
            {
                StringBuilder str = new StringBuilder();
                // flag true counts a correct answer and false a wrong one; SumCount rises in both
                // cases, and a NULL counter counts as 0, so YesCount NULL and SumCount 3 with flag
                // true become 1 and 4.
                if (flag)
                {
                    str.Append(" UPDATE PRINOVIO_QuestionsErr SET YesCount=(case when YesCount is null then 0 else YesCount end)+1,SumCount=(case when SumCount is null then 0 else SumCount end)+1 ");
                }
                else {
                    str.Append(" UPDATE PRINOVIO_QuestionsErr SET ErrCount=(case when ErrCount is null then 0 else ErrCount end)+1,SumCount=(case when SumCount is null then 0 else SumCount end)+1 ");
                }
                // Matched by question and user, not by QE_id; when no row exists yet for the pair,
                // nothing is inserted and 0 comes back.
                str.Append(" WHERE Questions_Id=@Questions_Id and User_ID=@User_ID ");
                RM.Common.DotNetCode.SqlParam[] param ={
                         
          		new RM.Common.DotNetCode.SqlParam("@Questions_Id",prinoVio_QuestionsErr.Questions_Id)
         		,new RM.Common.DotNetCode.SqlParam("@User_ID",prinoVio_QuestionsErr.User_ID)};
                return idb.ExecuteBySql(str, param);
            }
            catch { return 0; }
        }

        /// <summary>
        /// 对数据表中一条记录进行删除，返回受影响的记录数
        /// </summary>
        public Int32 Delete(string QE_id)
        {
            StringBuilder str = new StringBuilder();
            str.Append("DELETE PRINOVIO_QuestionsErr WHERE 1=1  AND QE_id=@QE_id ");
            RM.Common.DotNetCode.SqlParam[] param ={
         		new RM.Common.DotNetCode.SqlParam("@QE_id",QE_id)
			 };
            return idb.ExecuteBySql(str, param);
        }

        /// <summary>
        /// 按主键查询记录，没有时返回null
        /// </summary>
        public PRINOVIO_QuestionsErr GetByKey(string QE_id)
        {
            StringBuilder str = new StringBuilder();
            // Selects every column, unlike GetAll, and passes a fixed name plus QE_id as extra
            // helper arguments.
            str.Append("SELECT  * FROM PRINOVIO_QuestionsErr WHERE DeleteMark=1  AND QE_id=@QE_id ");

            RM.Common.DotNetCode.SqlParam[] param ={
         		new RM.Common.DotNetCode.SqlParam("@QE_id",QE_id)
			 };
            System.Collections.IList list = idb.GetDataListBySQL<PRINOVIO_QuestionsErr>(str, param, "ADOTKS_QuestionsErrGetByKey", QE_id, 300);
            if (list.Count > 0)
            {
                return (PRINOVIO_QuestionsErr)list[0];
            }
            return null;
        }

        /// <summary>
        /// 查询所有错题记录
        /// </summary>
        public System.Collections.IList GetAll()
        {
            StringBuilder str = new StringBuilder();
            // Only QE_id, Questions_Id and ErrCount are read, so the other properties of each
            // returned model stay unfilled.
            str.Append("SELECT  QE_id,Questions_Id,ErrCount FROM PRINOVIO_QuestionsErr WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_QuestionsErr>(str, "", "", 300);

        }
        /// <summary>
        /// 分页查询错题记录列表
        /// </summary>
        public System.Collections.IList GetAll(string whereStr, int pageIndex, int pageSize, string orderkey, string Sort, ref int count)
        {
            StringBuilder str = new StringBuilder();
            str.Append("SELECT  QE_id,Questions_Id,ErrCount FROM PRINOVIO_QuestionsErr WHERE DeleteMark=1 ");
            // whereStr is appended verbatim after the DeleteMark condition with no parameters, so
            // it must be empty or start with a connective such as " AND ".
            str.Append(whereStr);
            return idb.GetPageList<PRINOVIO_QuestionsErr>(str.ToString(), null, orderkey, Sort, pageIndex, pageSize, ref count, "", "", 300);

        }



        public Boolean AddUpdateCount(string Qid, string User_ID, Boolean flag, string typeid)
        {
            // The hash key joins a fixed prefix with User_ID and the field is the question id, so
            // each user has one hash with one entry per question.
            PRINOVIO_QuestionsErr model = adoredis.Get<PRINOVIO_QuestionsErr>("ADOTKS_QuestionsErrList" + User_ID, Qid);
            // For an existing entry, YesCount or ErrCount rises by flag, plus SumCount: Yes 2, Err
            // 1, Sum 3 with flag false becomes Yes 2, Err 2, Sum 4.
            if (model != null)
            {
                if (flag)
                {
                    model.YesCount += 1;
                }
                else {
                    model.ErrCount += 1;
                }
                model.SumCount += 1;
            }
            else {
                // On the first answer for this pair, a new entry gets a fresh GUID as QE_id,
                // SumCount 1, and only the counter chosen by flag set to 1.
                model = new PRINOVIO_QuestionsErr();
                model.Questions_Id = Qid;
                model.QE_id = RM.Common.DotNetCode.CommonHelper.GetGuid;
                model.User_ID = User_ID;
                model.SumCount = 1;
                if (flag)
                {
                    model.YesCount = 1;
                }
                else
                {
                    model.ErrCount = 1;
                }
            }
            // Written on every call, replacing any earlier type id for this entry.
            model.quesTypeId = typeid;
            // Clears this user's field in the ADOTKS_QuestionsGetQuestionListByKeyList hash each
            // time a count changes.
            adoredis.Remove("ADOTKS_QuestionsGetQuestionListByKeyList", User_ID);
            // Writes the whole model back under the same key and field and returns whatever Set
            // reports.
            return adoredis.Set<PRINOVIO_QuestionsErr>("ADOTKS_QuestionsErrList" + User_ID, Qid, model, 0);
        }

        /// <summary>
        /// 查询题目的错误率分布/简单难题/一般难题/复杂难题/最复杂难题
        /// </summary>
        /// <returns></returns>
        public System.Data.DataTable GetErrList() {
            StringBuilder str = new StringBuilder();
            // The thresholds are 75%, 50% and 25% of the total ErrCount over all users and
            // questions: with a total of 40 they are 30, 20 and 10, so ErrCount 5 lands in band D
            // and 35 in band A. The labels' leading letters make ORDER BY list A to D, and an
            // empty table gives NULL sums, so every count is 0.
            str.Append("DECLARE @count1 float,@count2 float,@count3 float;\r\nSET @count1 = (SELECT SUM(Errcount)*0.75 from PRINOVIO_QuestionsErr);\r\nSET @count2 = (SELECT SUM(Errcount)*0.5 from PRINOVIO_QuestionsErr);\r\nSET @count3 = (SELECT SUM(Errcount)*0.25 from PRINOVIO_QuestionsErr);\r\n(select 'D相对简单' as 难度,count(*) as 数量 from dbo.PRINOVIO_QuestionsErr where ErrCount <= @count3\r\nUNION\r\nselect 'C一般难度' as 难度,count(*) as 数量 from dbo.PRINOVIO_QuestionsErr where ErrCount <= @count2 and  ErrCount >= @count3\r\nUNION\r\nselect 'B中等难度' as 难度,count(*) as 数量 from dbo.PRINOVIO_QuestionsErr where ErrCount <= @count1 and  ErrCount >= @count2\r\nUNION\r\nselect 'A最高难度' as 难度,count(*) as 数量 from dbo.PRINOVIO_QuestionsErr where ErrCount >= @count1)\r\nORDER BY  难度\r\n");
            return idb.GetDataTableBySQL(str, "", "", 300);
        }
        /// <summary>
        /// 查询题目的错的次数分布
        /// </summary>
        /// <returns></returns>
        public System.Data.DataTable GetErrNumList() {
            StringBuilder str = new StringBuilder();
            // The WHERE on PRINOVIO_Questions.DeleteMark drops rows with no matching question, so
            // despite the left join only questions with DeleteMark 1 count, grouped by error count
            // from highest down.
            str.Append(" select errcount as 次数 ,count(1) as 数量 from PRINOVIO_QuestionsErr left join PRINOVIO_Questions on PRINOVIO_QuestionsErr.Questions_Id=PRINOVIO_Questions.Questions_Id where PRINOVIO_Questions.DeleteMark=1  group by  errcount order by errcount desc ");
            return idb.GetDataTableBySQL(str, "", "", 300);
        }
        /// <summary>
        /// 按知识点统计用户的答题次数
        /// </summary>
        /// <returns></returns>
        public System.Data.DataTable GetErrNumList(string userid)
        {
            StringBuilder str = new StringBuilder();
            // Each question's Questions_ReferencePoint is joined to a courseware type id; rows
            // lacking a user or type are dropped, and for this user the row count and summed Yes,
            // Sum and Err counts come back per type, the type with most rows first.
            str.Append("select CoursewareType_Ctid,CoursewareType_CtName,count(1) NUM,sum(YesCount) YesCount,sum(SumCount) SumCount,sum(ErrCount) ErrCount from PRINOVIO_QuestionsErr left join PRINOVIO_Questions on PRINOVIO_QuestionsErr.Questions_Id=PRINOVIO_Questions.Questions_Id left join PRINOVIO_CoursewareType on PRINOVIO_CoursewareType.CoursewareType_CtId=PRINOVIO_Questions.Questions_ReferencePoint where PRINOVIO_Questions.DeleteMark=1 and user_id is not null and CoursewareType_Ctid is not null and user_id=@userid GROUP BY CoursewareType_Ctid,CoursewareType_CtName order by NUM desc");
            RM.Common.DotNetCode.SqlParam[] param ={
                new RM.Common.DotNetCode.SqlParam("@userid",userid)
                };
            return idb.GetDataTableBySQL(str, param, "ADOTKS_QuestionsErrGetErrNumList", userid, 300);
        }
        #endregion
    }
}
