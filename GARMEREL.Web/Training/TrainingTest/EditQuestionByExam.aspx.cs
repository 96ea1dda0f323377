/*
 * Prepares the page for editing the questions of one examination paper, chosen by the exKey query
 * value. Page_Load first picks which format help to show. It then loads the paper and stops with
 * an error code on the errorCode element if the paper is missing or already has result rows.
 * Otherwise it may mark the page as a questionnaire, updates the paper's state, and has
 * RestoreQuestionList write client script into restore that rebuilds the existing question list in
 * the browser. The three public fields carry this output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARMEREL.Busines;
using CalroTra.Dal;
using CalroTra.Models;
using System.Text;

namespace GARMEREL.Web.Training.TrainingTest
{
    public partial class EditQuestionByExam : global::GARMEREL.Web.App_Code.PageBase
    {
        /// <summary>
        /// Holds help markup with one section per question format. It is set on every request
        /// before the paper checks, so it is filled even when an error code is returned.
        /// </summary>
        public string rightPromptHtml = string.Empty;
        /// <summary>
        /// Holds the JavaScript text built by RestoreQuestionList. It stays empty when Page_Load
        /// returns early for a missing or already answered paper.
        /// </summary>
        public StringBuilder restore = new StringBuilder();
        /// <summary>
        /// Stays empty unless the paper qualifies as a questionnaire, and then holds the string
        /// "true" rather than a boolean.
        /// </summary>
        public string pageType = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // The alternate help is chosen only when pageType is present and converts to 1.
            // Convert.ToInt32 throws FormatException for non-numeric text, and any other number
            // falls through to the default help.
            if (!string.IsNullOrEmpty(Request["pageType"])&&Convert.ToInt32(Request["pageType"])==1)
            {
                // This variant leaves out the lettered answer lines and answer rules from the
                // choice and true/false sections. The essay and ordering sections still show
                // answer lines.
                rightPromptHtml = @"
        <div class='questionDiscription activeDiscription'>
            <fieldset>
                <legend>单选题格式</legend>
                <p>
                    这是单选题第一题的题目<br />
                    选项1<br />
                    选项2<br />
                    选项3<br />
                    注释：这里是注释的内容(可略)<br />
                    分数:该题所占分数（可略）<br />
                    <br />
                    这是单选题第二题的题目<br />
                    这是选项A<br />
                    ...
                </p>
            </fieldset>
            <ol class='right_discription'>
                <li>每一题用两个回车符隔开，即每题中间空一行</li>
                <li>&lt;&gt;为特殊符号，不允许使用（系统插入图片会自动使用） </li>
            </ol>
        </div>
        <div class='questionDiscription'>
            <fieldset>
                <legend>多选题格式</legend>
                <p>
                    这是多选题第一题的题目<br />
                    选项1<br />
                    选项2<br />
                    选项3<br />
                    注释：这里是注释的内容(可略)<br />
                    分数:该题所占分数（可略）<br />
                    <br />
                    这是多选题第二题的题目<br />
                    这是选项A<br />
                    ...
                </p>
            </fieldset>
            <ol class='right_discription'>
                <li>每一题用两个回车符隔开，即每题中间空一行</li>
                <li>&lt;&gt;为特殊符号，不允许使用（系统插入图片会自动使用）</li>
            </ol>
        </div>
        <div class='questionDiscription'>
            <fieldset>
                <legend>问答题格式</legend>
                <p>
                    问答题1的标题<br />
                    答案：这里是问答题1的答案(问卷不要求有答案)<br />
                    分数:该题所占分数（可略）<br />
                    <br />
                    问答题2的标题<br />
                    注释：这里是问答题2的注释内容(可略)<br />
                    <br />
                    ...
                </p>
            </fieldset>
            <ol class='right_discription'>
                <li>问答题不要求有选项</li>
                <li>每一题用两个回车符隔开，即每题中间空一行</li>
                <li>&lt;&gt;为特殊符号，不允许使用（系统插入图片会自动使用）</li>
            </ol>
        </div>
        <div class='questionDiscription'>
            <fieldset>
                <legend>判断题格式</legend>
                <p>
                    这里是判断题1的标题<br />
                    判断题选项1<br />
                    判断题选项2<br />
                    注释：这里是判断题2的注释内容(可略)<br />
                    分数:该题所占分数（可略）<br />
                    <br />
                    这里是判断题2的标题<br />
                    选项1<br />
                    选项2<br />
                    ...
                </p>
            </fieldset>
            <ol class='right_discription'>
                <li>每一题用两个回车符隔开，即每题中间空一行</li>
                <li>&lt;&gt;为特殊符号，不允许使用（系统插入图片会自动使用）</li>
            </ol>
        </div>
        <div class='questionDiscription'>
                    <fieldset>
                        <legend>排序题格式</legend>
                        <p>
                            这是排序题第一题的题目<br />
                            选项1<br />
                            选项2<br />
                            选项3<br />
                            答案：123<br />
                            注释：这里是注释的内容(可略)<br />
                            分数:该题所占分数（可略）<br />
                            <br />
                            这是多选题第二题的题目<br />
                            这是选项A<br />
                            ...
                        </p>
                    </fieldset>
                </div>";
            }
            else
            {
                // The default help has the same five sections, but the choice and true/false items
                // also describe an answer line made of letters with a listed separator.
                rightPromptHtml = @"
        <div class='questionDiscription activeDiscription'>
            <fieldset>
                <legend>单选题格式</legend>
                <p>
                    这是单选题第一题的题目<br />
                    选项1<br />
                    选项2<br />
                    选项3<br />
                    答案：A、B(单选题答案选项只允许字母且用.或、分隔,格式问卷不要求有答案)<br />
                    注释：这里是注释的内容(可略)<br />
                    分数:该题所占分数（可略）<br />
                    <br />
                    这是单选题第二题的题目<br />
                    这是选项A<br />
                    ...
                </p>
            </fieldset>
            <ol class='right_discription'>
                <li>添加或编辑问卷则答案可以省略。答案只允许：'A、B、C、D'格式</li>
                <li>每一题用两个回车符隔开，即每题中间空一行</li>
                <li>&lt;&gt;为特殊符号，不允许使用（系统插入图片会自动使用） </li>
            </ol>
        </div>
        <div class='questionDiscription'>
            <fieldset>
                <legend>多选题格式</legend>
                <p>
                    这是多选题第一题的题目<br />
                    选项1<br />
                    选项2<br />
                    选项3<br />
                    答案：A、B(单选题答案选项只允许字母且用.或、分隔,格式问卷不要求有答案)<br />
                    注释：这里是注释的内容(可略)<br />
                    分数:该题所占分数（可略）<br />
                    <br />
                    这是多选题第二题的题目<br />
                    这是选项A<br />
                    ...
                </p>
            </fieldset>
            <ol class='right_discription'>
                <li>添加或编辑问卷则答案可以省略。答案只允许：'A、B、C、D'格式</li>
                <li>每一题用两个回车符隔开，即每题中间空一行</li>
                <li>&lt;&gt;为特殊符号，不允许使用（系统插入图片会自动使用）</li>
            </ol>
        </div>
        <div class='questionDiscription'>
            <fieldset>
                <legend>问答题格式</legend>
                <p>
                    问答题1的标题<br />
                    答案：这里是问答题1的答案(问卷不要求有答案)<br />
                    <br />
                    问答题2的标题<br />
                    答案：这里是问答题2的答案<br />
                    注释：这里是问答题2的注释内容(可略)<br />
                    分数:该题所占分数（可略）<br />
                    <br />
                    ...
                </p>
            </fieldset>
            <ol class='right_discription'>
                <li>问答题不要求有选项</li>
                <li>每一题用两个回车符隔开，即每题中间空一行</li>
                <li>&lt;&gt;为特殊符号，不允许使用（系统插入图片会自动使用）</li>
            </ol>
        </div>
        <div class='questionDiscription'>
            <fieldset>
                <legend>判断题格式</legend>
                <p>
                    这里是判断题1的标题<br />
                    判断题选项1<br />
                    判断题选项2<br />
                    答案：A、B(单选题答案选项只允许字母且用.或、分隔,格式问卷不要求有答案)<br />
                    注释：这里是判断题2的注释内容(可略)<br />
                    分数:该题所占分数（可略）<br />
                    <br />
                    这里是判断题2的标题<br />
                    选项1<br />
                    选项2<br />
                    ...
                </p>
            </fieldset>
            <ol class='right_discription'>
                <li>添加或编辑问卷则答案可以省略。答案只允许：'A、B、C、D'格式</li>
                <li>每一题用两个回车符隔开，即每题中间空一行</li>
                <li>&lt;&gt;为特殊符号，不允许使用（系统插入图片会自动使用）</li>
            </ol>
        </div>
         <div class='questionDiscription'>
                    <fieldset>
                        <legend>排序题格式</legend>
                        <p>
                            这是排序题第一题的题目<br />
                            选项1<br />
                            选项2<br />
                            选项3<br />
                            答案：123<br />
                            注释：这里是注释的内容(可略)<br />
                            分数:该题所占分数（可略）<br />
                            <br />
                            这是多选题第二题的题目<br />
                            这是选项A<br />
                            ...
                        </p>
                    </fieldset>
        </div>";
            }
               
            var dal = new ADOTKS_ExaminationPaper();
            // The raw exKey value goes straight to GetByKey, and a missing parameter reaches it as
            // null.
            var modle = dal.GetByKey(Request["exKey"]);
            // When no paper matches the key, code "1" goes into the data attribute of errorCode
            // and nothing further runs, so the state is not updated and restore stays empty.
            if (modle == null)
            {
                errorCode.Attributes["data"] = "1";
                return;
            }
            // A paper whose id already appears in Result_ExamId of PRINOVIO_Result gets code "2"
            // and is left unchanged. Any count above zero is enough.
            if (DataFactory.SqlDataBase().IsExist("PRINOVIO_Result", "Result_ExamId", modle.Examination_EpId) > 0)
            {
                errorCode.Attributes["data"] = "2";
                return;
            }
            if (DataFactory.SqlDataBase().IsExist("PRINOVIO_Result", "Result_ExamId", modle.Examination_EpId) > 0)
            {
                errorCode.Attributes["data"] = "2";
                return;
            }
            // Either the type name matching the literal or the type id matching the fixed id is
            // enough to set pageType.
            if (modle.Examination_TypeName == "问卷" || modle.Examination_ExamTypeId == "72f6cd82-430c-493b-baf2-b3fab2ab4d62")
                pageType = "true";
            // The state update runs on every load that passes both checks, including plain
            // reloads, and always before the list is rebuilt.
            dal.UpdateExaminationState(modle.Examination_EpId, 2);
            // The paper's Examination_EpId is the key used to fetch its questions.
            RestoreQuestionList(modle.Examination_EpId);
        }

        //恢复问题列表（每次进到这个页面都会调用）
        private void RestoreQuestionList(string examKey)
        {
            // Builds a pair of statements for each exam detail: a queObj constructed from the
            // linked question, then a push onto ques. A final statement renders the whole array
            // into #pc_View through getHtmlByQuestionsList. The script uses ques, queObj and
            // getHtmlByQuestionsList without declaring them. With no details, only the render
            // statement is written.
            var addQuestionsDal = new ADOTKS_ExamDetail();
            List<PRINOVIO_ExamDetail> listm = addQuestionsDal.GetQuestionsByExamId(examKey);
            // n numbers the generated variables from 0, so every variable name in the script is
            // unique.
            int n = 0;
            foreach (PRINOVIO_ExamDetail modle in listm)
            {
                // Arguments are placed by position: Questions_QtId, title, options one to ten,
                // answer, description, Questions_Id, ExamDetail_Fen, and the index {16} used in
                // the variable name. Text passes through JavaScriptStringEncode, so quotes and
                // line breaks cannot end the literal early. A null option, answer or description
                // becomes a bare null, while a null title becomes ''. Questions_QtId and
                // Questions_Id are quoted without encoding, and ExamDetail_Fen is written
                // unquoted. The first detail yields var item_0 = new queObj('…', '…', '…', null,
                // …, 0);
                restore.AppendFormat("var item_{16} = new queObj('{0}', '{1}', {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11}, {12}, {13}, '{14}',{15});",
                    new object[]
                    {
                        modle.PRINOVIO_Questions.Questions_QtId,
                        HttpUtility.JavaScriptStringEncode(modle.PRINOVIO_Questions.Questions_Title ?? ""),
                        (modle.PRINOVIO_Questions.Questions_OptionOne != null)?string.Format("'{0}'", HttpUtility.JavaScriptStringEncode(modle.PRINOVIO_Questions.Questions_OptionOne)):"null",
                        (modle.PRINOVIO_Questions.Questions_OptionTwo != null) ?string.Format("'{0}'", HttpUtility.JavaScriptStringEncode(modle.PRINOVIO_Questions.Questions_OptionTwo)):"null",
                        (modle.PRINOVIO_Questions.Questions_OptionThree != null) ?string.Format("'{0}'", HttpUtility.JavaScriptStringEncode(modle.PRINOVIO_Questions.Questions_OptionThree)):"null",
                        (modle.PRINOVIO_Questions.Questions_OptionFour != null) ? string.Format("'{0}'", HttpUtility.JavaScriptStringEncode(modle.PRINOVIO_Questions.Questions_OptionFour)) : "null",
                        (modle.PRINOVIO_Questions.Questions_OptionFive != null) ? string.Format("'{0}'", HttpUtility.JavaScriptStringEncode(modle.PRINOVIO_Questions.Questions_OptionFive)) : "null",
                        (modle.PRINOVIO_Questions.Questions_OptionSix != null) ? string.Format("'{0}'", HttpUtility.JavaScriptStringEncode(modle.PRINOVIO_Questions.Questions_OptionSix)) : "null",
                        (modle.PRINOVIO_Questions.Questions_OptionSeven != null) ? string.Format("'{0}'", HttpUtility.JavaScriptStringEncode(modle.PRINOVIO_Questions.Questions_OptionSeven)) : "null",
                        (modle.PRINOVIO_Questions.Questions_OptionEight != null) ? string.Format("'{0}'", HttpUtility.JavaScriptStringEncode(modle.PRINOVIO_Questions.Questions_OptionEight)) : "null",
                        (modle.PRINOVIO_Questions.Questions_OptionNine != null) ? string.Format("'{0}'", HttpUtility.JavaScriptStringEncode(modle.PRINOVIO_Questions.Questions_OptionNine)) : "null",
                         (modle.PRINOVIO_Questions.Questions_OptionTen != null) ? string.Format("'{0}'", HttpUtility.JavaScriptStringEncode(modle.PRINOVIO_Questions.Questions_OptionTen)) : "null",
                        (modle.PRINOVIO_Questions.Questions_Answer != null) ? string.Format("'{0}'", HttpUtility.JavaScriptStringEncode(modle.PRINOVIO_Questions.Questions_Answer)) : "null",
                        (modle.PRINOVIO_Questions.Questions_Discription != null) ? string.Format("'{0}'", HttpUtility.JavaScriptStringEncode(modle.PRINOVIO_Questions.Questions_Discription)) : "null",
                        modle.PRINOVIO_Questions.Questions_Id, 
                        modle.PRINOVIO_Questions.ExamDetail_Fen,
                        n
                    });
                // Pushing right after each declaration keeps ques in the order returned by
                // GetQuestionsByExamId.
                restore.AppendFormat("ques.push(item_{0});", n);
                n++;

            }

            // This is appended after the loop, so the rendered HTML covers every restored
            // question.
            restore.Append("$(\"#pc_View\").html(getHtmlByQuestionsList(ques));");
        }

        /// <summary>
        ///  提示信息框
        /// </summary>
        private void ShowMsg(string msg)
        {
            // msg is inserted as is between single quotes, so its text becomes part of the script
            // literal. The script then also calls top.main.windowload and OpenClose. Because the
            // key "error" is registered for this page type, ClientScript keeps only the first
            // registration in a request, so later ShowMsg calls in the same request have no
            // effect.
            this.Page.ClientScript.RegisterStartupScript(GetType(), "error", string.Format("top.showTipsMsg('{0}','2500','4');top.main.windowload();OpenClose();", msg), true);
        }
    }
}
