/*
 * Builds the statistics view for one questionnaire. The `HashKey` request value picks the paper.
 * `PageDataBind` loads the paper, shows its name, and builds one list item per question in stored
 * order through `GetHtmlByExamDetail`. For each question, that method fetches the per-option
 * answer counts, totals them, and chooses a layout by question type id. Option questions get one
 * row per non-empty option, each carrying a `getprogress(count, total)` script call. Text
 * questions get a toggle link and a paged container for the answers. The markup gathers in the
 * public `QuestionHtml`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetUI;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using RM.Common.DotNetConfig;
using CalroTra.Dal; 
using CalroTra.Models;

namespace GARMEREL.Web.Training.QuesNaire
{
    public partial class QuesNaireStatistics : App_Code.PageBase
    {
        ADOTKS_ExamDetail adoDetail = new ADOTKS_ExamDetail();//考卷试题明细
        ADOTKS_QueNaiDetail adoNai = new ADOTKS_QueNaiDetail();//问卷试题明细
        /// <summary>
        /// Collects the list items for all questions. It stays empty when the key is missing, the
        /// paper is not found, or the paper has no questions.
        /// </summary>
        public StringBuilder QuestionHtml = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Reloads and rebuilds on every request, postbacks included. This page has no postback
            // check.
            PageDataBind(Request["HashKey"]);
        }

        /// <summary>
        ///  绑定当前问卷包括题干的基本信息
        /// </summary>
        /// <param name="examKey"></param>
        private void PageDataBind(string examKey)
        {
            if (string.IsNullOrEmpty(examKey))
            {
                // This branch only alerts; because the lookup is in the else branch, no return is
                // needed.
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("ChapterList_ymxxbzq"));

            }
            else
            {
                PRINOVIO_ExaminationPaper mEntity = new ADOTKS_ExaminationPaper().GetByKey(examKey);
                if (mEntity == null)
                {
                    ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Abnormal network connection"));
                    // Returning here leaves the title and `QuestionHtml` untouched.
                    return;
                }
                this.que_name.InnerText = mEntity.Examination_Name;
               //获取当前问卷的试题集合 

                IList<PRINOVIO_ExamDetail> list = adoDetail.GetQuestionsByExamId(examKey);
                if (list != null && list.Count > 0)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        // `i+1` gives one-based numbering, so the first question is shown as "1.".
                        QuestionHtml.Append(GetHtmlByExamDetail(list[i],i+1));
                    }
                }
            }

        }
        /// <summary>
        ///  封装连接明细试题排版
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private string GetHtmlByExamDetail(PRINOVIO_ExamDetail item,int index)
        {
            // The outer li, title div and inputs div opened here are closed together by the final
            // Append. Any new branch must leave that nesting balanced.
            StringBuilder htmlSb = new StringBuilder();
            htmlSb.AppendFormat("<li class=\"qustion\" id=\"{0}\">", item.PRINOVIO_Questions.Questions_Id);           
            htmlSb.AppendFormat("<div class=\"qn_Title\" id=\"{2}\">{0}.{1}<span>[{3}]<span></div>", index, item.PRINOVIO_Questions.Questions_Title, item.PRINOVIO_Questions.Questions_Id,item.PRINOVIO_Questions.PRINOVIO_QuestionTypes.QuestionTypes_Name);

            if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_Discription)) htmlSb.AppendFormat("<div class=\"qn_Discription\">{0}</div>", item.PRINOVIO_Questions.Questions_Discription);
            htmlSb.AppendFormat("<div  class=\"qn_Inputs\"><ul>");
            //计算总人数
            PRINOVIO_QueNaiDetail mdetail = adoNai.GetStatisticsByQuesion(item.PRINOVIO_Questions.Questions_Id, item.ExamDetail_ExaminationId);
            // The total is the sum of all ten option counters, so it counts answers rather than
            // distinct people. It is passed unchanged to every `getprogress` call. For example,
            // counts 3, 5 and 4 give 12, and the first option renders `getprogress(3,12)`.
            // `mdetail` is dereferenced without a null check.
            int sumCount = mdetail.Questions_OptionOne + mdetail.Questions_OptionTwo + mdetail.Questions_OptionThree + mdetail.Questions_OptionFour + mdetail.Questions_OptionFive + mdetail.Questions_OptionSix + mdetail.Questions_OptionSeven + mdetail.Questions_OptionEight + mdetail.Questions_OptionNine + mdetail.Questions_OptionTen;
            // The first two type ids share the per-option layout and the third gets the text
            // layout. Any other type falls to default, which leaves an empty ul.
            switch (item.PRINOVIO_Questions.PRINOVIO_QuestionTypes.QuestionTypes_QtId)
            {
                case "ae393b43-9163-4c1a-8ae7-33c8c3b19271":
                case "9fa3b2b4-c5e5-400a-99a4-2033c00ac776":
                    // Empty options are skipped. The Odd/Even class follows the option's position,
                    // not how many rows were rendered: if option two is empty, options one and
                    // three are both `qn_Odd`.
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionOne))
                    {
                        htmlSb.AppendFormat("<li class=\"qn_Odd\">{0}<span><script type=\"text/javascript\">getprogress({1},{2})</script></span></li>", item.PRINOVIO_Questions.Questions_OptionOne, mdetail.Questions_OptionOne, sumCount);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionTwo))
                    {
                        htmlSb.AppendFormat("<li class=\"qn_Even\">{0}<span><script type=\"text/javascript\">getprogress({1},{2})</script></span></li>", item.PRINOVIO_Questions.Questions_OptionTwo, mdetail.Questions_OptionTwo, sumCount);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionThree))
                    {
                        htmlSb.AppendFormat("<li class=\"qn_Odd\">{0}<span><script type=\"text/javascript\">getprogress({1},{2})</script></span></li>", item.PRINOVIO_Questions.Questions_OptionThree, mdetail.Questions_OptionThree, sumCount);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionFour))
                    {                       
                        htmlSb.AppendFormat("<li class=\"qn_Even\">{0}<span><script type=\"text/javascript\">getprogress({1},{2})</script></span></li>", item.PRINOVIO_Questions.Questions_OptionFour, mdetail.Questions_OptionFour, sumCount);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionFive))
                    {                        
                        htmlSb.AppendFormat("<li class=\"qn_Odd\">{0}<span><script type=\"text/javascript\">getprogress({1},{2})</script></span></li>", item.PRINOVIO_Questions.Questions_OptionFive, mdetail.Questions_OptionFive, sumCount);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionSix))
                    {                        
                        htmlSb.AppendFormat("<li class=\"qn_Even\">{0}<span><script type=\"text/javascript\">getprogress({1},{2})</script></span></li>", item.PRINOVIO_Questions.Questions_OptionSix,mdetail.Questions_OptionSix,sumCount);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionSeven))
                    {                         
                        htmlSb.AppendFormat("<li class=\"qn_Odd\">{0}<span><script type=\"text/javascript\">getprogress({1},{2})</script></span></li>", item.PRINOVIO_Questions.Questions_OptionSeven, mdetail.Questions_OptionSeven, sumCount);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionEight))
                    {                         
                        htmlSb.AppendFormat("<li class=\"qn_Even\">{0}<span><script type=\"text/javascript\">getprogress({1},{2})</script></span></li>", item.PRINOVIO_Questions.Questions_OptionEight, mdetail.Questions_OptionEight, sumCount);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionNine))
                    {                        
                        htmlSb.AppendFormat("<li class=\"qn_Odd\">{0}<span><script type=\"text/javascript\">getprogress({1},{2})</script></span></li>", item.PRINOVIO_Questions.Questions_OptionNine, mdetail.Questions_OptionNine,sumCount);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionTen))
                    {                        
                        htmlSb.AppendFormat("<li class=\"qn_Even\">{0}<span><script type=\"text/javascript\">getprogress({1},{2})</script></span></li>", item.PRINOVIO_Questions.Questions_OptionTen, mdetail.Questions_OptionTen,sumCount);
                    }
                    break;
                case "33404960-f317-4fdc-8d4b-ede53436afe3":
                    // The link id is the exam-detail id, not the question id, while `qKey` below
                    // carries the question id.
                    htmlSb.AppendFormat("<li style=\"text-align:right; padding:0;margin:0; border-bottom:1px solid #dddbdb;\"><a href=\"javascript:void(0)\" class=\"txtInfo\" state=\"0\" id=\"{0}\">"+LanguageHelper.GetKey("QuesNaire_djzk")+"</a></li>", item.ExamDetail_Id);
                    int sumTxtCount = adoNai.GetQnaiTxtByQuestionId(item.PRINOVIO_Questions.Questions_Id);//获取文本题的总数
                    // `sumCount` here is a page count at ten answers per page, rounded up: 25
                    // gives 3 and 20 gives 2. A negative count is shown as 1 page, and 0 stays 0.
                    // `currIndex` starts at page 1.
                    htmlSb.AppendFormat("<li class=\"detailTxt\"   style=\"display:none\"><ul class=\"detailContainer\"></ul><div  class=\"detailLink\"><a class=\"downPage\" href=\"javascript:void(0)\" currIndex=\"1\" sumCount=\"{0}\" qKey=\"{1}\">"+LanguageHelper.GetKey("QuesNaire_djjxjz")+"</a></div></li>", sumTxtCount < 0 ? 1 : (sumTxtCount % 10 == 0 ? sumTxtCount / 10 : sumTxtCount / 10 + 1), item.PRINOVIO_Questions.Questions_Id);
                    break;
                default: break;
            }
            // Closes the ul, the inputs div and the question li, in that order.
            htmlSb.Append("</ul></div></li>");
            return htmlSb.ToString();
        }

    }
}
