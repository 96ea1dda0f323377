/*
 * Turns exported question text files into editable textareas. The json parameter is split on
 * commas into base paths. For each path, the file text is added to the htmls buffer and the number
 * of "END]" markers in the buffer is counted. The six extractors then run that many rounds. Each
 * extractor finds the first section written as [label]...[labelEND], with the label taken from
 * LanguageHelper. It cuts that section out of htmls, appends a textarea holding the encoded body
 * to tableHtml, and raises the shared id_count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using GARMEREL.Busines.DAL;
using CalroTra.Dal;
using CalroTra.Models;
using System.Text;
using RM.Common.DotNetFile;
using RM.Common.DotNetConfig;


namespace GARMEREL.Web.Training.ExamImportWord
{
    public partial class ExamImportWord_List : System.Web.UI.Page
    {
        /// <summary>
        /// Working buffer for all loaded text. Extractors remove what they consume, so later
        /// searches see only the remaining text. Unconsumed text carries over to the next path.
        /// </summary>
        StringBuilder htmls = new StringBuilder();
        StringBuilder Singlehtmls = new StringBuilder();
        StringBuilder Multiplehtmls = new StringBuilder();
        StringBuilder questionshtmls = new StringBuilder();
        StringBuilder determinehtmls = new StringBuilder();
        StringBuilder fillhtmls = new StringBuilder();
        StringBuilder Sorthtmls = new StringBuilder();
        /// <summary>
        /// One counter across all question types, starting at 1. Textarea ids stay distinct even
        /// though four types share the "questionshtml" prefix.
        /// </summary>
        int id_count = 1;
        /// <summary>
        /// Collects the textareas in the order they are extracted.
        /// </summary>
        public StringBuilder tableHtml = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            // The value is used as a comma-separated list of paths.
            string txtpath = Request["json"];
            if (!string.IsNullOrEmpty(txtpath))
            {
                var path = txtpath.Split(',');
                foreach (var Itempath in path)
                {
                    // The file name repeats the last path segment; for example, "/up/q1" becomes
                    // "/up/q1/q1.doc.txt".
                    var UriPath = Itempath + Itempath.Substring(Itempath.LastIndexOf("/")) + ".doc.txt";
                    // Only the exact two-character sequence "\n\r" is removed; "\r\n" pairs are
                    // left as they are.
                    htmls.Append(DirFileHelper.GetTextAppend(UriPath).Replace("\n\r", ""));
                    string SmartQuestion_danxuan = "END]";
                    int Count = 0;
                    int StartIndex = 0;
                    // Counts "END]" hits by starting each next search one past the last hit. The
                    // count covers the whole buffer, including text left from earlier paths.
                    while (true)
                    {
                        int Index = htmls.ToString().IndexOf(SmartQuestion_danxuan, StartIndex);
                        if (Index == -1)
                            break;
                        Count++;
                        StartIndex = Index + 1;
                    }
                    // Each round takes at most one question of each type, in a fixed order. For
                    // example, two single-choice questions and one multiple-choice question come
                    // out as single, multiple, single. Rounds that find no marker change nothing.
                    for (int i = 0; i < Count; i++)
                    {
                        GetSingleHtml();
                        GetMultipleHtml();
                        GetSmartQuestion_wendaHtml();
                        GetdetermineHtml();
                        GetfillHtml();
                        GetSortHtml();
                    }
                }
            }
        }

        public void GetSingleHtml()
        {
            // The opening marker "[label]" cannot match inside "[labelEND]", because "]" follows
            // the label directly in the opening marker.
            string SmartQuestion_danxuankey = "[" + LanguageHelper.GetKey("SmartQuestion_danxuan") + "]";
            string SmartQuestion_danxuankeys = "[" + LanguageHelper.GetKey("SmartQuestion_danxuan") + "END]";
            int questionindexsingle = htmls.ToString().IndexOf(SmartQuestion_danxuankey);
            if (questionindexsingle >= 0)
            {
                // The body starts one character after the opening marker, skipping the separator
                // that follows it.
                int startquestionssingle = questionindexsingle + SmartQuestion_danxuankey.Length + 1;
                // The end marker is searched from the start of the buffer, not from the opening
                // marker. Without an end marker, nothing is removed or emitted.
                int endquestionssingle = htmls.ToString().IndexOf(SmartQuestion_danxuankeys);
                if (endquestionssingle < 0)
                    return;
                // Worked example with "[K]\nQ1\n[KEND]\nrest": the opening marker is at 0, the
                // body starts at 4, and the end marker is at 7. The body is Substring(4, 3) =
                // "Q1\n". The removal length is min(7+6+1, length) - 0 = 14, which leaves "rest".
                // The Math.Min stops the cut at the buffer end when no character follows the end
                // marker.
                int removeLengthsingle = Math.Min(endquestionssingle + SmartQuestion_danxuankeys.Length + 1, htmls.Length) - questionindexsingle;
                //得到SmartQuestions
                string questionss_single = htmls.ToString().Substring(startquestionssingle, endquestionssingle - startquestionssingle);
                string groupquestions_single = htmls.ToString().Substring(questionindexsingle, removeLengthsingle);
                htmls.Remove(questionindexsingle, removeLengthsingle);//每次取出一个元素
                // The body is HTML-encoded both in the attribute and in the element text. The name
                // "danxuan" tags the question type in the posted form.
                tableHtml.Append("<textarea runat='server' name='danxuan' id='Singlehtml" + id_count + "'  value='" + HttpUtility.HtmlEncode(questionss_single) + " '>" + HttpUtility.HtmlEncode(questionss_single) + "</textarea>");
                id_count++;
            }
        }

        public void GetMultipleHtml()
        {
            // Same cut-and-emit steps as GetSingleHtml, using the SmartQuestion_duoxuan label, the
            // name "duoxuan" and the Multiplehtml id prefix.
            string SmartQuestion_duoxuankey = "[" + LanguageHelper.GetKey("SmartQuestion_duoxuan") + "]";
            string SmartQuestion_duoxuankeys = "[" + LanguageHelper.GetKey("SmartQuestion_duoxuan") + "END]";
            int questionindexsingle_Multiple = htmls.ToString().IndexOf(SmartQuestion_duoxuankey);
            if (questionindexsingle_Multiple >= 0)
            {
                int startquestionssingle = questionindexsingle_Multiple + SmartQuestion_duoxuankey.Length + 1;
                int endquestionssingle = htmls.ToString().IndexOf(SmartQuestion_duoxuankeys);
                if (endquestionssingle < 0)
                    return;
                int removeLengthMultiple = Math.Min(endquestionssingle + SmartQuestion_duoxuankeys.Length + 1, htmls.Length) - questionindexsingle_Multiple;
                //得到SmartQuestions
                string questionss_Multiple = htmls.ToString().Substring(startquestionssingle, endquestionssingle - startquestionssingle);
                string groupquestions_single = htmls.ToString().Substring(questionindexsingle_Multiple, removeLengthMultiple);
                htmls.Remove(questionindexsingle_Multiple, removeLengthMultiple);//每次取出一个元素
                tableHtml.Append("<textarea name='duoxuan' runat='server' id='Multiplehtml" + id_count + "'  value='" + HttpUtility.HtmlEncode(questionss_Multiple) + " '>" + HttpUtility.HtmlEncode(questionss_Multiple) + "</textarea>");
                id_count++;
            }
        }
        //问答题
        public void GetSmartQuestion_wendaHtml()
        {
            // Same steps as GetSingleHtml, using the SmartQuestion_wenda label and the name
            // "wenda".
            var SmartQuestion_wendakey = "[" + LanguageHelper.GetKey("SmartQuestion_wenda") + "]";
            var SmartQuestion_wendas = "[" + LanguageHelper.GetKey("SmartQuestion_wenda") + "END]";
            int questionindexSmartQuestion_wenda = htmls.ToString().IndexOf(SmartQuestion_wendakey);
            if (questionindexSmartQuestion_wenda >= 0)
            {
                int startquestionss_wenda = questionindexSmartQuestion_wenda + SmartQuestion_wendakey.Length + 1;
                int endquestionss_wenda = htmls.ToString().IndexOf(SmartQuestion_wendas);
                if (endquestionss_wenda < 0)
                    return;
                //得到SmartQuestions
                string questionss_wenda = htmls.ToString().Substring(startquestionss_wenda, endquestionss_wenda - startquestionss_wenda);
                htmls.Remove(questionindexSmartQuestion_wenda, Math.Min(endquestionss_wenda + SmartQuestion_wendas.Length + 1, htmls.Length) - questionindexSmartQuestion_wenda);//每次取出一个元素
                tableHtml.Append("<textarea name='wenda' runat='server' id='questionshtml" + id_count + "'  value='" + HttpUtility.HtmlEncode(questionss_wenda) + " '>" + HttpUtility.HtmlEncode(questionss_wenda) + "</textarea>");
                id_count++;
            }
        }
        //判断
        public void GetdetermineHtml()
        {
            // Same steps as GetSingleHtml, using the SmartQuestion_panduan label and the name
            // "panduan".
            var SmartQuestion_panduankey = "[" + LanguageHelper.GetKey("SmartQuestion_panduan") + "]";
            var SmartQuestion_panduans = "[" + LanguageHelper.GetKey("SmartQuestion_panduan") + "END]";
            int questionindexSmartQuestion_panduan = htmls.ToString().IndexOf(SmartQuestion_panduankey);
            if (questionindexSmartQuestion_panduan >= 0)
            {
                int startquestionss_panduan = questionindexSmartQuestion_panduan + SmartQuestion_panduankey.Length + 1;
                int endquestionss_panduan = htmls.ToString().IndexOf(SmartQuestion_panduans);
                if (endquestionss_panduan < 0)
                    return;
                //得到SmartQuestions
                string questionss_panduan = htmls.ToString().Substring(startquestionss_panduan, endquestionss_panduan - startquestionss_panduan);
                htmls.Remove(questionindexSmartQuestion_panduan, Math.Min(endquestionss_panduan + SmartQuestion_panduans.Length + 1, htmls.Length) - questionindexSmartQuestion_panduan);//每次取出一个元素
                tableHtml.Append("<textarea name='panduan' runat='server' id='questionshtml" + id_count + "'  value='" + HttpUtility.HtmlEncode(questionss_panduan) + " '>" + HttpUtility.HtmlEncode(questionss_panduan) + "</textarea>");
                id_count++;
            }
        }
        //填空
        public void GetfillHtml()
        {
            // Same steps as GetSingleHtml, using the SmartQuestion_tiankong label and the name
            // "tiankong".
            var SmartQuestion_tiankongkey = "[" + LanguageHelper.GetKey("SmartQuestion_tiankong") + "]";
            var SmartQuestion_tiankongs = "[" + LanguageHelper.GetKey("SmartQuestion_tiankong") + "END]";
            int questionindexSmartQuestion_tiankong = htmls.ToString().IndexOf(SmartQuestion_tiankongkey);
            if (questionindexSmartQuestion_tiankong >= 0)
            {
                int startquestionss_tiankong = questionindexSmartQuestion_tiankong + SmartQuestion_tiankongkey.Length + 1;
                int endquestionss_tiankong = htmls.ToString().IndexOf(SmartQuestion_tiankongs);
                if (endquestionss_tiankong < 0)
                    return;
                //得到SmartQuestions
                string questionss_tiankong = htmls.ToString().Substring(startquestionss_tiankong, endquestionss_tiankong - startquestionss_tiankong);
                htmls.Remove(questionindexSmartQuestion_tiankong, Math.Min(endquestionss_tiankong + SmartQuestion_tiankongs.Length + 1, htmls.Length) - questionindexSmartQuestion_tiankong);//每次取出一个元素
                tableHtml.Append("<textarea name='tiankong' runat='server' id='questionshtml" + id_count + "'  value='" + HttpUtility.HtmlEncode(questionss_tiankong) + " '>" + HttpUtility.HtmlEncode(questionss_tiankong) + "</textarea>");
                id_count++;
            }
        }
        /// <summary>
        /// 排序
        /// </summary>
        public void GetSortHtml()
        {
            // Same steps as GetSingleHtml, using the SmartQuestion_paixun resource key and the
            // name "paixu". The body is also copied into Sorthtmls.
            var SmartQuestion_paixuhkey = "[" + LanguageHelper.GetKey("SmartQuestion_paixun") + "]";
            var SmartQuestion_paixuhs = "[" + LanguageHelper.GetKey("SmartQuestion_paixun") + "END]";
            int questionindexSmartQuestion_paixuh = htmls.ToString().IndexOf(SmartQuestion_paixuhkey);
            if (questionindexSmartQuestion_paixuh >= 0)
            {
                int startquestionss_paixuh = questionindexSmartQuestion_paixuh + SmartQuestion_paixuhkey.Length + 1;
                int endquestionss_paixuh = htmls.ToString().IndexOf(SmartQuestion_paixuhs);
                if (endquestionss_paixuh < 0)
                    return;
                //得到SmartQuestions
                string questionss_paixuh = htmls.ToString().Substring(startquestionss_paixuh, endquestionss_paixuh - startquestionss_paixuh);
                Sorthtmls.Append(htmls.ToString().Substring(startquestionss_paixuh, endquestionss_paixuh - startquestionss_paixuh));
                htmls.Remove(questionindexSmartQuestion_paixuh, Math.Min(endquestionss_paixuh + SmartQuestion_paixuhs.Length + 1, htmls.Length) - questionindexSmartQuestion_paixuh);//每次取出一个元素
                tableHtml.Append("<textarea name='paixu' runat='server' id='questionshtml" + id_count + "'  value='" + HttpUtility.HtmlEncode(questionss_paixuh) + " '>" + HttpUtility.HtmlEncode(questionss_paixuh) + "</textarea>");
                id_count++;
            }
        }

    }
}
