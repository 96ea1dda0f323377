using System.Collections.Generic;
using System.Xml;
using CalroTra.Models;

namespace CalroTra.Dal
{
    /// <summary>
    /// 练习页 (Practise) 的试题HTML: 可作答, 每题带隐藏的正确答案和知识说明 (a_/a1_/a2_ 按题号)
    /// </summary>
    public static class QuesionHtml2
    {
        /// <summary>
        /// 一道顶层题 (综合题/B型题连同小题) 的HTML
        /// </summary>
        /// <param name="item">试卷明细</param>
        /// <param name="index">顶层题序号</param>
        /// <param name="list">整张试卷的明细</param>
        /// <param name="type">题目类别, 顶层题传空</param>
        /// <param name="sortIndex">下一个大题题号, 输出后加一</param>
        public static string GetQuesionHtml(PRINOVIO_ExamDetail item, string index, IList<PRINOVIO_ExamDetail> list, string type, ref int sortIndex)
        {
            // Practise mode passes no exam XML, so replies come only from the detail's Reply.
            // Nothing is locked, and no score or right/wrong mark is shown.
            return QuesionHtmlBase.Render(item, null, list, null, ref sortIndex, QuesionHtmlBase.Mode.Practise, false, null, -1, null);
        }
    }
}
