/*
 * Builds the practice-exam markup for the paper named by the EKey request value, after sending
 * anyone without a session user back to the index page. For a fixed paper it loads the stored exam
 * details and renders each top-level question. For a random paper it reads the paper's random-draw
 * settings, draws questions for each setting, wraps them as exam details and renders the top-level
 * ones. All output goes into the public examHtml builder, and one counter is passed by reference
 * through every render call.
 */
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Exam
{
    public partial class Practise : System.Web.UI.Page
    {
        /// <summary>
        /// Exam-detail data access; only the fixed-paper branch uses it, to load a paper's stored
        /// questions.
        /// </summary>
        ADOTKS_ExamDetail adoDetail = new ADOTKS_ExamDetail();
        /// <summary>
        /// Receives the markup of every rendered question in render order; DataBindPage only
        /// appends, so an early return leaves whatever was already added.
        /// </summary>
        public System.Text.StringBuilder examHtml=new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            // With no session user, the session is dropped and the browser is sent to the index
            // page with the current script URL as url. Only a signed-in user reaches DataBindPage.
            if (RequestSession.GetSessionUser() == null)
            {
                Session.Abandon();
                Session.Clear();
                Response.Redirect("/Index.htm?url=" + RM.Common.DotNetCode.RequestHelper.GetScriptUrl);
            }
            else
                DataBindPage(Request["EKey"]);
        }

        private void DataBindPage(string examId)
        {
            // A missing exam key shows the error alert and renders nothing.
            if (string.IsNullOrEmpty(examId))
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("ChapterList_ymxxbzq",""));
                return;
            }
            PRINOVIO_ExaminationPaper ep = new ADOTKS_ExaminationPaper().GetByKey(examId);
            // i is passed by ref to every GetQuesionHtml call, so its value carries over from one
            // question to the next instead of restarting.
            int i = 1;//大题序号
            // Any value other than 1 is treated as a fixed paper.
            if (ep.Examination_IsRandom != 1)//非随机
            {
                List<PRINOVIO_ExamDetail> detaillist = adoDetail.GetQuestionsByExamId(examId);
                if (detaillist == null || detaillist.Count < 1)
                {
                    ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("ChapterList_ymxxbzq", ""));
                    return ;
                }
                // Top-level questions are those whose FID is "0", empty or null; the full
                // detaillist is still passed with each call. Label is index + 1, so the first is
                // "1".
                IList<PRINOVIO_ExamDetail> Supidlist = detaillist.Where(p => p.PRINOVIO_Questions.Questions_FID=="0"||p.PRINOVIO_Questions.Questions_FID==""||p.PRINOVIO_Questions.Questions_FID==null ).ToList();
                for (int index = 0; index < Supidlist.Count; index++)
                {
                    examHtml.Append(QuesionHtml2.GetQuesionHtml(Supidlist[index], (index + 1).ToString(), detaillist, null, ref i));
                }
            }
            else//随机
            {
                // Restarts the shared counter for the random branch.
                i = 1;
                List<PRINOVIO_Questions> rewid = new List<PRINOVIO_Questions>();
                var list = ADOTKS_ExamRandom.GetListByExam(ep.Examination_EpId);//获取随机参数
                int jd = 0; List<PRINOVIO_ExamDetail> detaillist = new List<PRINOVIO_ExamDetail>();
                string sql;
                foreach (PRINOVIO_ExamRandom m in list)
                {
                    // jd sums the remainders of Proportion / QueCount across all settings seen so
                    // far. Example: Proportion 10, QueCount 3 adds 1 to jd and gives scode 3.
                    if (m.ExamRandom_Proportion % m.ExamRandom_QueCount != 0)//判断总题除随机题,取得所有题型的剩余题总和，方便抽取分数更高的题
                        jd += m.ExamRandom_Proportion % m.ExamRandom_QueCount;
                    int scode = m.ExamRandom_Proportion / m.ExamRandom_QueCount;//同种题型每道题分数
                    // Limits the draw to questions used by any paper with deletemark=1 whose exam
                    // type equals this setting's type id; single quotes in the id are doubled.
                    sql = " and Questions_Id in(select ExamDetail_QuestionsId from PRINOVIO_ExamDetail where ExamDetail_ExaminationId in(select Examination_EpId from PRINOVIO_ExaminationPaper where deletemark=1 and Examination_ExamType='" + m.ExamRandom_TypeId.ToString().Replace("'", "''") + "') )";
                    // Level 4 drops the level filter; both branches keep only questions whose FID
                    // is '' or '0'.
                    if (m.ExamRandom_Lv != 4)//抽取的题目难度
                    {
                        sql += "and (Questions_FID=''or Questions_FID='0') and Questions_Level=" + m.ExamRandom_Lv;
                    }
                    else
                    {
                        sql += "and (Questions_FID=''or Questions_FID='0') ";
                    }
                    // isOpen becomes true only for cases 7, 8 and unknown type codes, and is
                    // handed to Createsjst.
                    bool isOpen = false;//是否开放回答
                    switch (m.ExamRandom_QtId)//题型
                    {
                        case 1: sql += " and Questions_QtId='ae393b43-9163-4c1a-8ae7-33c8c3b19271' "; break;//单选
                        case 2: sql += " and Questions_QtId='9fa3b2b4-c5e5-400a-99a4-2033c00ac776'"; break;//多选
                        case 3: sql += " and Questions_QtId='33404960-f317-4fdc-8d4b-ede53436afe3'"; break;//判断
                        case 4: sql += " and Questions_QtId='50367a53-a774-40fa-8cfa-d21e9ca43b9e'"; break;//对错
                        case 5: sql += " and Questions_QtId='bb393b43-9162-5e6b-8ae7-33c8z3b19221'"; break;//填空  
                        case 6: sql += " and Questions_QtId='ae393b43-9163-4c1a-8ae7-33c8c3b12'"; break;//组合
                        case 7: sql += " and Questions_QtId='bb393b43-9162-5e6b-8ae7-33c8z12' "; isOpen = true; break;//问答
                        case 8: sql += " and Questions_QtId='czp67a53-a774-40fa-8cfa-d21e9ca43czp' "; isOpen = true; break;//视频收集
                        case 9: sql += " and Questions_QtId='67aczp53-a774-40fa-8cfa-d21e9cczpa43' "; break;//连线题
                        default: isOpen = true; break;
                    }
                    // Asks for QueCount questions of this setting with per-question score scode.
                    // One empty draw aborts the page with an alert, so nothing is rendered even if
                    // earlier settings succeeded.
                    IList<PRINOVIO_Questions> dbList = (IList<PRINOVIO_Questions>)ADOTKS_Questions.GetQuestionsByRandom(m.ExamRandom_TypeId, m.ExamRandom_QueCount, scode, sql);//根据题型取得的shuj
                    if (dbList == null || dbList.Count < 1)
                    {
                        ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Examination_sjsjsjychxst", ""));
                            
                        return ;
                    }
                    // The Createsjst results fill rewid, which drives rendering; the raw dbList
                    // goes into detaillist instead.
                    rewid.AddRange((IEnumerable<PRINOVIO_Questions>)suijishiti.Createsjst(isOpen, dbList, scode, jd));//问答，视频题分数特殊处理            
                    for (int index = 0; index < dbList.Count; index++)
                    {
                        // SortCode restarts at 1 for each setting's questions.
                        PRINOVIO_ExamDetail d = new PRINOVIO_ExamDetail()
                        {
                            PRINOVIO_Questions = dbList[index],
                            ExamDetail_ExaminationId = ep.Examination_EpId,
                            ExamDetail_SortCode = index + 1,
                            ExamDetail_QuestionsId = dbList[index].Questions_Id
                        };
                        detaillist.Add(d);
                    }
                }
                // subId numbers the rendered top-level questions across all settings. SortCode
                // uses subId + 1 before the pre-increment, so the first question gets SortCode 1
                // and label "1".
                int subId = 0;
                var topic = rewid.Where(p => p.Questions_FID == "0" || p.Questions_FID == "" || p.Questions_FID==null).ToList();
                foreach (var mod in topic)
                {
                    var model = new PRINOVIO_ExamDetail()
                    {
                        PRINOVIO_Questions = mod,
                        ExamDetail_ExaminationId = ep.Examination_EpId,
                        ExamDetail_SortCode = subId + 1,
                        ExamDetail_QuestionsId = mod.Questions_Id
                    };
                    examHtml.Append(QuesionHtml2.GetQuesionHtml(model, (++subId).ToString(), detaillist, null, ref i));
                }
            }
        }
    }
}
