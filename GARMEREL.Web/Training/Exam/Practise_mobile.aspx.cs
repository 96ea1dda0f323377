/*
 * Builds the HTML of a practice exam into examHtml, which the markup can emit. Page_Load turns
 * away requests without a session user, then passes the EKey request value to DataBindPage.
 * DataBindPage renders a fixed paper's stored questions, or for a random paper draws questions per
 * random rule through the data layer. Each question goes through QuesionHtml2.GetQuesionHtml, with
 * questionStart passed by reference to carry numbering across calls. GetOpHTML separately turns
 * one question's options into list items with radio or checkbox inputs.
 */
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Exam
{
    public partial class Practise_mobile : System.Web.UI.Page
    {
        private ADOTKS_ExamDetail adoDetail = new ADOTKS_ExamDetail();
        private ADOTKS_QuestionTypes fuckType = new ADOTKS_QuestionTypes();

        public StringBuilder examHtml = new StringBuilder();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a session user, the session is cleared and the browser is sent to the index
            // page with the current script URL in the url parameter. The return keeps DataBindPage
            // from running.
            if (RequestSession.GetSessionUser() == null)
            {
                Session.Abandon();
                Session.Clear();
                Response.Redirect("/Index.htm?url=" + RequestHelper.GetScriptUrl);
                return;
            }
            DataBindPage(Request["EKey"]);
        }

        /// <summary>
        /// 展示试题
        /// </summary>
        /// <param name="examId"></param>
        private void DataBindPage(string examId)
        {
            // A missing or empty EKey shows a localized error alert and renders nothing.
            if(string.IsNullOrEmpty(examId)){
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("ChapterList_ymxxbzq",""));
                return;
            }
            
            PRINOVIO_ExaminationPaper examModel = new ADOTKS_ExaminationPaper().GetByKey(examId);
            if (examModel.Examination_IsRandom != 1) //不是随机试卷
            {
                int questionStart = 1;
                List<PRINOVIO_ExamDetail> elist = adoDetail.GetQuestionsByExamId(examId);
                if (elist == null || elist.Count < 1)
                {
                    ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("ChapterList_ymxxbzq",""));
                    return;
                }
                // Only top-level questions (Questions_FID "0" or empty) get their own number here.
                // The full elist is still passed so the renderer has every detail row of the
                // paper.
                var newlist = elist.Where(p => p.PRINOVIO_Questions.Questions_FID == "0" || p.PRINOVIO_Questions.Questions_FID == "").ToList();
                for (int i = 0; i < newlist.Count; i++)
                {
                    examHtml.Append(QuesionHtml2.GetQuesionHtml(newlist[i], (i + 1).ToString(), elist, null, ref questionStart));
                }
            }
            else //随机试卷
            {
                int questionStart = 1;
                IList list = ADOTKS_ExamRandom.GetListByExam(examModel.Examination_EpId);
                List<PRINOVIO_Questions> QuestionAll = new List<PRINOVIO_Questions>();
                // Running sum of the remainders of Proportion divided by QueCount over the rules
                // processed so far, including the current one when it is passed to Createsjst.
                int CeliIndex = 0; //试卷所有的总添加数
                List<PRINOVIO_ExamDetail> ExamDetail = new List<PRINOVIO_ExamDetail>();

                foreach (PRINOVIO_ExamRandom item in list)//根据随机条件分类对大题循环
                {
                    // Example: Proportion 10 and QueCount 3 add a remainder of 1 to CeliIndex and
                    // give Iscount 3. Proportion 9 and QueCount 3 add nothing and also give
                    // Iscount 3.
                    if (item.ExamRandom_Proportion % item.ExamRandom_QueCount != 0)
                        CeliIndex += item.ExamRandom_Proportion % item.ExamRandom_QueCount;
                    var Iscount = item.ExamRandom_Proportion / item.ExamRandom_QueCount;
                    // Candidates are limited to questions that appear in papers with deletemark 1
                    // whose exam type equals the rule's type id. Single quotes in that id are
                    // doubled before it goes into the SQL text.
                    var sqlWhere = " and Questions_Id in(select ExamDetail_QuestionsId from PRINOVIO_ExamDetail where ExamDetail_ExaminationId in(select Examination_EpId from PRINOVIO_ExaminationPaper where deletemark=1 and Examination_ExamType='" + Convert.ToString(item.ExamRandom_TypeId).Replace("'", "''") + "') )";
                    // A level of 4 means any level, so only the top-level filter is added. Any
                    // other value also filters on Questions_Level.
                    if (item.ExamRandom_Lv != 4)//如果等级选择全部则不按等级筛选
                    {
                        sqlWhere += "and (Questions_FID=''or Questions_FID='0') and Questions_Level=" + item.ExamRandom_Lv;
                    }
                    else
                    {
                        sqlWhere += "and (Questions_FID=''or Questions_FID='0') ";
                    }
                    bool error = false;
                    // Each type number from 1 to 9 adds one fixed question type id to the filter.
                    // Types 7, 8 and any unknown value set error, which is handed to Createsjst,
                    // and an unknown value adds no type filter.
                    switch (item.ExamRandom_QtId)  //根据题型筛选
                    {
                        case 1:    sqlWhere += " and Questions_QtId='ae393b43-9163-4c1a-8ae7-33c8c3b19271' "; break;
                        case 2:     sqlWhere += " and Questions_QtId='9fa3b2b4-c5e5-400a-99a4-2033c00ac776'"; break;
                        case 3:     sqlWhere += " and Questions_QtId='33404960-f317-4fdc-8d4b-ede53436afe3'"; break;
                        case 4:     sqlWhere += " and Questions_QtId='50367a53-a774-40fa-8cfa-d21e9ca43b9e'"; break;
                        case 5:     sqlWhere += " and Questions_QtId='bb393b43-9162-5e6b-8ae7-33c8z3b19221'"; break;
                        case 6:     sqlWhere += " and Questions_QtId='ae393b43-9163-4c1a-8ae7-33c8c3b12'"; break;
                        case 7:     sqlWhere += " and Questions_QtId='bb393b43-9162-5e6b-8ae7-33c8z12' ";error = true; break;
                        case 8:    sqlWhere += " and Questions_QtId='czp67a53-a774-40fa-8cfa-d21e9ca43czp' ";error = true; break;

                        case 9:    sqlWhere += " and Questions_QtId='67aczp53-a774-40fa-8cfa-d21e9cczpa43' "; break;
                        default: error = true; break;  
                    }
                    var TempQuestionAll = CalroTra.Dal.ADOTKS_Questions.GetQuestionsByRandom(item.ExamRandom_TypeId, item.ExamRandom_QueCount, Iscount, sqlWhere);//查询根据随机条件集合的题目
                       
                            
                    // An empty result for any rule shows an error alert and stops. Because
                    // rendering happens after the loop, no questions are output in that case.
                    if (TempQuestionAll == null || TempQuestionAll.Count < 1)
                    {
                        ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Examination_sjsjsjychxst",""));
                        return;
                    }
                    QuestionAll.AddRange(suijishiti.Createsjst(error, TempQuestionAll, Iscount, CeliIndex));

                    // Every fetched question of the rule becomes a detail row, regardless of what
                    // Createsjst returned, and sort codes restart at 1 for each rule.
                    for (int i = 0; i < TempQuestionAll.Count; i++)  //生成每道题目模型
                    {
                        
                        PRINOVIO_ExamDetail Model = new PRINOVIO_ExamDetail()
                        {
                            PRINOVIO_Questions = TempQuestionAll[i],
                            ExamDetail_ExaminationId = examModel.Examination_EpId,
                            ExamDetail_SortCode = i + 1,
                            ExamDetail_QuestionsId = TempQuestionAll[i].Questions_Id,
                        };
                        ExamDetail.Add(Model);//存入模型
                    }
                }

                int index = 0;
                var typename = string.Empty;

                // Unlike the fixed branch, a null Questions_FID also counts as top-level here.
                var otherlist = QuestionAll.Where(p => p.Questions_FID == "0" || p.Questions_FID == "" || p.Questions_FID==null).ToList();
                foreach (var item in otherlist)//去除复合题循环试题集合
                {

                 

                    PRINOVIO_ExamDetail Model = new PRINOVIO_ExamDetail()
                    {
                        PRINOVIO_Questions = item,
                        ExamDetail_ExaminationId = examModel.Examination_EpId,
                        ExamDetail_SortCode = index + 1,
                        ExamDetail_QuestionsId = item.Questions_Id,
                    };
                    // SortCode is computed before ++index, so the sort code and the displayed
                    // number are both index + 1. For the first question both are 1.
                    examHtml.Append(QuesionHtml2.GetQuesionHtml(Model, (++index).ToString(), ExamDetail, null, ref questionStart));
                    
                
                }
            }
        }

      


        /// <summary>
        /// 获取题目选项
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public StringBuilder GetOpHTML(PRINOVIO_ExamDetail item,string[] ico,int itemtype)
        {
            // Each label in ico is paired by position with Questions_OptionOne through
            // Questions_OptionTen. Only labels whose option text is non-empty produce a list item.
            StringBuilder sb = new StringBuilder();
            string reply = string.IsNullOrEmpty(item.Reply) ? "" : item.Reply;
            string id = item.PRINOVIO_Questions.Questions_Id;
            string opinion = null;
            string inputstr = "";
            int num = 1;
            foreach (string s in ico)
            {

                if (num == 1) { opinion = item.PRINOVIO_Questions.Questions_OptionOne; }
                else if (num == 2) { opinion = item.PRINOVIO_Questions.Questions_OptionTwo; }
                else if (num == 3) { opinion = item.PRINOVIO_Questions.Questions_OptionThree; }
                else if (num == 4) { opinion = item.PRINOVIO_Questions.Questions_OptionFour; }
                else if (num == 5) { opinion = item.PRINOVIO_Questions.Questions_OptionFive; }
                else if (num == 6) { opinion = item.PRINOVIO_Questions.Questions_OptionSix; }
                else if (num == 7) { opinion = item.PRINOVIO_Questions.Questions_OptionSeven; }
                else if (num == 8) { opinion = item.PRINOVIO_Questions.Questions_OptionEight; }
                else if (num == 9) { opinion = item.PRINOVIO_Questions.Questions_OptionNine; }
                else if (num == 10) { opinion = item.PRINOVIO_Questions.Questions_OptionTen; }
                if (!string.IsNullOrEmpty(opinion))
                {
                    string checkedstr = "";
                    string className = "";
                    // Only a reply equal to the whole label marks that option as checked and gives
                    // it the checkedInput class.
                    if (reply == s) { checkedstr = "checked=\"checked\""; className = " class=\"checkedInput\""; }
                    // The name and id use the {0} placeholder, which AppendFormat fills with the
                    // question id. All inputs of one question therefore share a name and differ
                    // only by the label suffix.
                    if (itemtype == 1) { inputstr = "<input type=\"radio\" name=\"{0}\" id=\"{0}_" + s + "\" " + checkedstr + " data=\"" + s + "\" />"; }
                    else if (itemtype == 2) { inputstr = "<input type=\"checkbox\" name=\"{0}\" id=\"{0}_" + s + "\" " + checkedstr + " data=\"" + s + "\" />"; }//多选
                    else if (itemtype == 3) { inputstr = "<input type=\"radio\" name=\"{0}\" id=\"{0}_" + s + "\" " + checkedstr + " data=\"" + s + "\" />"; }//判断
                    if (itemtype == 1 || itemtype == 2)
                    {
                        sb.AppendFormat("<li " + className + ">" + inputstr + "<label for=\"{0}_" + s + "\">" + s + "、{1}</label></li>", id, opinion);
                    }
                    else if (itemtype == 3)
                    {
                        // Judgment items always get checkedInput2, which replaces checkedInput
                        // even when the option is checked. Their label shows only the letter,
                        // without option text.
                        className = " class=\"checkedInput2\"";
                        sb.AppendFormat("<li " + className + ">" + inputstr + "<label for=\"{0}_" + s + "\">" + s + "</label></li>", id);//判断
                    }
                    else
                    {
                        // For any itemtype other than 1 to 3, inputstr stays empty, so the item
                        // holds only the label.
                        sb.AppendFormat("<li " + className + ">" + inputstr + "<label for=\"{0}_" + s + "\">" + s + "、{1}</label></li>", id, opinion);//填空
                    }
                }
                num++;
            }
            return sb;
        }
    }
}
