using System.Collections.Generic;
using System.Xml;
using CalroTra.Models;

namespace CalroTra.Dal
{
    /// <summary>
    /// 考试页 (Examination) 的试题HTML: 可作答, 继续考试时带出已作答内容
    /// </summary>
    public static class QuesionHtml3
    {
        /// <summary>
        /// 一道顶层题 (综合题/B型题连同小题) 的HTML
        /// </summary>
        /// <param name="item">试卷明细 (Reply 为已作答内容)</param>
        /// <param name="index">顶层题序号</param>
        /// <param name="list">整张试卷的明细</param>
        /// <param name="root">考试XML根节点 (小题的已作答内容); 新开考试为 null</param>
        /// <param name="type">题目类别, 顶层题传空</param>
        /// <param name="sortIndex">下一个大题题号, 输出后加一</param>
        /// <param name="iscensor">计分模式: "1" 时已作答的题不可再改</param>
        /// <param name="newExam">页面的 NewExam 参数 (HTML 与它无关)</param>
        public static string GetQuesionHtml(PRINOVIO_ExamDetail item, string index, IList<PRINOVIO_ExamDetail> list, XmlNode root,
            string type, ref int sortIndex, string iscensor, string newExam)
        {
            // Only iscensor exactly "1" locks. Then any question with a non-empty reply, from the
            // detail or from the exam XML, is rendered disabled.
            return QuesionHtmlBase.Render(item, null, list, root, ref sortIndex, QuesionHtmlBase.Mode.Exam, iscensor == "1", null, -1, null);
        }
    }
}
