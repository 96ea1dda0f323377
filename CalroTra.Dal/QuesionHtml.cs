using System.Collections.Generic;
using System.Xml;
using CalroTra.Models;

namespace CalroTra.Dal
{
    /// <summary>
    /// 成绩页 (ResultExam) 的试题HTML: 只读, 显示作答、正确答案、对错和得分
    /// </summary>
    public static class QuesionHtml
    {
        /// <summary>
        /// 一道顶层题 (综合题/B型题连同小题) 的HTML
        /// </summary>
        /// <param name="item">试卷明细 (Reply 为作答)</param>
        /// <param name="index">顶层题序号</param>
        /// <param name="isRight">本题是否答对</param>
        /// <param name="score">本题得分 (-1 为未赋分)</param>
        /// <param name="list">整张试卷的明细</param>
        /// <param name="root">考试XML根节点</param>
        /// <param name="type">题目类别, 顶层题传空</param>
        /// <param name="sortIndex">下一个大题题号, 输出后加一</param>
        public static string GetQuesionHtml(PRINOVIO_ExamDetail item, string index, bool isRight, int score,
            IList<PRINOVIO_ExamDetail> list, XmlNode root, string type, ref int sortIndex)
        {
            // Top-level questions pass a null number so Render takes the number from sortIndex.
            // The caller's isRight and score apply to this question only; sub-questions always
            // work theirs out from root.
            return QuesionHtmlBase.Render(item, null, list, root, ref sortIndex, QuesionHtmlBase.Mode.Result, false, isRight, score, null);
        }

        /// <summary>
        /// 综合题/B型题的作答状态 (看小题): 1 全对, 2 未作答, 3 有错
        /// </summary>
        /// <param name="item">大题</param>
        /// <param name="list">整张试卷的明细</param>
        /// <param name="root">考试XML根节点 (小题的作答和得分)</param>
        /// <param name="exam">试卷</param>
        public static int GetQuesionRtght(PRINOVIO_ExamDetail item, IList<PRINOVIO_ExamDetail> list, XmlNode root, PRINOVIO_ExaminationPaper exam)
        {
            // A missing detail or question is reported as unanswered (2), not as wrong.
            if (item == null || item.PRINOVIO_Questions == null) return 2;
            List<PRINOVIO_ExamDetail> children = QuesionHtmlBase.Children(list, item.PRINOVIO_Questions);
            // A question with no sub-questions is judged on itself, so a plain question also
            // yields 1, 2 or 3.
            if (children.Count == 0) children.Add(item);
            bool answered = false, allRight = true;
            foreach (PRINOVIO_ExamDetail child in children)
            {
                string reply = QuesionHtmlBase.Reply(child, root);
                if (!string.IsNullOrEmpty(reply)) answered = true;
                XmlNode node = QuesionHtmlBase.Node(root, child.PRINOVIO_Questions.Questions_Id);
                int score;
                // A score attribute in the exam XML that parses decides: any positive score counts
                // as right. Otherwise the reply is compared with the stored answer.
                bool right = (node != null && node.Attributes["score"] != null && int.TryParse(node.Attributes["score"].Value, out score))
                    ? score > 0
                    : QuesionHtmlBase.IsRight(child.PRINOVIO_Questions, reply);
                if (!right) allRight = false;
            }
            // Unanswered wins over wrong: if no sub-question has a reply the result is 2, even
            // when allRight is false.
            if (!answered) return 2;
            return allRight ? 1 : 3;
        }
    }
}
