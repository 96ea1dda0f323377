/*
 * Builds one exam sheet per attempt. ProcessRequest loads the exam named by ExamKey and creates an
 * XML file named after a new result key. It fills that file with question nodes and then stores a
 * result row that points at the file. Questions come from one of two places: the rule-based draw
 * inside ProcessRequest, which applies tag rules for non-repeating, fixed and proportioned
 * questions, or NotSuiji, which draws each configured type plainly. Both hand every drawn batch to
 * suijishiti.Createsjst, which expands composite questions and places points lost to integer
 * division. The response carries the result key on success; -1, -2 and -3 mark failures.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;

using RM.Common.DotNetData;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetRedis;
using RM.Common.DotNetFile;
using RM.Common.DotNetConfig;

/// <summary>
/// Holds the score-spreading step that both question-drawing paths of CreateExam share.
/// </summary>
public static class suijishiti {
    
              /// <summary>
              /// Returns a new list with every question of queList and shifts points between them.
              /// When zongheti is true, the children of its top-level questions are added too, and
              /// they are also appended to queList itself, so the caller's list grows. defaultScore
              /// is split among each head's children, and remainder is added to at most one
              /// question. Example: three plain questions, remainder 2 and zongheti false come back
              /// as the same three, with the last 2 points higher unless its type is excluded
              /// below.
              /// </summary>
              public static List<PRINOVIO_Questions> Createsjst(bool zongheti, IList<PRINOVIO_Questions> queList, int defaultScore, int remainder)
    {
        List<PRINOVIO_Questions> sjList = new List<PRINOVIO_Questions>();
      
        if (zongheti)
        {
            List<PRINOVIO_Questions> ztList = new List<PRINOVIO_Questions>();
            // Only questions without a parent (Questions_FID empty or "0") are treated as
            // composite heads.
            foreach (var questionse in queList.Where(p=>(string.IsNullOrEmpty(p.Questions_FID)||p.Questions_FID=="0")))
            {
                // A head with no sub-questions adds nothing and keeps its own score.
                IList<PRINOVIO_Questions> silist =new ADOTKS_Questions().GetByFid(questionse.Questions_Id);
                int remainder1 = 0;
                int defaultScore1 = 0;
                // Integer split of the head's points, with the leftover kept in remainder1: 10
                // points over 3 children gives 3 each and remainder1 1.
                if (silist.Count != 0)
                    defaultScore1 = defaultScore / silist.Count;
                if (silist.Count != 0 && defaultScore % silist.Count != 0)
                {
                    remainder1 += defaultScore % silist.Count;
                }
                if (silist != null && silist.Count > 0)
                {
                    // The head is set to 0 once its children carry the points, so the points are
                    // not counted twice.
                    questionse.Questions_DefaultScore = 0;
                    foreach (var questions in silist)
                    {
                        PRINOVIO_Questions que = questions;
                        que.Questions_DefaultScore = defaultScore1;
                        // A child that arrives without its question type gets it loaded by
                        // Questions_QtId.
                        if(que.PRINOVIO_QuestionTypes==null)
                        {
                            que.PRINOVIO_QuestionTypes = new ADOTKS_QuestionTypes().GetByKey(que.Questions_QtId);
                        }
                        ztList.Add(que);
                    }
                }
                // The leftover goes to the child added last, so the 10-point example ends as 3, 3
                // and 4.
                if (remainder1 != 0 && ztList != null) //余下的加到最后
                {
                    ztList[ztList.Count-1].Questions_DefaultScore += remainder1;
                }
            }
           
            // Children are appended after all heads, so they follow the original questions in the
            // returned list.
            foreach (var ll in ztList)
            {
                queList.Add(ll);
            }
        }
       
        // The caller's leftover goes to one question here and is then zeroed.
        if (remainder != 0)
        {
            PRINOVIO_Questions tkss = queList[queList.Count - 1];
            // Questions of these two types do not take the leftover; they are the same ids
            // NotSuiji uses for its cases 7 and 8.
            if (tkss.Questions_QtId != "bb393b43-9162-5e6b-8ae7-33c8z12" && tkss.Questions_QtId != "czp67a53-a774-40fa-8cfa-d21e9ca43czp")
            {
                tkss.Questions_DefaultScore += remainder;
                queList[queList.Count - 1] = tkss;
                remainder = 0;
            }
            else
            {
                // Otherwise the first question from the start whose type is not excluded takes it;
                // if every question is excluded, the leftover is dropped.
                foreach (var questions in queList)
                {
                    PRINOVIO_Questions que = questions;
                    if (que.Questions_QtId != "bb393b43-9162-5e6b-8ae7-33c8z12" && que.Questions_QtId != "czp67a53-a774-40fa-8cfa-d21e9ca43czp")
                    {
                        que.Questions_DefaultScore += remainder;
                        remainder = 0;
                        break;
                    }
                }
            }
        }
        sjList.AddRange(queList);
        return sjList;
    }
       
}

 

namespace GARMEREL.Web.Training.Exam
{
    /// <summary>
    /// CreateExam 的摘要说明
    /// </summary>
    public class CreateExam : IHttpHandler, IRequiresSessionState
    {
        
        /// <summary>
        /// Because IsReusable is false, each request gets its own fresh copy of these data-access
        /// helpers.
        /// </summary>
        private ADOTKS_ExaminationPaper adoExam = new ADOTKS_ExaminationPaper();
        private ADOTKS_Result adoResult = new ADOTKS_Result();
        private Templates temp = new Templates();

        /// <summary>
        /// Cache that is seeded and invalidated after the result row is saved.
        /// </summary>
        private HashOperator adoredis = new HashOperator();
        /// <summary>
        /// Reads the session user on every access; IRequiresSessionState makes the session
        /// available to this handler.
        /// </summary>
        private SessionUser user { get { return RequestSession.GetSessionUser(); } }
        /// <summary>
        /// Order: load the exam, write the XML root, add question nodes, then insert the result row
        /// and answer with its key. Response.End aborts the request in ASP.NET, so nothing after an
        /// early Response.End runs.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            string examkey = context.Request["ExamKey"];
            PRINOVIO_ExaminationPaper exam = adoExam.GetByKey(examkey);

            // An unknown ExamKey stops here, before any file or row is created.
            if (exam == null)
            {
                context.Response.Write("-1");
                return;
            }

            Hashtable rootHash = new Hashtable();
            rootHash.Add("owner", user.UserId);
            rootHash.Add("createDate", DateTime.Now.ToString());
            rootHash.Add("startDate", DateTime.Now);
            rootHash.Add("endDate", "");
            rootHash.Add("overplusDate", exam.Examination_QuestionDate);
            rootHash.Add("examKey", exam.Examination_EpId);
            rootHash.Add("sumCount", exam.Examination_QuestionCount);

            // resultKey names both the XML file and the result row, which ties the sheet to the
            // attempt.
            string resultKey = CommonHelper.GetGuid;
            string ExamXmlPath = context.Server.MapPath("~/Resources/ExamXml");
            // The existence check uses the mapped physical path, while CreateDir receives the
            // site-relative path.
            if (!DirFileHelper.IsExistDirectory(ExamXmlPath))
            {
                try
                {
                    DirFileHelper.CreateDir("/Resources/ExamXml");
                }
                catch
                {
                    // If the folder cannot be created, the request ends with this message.
                    context.Response.Write("权限去哪了？");
                    context.Response.End();

                }
            }
            //根据考试信息创建XML试题库
            if (!XMLHelper.CreateExamlXml(string.Format(context.Server.MapPath("~/Resources/ExamXml/{0}.xml"), resultKey), "Exam", rootHash))
            {
                // -1 here means the sheet file could not be created; no result row is added.
                context.Response.Write("-1");
                context.Response.End();
                return;
            }
            // Questions are drawn only when Examination_IsRandom is 1. For any other value, the
            // sheet keeps just its root and the result row is still added.
            if (exam.Examination_IsRandom == 1)
            {
                // Set_IsOpen 0 on this setting record selects the rule-based draw; any other value
                // falls back to NotSuiji.
                PRINOVIO_LearnToSet learn = new ADOTKS_LearnToSet().GetByKey("suijichutiguizeshezhi");
                if (learn.Set_IsOpen == 0)
                {
                    string style = "";
                    string scale = "";
                    string not_repeat = "";
                    string isAppear = "";
                    string fixation = "";
                    string fixrelation = "";
                    int fixationvlaue = 0;
                    bool zhrewrite = false;
                    // Each rule overwrites the previous values, so only the last rule returned for
                    // the exam takes effect; null fields become empty strings.
                    IList listEER = new ADOTKS_ExamRandomRule().GetListByExam(exam.Examination_EpId);
                    if (listEER != null && listEER.Count > 0)
                    {
                        foreach (PRINOVIO_ExamRandomRule re in listEER)
                        {
                            style = re.ExamRandomRule_Scale ?? "";
                            scale = re.ExamRandomRule_ScaleValue ?? "";
                            fixation = re.ExamRandomRule_Fixation ?? "";
                            fixrelation = re.ExamRandomRule_FixRelation ?? "";
                            fixationvlaue = Convert.ToInt32(re.ExamRandomRule_FixationValue);
                            not_repeat = re.ExamRandomRule_Norepeat ?? "";
                            isAppear = re.ExamRandomRule_IsAppear ?? "";
                        }
                        // A rule with no tag settings behaves like no rule; fixationvlaue alone
                        // does not select the rule path.
                        if ((style == "") && (scale == "")
                            && (fixation == "") && (fixrelation == "")
                            && (not_repeat == "") && (isAppear == ""))
                        {
                            NotSuiji(exam, context, resultKey);
                        }
                        else
                        {
                             //本次考试所有题型
                            IList examTypelist = ADOTKS_ExamRandom.GetListByExam(exam.Examination_EpId);
                            List<PRINOVIO_Questions> queList = new List<PRINOVIO_Questions>();                            
                               
                            
                            string type_id = "";
                            int i_type = 1;
                            int sumscore = 0;
                            int sumnumber = 0;
                            //计算所有所需的题数和总分数
                            foreach (PRINOVIO_ExamRandom t1 in examTypelist)
                            {
                                // Builds a quoted, comma-separated list of the type ids and totals
                                // points and question counts. Example: type A (60 points, 20
                                // questions) and type B (40 points, 10 questions) give 'A','B',
                                // sumscore 100 and sumnumber 30.
                                if (i_type == 1)
                                {
                                    type_id += "'" + t1.ExamRandom_TypeId + "'";
                                }
                                else
                                {
                                    type_id += ",'" + t1.ExamRandom_TypeId + "'";
                                }
                                sumscore += t1.ExamRandom_Proportion;
                                sumnumber += t1.ExamRandom_QueCount;
                                i_type++;

                            }
                            //所有知识点共有
                            string strpoint =" and questions_referencepoint in(" + type_id + ")";                         
                            // pid collects quoted ids of chosen questions for not-in filters; it
                            // starts as '' so the list is never empty.
                            string pid = "''";
                            // These two counters hold the points and questions taken by the tag
                            // rules before the per-type draw.
                            int rewriteD = 0;//避免重写的分数之和
                            int rewriteNU = 0;       //避免重写的题数

                            // This average is used for tag-rule questions whose stored score is 0.
                            // The example gives 3. sumnumber must not be 0, or the division
                            // throws.
                            int bjscore = sumscore / sumnumber;//每道题目的平均分
                          
                            // zhrewrite is set again before each later use, so isAppear only
                            // controls whether the tag filter below is added.
                            if (isAppear != null && isAppear.Length > 0)//如果要选择超纲的题目，就不加条件了
                            {
                                zhrewrite = true;
                            }
                            else
                            {
                                strpoint += " and Questions_Tags not like '%超纲%'";
                            }
                            
                            // qa keeps the points lost by the division (100 over 30 leaves 10);
                            // only the first successful non-repeat draw receives it.
                            int qa = 0;//产生公差，避免不能整除
                            if (sumscore % sumnumber != 0)
                                qa += sumscore % sumnumber;//余的分数
                           //特殊的题目不重复
                            string TeN = "";
                            string TeR = "";
                            if (not_repeat != null && not_repeat.ToString() != "")
                            {
                                // not_repeat is a comma-separated tag list; one random question is
                                // drawn for each tag.
                                string[] NRArr = not_repeat.Split(',');
                                for (int i = 0; i < NRArr.Length; i++)
                                {
                                    string pp = " and Questions_Tags like '%" + NRArr[i] + "%'"
                                            + "  and Questions_Id not in(" + pid + ")";
                                    // TeN gathers an exclusion for every tag, and the fixed and
                                    // per-type draws use it. TeR gathers only the earlier tags.
                                    // With tags X,Y, the draw for Y skips X-tagged questions,
                                    // while the draw for X has no tag exclusion.
                                    TeN += " and Questions_Tags not like '%" + NRArr[i] + "%' ";//特殊的题
                                    if (i != 0)
                                    {
                                        TeR += " and Questions_Tags not like '%" + NRArr[i - 1] + "%' ";
                                    }
                                    IList<PRINOVIO_Questions> listss = (IList<PRINOVIO_Questions>)ADOTKS_Questions.GetQuestionsByRandom(strpoint + pp + TeR, 1);
                                  
                                    // A tag with no matching question is skipped and adds nothing
                                    // to the totals.
                                    if (listss == null || listss.Count < 1)
                                    {
                                        continue;
                                    }
                                    int scoredd = 0;
                                    string id = "";
                                    string qtid = "";
                                    int randss = 0;

                                    foreach (var questions in listss)
                                    {
                                        scoredd = System.Convert.ToInt32(questions.Questions_DefaultScore.ToString());
                                        
                                        id = questions.Questions_Id.ToString();
                                        qtid = Convert.ToString(questions.Questions_QtId);
                                    }
                                    zhrewrite = true;
                                    // A stored score of 0 is replaced by the average bjscore.
                                    if (scoredd == 0)
                                    {
                                        randss = bjscore;
                                    }
                                    else
                                    {
                                        randss = scoredd;
                                    }

                                    // zhrewrite stays true only when the type is one of the six
                                    // ids that NotSuiji lists for its cases 1 to 6.
                                    if (qtid != "ae393b43-9163-4c1a-8ae7-33c8c3b19271" && qtid != "9fa3b2b4-c5e5-400a-99a4-2033c00ac776" && qtid != "33404960-f317-4fdc-8d4b-ede53436afe3" && qtid != "50367a53-a774-40fa-8cfa-d21e9ca43b9e" && qtid != "bb393b43-9162-5e6b-8ae7-33c8z3b19221"
                                        && qtid != "ae393b43-9163-4c1a-8ae7-33c8c3b12"
                                        )
                                    {
                                        zhrewrite = false;
                                    }
                                    rewriteD += randss;
                                    rewriteNU += 1;
                                    if (id != null || id != "")
                                    {
                                        // The id is added to pid so that later draws cannot pick
                                        // it again.
                                        pid = pid + ",'" + id + "'";
                                    }

                                  
                                    // qa is cleared after this call so the leftover is placed only
                                    // once.
                                    queList.AddRange(suijishiti.Createsjst(zhrewrite, listss, randss, qa));
                                    qa = 0;
                                }
                            }

                            //特殊题型的条件
                            string tsparameter = TeN + "  and Questions_Id not in(" + pid + ")";

                            // renzhe is filled below with exclusions so that fixed-tag questions
                            // stay out of the per-type draw.
                            string renzhe = "";
                            int temp_number3 = 0;
                            int temp_socre3 = 0;
                            IList<PRINOVIO_Questions> temp_list3 = null;

                            if (fixation != null && fixation != "")//需要设定的
                            {
                                // Every listed tag is AND-ed, so a fixed question must carry all
                                // of them, while renzhe drops questions carrying any one of them.
                                if (fixation.Contains(','))
                                {
                                    string[] fixationarr = fixation.Split(',');
                                    for (int i = 0; i < fixationarr.Length; i++)
                                    {
                                        tsparameter += " and Questions_Tags like '%" + fixationarr[i] + "%'";
                                        renzhe += " and Questions_Tags not like '%" + fixationarr[i] + "%'";//非设定的特殊题型
                                    }
                                }
                                else
                                {
                                    tsparameter += " and Questions_Tags like '%" + fixation + "%'";
                                    renzhe += " and Questions_Tags not like '%" + fixation + "%'";//非设定的特殊题型
                                }
                                // The draw asks for one more than fixationvlaue for > and >=, and
                                // one fewer for any other relation: a value of 3 asks for 4 or 2.
                                if (fixrelation == ">" || fixrelation == ">=")
                                {
                                    temp_list3 = (IList<PRINOVIO_Questions>)ADOTKS_Questions.GetQuestionsByRandom1(tsparameter, fixationvlaue + 1);

                                }
                                else
                                {
                                    temp_list3 = (IList<PRINOVIO_Questions>)ADOTKS_Questions.GetQuestionsByRandom1(tsparameter, fixationvlaue - 1);

                                }


                                int temp_sum3 = 0;
                                // Each fixed question goes into pid, is scored by its own default
                                // or by bjscore when that is 0, and is passed alone to Createsjst.
                                for (int i = 0; i < temp_list3.Count; i++)
                                {
                                    PRINOVIO_Questions tkss3 = temp_list3[i];
                                    pid = pid + ",'" + tkss3.Questions_Id + "'";
                                    if (tkss3.Questions_DefaultScore.ToString() != "0")
                                    {
                                        temp_sum3 = Convert.ToInt32(tkss3.Questions_DefaultScore.ToString());
                                    }
                                    else
                                    {
                                        temp_sum3 = bjscore;
                                    }
                                    zhrewrite = true;
                                    if (tkss3.Questions_QtId != "ae393b43-9163-4c1a-8ae7-33c8c3b19271" && tkss3.Questions_QtId != "9fa3b2b4-c5e5-400a-99a4-2033c00ac776" && tkss3.Questions_QtId != "33404960-f317-4fdc-8d4b-ede53436afe3" && tkss3.Questions_QtId != "50367a53-a774-40fa-8cfa-d21e9ca43b9e" && tkss3.Questions_QtId != "bb393b43-9162-5e6b-8ae7-33c8z3b19221"
                                        && tkss3.Questions_QtId != "ae393b43-9163-4c1a-8ae7-33c8c3b12"
                                        )
                                    {
                                        zhrewrite = false;
                                    }
                                    rewriteD += temp_sum3;
                                    queList.AddRange(suijishiti.Createsjst(zhrewrite, new List<PRINOVIO_Questions> { tkss3 }, temp_sum3, temp_sum3));
                                }
                                // Example: 30 questions minus 1 non-repeat and 4 fixed questions
                                // leaves temp_number3 at 25.
                                rewriteNU += temp_list3.Count;
                                temp_number3 = sumnumber - rewriteNU;
                                temp_socre3 = sumscore - rewriteD;


                            }
                            else
                            {
                                temp_number3 = sumnumber - rewriteNU;
                                temp_socre3 = sumscore - rewriteD;
                            }
                            PRINOVIO_ExamRandom temp_exanran=null;
                            // idpid freezes the tag-rule ids; pid is not extended after this
                            // point, so every type excludes the same set.
                            string idpid = pid;
                            foreach (object aaa2 in examTypelist)
                            {

                                temp_exanran = (PRINOVIO_ExamRandom)aaa2; 
                                int qb = 0, temp_number2 = 0, temp_socre2 = 0;

                                string strcontain = "  and Questions_Id not in(" + idpid + ") and questions_referencepoint='" + temp_exanran.ExamRandom_TypeId + "'"+TeN+renzhe;
                                IList<PRINOVIO_Questions> queslist = (IList<PRINOVIO_Questions>)ADOTKS_Questions.GetQuestionsByRandomType(temp_exanran.ExamRandom_QueCount, strcontain + strpoint);
                                //知识点可以出现的的题目，知识单点、知识多点去出现的题目id
                                IList<PRINOVIO_Questions> temp_list = (IList<PRINOVIO_Questions>)ADOTKS_Questions.GetQuestionsByRandomType(100, " and Questions_Id in (" + pid + ") and questions_referencepoint='" + temp_exanran.ExamRandom_TypeId + "'");
                                // Tag-rule questions already chosen for this type (up to 100) are
                                // taken off its quota, and a zero score counts as bjscore.
                                if (temp_list != null && temp_list.Count > 0)     //temp_list出现题目个数，temp_number2可供使用的题目个数
                                {
                                    foreach (PRINOVIO_Questions t2 in temp_list)
                                    {
                                        if (t2.Questions_DefaultScore != 0)
                                        {
                                            temp_socre2 += Convert.ToInt32(t2.Questions_DefaultScore);
                                        }
                                        else
                                        {
                                            temp_socre2 += bjscore;
                                        }
                                        temp_number2 += 1;
                                    }
                                }
                                //去掉已经定下来有重复的知识点
                                if ((temp_exanran.ExamRandom_QueCount - temp_number2) != 0 && (temp_exanran.ExamRandom_Proportion - temp_socre2) % (temp_exanran.ExamRandom_QueCount - temp_number2) != 0)
                                    qb += (temp_exanran.ExamRandom_Proportion - temp_socre2) % (temp_exanran.ExamRandom_QueCount - temp_number2);
                                // sorr is the share of the remaining points over the full
                                // QueCount, while qb keeps the remainder over the count still to
                                // draw. Example: Proportion 25, QueCount 10 and nothing chosen
                                // give sorr 2 and qb 5.
                                int sorr = (temp_exanran.ExamRandom_Proportion - temp_socre2) / temp_exanran.ExamRandom_QueCount;

                                
                                // Keeps only top-level questions. For any ExamRandom_Lv other than
                                // 4 the level must match; with 4, any level is allowed and a null
                                // parent also counts.
                                string strwhere = " and questions_referencepoint='" + temp_exanran.ExamRandom_TypeId + "' and Questions_Id not in(" + idpid + ") ";
                                

                                if (temp_exanran.ExamRandom_Lv != 4)//章和节 3及以下   
                                    strwhere += "and (Questions_FID=''or Questions_FID='0') and Questions_Level=" + temp_exanran.ExamRandom_Lv;
                                else
                                    strwhere += "and (Questions_FID=''or Questions_FID='0' or Questions_FID is null) ";
                                
                               
                                zhrewrite = false;

                                StringBuilder bs = new StringBuilder();
                                
                                // With both set, bs adds an id subquery that mixes two tag groups.
                                // style needs a ':' and scale must start with a non-zero integer,
                                // or this block throws.
                                if (style != null && scale != null)
                                {
                                    if (style.Length > 0 && scale.Length > 0)
                                    {
                                        string[] so = style.Split(':');
                                        string[] sc = scale.Split(':');
                                        int scalenumber = 0;
                                        int styles = 0;
                                        //试题内容比例
                                        scalenumber = (temp_exanran.ExamRandom_QueCount - temp_number3) / System.Convert.ToInt32(sc[0]);
                                        // Example: QueCount 10, temp_number3 0 and scale starting
                                        // with 5 give scalenumber 2 and styles 8.
                                        styles = temp_exanran.ExamRandom_QueCount - temp_number3 - scalenumber;
                                        // The second pick excludes so[0] questions so the groups
                                        // do not overlap, and NEWID ordering randomises both.
                                        bs.AppendFormat(@"and Questions_Id in 
                                                (
                                                SELECT TOP {0} [Questions_Id] FROM PRINOVIO_Questions WHERE deletemark=1 and Questions_Tags like '%{1}%' ORDER BY NEWID()
                                                union 
                                                SELECT TOP {2} [Questions_Id] FROM PRINOVIO_Questions WHERE deletemark=1 and Questions_Tags like '%{3}%' and Questions_Tags not like '%{1}%' ORDER BY NEWID()
                                                )", scalenumber, so[0], styles, so[1]); 
                                    }
                                }
                                
                                
                                // Asks for QueCount minus the questions this type already got,
                                // with sorr passed as the score.
                                IList<PRINOVIO_Questions> questimelist = (IList<PRINOVIO_Questions>)ADOTKS_Questions.GetQuestionsByRandom(temp_exanran.ExamRandom_TypeId, temp_exanran.ExamRandom_QueCount - temp_number2, sorr, strwhere + renzhe + TeN,bs.ToString());
                                //查询失败(也就是没有该知识点)
                                if (questimelist == null || questimelist.Count < 1)
                                {

                                    // The loop continues after writing -3, so the body can hold -3
                                    // in front of the final result key.
                                    context.Response.Write(-3);
                                    continue;
                                }
                                
                                // Sorting reads PRINOVIO_QuestionTypes, so every drawn question
                                // needs it loaded.
                                questimelist = questimelist.OrderBy(p=>p.PRINOVIO_QuestionTypes.QuestionTypes_SortCode).ToList();
                                queList.AddRange(suijishiti.Createsjst(zhrewrite, questimelist, sorr, qb));
                            }

                            // Numbering starts at 1 in list order: non-repeat questions first,
                            // then fixed ones, then the per-type batches.
                            int QueIndex1 = 0;
                            foreach (PRINOVIO_Questions questions in queList)
                            {

                                QueIndex1 += 1;
                                Hashtable queHash = new Hashtable();
                                queHash.Add("queKey", questions.Questions_Id);
                                queHash.Add("overplusDate", string.Format("{0}:00", exam.Examination_QuestionDate));
                                queHash.Add("answerData", string.Empty); //设为空，是为了给考生留退出系统缓冲自己思路的机会
                                queHash.Add("randomScore", questions.Questions_DefaultScore);
                                queHash.Add("resultData", questions.Questions_Answer);
                                queHash.Add("resultDataqueNum", QueIndex1);
                                // overplusDate appends ":00" to the exam value, so 90 becomes
                                // "90:00"; the XPath selects by the same queKey.
                                string cc = XMLHelper.SetXmlNode(context.Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", resultKey)), "Quesion", queHash, string.Empty, string.Format("/Exam/Quesion[@queKey='{0}']",questions.Questions_Id));

                            }
                        }
                    }
                    else
                    {
                        NotSuiji(exam, context, resultKey);
                    }
                }
                else
                {
                    NotSuiji(exam, context, resultKey);
                }
            }
           
            // The row reuses resultKey as its id and stores the sheet file name; an empty EPKey
            // becomes null.
            PRINOVIO_Result result = new PRINOVIO_Result()
            {
                Result_ExamPlanId = string.IsNullOrEmpty(context.Request["EPKey"])?null: context.Request["EPKey"],
                DeleteMark = 1,
                Result_State = 1,
                Result_CreateDate = DateTime.Now,
                Result_Id = resultKey,
                Result_ExamId = examkey,
                Result_SumScore = 0,
                Result_FilePath = string.Format("{0}.xml", resultKey),
                Result_ResultToMember = user.UserId.ToString(),
                Result_ToUserName = user.UserName.ToString()
            };

            if (adoResult.Add(result) < 1)
            {
                context.Response.Write("-2");
            }
            else
            {
                List<PRINOVIO_Result> lresutl = new List<PRINOVIO_Result>();
                lresutl.Add(result);
                // Seeds the by-key cache with a one-item list, passing 300 as the last argument.
                adoredis.Set<IList>("ADOTKS_ResultGetByKey" + resultKey, "ADOTKS_ResultGetByKey" + resultKey, lresutl, 300);
                // Removes the cached last-result entry, whose key joins the exam key and the user
                // id.
                adoredis.Remove("ADOTKS_ResultGetLastResultByExamId" + examkey + user.UserId);
                context.Response.Write(resultKey);
            }
            context.Response.End();
        }
        //非随机出题
        public void NotSuiji(PRINOVIO_ExaminationPaper exam, HttpContext context, string resultKey) {
            // Draws each configured type without tag rules, splitting its points evenly over its
            // count, and then writes the nodes. The first type that yields no questions writes -3
            // and ends the request, so no node and no result row is written.
            IList listvv = ADOTKS_ExamRandom.GetListByExam(exam.Examination_EpId);
            List<PRINOVIO_Questions> queList = new List<PRINOVIO_Questions>();
            int qa = 0;
            foreach (PRINOVIO_ExamRandom type in listvv)
            {
                // qa holds only this type's leftover because it is cleared after each call.
                // Proportion 20 and QueCount 6 give bjscore 3 and qa 2, so 3×6+2 = 20. A QueCount
                // of 0 makes the division throw.
                if (type.ExamRandom_Proportion % type.ExamRandom_QueCount != 0)
                    qa += type.ExamRandom_Proportion % type.ExamRandom_QueCount;

                int bjscore = type.ExamRandom_Proportion / type.ExamRandom_QueCount;
                string strpoint = " and questions_referencepoint='" + type.ExamRandom_TypeId + "'";
                // Only questions without a parent are drawn; Lv 4 allows any level, and other
                // values require that level.
                if (type.ExamRandom_Lv != 4)
                    strpoint += "and (Questions_FID is null or Questions_FID=''or Questions_FID='0') and Questions_Level=" + type.ExamRandom_Lv;
                else
                    strpoint += "and (Questions_FID is null or Questions_FID='' or Questions_FID='0') ";
                bool zhrewrite = false;
                // Cases 7, 8 and any unknown value set zhrewrite so that composite questions are
                // expanded; an unknown value adds no type filter.
                switch (type.ExamRandom_QtId)
                {
                    case 1://填空题
                        strpoint += " and Questions_QtId='ae393b43-9163-4c1a-8ae7-33c8c3b19271' ";
                        break;
                    case 2://判断题
                        strpoint += " and Questions_QtId='9fa3b2b4-c5e5-400a-99a4-2033c00ac776'";
                        break;
                    case 3://问答题
                        strpoint += " and Questions_QtId='33404960-f317-4fdc-8d4b-ede53436afe3'";
                        break;
                    case 4://单选题
                        strpoint += " and Questions_QtId='50367a53-a774-40fa-8cfa-d21e9ca43b9e'";
                        break;
                    case 5://多选题
                        strpoint += " and Questions_QtId='bb393b43-9162-5e6b-8ae7-33c8z3b19221'";
                        break;
                    case 6://选词填空
                        strpoint += " and Questions_QtId='ae393b43-9163-4c1a-8ae7-33c8c3b12'";
                        break;
                    case 7://阅读理解B
                        strpoint += " and Questions_QtId='bb393b43-9162-5e6b-8ae7-33c8z12' ";
                        zhrewrite = true;
                        break;
                    case 8://完型
                        strpoint += " and Questions_QtId='czp67a53-a774-40fa-8cfa-d21e9ca43czp' ";
                        zhrewrite = true;
                        break;
                    case 9://综合题
                        strpoint += " and Questions_QtId='67aczp53-a774-40fa-8cfa-d21e9cczpa43' ";
                        break;
                    default:
                        zhrewrite = true;
                        break;
                }


                IList<PRINOVIO_Questions> qlist = (IList<PRINOVIO_Questions>)ADOTKS_Questions.GetQuestionsByRandom(type.ExamRandom_TypeId, type.ExamRandom_QueCount, bjscore, strpoint);

                if (qlist == null || qlist.Count < 1)
                {
                    context.Response.Write(-3);
                    context.Response.End();
                    return;
                }

                queList.AddRange(suijishiti.Createsjst(zhrewrite, qlist, bjscore, qa));
                qa = 0;
            }
            // Same node layout and numbering as the rule-based path.
            int QueIndex = 0;
            foreach (PRINOVIO_Questions questions in queList)
            {

                QueIndex += 1;
                Hashtable queHash = new Hashtable();
                queHash.Add("queKey", questions.Questions_Id);
                queHash.Add("overplusDate", string.Format("{0}:00", exam.Examination_QuestionDate));
                queHash.Add("answerData", string.Empty); //设为空，是为了给考生留退出系统缓冲自己思路的机会
                queHash.Add("randomScore", questions.Questions_DefaultScore);
                queHash.Add("resultData", questions.Questions_Answer);
                queHash.Add("resultDataqueNum", QueIndex);
                string cc = XMLHelper.SetXmlNode(context.Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", resultKey)), "Quesion", queHash, string.Empty, string.Format("/Exam/Quesion[@queKey='{0}']", questions.Questions_Id));

            }
        }


        /// <summary>
        /// false makes ASP.NET create a new handler per request, so the helper fields are never
        /// shared.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
