/*
 * Creates a new exam paper from a JSON array of questions in the request and replies with JSON
 * holding msg, emsg and epId. ProcessRequest first walks the items: it inserts new questions,
 * including new children of group items, through ADOTKS_Questions and collects every kept question
 * in queList, with children placed before their parent. It then works out the paper's total score
 * and the share for questions without a score, inserts the paper, and bulk-copies a
 * PRINOVIO_ExamDetail row for each kept question. Erroy gathers the 1-based positions of questions
 * that failed to insert. The paper id and the detail list of non-group questions are left in
 * session as examId and examDetail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.Services;
using GARMEREL.Busines;
using System.Data;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using System.Web.Script.Serialization;
using RM.Common.DotNetConfig;
namespace GARMEREL.Web.Training.TrainingTest
{
    /// <summary>
    /// AddQuestions 生成添加问题的考试文件
    /// </summary>
    public class AddQuestions : IHttpHandler, global::System.Web.SessionState.IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {

            // Holds the failed positions as a comma-terminated list such as "2,5,", returned as
            // emsg.
            StringBuilder errorNums = new StringBuilder();//有错误的题号
            string errMsg = string.Empty;//全局错误信息
            // Id of the paper being created; it is used for the paper row, every detail row, the
            // session and the reply.
            string epId = CommonHelper.GetGuid;
            // All question types are loaded once, and each item's Type is matched against
            // QuestionTypes_Discription.
            var questionT = new ADOTKS_QuestionTypes().GetAll();
            var quedao = new ADOTKS_Questions();
            context.Response.ContentType = "text/plain";
            string array = context.Request["array"];
            // pageType chooses the exam type through GetExamTypeId. A missing value converts to
            // false, while text other than true or false makes Convert.ToBoolean throw.
            bool pageType = Convert.ToBoolean(context.Request["pageType"]);
            string csKey = context.Request["exam_CsKey"];
            IList<PRINOVIO_Questions> queList = new List<PRINOVIO_Questions>();
            PRINOVIO_ExaminationPaper exam = new PRINOVIO_ExaminationPaper();
            IList<PRINOVIO_ExamDetail> examDetaillist = new List<PRINOVIO_ExamDetail>();
            PRINOVIO_ExamDetail examDetail = null;
            JavaScriptSerializer jss = new JavaScriptSerializer();
            // count starts at 1 and grows by one for each kept question in the first pass. It then
            // continues as the detail rows' sort code, so with three kept questions the sort codes
            // are 4, 5 and 6.
            int count = 1;
            // The array parameter must deserialize to a QueObj list; an empty list ends with the
            // format error message below and creates no paper.
            IList<QueObj> qList = new List<QueObj>(); qList = jss.Deserialize(array, typeof(List<QueObj>)) as IList<QueObj>;
            // This table takes one row per kept question in its seven columns and is passed to
            // SqlBulkCopyImport at the end.
            DataTable form = new DataTable("PRINOVIO_ExamDetail");
            //******增加题库考试七个字段******
            form.Columns.Add("ExamDetail_Id", typeof(string));
            form.Columns.Add("ExamDetail_ExaminationId", typeof(string));
            form.Columns.Add("ExamDetail_QuestionsId", typeof(string));
            form.Columns.Add("ExamDetail_SortCode", typeof(int));
            form.Columns.Add("ExamDetail_ExamType", typeof(string));
            form.Columns.Add("DeleteMark", typeof(int));
            form.Columns.Add("ExamDetail_Fen", typeof(int));
            // QCount becomes the paper's question count: ordinary questions and every child count,
            // but group items do not.
            int QCount = 0;
            #region 获取数据添加到数据表格


            if (qList == null || qList.Count < 1)
            {
                errMsg = "数据格式异常，请检查您的数据信息";

            }
            else
            {

                bool isadd = false;
                foreach (var item in qList)
                {
                    PRINOVIO_Questions que = new PRINOVIO_Questions();
                    // A non-empty Id other than "0" refers to an existing question, which is kept
                    // with isadd true and not inserted again. Otherwise a new id is generated and
                    // the question is inserted further down with status 0.
                    if (item.Id != null && item.Id != "" && item.Id != "0")
                    {
                        que.Questions_Id = item.Id;
                        isadd = true;
                    }
                    else
                    {
                        que.Questions_Id = CommonHelper.GetGuid;
                        que.Questions_status = 0;
                        isadd = false;
                    }
                    // Only the first answer entry is kept; an empty Answer array gives an empty
                    // answer.
                    que.Questions_Answer = item.Answer.Length > 0 ? item.Answer[0] : "";
                    // The first question type whose description equals item.Type supplies the type
                    // id. A Type with no match makes ToList()[0] throw, which aborts the whole
                    // request.
                    que.Questions_QtId = questionT.Where(p => p.QuestionTypes_Discription == item.Type).ToList()[0].QuestionTypes_QtId;
                    // These two fixed type ids are handled as group items. A group gets FID "0",
                    // takes no score and is left out of QCount. Any other type gets an empty FID
                    // and its score from item.Score.
                    if (que.Questions_QtId == "bb393b43-9162-5e6b-8ae7-33c8z12" || que.Questions_QtId == "czp67a53-a774-40fa-8cfa-d21e9ca43czp")
                    {
                        que.Questions_FID = "0";
                    }
                    else
                    {
                        QCount++;
                        que.Questions_FID = "";
                        que.Questions_DefaultScore = Convert.ToInt32(item.Score);
                    }


                    que.Questions_Discription = item.Dis;
                    que.Questions_Level = 0;
                    // Only the first Title entry becomes the title.
                    que.Questions_Title = item.Title[0];
                    que.DeleteMark = 1;
                    que.Questions_SourceToDate = DateTime.Now;

                    que.Questions_SourceToMember = RequestSession.GetSessionUser().UserName + "";
                    // Up to ten options are copied in order, and a null entry becomes an empty
                    // string. An Option array shorter than ten throws at its end, and the empty
                    // catch stops the copying there, leaving the remaining options unset.
                    try
                    {
                        que.Questions_OptionOne = item.Option[0] == null ? "" : item.Option[0];
                        que.Questions_OptionTwo = item.Option[1] == null ? "" : item.Option[1];
                        que.Questions_OptionThree = item.Option[2] == null ? "" : item.Option[2];
                        que.Questions_OptionFour = item.Option[3] == null ? "" : item.Option[3];
                        que.Questions_OptionFive = item.Option[4] == null ? "" : item.Option[4];
                        que.Questions_OptionSix = item.Option[5] == null ? "" : item.Option[5];
                        que.Questions_OptionSeven = item.Option[6] == null ? "" : item.Option[6];
                        que.Questions_OptionEight = item.Option[7] == null ? "" : item.Option[7];
                        que.Questions_OptionNine = item.Option[8] == null ? "" : item.Option[8];
                        que.Questions_OptionTen = item.Option[9] == null ? "" : item.Option[9];
                    }
                    catch { }
                    // Children of an item are built like the parent, but each one takes the
                    // parent's id as FID, keeps its own score and counts in QCount.
                    if (item.child != null)
                    {

                        foreach (var cild in item.child)
                        {


                            QCount++;
                            PRINOVIO_Questions que1 = new PRINOVIO_Questions();
                            que1.Questions_Answer = cild.Answer.Length > 0 ? cild.Answer[0] : "";
                            que1.Questions_QtId = questionT.Where(p => p.QuestionTypes_Discription == cild.Type).ToList()[0].QuestionTypes_QtId;
                            if (cild.Id != null && cild.Id != "" && cild.Id != "0")
                            {
                                que1.Questions_Id = cild.Id;

                            }
                            else
                            {
                                que1.Questions_Id = CommonHelper.GetGuid;
                                que1.Questions_status = 0;

                            }

                            que1.Questions_Discription = cild.Dis;
                            que1.Questions_Level = 0;
                            que1.Questions_FID = que.Questions_Id;
                            que1.Questions_Title = cild.Title[0];
                            que1.DeleteMark = 1;
                            que1.Questions_SourceToDate = DateTime.Now;
                            que1.Questions_SourceToMember = RequestSession.GetSessionUser().UserName + "";
                            que1.Questions_DefaultScore = Convert.ToInt32(cild.Score);
                            try
                            {
                                que1.Questions_OptionOne = cild.Option[0] == null ? "" : cild.Option[0];
                                que1.Questions_OptionTwo = cild.Option[1] == null ? "" : cild.Option[1];
                                que1.Questions_OptionThree = cild.Option[2] == null ? "" : cild.Option[2];
                                que1.Questions_OptionFour = cild.Option[3] == null ? "" : cild.Option[3];
                                que1.Questions_OptionFive = cild.Option[4] == null ? "" : cild.Option[4];
                                que1.Questions_OptionSix = cild.Option[5] == null ? "" : cild.Option[5];
                                que1.Questions_OptionSeven = cild.Option[6] == null ? "" : cild.Option[6];
                                que1.Questions_OptionEight = cild.Option[7] == null ? "" : cild.Option[7];
                                que1.Questions_OptionNine = cild.Option[8] == null ? "" : cild.Option[8];
                                que1.Questions_OptionTen = cild.Option[9] == null ? "" : cild.Option[9];
                            }
                            catch { }
                            // Only children without an existing id are inserted. A failed insert
                            // records position count + 1 through Erroy and leaves the child out of
                            // queList, so it gets no detail row and no sort code.
                            if (!(cild.Id != null && cild.Id != "" && cild.Id != "0"))
                            {
                                if (quedao.Add(que1) < 1)
                                {
                                    Erroy(count, "", errorNums, queList);
                                    continue;
                                }

                            }
                            count++;
                            // Children enter queList before their parent, so in the paper a parent
                            // follows its children.
                            queList.Add(que1);

                        }
                    }



                    if (!string.IsNullOrEmpty(que.Questions_Id) && que.Questions_Id != null)
                    {

                        // A new parent is inserted after its children. On failure its FID and
                        // title are logged, its position is recorded and it is left out of
                        // queList, while children already inserted and collected remain.
                        if (isadd == false)
                        {
                            if (quedao.Add(que) < 1)
                            {
                                LogHelper logs = new LogHelper("log");
                                logs.WriteLog("id" + que.Questions_FID);
                                logs.WriteLog("title" + que.Questions_Title);
                                Erroy(count, "", errorNums, queList);
                                continue;
                            }

                        }
                        count++;
                    }
                    queList.Add(que);

                }
                #endregion
                exam.Examination_EpId = epId;
                exam.Examination_Count = 0;
                var examType = new ADOTKS_ExaminationType().GetExamTypeId(pageType);
                exam.Examination_EpTypeId = examType.ExaminationType_EtId;
                exam.Examination_TypeName = examType.ExaminationType_Name;
                // The new paper gets fixed defaults: pass score 60, question time 120 and the
                // localized name under exam_new. Its type comes from pageType.
                exam.Examination_PassScore = 60;
                exam.Examination_QuestionDate = 120;
                exam.Examination_Name = LanguageHelper.GetKey("exam_new","");
                exam.DeleteMark = 1;
                exam.Examination_Spell = "XSJ";
                exam.Examination_CreateDate = DateTime.Now;
                exam.Examination_QuestionCount = QCount;
                if (!string.IsNullOrEmpty(csKey)) exam.Examination_CsId = csKey;
                int fen = -1;
                int fen2 = -1;
                int fenLeng = 0;
                int totals = 0;
                //修改后的逻辑：
                /*已经设定了试题分数的，按设定分数计算，默认不修改。所有试题加起来如果正好等于100就不修改
                  如果没设定试题分数的，用现在的方式计算；如果有设定试题分数，但总数不等于总分数，先减去设定分，
                  然后计算未设定的试题分数
             */
                for (int i = 0; i < queList.Count; i++)
                {
                    //如果题目设过分数，或者题目是分类题，就加入计算公式并且把分值减掉
                    if (queList[i].Questions_DefaultScore != 0 || queList[i].Questions_FID == "0")
                    {
                        // fenLeng counts questions that already have a score plus the group items,
                        // and totals adds up their preset scores; these questions keep their
                        // scores when the rest is shared out.
                        fenLeng++;
                        totals += System.Convert.ToInt32(queList[i].Questions_DefaultScore);
                    }
                }
                //如果设置题目的总分大于100，则总分数为设置的总分
                if (totals > 100)
                {
                    // When the preset scores add up to more than 100, that sum becomes the paper
                    // total and questions without a score get fen = 0.
                    exam.Examination_SumScore = totals;
                    fen = 0;
                }
                else
                {
                    //没设定总分的，默认为100
                    exam.Examination_SumScore = 100;
                    //如果都设定了题目分数，则不进入，fen=-1
                    if (queList.Count - fenLeng != 0)
                    {
                        // The remaining points, total minus preset scores, are split evenly over
                        // the unscored questions. Example: five questions, two preset at 20 and
                        // 30, give fen = 50 / 3 = 16 and a remainder fen2 = 2. With no preset
                        // scores, seven questions get 100 / 7 = 14 each with fen2 = 2.
                        if (fenLeng == 0)
                        {

                            //题目数大于100的，设总分为题目数
                            if (queList.Count > 100)
                            {
                                // More than 100 questions without any preset score make the total
                                // equal to the count, so 150 questions give a total of 150 and fen
                                // = 1.
                                exam.Examination_SumScore = queList.Count;
                            }
                        }
                        //未设定题目分数的，取平均分数
                        fen = (exam.Examination_SumScore - totals) / ((queList.Count - fenLeng));
                        //不能整除时计算余数
                        if ((exam.Examination_SumScore - totals) % (queList.Count - fenLeng) != 0)
                            fen2 = (exam.Examination_SumScore - totals) % (queList.Count - fenLeng);
                    }
                }

                // The paper is inserted before any detail rows. If that fails, only the localized
                // failure message is returned, no detail rows or session values are written, and
                // questions inserted above remain.
                if (new ADOTKS_ExaminationPaper().Add(exam) < 1)
                {
                    errMsg = LanguageHelper.GetKey("exam_add_Failure", "");//生成试卷时出错！

                }
                else
                {
                    if (queList.Count > 0)
                    {
                        for (int i = 0; i < queList.Count; i++)
                        {

                            DataRow dr = form.NewRow();
                            if (queList[i].Questions_Id != null)
                            {
                                dr["ExamDetail_Id"] = CommonHelper.GetGuid;
                                dr["ExamDetail_ExaminationId"] = epId;
                                dr["ExamDetail_QuestionsId"] = queList[i].Questions_Id;
                                dr["ExamDetail_SortCode"] = count;
                                dr["ExamDetail_ExamType"] = queList[i].Questions_QtId;
                                dr["DeleteMark"] = 1;
                                //分类题的分数为0
                                if (queList[i].Questions_FID == "0")
                                {
                                    queList[i].ExamDetail_Fen = 0;
                                }
                                //取默认分数
                                else if (queList[i].Questions_FID != "0" && queList[i].Questions_DefaultScore == 0)
                                {
                                    //如果是最后一题且fen2不为-1，则将分数加上余数
                                    if (queList.Count == (i + 1) && fen2 != -1)
                                    {
                                        // Only the last entry of queList takes the remainder, and
                                        // only when it has no preset score. For example, fen 14
                                        // and fen2 2 give it 16, so seven questions total 6 × 14 +
                                        // 16 = 100.
                                        queList[i].Questions_DefaultScore = fen + fen2;
                                    }
                                    else
                                    {
                                        queList[i].Questions_DefaultScore = fen;
                                    }
                                }
                                // The row's score is the question's score after the share-out;
                                // preset scores pass through unchanged.
                                dr["ExamDetail_Fen"] = queList[i].Questions_DefaultScore;
                                examDetail = new PRINOVIO_ExamDetail()
                                {
                                    ExamDetail_Id = dr["ExamDetail_Id"].ToString(),
                                    ExamDetail_Fen = int.Parse(dr["ExamDetail_Fen"] + "")
                                };
                                // Rows for the two group types still go into the bulk-copy table,
                                // but they stay out of examDetaillist and therefore out of the
                                // session list.
                                if (queList[i].Questions_QtId == "bb393b43-9162-5e6b-8ae7-33c8z12" || queList[i].Questions_QtId == "czp67a53-a774-40fa-8cfa-d21e9ca43czp")//分类的不加入试卷详细表
                                {

                                }
                                else
                                {

                                    examDetaillist.Add(examDetail);
                                }
                                form.Rows.Add(dr);
                                count++;
                            }
                            else
                            {
                                if (fen2 > 0 && (queList[i].Questions_QtId == "33404960-f317-4fdc-8d4b-ede53436afe3" || i == queList.Count - 1))
                                {
                                    fen += fen2;
                                    fen2 = -1;
                                }
                                if (pageType) queList[i].Questions_Answer = string.Empty;
                                queList[i].DeleteMark = 1;
                                queList[i].Questions_SourceToDate = DateTime.Now;
                                queList[i].Questions_SourceToMember = RequestSession.GetSessionUser().UserName + "";
                                queList[i].Questions_Id = CommonHelper.GetGuid;
                                if (queList[i].Questions_DefaultScore == 0)
                                {
                                    queList[i].Questions_DefaultScore = fen;
                                }
                                if (quedao.Add(queList[i]) < 1)
                                {
                                    Erroy(i, queList[i].Questions_FID, errorNums, queList);
                                    queList.RemoveAt(i);
                                }
                                else
                                {
                                    dr["ExamDetail_Id"] = CommonHelper.GetGuid;
                                    dr["ExamDetail_ExaminationId"] = epId;
                                    dr["ExamDetail_QuestionsId"] = queList[i].Questions_Id;
                                    dr["ExamDetail_SortCode"] = count;
                                    dr["ExamDetail_ExamType"] = queList[i].Questions_QtId;
                                    dr["DeleteMark"] = 1;
                                    dr["ExamDetail_Fen"] = queList[i].Questions_DefaultScore;
                                    examDetail = new PRINOVIO_ExamDetail()
                                    {
                                        ExamDetail_Id = dr["ExamDetail_Id"].ToString(),
                                        ExamDetail_Fen = int.Parse(dr["ExamDetail_Fen"].ToString())
                                    };
                                    examDetaillist.Add(examDetail);
                                    form.Rows.Add(dr);
                                    count++;
                                }
                            }
                        }

                    }



                    // The session keeps the new paper id and the detail ids with their scores.
                    // IRequiresSessionState on the class gives this handler access to Session.
                    context.Session["examId"] = epId;
                    context.Session["examDetail"] = examDetaillist;
                    // A failed bulk copy adds its localized message after a full-width comma; the
                    // paper and the questions already inserted remain.
                    if (!DataFactory.SqlDataBase().SqlBulkCopyImport(form)) errMsg = errMsg + "，" + LanguageHelper.GetKey("exam_creat_Excep", "");//试卷详细表生成异常；
                }
            }




            // The reply is always this JSON: msg holds the error text, which is empty on success,
            // emsg holds the failed positions, and epId holds the generated id, which is returned
            // even when no paper was created.
            string reVal = jss.Serialize(new { msg = errMsg, emsg = errorNums.ToString(), epId = epId });

            context.Response.Write(reVal);

            // Response.End stops the request right after the JSON, so nothing further is added to
            // the reply.
            context.Response.End();

        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Records a failed question's 1-based position in errorNums. With an empty fid it appends
        /// i + 1. Otherwise it looks for the entry whose Questions_Id equals fid and appends that
        /// entry's index + 1, unless errorNums already lists it.
        /// </summary>
        public void Erroy(int i, string fid, StringBuilder errorNums, IList<PRINOVIO_Questions> list)
        {
            if (fid != "")
            {//目标
                for (int j = 0; j < list.Count; j++)
                {//源
                    if (fid == list[j].Questions_Id)
                    {
                        bool flag = true;
                        bool flag1 = true;
                        if (errorNums.ToString() != "")
                        {
                            flag1 = false;
                            // Splitting "3," yields "3" and an empty entry. Only an exact match
                            // with j + 1 stops the append, so a parent at index 2 is not listed
                            // twice.
                            string[] list2 = errorNums.ToString().Split(',');
                            for (int k = 0; k < list2.Length; k++)
                            {
                                if (list2[k] == (j + 1).ToString() && flag)
                                {
                                    flag = false;
                                }
                            }
                            if (flag)
                            {
                                errorNums.AppendFormat("{0},", j + 1);
                            }

                        }
                        else
                        {
                            if (flag1)
                            {
                                flag = false;
                                errorNums.AppendFormat("{0},", j + 1);
                            }
                        }
                    }
                }
            }
            else
            {
                errorNums.AppendFormat("{0},", i + 1);
            }

        }
    }
}
