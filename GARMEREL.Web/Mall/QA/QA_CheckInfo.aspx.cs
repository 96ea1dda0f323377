/*
 * Builds an HTML table of Q&A replies from ADOTKS_QADetail.Check into wintable whenever the page
 * control raises pageHandler. Each reply row shows a checkbox holding its QADetail_Id, the title
 * of its parent question, the content, the author and the creation date. Titles come from a single
 * load of all questions, matched by QA_ID. Text fields are HTML-encoded before they are appended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RM.Common.DotNetData;
using RM.Common.DotNetJson;
using RM.Common.DotNetBean;

using GARMEREL.Busines;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetUI;
using RM.Common.DotNetConfig;
namespace GARMEREL.Web.Mall.QA
{
    public class QA_CheckInfo : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected GARMEREL.Web.UserControl.LoadButton LoadButton1;
        protected GARMEREL.Web.UserControl.PageControl PageControl1;

        public string TableTitle = "QA_Check";
        public string TableHtml = string.Empty;
        public string windowsname = "GetQA";
        public string start = "";
        public string end = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            PageControl1.pageHandler += new EventHandler(pager_PageChanged);
        }
        /// <summary>
        /// Only appended to, never cleared, so it would hold one table per pageHandler event raised
        /// within a request.
        /// </summary>
        public StringBuilder wintable = new StringBuilder();
        protected void pager_PageChanged(object sender, EventArgs e)
        {
            wintable.Append("<table id=\"table1\" class=\"grid\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" data-graph-type=\"column\" data-graph-container=\"#container\">");
            wintable.Append("   <thead>");
            wintable.Append("       <tr class=\"\">");
            wintable.Append("           <th data-graph-hidden=\"1\" style=\"width: 35px; text-align: center;\">");
            wintable.Append("               <label id=\"checkAllOff\" title=\"全选\" onclick=\"CheckAllLine();\">  </label>");
            wintable.Append("           </th>");
            wintable.Append("           <th data-graph-hidden=\"1\" title=\"评论帖子标题\">评论帖子标题</th>");
            wintable.Append("           <th data-graph-hidden=\"1\" title=\"评论内容\">评论内容</th>");
            wintable.Append("           <th data-graph-hidden=\"1\" title=\"回复人\">回复人</th>");
            wintable.Append("           <th data-graph-hidden=\"1\" title=\"回复时间\">回复时间</th>");
            wintable.Append("       </tr>");
            wintable.Append("   </thead>");
            ADOTKS_QADetail ADOqadetail = new ADOTKS_QADetail();
            ADOTKS_QA adoqa = new ADOTKS_QA();
            // All questions are loaded once and scanned for each reply, so r replies and q
            // questions cost at most r times q comparisons.
            IList lstqa = adoqa.GetAll();
            
            wintable.Append("   <tbody>");
            foreach (var item in ADOqadetail.Check())
            {
                // Replies without a QA_ID produce no row.
                if (!string.IsNullOrEmpty(item.QA_ID))
                {
                    wintable.Append("       <tr class=\"\">");
                    wintable.Append("           <td style=\"width: 35px; text-align: right;\">");
                    wintable.Append("               <input type=\"checkbox\" name=\"checkbox\" value=\"" + item.QADetail_Id + "\">");
                    wintable.Append("           </td>");
                    foreach (PRINOVIO_QA qa in lstqa)
                    {
                        // The first question with the same QA_ID supplies the title cell; when
                        // none matches, no title cell is written for that row.
                        if (qa.QA_ID == item.QA_ID)
                        {
                            wintable.Append("   <td>" + System.Web.HttpUtility.HtmlEncode(qa.QA_Title) + "</td>");
                            break;
                        }
                    }
                    wintable.Append("           <td>" + System.Web.HttpUtility.HtmlEncode(item.QADetail_Content) + "</td>");
                    wintable.Append("           <td>" + System.Web.HttpUtility.HtmlEncode(item.QADetail_UserName) + "</td>");
                    // The date is written in its default string form, without encoding.
                    wintable.Append("           <td>" + item.QADetail_CrateDate + "</td>");
                    wintable.Append("       </tr>");

                }
            }
            wintable.Append("   </tbody>");

            wintable.Append("</table>");
        }
    }


}
