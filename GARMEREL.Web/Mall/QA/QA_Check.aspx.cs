/*
 * Writes an HTML table of QA posts returned by ADOTKS_QA.GetCheck into wintable, with one checkbox
 * per row carrying the post's QA_ID. Page_Load only subscribes pager_PageChanged to the pager. The
 * handler does not read the pager's index or size and writes every item GetCheck returns.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetCode;
using GARMEREL.Busines;


using GARMEREL.Busines.DAL;
using CalroTra.Dal;

namespace GARMEREL.Web.Mall.QA
{
    public partial class QA_Check : System.Web.UI.Page
    {
        public string TableTitle = "QA_Check";
        public string TableHtml = string.Empty;
        public string windowsname = "GetQA";
        public string start = "";
        public string end = "";
        /// <summary>
        /// Accumulates the table markup. The handler only appends, so each call adds a complete
        /// table after whatever is already there.
        /// </summary>
        public StringBuilder wintable = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
       
            PageControl1.pageHandler += new EventHandler(pager_PageChanged);
        }
        protected void pager_PageChanged(object sender, EventArgs e)
        {


            // The header row is written before the data is fetched, so an empty result still
            // yields a table with headers only.
            wintable.Append("<table id=\"table1\" class=\"grid\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" data-graph-type=\"column\" data-graph-container=\"#container\">");

            wintable.Append("   <thead>");
            wintable.Append("       <tr class=\"\">");
            wintable.Append("           <th data-graph-hidden=\"1\" style=\"width: 35px; text-align: center;\">");
            wintable.Append("               <label id=\"checkAllOff\" title=\"全选\" onclick=\"CheckAllLine();\">  </label>");
            wintable.Append("           </th>");
            wintable.Append("           <th data-graph-hidden=\"1\" title=\"标题\">标题</th>");
            wintable.Append("           <th data-graph-hidden=\"1\" title=\"所属分类\">所属分类</th>");
            wintable.Append("           <th data-graph-hidden=\"1\" title=\"发贴人\">发贴人</th>");
            wintable.Append("           <th data-graph-hidden=\"1\" title=\"发贴内容\">发贴内容</th>");
            wintable.Append("           <th data-graph-hidden=\"1\" title=\"是否审批\">是否审批</th>");
            wintable.Append("           <th data-graph-hidden=\"1\" title=\"发贴时间\">发贴时间</th>");
            wintable.Append("           <th title=\"点击次数\">点击次数</th>");
            wintable.Append("       </tr>");
            wintable.Append("   </thead>");

            ADOTKS_QA dal = new ADOTKS_QA();

            var temp = dal.GetCheck();

            foreach (var item in temp)
            {

                // Each item is wrapped in its own tbody.
                wintable.Append("   <tbody>");
                wintable.Append("       <tr class=\"\">");
                wintable.Append("           <td style=\"width: 35px; text-align: right;\">");
                // The id, title, type name and user name are HTML-encoded before being written.
                wintable.Append("               <input type=\"checkbox\" name=\"checkbox\" value=\"" + HttpUtility.HtmlAttributeEncode(Convert.ToString(item.QA_ID)) + "\">");
                wintable.Append("           </td>");
                wintable.Append("           <td>");
                wintable.Append(HttpUtility.HtmlEncode(Convert.ToString(item.QA_Title)));
                wintable.Append("           </td>");
                wintable.Append("           <td>" + HttpUtility.HtmlEncode(Convert.ToString(item.QA_TypeName)) + "</td>");
                wintable.Append("           <td>" + HttpUtility.HtmlEncode(Convert.ToString(item.QA_UserName)) + "</td>");

                if (item.QA_Content != null && (item.QA_Content.ToString().Length > 0))
                {
                    // Non-empty content is passed to ADOTKS_Courseware.checkStr with 50, and its
                    // return is written as is.
                    wintable.Append("           <td>" + new ADOTKS_Courseware().checkStr(item.QA_Content, 50) + "</td>");
                }
                else
                {

                    // Null or empty content writes an empty cell, because null concatenates as an
                    // empty string.
                    wintable.Append("           <td>" + item.QA_Content + "</td>");
                }

                // The approval column shows the same fixed text for every row; it is not read from
                // the item.
                wintable.Append("           <td>未审批</td>");
                // Date and click count are written with their default ToString formatting, without
                // encoding.
                wintable.Append("           <td>" + item.QA_CreateDate + "</td>");
                wintable.Append("           <td>" + item.QA_Count + "</td>");
                wintable.Append("       </tr>");
                wintable.Append("   </tbody>");
            }

            wintable.Append("</table>");


        }
    }
}
