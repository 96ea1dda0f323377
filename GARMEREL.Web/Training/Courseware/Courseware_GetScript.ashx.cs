/*
 * Returns, as plain text, HTML table rows for the script tree of the courseware given by the id
 * request value. InitInfo loads all rows once through ADOTKS_CoursewareScript.GetScript and writes
 * one row per root, meaning a row whose Script_PranterID is '0'. For each root it calls
 * GetTreeNode, which filters the same in-memory table by parent id and recurses. Row ids and
 * child-of-{parent} classes encode each row's place in the tree.
 */
using System.Web;
using System.Web.SessionState;
using System.Text;
using CalroTra.Dal;
using System.Data;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;

namespace GARMEREL.Web.Training.Courseware
{
    /// <summary>
    /// Courseware_GetScript 的摘要说明
    /// </summary>
    public class Courseware_GetScript : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            // Passed through unchanged; a missing id reaches GetScript as null.
            string csid = context.Request["id"];

            StringBuilder str=new StringBuilder();
           
            str = InitInfo(str, csid);

            context.Response.Write(str);
            context.Response.End();
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// 初始化数据为HTML
        /// </summary>
        /// <param name="strHtml">HTML字符串</param>
        /// <param name="cs_id">课程编号</param>
        /// <returns>处理后HTML字符串</returns>
        public StringBuilder InitInfo(StringBuilder strHtml, string cs_id)
        {
            DataTable dtNode = new ADOTKS_CoursewareScript().GetScript(cs_id);
            #region 组合HTML代码
            // With no rows, a single list item with the localized "Null" text is written instead
            // of table rows.
            if (DataTableHelper.IsExistRows(dtNode))
            {
                DataView dv = new DataView(dtNode);
                dv.RowFilter = "Script_PranterID = '0'";
                int i = 0;
                string trid = "";//初始化父ID为课程目录
                foreach (DataRowView drv in dv)
                {
                     // Roots are numbered from 0, giving node-0, node-1 and so on.
                     trid = "node-" +i.ToString();
                     strHtml.Append("<tr id='" + trid + "'>");   
                     // Only the title is HTML-encoded; type and time are written as stored, the
                     // time followed by a seconds label.
                     strHtml.Append("<td style='width: 120px;padding-left:20px;'>["+drv["Script_Type"].ToString()+"]<span class=\"folder\">" + HttpUtility.HtmlEncode(drv["Script_title"].ToString()) + " <font color='#999'>["+drv["Script_Time"]+"秒]</font></span></td>");
                     // The hidden cell carries Script_ID in the markup without showing it.
                     strHtml.Append("<td style='display:none'>" + drv["Script_ID"].ToString() + "</td>");
                    strHtml.Append("</tr>");
                    // The children of this root are appended after its closing tr.
                    strHtml.Append(GetTreeNode(drv["Script_ID"].ToString(), dtNode, trid));
                    i++;
                }
            }
            else
            {
                //如果没有结果集
                strHtml.Append("<li>");
                strHtml.Append("<div><span style='color:red;'>" + LanguageHelper.GetKey("Null") + "</span></div>");
                strHtml.Append("</li>");
            }
            #endregion

            return strHtml;
        }


        /// <summary>
        /// 递归组合父节点的子节点
        /// </summary>
        /// <param name="parentID">父ID</param>
        /// <param name="dtNode">数据集</param>
        /// <param name="parentTRID">父级TRID</param>
        /// <returns></returns>
        public string GetTreeNode(string parentID, DataTable dtNode, string parentTRID)
        {
            StringBuilder strHtml = new StringBuilder();
            DataView dv = new DataView(dtNode);
            dv.RowFilter = "Script_PranterID = '" + parentID + "'";
            // Children are numbered from 1 under their parent's id: under node-0 they are node-0-1
            // and node-0-2, and a child of node-0-1 is node-0-1-1.
            int i = 1;
            if (dv.Count > 0)
            {

                strHtml.Append("<ul>");
                foreach (DataRowView drv in dv)
                {

                    string trid = parentTRID + "-" + i.ToString();
                    strHtml.Append("<tr id='" + trid + "' class='child-of-" + parentTRID + "'>");
                    strHtml.Append("<td style='width: 120px;padding-left:20px;'>[" + drv["Script_Type"].ToString()  + "]<span class=\"folder\">" + HttpUtility.HtmlEncode(drv["Script_title"].ToString()) + " <font color='#999'>["+drv["Script_Time"]+"秒]</font></span></td>");
                    strHtml.Append("<td style='display:none'>" + drv["Script_ID"].ToString() + "</td>");
                   
                    // Unlike a root's children, a child's own descendants are appended before its
                    // closing tr.
                    strHtml.Append(GetTreeNode(drv["Script_ID"].ToString(), dtNode, trid));
                    strHtml.Append("</tr>");
                    i++;
                }
                

                
            }
            // A parent with no children yields an empty string, which ends the recursion.
            return strHtml.ToString();
        }


    }
}
