/*
 * Serves a request for one exam result as a downloadable spreadsheet. ProcessRequest loads the
 * result record named by the "key" parameter and checks that the session user is a manager or owns
 * that result. It then reads the saved answer XML, fetches the referenced questions in one batch
 * and fills the shared score table with one row per matched answer. ToExcel renders that table as
 * an HTML table that Excel can open. If the answer file does not exist, the reply is the text "0"
 * instead.
 */
using System;
using System.Linq;
using System.Web;
using System.Text;
using CalroTra.Dal;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetFile;
using CalroTra.Models;
using GARMEREL.Busines;
using System.Data;
using System.Xml;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GARMEREL.Web.Training.Exam
{
    /// <summary>
    /// Inherits Page so that Server.MapPath is available inside a plain handler.
    /// IRequiresSessionState makes the session readable, which the ownership check needs.
    /// </summary>
    public class ExamExport : System.Web.UI.Page, IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            #region 获参
            // Plain text stays in force for the 401 and "0" replies; ToExcel replaces it when a
            // spreadsheet is sent.
            context.Response.ContentType = "text/plain";
            string key = context.Request["key"];
            #endregion
            #region 初始化datatbale列名
            score.Columns.Add("题型", System.Type.GetType("System.String"));
            score.Columns.Add("题目", System.Type.GetType("System.String"));
            score.Columns.Add("正确答案", System.Type.GetType("System.String"));
            score.Columns.Add("学员答案", System.Type.GetType("System.String"));
            score.Columns.Add("选项A", System.Type.GetType("System.String"));
            score.Columns.Add("选项B", System.Type.GetType("System.String"));
            score.Columns.Add("选项C", System.Type.GetType("System.String"));
            score.Columns.Add("选项D", System.Type.GetType("System.String"));
            score.Columns.Add("选项E", System.Type.GetType("System.String"));
            score.Columns.Add("选项F", System.Type.GetType("System.String"));
            score.Columns.Add("选项G", System.Type.GetType("System.String"));
            score.Columns.Add("选项H", System.Type.GetType("System.String"));
            score.Columns.Add("选项I", System.Type.GetType("System.String"));
            score.Columns.Add("选项J", System.Type.GetType("System.String"));
            #endregion
            try
            {
                // The result is loaded before the permission check because the check compares
                // against its Result_ResultToMember.
                trm = trd.GetByKey(key);
                //学员只导出自己的答卷
                if (RM.Common.DotNetBean.RequestSession.GetSessionUser() == null || (!RM.Common.DotNetBean.RequestSession.GetSessionUser().IsManager && trm.Result_ResultToMember != RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId))
                {
                    // A missing session user and a non-manager asking for someone else's result
                    // both stop here with 401. Managers pass for any result.
                    context.Response.StatusCode = 401;
                    return;
                }
                // Result_FilePath is relative to ~/Resources/ExamXml; the same mapped path is
                // built again for the read.
                if (DirFileHelper.IsExistFile(Server.MapPath(string.Format("~/Resources/ExamXml/{0}", trm.Result_FilePath))))
                {
                    var xdoc = XMLHelper.ReadXml(Server.MapPath(string.Format("~/Resources/ExamXml/{0}", trm.Result_FilePath)));
                    XmlNode Root = xdoc.DocumentElement;
                    // Every child of the Exam root is one answered question. Its queKey attribute
                    // is the question id and its inner text is the student's answer.
                    XmlNodeList xnodelist = Root.SelectNodes("/Exam/*");
                    // Both arrays share their index with xnodelist, which is what lets the row
                    // code below find an answer by the node index i.
                    string[] quelist = new string[xnodelist.Count];
                    string[] anlist = new string[xnodelist.Count];
                    for (int i = 0; i < xnodelist.Count; i++)
                    {
                        // Each key is wrapped in single quotes, with inner quotes doubled, so the
                        // joined string forms a quoted list. For example, keys abc and d'e become
                        // 'abc','d''e'.
                        quelist[i] = string.Format("'{0}'", xnodelist[i].Attributes["queKey"].Value.Replace("'", "''"));
                        anlist[i] = xnodelist[i].InnerText;
                    }
                    var queList = ADOTKS_Questions.GetQuestionListByKeyList(string.Join(",", quelist), "");
                    // The outer loop runs in the order the questions come back, so the rows follow
                    // that order rather than the order of the XML. A key that appears twice in the
                    // XML produces two rows. A key with no returned question produces none.
                    foreach (var item in queList)
                    {
                        for (int i = 0; i < xnodelist.Count; i++)
                        {
                            if (xnodelist[i].Attributes["queKey"].Value == item.Questions_Id)
                            {
                                DataRow dr = score.NewRow();
                                #region 转换题型
                                // The type id is matched with Contains against fixed id strings,
                                // and the first match picks the localized label key. An id
                                // matching none of them is written unchanged as the type. A null
                                // or empty id leaves the type cell empty.
                                if (!string.IsNullOrEmpty(item.Questions_QtId))
                                {
                                    string qtype = item.Questions_QtId;
                                    if (qtype.Contains("czp67a53-a774-40fa-8cfa-d21e9ca43czp"))
                                    {
                                        qtype = LanguageHelper.GetKey("BType_questions", "");
                                    }
                                    else if (qtype.Contains("ae393b43-9163-4c1a-8ae7-33c8c3b19271")) {
                                        qtype = LanguageHelper.GetKey("SmartQuestion_danxuan", "");
                                    }
                                    else if (qtype.Contains("9fa3b2b4-c5e5-400a-99a4-2033c00ac776"))
                                    {
                                        qtype = LanguageHelper.GetKey("SmartQuestion_duoxuan", "");
                                    }
                                    else if (qtype.Contains("33404960-f317-4fdc-8d4b-ede53436afe3"))
                                    {
                                        qtype = LanguageHelper.GetKey("SmartQuestion_wenda", "");
                                    }
                                    else if (qtype.Contains("50367a53-a774-40fa-8cfa-d21e9ca43b9e"))
                                    {
                                        qtype = LanguageHelper.GetKey("SmartQuestion_panduan", "");
                                    }
                                    else if (qtype.Contains("bb393b43-9162-5e6b-8ae7-33c8z3b19221"))
                                    {
                                        qtype = LanguageHelper.GetKey("SmartQuestion_paixun", "");
                                    }
                                    else if (qtype.Contains("ae393b43-9163-4c1a-8ae7-33c8c3b12"))
                                    {
                                        qtype = LanguageHelper.GetKey("SmartQuestion_tiankong", "");
                                    }
                                    else if (qtype.Contains("bb393b43-9162-5e6b-8ae7-33c8z12"))
                                    {
                                        qtype = LanguageHelper.GetKey("SmartQuestion_zonghe", "");
                                    }
                                    dr["题型"] = qtype;
                                }
                                #endregion
                                dr["题目"] = item.Questions_Title.Trim();
                                dr["正确答案"] = item.Questions_Answer.Trim();
                                #region 转换是不是判断题
                                // Only this exact id gets the right/wrong wording; all other types
                                // compare the raw answer text.
                                if (item.Questions_QtId == "50367a53-a774-40fa-8cfa-d21e9ca43b9e")
                                {
                                    string Ananer = "";
                                    // Only "N" after trimming counts as 错; any other answer,
                                    // including an empty one, becomes 对. The stored correct answer
                                    // is expected in the same 错/对 wording for the mark to come out
                                    // as √.
                                    if (anlist[i].Trim() == "N")
                                    {
                                        Ananer = "错";
                                    }
                                    else
                                    {
                                        Ananer = "对";
                                    }
                                    if (Ananer == item.Questions_Answer.Trim())
                                    {
                                        dr["学员答案"] = Ananer + "--√";
                                    }
                                    else
                                    {
                                        dr["学员答案"] = Ananer + "--×";
                                    }
                                }
                                else
                                {
                                    // The comparison trims both sides, but the cell shows the
                                    // untrimmed answer. For example, answer "B " against correct
                                    // answer "B" is written as "B --√".
                                    if (anlist[i].Trim() == item.Questions_Answer.Trim())
                                    {
                                        dr["学员答案"] = anlist[i] + "--√";
                                    }
                                    else
                                    {
                                        dr["学员答案"] = anlist[i] + "--×";
                                    }
                                }
                                #endregion
                                // Each option column is filled only when that option has text, so
                                // unused option columns stay empty for that row.
                                if (!string.IsNullOrEmpty(item.Questions_OptionOne))
                                {
                                    dr["选项A"] = item.Questions_OptionOne.Trim();
                                }
                                if (!string.IsNullOrEmpty(item.Questions_OptionTwo))
                                {
                                    dr["选项B"] = item.Questions_OptionTwo.Trim();
                                }
                                if (!string.IsNullOrEmpty(item.Questions_OptionThree))
                                {
                                    dr["选项C"] = item.Questions_OptionThree.Trim();
                                }
                                if (!string.IsNullOrEmpty(item.Questions_OptionFour))
                                {
                                    dr["选项D"] = item.Questions_OptionFour.Trim();
                                }
                                if (!string.IsNullOrEmpty(item.Questions_OptionFive))
                                {
                                    dr["选项E"] = item.Questions_OptionFive.Trim();
                                }
                                if (!string.IsNullOrEmpty(item.Questions_OptionSix))
                                {
                                    dr["选项F"] = item.Questions_OptionSix.Trim();
                                }
                                if (!string.IsNullOrEmpty(item.Questions_OptionSeven))
                                {
                                    dr["选项G"] = item.Questions_OptionSeven.Trim();
                                }
                                if (!string.IsNullOrEmpty(item.Questions_OptionEight))
                                {
                                    dr["选项H"] = item.Questions_OptionEight.Trim();
                                }
                                if (!string.IsNullOrEmpty(item.Questions_OptionNine))
                                {
                                    dr["选项I"] = item.Questions_OptionNine.Trim();
                                }
                                if (!string.IsNullOrEmpty(item.Questions_OptionTen))
                                {
                                    dr["选项J"] = item.Questions_OptionTen.Trim();
                                }
                                score.Rows.Add(dr);
                            }
                        }
                    }
                    // The exam paper is looked up only to build the file name: the trimmed student
                    // name followed by the exam name.
                    aem = aed.GetByKey(trm.Result_ExamId);
                    ToExcel(score, trm.Result_ToUserName.Trim() + aem.Examination_Name);
                }
                else
                {
                    context.Response.Write("0");
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 导出Excel
        /// </summary>
        public void ToExcel(DataTable dt, string tablename)
        {
            // The DataGrid is bound here only so that it can render the table as HTML markup; it
            // is never added to a page.
            DataGrid dg = new DataGrid();
            dg.DataSource = dt;
            dg.DataBind();
            HttpContext.Current.Response.Charset = "UTF8";
            HttpContext.Current.Response.ContentEncoding = Encoding.UTF8;
            HttpContext.Current.Response.ContentType = "application/octet-stream";
            string fileName = HttpUtility.UrlEncode(tablename, System.Text.Encoding.UTF8);
            // The name is URL-encoded and then decoded again, and ".xls" is appended, so the
            // attachment name is the plain tablename with that extension.
            string contentDisposition = "attachment;filename=" + HttpUtility.UrlDecode(fileName) + ".xls";
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.UTF8;
            // This second assignment replaces the octet-stream type set above, so
            // application/ms-excel is the type actually sent.
            HttpContext.Current.Response.ContentType = "application/ms-excel";
            HttpContext.Current.Response.AppendHeader("content-disposition", contentDisposition);
            StringWriter stringWrite = new StringWriter();
            HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWrite);
            dg.RenderControl(htmlWrite);
            HttpContext.Current.Response.Write("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
            // The mso-number-format "\@" style tells Excel to treat every cell as text, so values
            // such as answer codes are not turned into numbers or dates.
            string strStyle = @"<style>td{mso-number-format:""\@"";}</style>";
            HttpContext.Current.Response.Write(strStyle);
            HttpContext.Current.Response.Write("</head><body>");
            // The rendered grid is written between the html wrapper parts, so the order of these
            // Write calls forms one HTML document.
            HttpContext.Current.Response.Write(stringWrite);
            HttpContext.Current.Response.Write("</body></html>");
            // Ends the response right after the document, so nothing else is written into the
            // download.
            HttpContext.Current.Response.End();
        }
        /// <summary>
        /// Returning false gives every request a new instance, so the instance fields below never
        /// carry data between requests.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The data access object that loads the result record by the request key.
        /// </summary>
        private ADOTKS_Result trd = new ADOTKS_Result();
        private ADOTKS_ExamDetail ted = new ADOTKS_ExamDetail();
        /// <summary>
        /// Holds the loaded result; its owner, file path, student name and exam id drive the check,
        /// the file read and the file name.
        /// </summary>
        private PRINOVIO_Result trm = new PRINOVIO_Result();
        private PRINOVIO_ExamDetail tem = new PRINOVIO_ExamDetail();
        /// <summary>
        /// The table that rows are added to in ProcessRequest and that is then handed to ToExcel.
        /// </summary>
        DataTable score = new DataTable();

        private ADOTKS_Questions aqd = new ADOTKS_Questions();
        private PRINOVIO_Questions aqm = new PRINOVIO_Questions();
        /// <summary>
        /// aed loads the exam paper into aem, whose name goes into the download name.
        /// </summary>
        private ADOTKS_ExaminationPaper aed = new ADOTKS_ExaminationPaper();
        private PRINOVIO_ExaminationPaper aem = new PRINOVIO_ExaminationPaper();
    }
}
