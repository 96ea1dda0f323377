/*
 * Turns an exam's stored questions into a JSON tree for the add-questions page and picks the help
 * text shown beside the editor. When the Key request value is present, Page_Load loads the exam's
 * question rows and treats rows whose parent id is "0" or empty as top-level questions. It
 * attaches every row whose parent id equals that question's id as a sub-question, and packs each
 * question's non-null options into an ordered string array. The tree is serialized into resultObj.
 * Independently, the pageType request value chooses between an almost empty prompt and the full
 * format guide in rightPromptHtml.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RM.Common.DotNetCode;
using RM.Common.DotNetUI;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetConfig;
using GARMEREL.Web.App_Code;
using System.Web.Script.Serialization;
using RM.Common.DotNetData;

namespace GARMEREL.Web.Training.TrainingTest
{
    public partial class TrainingTest_AddQuestions : PageBase
    {
        /// <summary>
        /// JSON array of top-level questions, each carrying its sub-questions under subQuestions;
        /// stays "" when the request has no Key, so the page then gets no question data.
        /// </summary>
        public string resultObj = "";
        /// <summary>
        /// Help markup for the right-hand panel; it is always assigned in Page_Load, whether or not
        /// Key is present.
        /// </summary>
        public string rightPromptHtml = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Key is treated as the exam id; an empty or missing value skips the whole loading and
            // serialization block.
            string ecdId = Request["Key"];
            if (!string.IsNullOrEmpty(ecdId))
            {
                ADOTKS_ExamDetail examDetail = new ADOTKS_ExamDetail();
              IList<PRINOVIO_ExamDetail> result= examDetail.GetQuestionsByExamId(ecdId);
                // Top-level questions are rows with a loaded question whose parent id is "0",
                // empty or null; rows with a null PRINOVIO_Questions are dropped here and in the
                // child lookup.
                var parentQuestions = (from p in result where p.PRINOVIO_Questions != null && (p.PRINOVIO_Questions.Questions_FID=="0" ||string.IsNullOrEmpty(p.PRINOVIO_Questions.Questions_FID)  ) select p).ToList();
                IList list = new ArrayList();
                // Declared outside the loop, but each parent reassigns it before it is used, so
                // every parent gets its own child array.
                object[] objList = null;
                foreach (var item in parentQuestions)
                {

                    // This repeats the filter at the query above, so it holds for every parent and
                    // objList is always rebuilt; a parent with no children gets an empty array,
                    // not null.
                    if (item.PRINOVIO_Questions.Questions_FID == "0" ||string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_FID))
                    { 
                        //找对应的子类
                    var subChild = result.Where(p => p.PRINOVIO_Questions != null && p.PRINOVIO_Questions.Questions_FID == item.PRINOVIO_Questions.Questions_Id).ToList();
                    // i is the write position into objList and advances once per child, so
                    // children keep the order in which they appear in result.
                    int i = 0;
                    objList = new object[subChild.Count];
                    foreach (var sub in subChild)
                    {
                        // Options are taken in fixed order One to Ten, skipping nulls, so later
                        // options shift down: with One = "x", Two = null and Three = "y", the
                        // array is ["x", "y"], and the client sees "y" at index 1.
                        IList opList = new ArrayList();
                        if (sub.PRINOVIO_Questions.Questions_OptionOne != null)
                        {
                            opList.Add(sub.PRINOVIO_Questions.Questions_OptionOne);
                        }
                        if (sub.PRINOVIO_Questions.Questions_OptionTwo != null)
                        {
                            opList.Add(sub.PRINOVIO_Questions.Questions_OptionTwo);
                        }
                        if (sub.PRINOVIO_Questions.Questions_OptionThree != null)
                        {
                            opList.Add(sub.PRINOVIO_Questions.Questions_OptionThree);
                        }
                        if (sub.PRINOVIO_Questions.Questions_OptionFour != null)
                        {
                            opList.Add(sub.PRINOVIO_Questions.Questions_OptionFour);
                        }
                        if (sub.PRINOVIO_Questions.Questions_OptionFive != null)
                        {
                            opList.Add(sub.PRINOVIO_Questions.Questions_OptionFive);
                        }
                        if (sub.PRINOVIO_Questions.Questions_OptionSix != null)
                        {
                            opList.Add(sub.PRINOVIO_Questions.Questions_OptionSix);
                        }
                        if (sub.PRINOVIO_Questions.Questions_OptionSeven != null)
                        {
                            opList.Add(sub.PRINOVIO_Questions.Questions_OptionSeven);
                        }
                        if (sub.PRINOVIO_Questions.Questions_OptionEight != null)
                        {
                            opList.Add(sub.PRINOVIO_Questions.Questions_OptionEight);
                        }
                        if (sub.PRINOVIO_Questions.Questions_OptionNine != null)
                        {
                            opList.Add(sub.PRINOVIO_Questions.Questions_OptionNine);
                        }
                        if (sub.PRINOVIO_Questions.Questions_OptionTen != null)
                        {
                            opList.Add(sub.PRINOVIO_Questions.Questions_OptionTen);
                        }
                        string[] opArray = new string[opList.Count];
                        for (int k = 0; k < opList.Count; k++)
                        {

                            // string.Concat turns the stored object into its string form; nulls
                            // never reach here because they were filtered out above.
                            opArray[k] =string.Concat(opList[k]);
                        }

                        // A child's Questions_ParentId is set to its parent's id, and a null
                        // description becomes "" so the JSON carries a string.
                        var test = new { Questions_Id = sub.PRINOVIO_Questions.Questions_Id, Questions_Answer = sub.PRINOVIO_Questions.Questions_Answer, Questions_ParentId = item.PRINOVIO_Questions.Questions_Id, questions_Options = opArray, Questions_Title = sub.PRINOVIO_Questions.Questions_Title, Questions_DefaultScore = sub.PRINOVIO_Questions.Questions_DefaultScore, Questions_QtId = sub.PRINOVIO_Questions.Questions_QtId, Questions_Discription = sub.PRINOVIO_Questions.Questions_Discription == null ? "" : sub.PRINOVIO_Questions.Questions_Discription };
                        objList[i] = test;

                        i++;
                    }
                    }
                    // The parent's own options are collected by the same null-skipping rule as its
                    // children's.
                    IList dataList = new ArrayList();
                    if (item.PRINOVIO_Questions.Questions_OptionOne != null)
                    {
                        dataList.Add(item.PRINOVIO_Questions.Questions_OptionOne);
                    }
                    if (item.PRINOVIO_Questions.Questions_OptionTwo != null)
                    {
                        dataList.Add(item.PRINOVIO_Questions.Questions_OptionTwo);
                    }
                    if (item.PRINOVIO_Questions.Questions_OptionThree != null)
                    {
                        dataList.Add(item.PRINOVIO_Questions.Questions_OptionThree);
                    }
                    if (item.PRINOVIO_Questions.Questions_OptionFour != null)
                    {
                        dataList.Add(item.PRINOVIO_Questions.Questions_OptionFour);
                    }
                    if (item.PRINOVIO_Questions.Questions_OptionFive != null)
                    {
                        dataList.Add(item.PRINOVIO_Questions.Questions_OptionFive);
                    }
                    if (item.PRINOVIO_Questions.Questions_OptionSix != null)
                    {
                        dataList.Add(item.PRINOVIO_Questions.Questions_OptionSix);
                    }
                    if (item.PRINOVIO_Questions.Questions_OptionSeven != null)
                    {
                        dataList.Add(item.PRINOVIO_Questions.Questions_OptionSeven);
                    }
                    if (item.PRINOVIO_Questions.Questions_OptionEight != null)
                    {
                        dataList.Add(item.PRINOVIO_Questions.Questions_OptionEight);
                    }
                    if (item.PRINOVIO_Questions.Questions_OptionNine != null)
                    {
                        dataList.Add(item.PRINOVIO_Questions.Questions_OptionNine);
                    }
                    if (item.PRINOVIO_Questions.Questions_OptionTen != null)
                    {
                        dataList.Add(item.PRINOVIO_Questions.Questions_OptionTen);
                    }
                    string[] array = new string[dataList.Count];
                    for (int i = 0; i < dataList.Count; i++)
                    {

                        array[i] =string.Concat(dataList[i]);
                    }

                    // For a top-level question, Questions_ParentId is its raw parent id, so it
                    // serializes as "0", "" or null, and subQuestions holds the array built above.
                    var data = new { Questions_Id = item.PRINOVIO_Questions.Questions_Id, Questions_Answer = item.PRINOVIO_Questions.Questions_Answer, Questions_ParentId = item.PRINOVIO_Questions.Questions_FID, questions_Options = array, Questions_Title = item.PRINOVIO_Questions.Questions_Title, Questions_DefaultScore = item.PRINOVIO_Questions.Questions_DefaultScore, Questions_QtId = item.PRINOVIO_Questions.Questions_QtId, Questions_Discription = item.PRINOVIO_Questions.Questions_Discription == null ? "" : item.PRINOVIO_Questions.Questions_Discription, subQuestions = objList };
                    list.Add(data);
                
                }
                JavaScriptSerializer jss = new JavaScriptSerializer();
                // The anonymous property names become the JSON keys as written, including the
                // lower-case questions_Options and the spelling Questions_Discription, so any
                // client code reading resultObj must use the same keys.
                resultObj = jss.Serialize(list);
            }
            
            // pageType 1 suppresses the format guide; any other number, or no value, shows it. A
            // present but non-numeric value makes Convert.ToInt32 throw.
            if (!string.IsNullOrEmpty(Request["pageType"]) && Convert.ToInt32(Request["pageType"]) == 1)
            {
                // Only whitespace, so the panel renders with no guide.
                rightPromptHtml = @"
        ";
            }
            else
            {
                // Format guide for pasted question text, covering five question types. Each is a
                // div with class questionDiscription, and only the first also carries
                // activeDiscription.
                rightPromptHtml = @"
        <div class='questionDiscription activeDiscription'>
            <fieldset>
                <legend>单选题格式</legend>
                <p>
                    这是单选题第一题的题目<br />
                    选项1<br />
                    选项2<br />
                    选项3<br />
                    答案：A(单选题答案选项只允许字母且用.或、分隔,格式问卷不要求有答案)<br />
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
                    排序1<br />
                    排序2<br />
                    排序3<br />
                    答案：321<br/>
                    注释：这里是注释的内容(可略)<br />
                    分数:该题所占分数（可略）<br />
                    <br />
                    这是排序题第二题的题目<br />
                    这是选项A<br />
                    ...
                </p>
            </fieldset>
            <ol class='right_discription'>
             
                <li>每一题用两个回车符隔开，即每题中间空一行</li>
                <li>&lt;&gt;为特殊符号，不允许使用（系统插入图片会自动使用）</li>
            </ol>
        </div>"; 
            }
        }
    }
}
