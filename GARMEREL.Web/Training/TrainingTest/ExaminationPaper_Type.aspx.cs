/*
 * Renders the courseware type hierarchy as nested li and ul markup in strHtml for the page. On the
 * first load InitInfo reads every type once and writes a leading root item. It then walks the rows
 * whose parent id is '0' and lets GetTreeNode add each level beneath them by recursion. Each item
 * shows the HTML-encoded name and keeps the type id in a hidden span.
 */
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;
using System;
using System.Linq;
using System.Text;
using CalroTra.Dal;
using CalroTra.Models;
using System.Web.UI;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;



namespace GARMEREL.Web.Training.TrainingTest
{
    public partial class ExaminationPaper_Type : Page
    {
        private ADOTKS_CoursewareType user_idao = new ADOTKS_CoursewareType();

        // 前台显示
        public StringBuilder strHtml = new StringBuilder();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitInfo();
            }
        }


        /// <summary>
        /// 初始化基本信息
        /// </summary>
        public void InitInfo()
        {
            DataTable dt = user_idao.GetAllTable();
            // The leading item's hidden span holds the text null instead of a type id.
            strHtml.Append("<li><div>" + LanguageHelper.GetKey("ExamPaper_zsd") + "</div><span style='display:none'>null</span></li>");

            if (DataTableHelper.IsExistRows(dt))
            {
                DataView dv = new DataView(dt);
                // Top-level types are the rows whose parent id is '0'.
                dv.RowFilter = "CoursewareType_ParentId = '0'";
                

                foreach (DataRowView dr in dv)
                {
                    strHtml.Append("<li>");
                    strHtml.Append("<div>" + HttpUtility.HtmlEncode(dr["CoursewareType_CtName"].ToString()));
                    strHtml.Append("<span style='display:none'>" + dr["CoursewareType_CtId"].ToString() + "</span></div>");
                    strHtml.Append(GetTreeNode(dr["CoursewareType_CtId"].ToString(), dt));

                    strHtml.Append("</li>");
                }
            }
            else
            {
                // With no rows, a red no-data item follows the root item.
                strHtml.Append("<li>");
                strHtml.Append("<div><span style='color:red;'>" + LanguageHelper.GetKey("Nodata") + "</span></div>");
                strHtml.Append("</li>");
            }
        }

        /// <summary>
        /// 递归生成树
        /// </summary>
        public string GetTreeNode(string parentID, DataTable dtNode)
        {
            StringBuilder strText = new StringBuilder();
            DataView dv = new DataView(dtNode);
            // Every call filters the same table by parent id. The parent links must not form a
            // cycle, since the recursion stops only at a node that has no children.
            dv.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";

            // A leaf returns an empty string, so no empty ul is written beneath it.
            if (dv.Count > 0)
            {
                strText.Append("<ul>");
                foreach (DataRowView dr in dv)
                {
                    strText.Append("<li>");
                    strText.Append("<div>" + HttpUtility.HtmlEncode(dr["CoursewareType_CtName"].ToString()));
                    strText.Append("<span style='display:none'>" + dr["CoursewareType_CtId"].ToString() + "</span></div>");
                    strText.Append(GetTreeNode(dr["CoursewareType_CtId"].ToString(), dtNode));
                    strText.Append("</li>");
                }
                strText.Append("</ul>");
            }
            return strText.ToString();
        }
    }
}
