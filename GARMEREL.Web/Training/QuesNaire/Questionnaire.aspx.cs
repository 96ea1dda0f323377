/*
 * Renders a questionnaire page. It shows the paper's name, pre-fills the respondent field from the
 * session, localizes the submit and close links, and builds one list item of HTML per question
 * into QuestionHtml. Page_Load calls PageDataBind with the HashKey request value on every request,
 * including postbacks. PageDataBind loads the paper and its questions and passes each one, with a
 * 1-based number, to GetHtmlByExamDetail. That method picks radio buttons, checkboxes or a text
 * area based on the question's type id, and gives each input the question id as its name and the
 * option letter in data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetData;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Training.QuesNaire
{
    public partial class Questionnaire : System.Web.UI.Page
    {
        /// <summary>
        /// Supplies the question rows of a paper, each carrying its question and the question's
        /// type.
        /// </summary>
        private ADOTKS_ExamDetail adoDetail = new ADOTKS_ExamDetail();
        /// <summary>
        /// 问卷调查列表HTML
        /// </summary>
        public StringBuilder QuestionHtml=new StringBuilder();

        /// <summary>
        /// An anonymous visitor still sees the questionnaire; only the name field is left unfilled.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (RequestSession.GetSessionUser() != null)
            {
                stu_name.Value = RequestSession.GetSessionUser().UserName.ToString();
            }

            // Button captions come from the language resource on every request, so they follow the
            // current language setting.
            linkClose.InnerText = LanguageHelper.GetKey("Close");
            submitBtn.InnerText = LanguageHelper.GetKey("QuesNaire_submitBtn");
            //页面数据绑定
            PageDataBind(Request["HashKey"]);
        }

        /// <summary>
        /// 页面数据绑定
        /// </summary>
        /// <param name="examKey">考卷Key</param>
        private void PageDataBind(string examKey)
        {
            // A missing HashKey shows a localized error alert and leaves QuestionHtml empty, so no
            // questions are rendered.
            if (string.IsNullOrEmpty(examKey))
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("ChapterList_ymxxbzq"));
                return;
            }
            PRINOVIO_ExaminationPaper model = new ADOTKS_ExaminationPaper().GetByKey(examKey);
            // An unknown key also stops with an alert before any question is read.
            if (model == null)
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Abnormal network connection"));
                return;
            }
            que_name.InnerText = model.Examination_Name;

            // A null or empty list simply renders no questions; the loop numbers the rest starting
            // at 1, so the third question is shown as "3.".
            IList<PRINOVIO_ExamDetail> ITEList = this.adoDetail.GetQuestionsByExamId(examKey);
            if (ITEList != null && ITEList.Count > 0)
            {
                for (int i = 0; i < ITEList.Count; i++)
                {
                    QuestionHtml.Append( GetHtmlByExamDetail(ITEList[i], i + 1));
                }
            }
        }

        /// <summary>
        /// 根据考卷详细表得到HTML
        /// </summary>
        /// <param name="item">数据</param>
        /// <param name="index">序号</param>
        /// <returns>HTML</returns>
        private string GetHtmlByExamDetail(PRINOVIO_ExamDetail item, int index)
        {
            // Everything for one question goes into a single li, so QuestionHtml becomes a flat
            // sequence of question items.
            var strHtml = new StringBuilder();
            // The question id serves as the li id, the title div id and, below, the input name,
            // linking the answers to their question.
            strHtml.AppendFormat("<li class=\"qustion\" id=\"{0}\">", item.PRINOVIO_Questions.Questions_Id);
            strHtml.AppendFormat("<div class=\"qn_Title\" id=\"{2}\">{0}.{1}</div>",
                index,
                item.PRINOVIO_Questions.Questions_Title,
                item.PRINOVIO_Questions.Questions_Id);
            // The description block appears only when the question has one; otherwise the inputs
            // follow the title directly.
            if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_Discription))
                strHtml.AppendFormat("<div class=\"qn_Discription\">{0}</div>", item.PRINOVIO_Questions.Questions_Discription);

            // Every branch, including an unmatched type, writes into this list, which is closed at
            // the end; an unknown type id leaves it empty.
            strHtml.AppendFormat("<div  class=\"qn_Inputs\"><ul>");

            // The type id is compared as an exact string, so any case or format difference falls
            // through to no inputs.
            switch (item.PRINOVIO_Questions.PRINOVIO_QuestionTypes.QuestionTypes_QtId)
            {
                //单选题
                case "ae393b43-9163-4c1a-8ae7-33c8c3b19271":
                    {
                        // Each of the ten options is emitted only if non-empty. It is labelled
                        // with a fixed letter A to J by its position, not by how many options came
                        // before it.
                        if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionOne))
                        {
                            strHtml.AppendFormat(
                               "<li class=\"qn_Odd\"><label for=\"{0}_A\"><input name=\"{0}\" id=\"{0}_A\" type=\"radio\" data=\"A\" />{1}</label></li>",
                               item.PRINOVIO_Questions.Questions_Id,
                               item.PRINOVIO_Questions.Questions_OptionOne);
                        }
                        // Odd and even classes are tied to the letter, not to rendered order. For
                        // example, if option B is empty, A and C are both qn_Odd and appear side
                        // by side.
                        if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionTwo))
                        {
                            strHtml.AppendFormat(
                               "<li class=\"qn_Even\"><label for=\"{0}_B\"><input name=\"{0}\" id=\"{0}_B\" type=\"radio\" data=\"B\" />{1}</label></li>",
                               item.PRINOVIO_Questions.Questions_Id,
                               item.PRINOVIO_Questions.Questions_OptionTwo);
                        }
                        // All radio inputs share the question id as their name, so the browser
                        // allows just one selected option per question.
                        if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionThree))
                        {
                            strHtml.AppendFormat(
                               "<li class=\"qn_Odd\"><label for=\"{0}_C\"><input name=\"{0}\" id=\"{0}_C\" type=\"radio\" data=\"C\" />{1}</label></li>",
                               item.PRINOVIO_Questions.Questions_Id,
                               item.PRINOVIO_Questions.Questions_OptionThree);
                        }
                        if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionFour))
                        {
                            strHtml.AppendFormat(
                               "<li class=\"qn_Even\"><label for=\"{0}_D\"><input name=\"{0}\" id=\"{0}_D\" type=\"radio\" data=\"D\" />{1}</label></li>",
                               item.PRINOVIO_Questions.Questions_Id,
                               item.PRINOVIO_Questions.Questions_OptionFour);
                        }
                        // The input id is the question id plus an underscore and the letter, which
                        // the label's for attribute points at so that clicking the text selects
                        // the input.
                        if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionFive))
                        {
                            strHtml.AppendFormat(
                               "<li class=\"qn_Odd\"><label for=\"{0}_E\"><input name=\"{0}\" id=\"{0}_E\" type=\"radio\" data=\"E\" />{1}</label></li>",
                               item.PRINOVIO_Questions.Questions_Id,
                               item.PRINOVIO_Questions.Questions_OptionFive);
                        }
                        if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionSix))
                        {
                            strHtml.AppendFormat(
                               "<li class=\"qn_Even\"><label for=\"{0}_F\"><input name=\"{0}\" id=\"{0}_F\" type=\"radio\" data=\"F\" />{1}</label></li>",
                               item.PRINOVIO_Questions.Questions_Id,
                               item.PRINOVIO_Questions.Questions_OptionSix);
                        }
                        // The data attribute carries the option letter, which identifies the
                        // choice independently of the option text.
                        if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionSeven))
                        {
                            strHtml.AppendFormat(
                                     "<li class=\"qn_Odd\"><label for=\"{0}_G\"><input name=\"{0}\" id=\"{0}_G\" type=\"radio\" data=\"G\" />{1}</label></li>",
                                     item.PRINOVIO_Questions.Questions_Id,
                                     item.PRINOVIO_Questions.Questions_OptionSeven);
                        }
                        if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionEight))
                        {
                            strHtml.AppendFormat(
                               "<li class=\"qn_Even\"><label for=\"{0}_H\"><input name=\"{0}\" id=\"{0}_H\" type=\"radio\" data=\"H\" />{1}</label></li>",
                               item.PRINOVIO_Questions.Questions_Id,
                               item.PRINOVIO_Questions.Questions_OptionEight);
                        }
                        if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionNine))
                        {
                            strHtml.AppendFormat(
                               "<li class=\"qn_Odd\"><label for=\"{0}_I\"><input name=\"{0}\" id=\"{0}_I\" type=\"radio\" data=\"I\" />{1}</label></li>",
                               item.PRINOVIO_Questions.Questions_Id,
                               item.PRINOVIO_Questions.Questions_OptionNine);
                        }
                        // J is the last letter; a question has at most ten option fields, so there
                        // is never an option beyond J.
                        if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionTen))
                        {
                            strHtml.AppendFormat(
                               "<li class=\"qn_Even\"><label for=\"{0}_J\"><input name=\"{0}\" id=\"{0}_J\" type=\"radio\" data=\"J\" />{1}</label></li>",
                               item.PRINOVIO_Questions.Questions_Id,
                               item.PRINOVIO_Questions.Questions_OptionTen);
                        }
                    }
                    break;
                //多选题
                case "9fa3b2b4-c5e5-400a-99a4-2033c00ac776":
                    {
                        // The same A–J layout as the previous branch, but with checkbox inputs, so
                        // several options of one question can be ticked at once under the shared
                        // name.
                        if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionOne))
                        {
                            strHtml.AppendFormat(
                               "<li class=\"qn_Odd\"><label for=\"{0}_A\"><input name=\"{0}\" id=\"{0}_A\" type=\"checkbox\" data=\"A\" />{1}</label></li>",
                               item.PRINOVIO_Questions.Questions_Id,
                               item.PRINOVIO_Questions.Questions_OptionOne);
                        }
                        if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionTwo))
                        {
                            strHtml.AppendFormat(
                               "<li class=\"qn_Even\"><label for=\"{0}_B\"><input name=\"{0}\" id=\"{0}_B\" type=\"checkbox\" data=\"B\" />{1}</label></li>",
                               item.PRINOVIO_Questions.Questions_Id,
                               item.PRINOVIO_Questions.Questions_OptionTwo);
                        }
                        if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionThree))
                        {
                            strHtml.AppendFormat(
                               "<li class=\"qn_Odd\"><label for=\"{0}_C\"><input name=\"{0}\" id=\"{0}_C\" type=\"checkbox\" data=\"C\" />{1}</label></li>",
                               item.PRINOVIO_Questions.Questions_Id,
                               item.PRINOVIO_Questions.Questions_OptionThree);
                        }
                        // Empty options are skipped here too, so letters can have gaps; a question
                        // with options A, B and D shows no C.
                        if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionFour))
                        {
                            strHtml.AppendFormat(
                               "<li class=\"qn_Even\"><label for=\"{0}_D\"><input name=\"{0}\" id=\"{0}_D\" type=\"checkbox\" data=\"D\" />{1}</label></li>",
                               item.PRINOVIO_Questions.Questions_Id,
                               item.PRINOVIO_Questions.Questions_OptionFour);
                        }
                        if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionFive))
                        {
                            strHtml.AppendFormat(
                               "<li class=\"qn_Odd\"><label for=\"{0}_E\"><input name=\"{0}\" id=\"{0}_E\" type=\"checkbox\" data=\"E\" />{1}</label></li>",
                               item.PRINOVIO_Questions.Questions_Id,
                               item.PRINOVIO_Questions.Questions_OptionFive);
                        }
                        if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionSix))
                        {
                            strHtml.AppendFormat(
                               "<li class=\"qn_Even\"><label for=\"{0}_F\"><input name=\"{0}\" id=\"{0}_F\" type=\"checkbox\" data=\"F\" />{1}</label></li>",
                               item.PRINOVIO_Questions.Questions_Id,
                               item.PRINOVIO_Questions.Questions_OptionSix);
                        }
                        if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionSeven))
                        {
                            strHtml.AppendFormat(
                                     "<li class=\"qn_Odd\"><label for=\"{0}_G\"><input name=\"{0}\" id=\"{0}_G\" type=\"checkbox\" data=\"G\" />{1}</label></li>",
                                     item.PRINOVIO_Questions.Questions_Id,
                                     item.PRINOVIO_Questions.Questions_OptionSeven);
                        }
                        if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionEight))
                        {
                            strHtml.AppendFormat(
                               "<li class=\"qn_Even\"><label for=\"{0}_H\"><input name=\"{0}\" id=\"{0}_H\" type=\"checkbox\" data=\"H\" />{1}</label></li>",
                               item.PRINOVIO_Questions.Questions_Id,
                               item.PRINOVIO_Questions.Questions_OptionEight);
                        }
                        if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionNine))
                        {
                            strHtml.AppendFormat(
                               "<li class=\"qn_Odd\"><label for=\"{0}_I\"><input name=\"{0}\" id=\"{0}_I\" type=\"checkbox\" data=\"I\" />{1}</label></li>",
                               item.PRINOVIO_Questions.Questions_Id,
                               item.PRINOVIO_Questions.Questions_OptionNine);
                        }
                        // The checkbox branch ends with J, matching the radio branch's ten option
                        // fields.
                        if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionTen))
                        {
                            strHtml.AppendFormat(
                               "<li class=\"qn_Even\"><label for=\"{0}_J\"><input name=\"{0}\" id=\"{0}_J\" type=\"checkbox\" data=\"J\" />{1}</label></li>",
                               item.PRINOVIO_Questions.Questions_Id,
                               item.PRINOVIO_Questions.Questions_OptionTen);
                        }
                    }
                    break;
                //简单题
                case "33404960-f317-4fdc-8d4b-ede53436afe3":
                    {
                        // The text box id is the exam detail id rather than the question id, so
                        // its answer is keyed differently from the choice inputs.
                        strHtml.AppendFormat(
                               "<li><textarea id=\"{0}\" class=\"txtInput\" cols=\"45\" rows=\"5\"></textarea></li>",
                               item.ExamDetail_Id);
                    }
                    break;
            }
            // Closes the ul, the inputs div and the question li opened above, for every question
            // type.
            strHtml.Append("</ul></div></li>");
            return strHtml.ToString();
        }
    }
}
