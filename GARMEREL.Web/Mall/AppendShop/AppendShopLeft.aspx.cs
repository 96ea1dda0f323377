/*
 * Renders the courseware type hierarchy as nested HTML list items into strHtml on the first,
 * non-postback request. InitInfo loads the whole type table once and treats rows whose
 * CoursewareType_ParentId is '0' as roots. For each root it passes the root's id and the same
 * table to GetTreeNode, which recursively filters children by parent id and wraps each level in a
 * ul. Every item shows the HTML-encoded name, followed by a hidden span that carries the type id.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Data;
using RM.Common.DotNetData;
using RM.Common.DotNetConfig;
using CalroTra.Dal;
namespace GARMEREL.Web.Mall.AppendShop
{
    public class AppendShopLeft : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitInfo();
            }
        }
        /// <summary>
        /// Data access object that InitInfo uses to fetch the full type table; a new instance is
        /// created for each page request.
        /// </summary>
        ADOTKS_CoursewareType user_idao = new ADOTKS_CoursewareType();

        /// <summary>
        /// Collects the top-level li items; root items are not wrapped in a ul here, only the
        /// nested levels are.
        /// </summary>
        public StringBuilder strHtml = new StringBuilder();


        public void InitInfo()
        {
            DataTable dt = user_idao.GetAllTable();
            if (DataTableHelper.IsExistRows(dt))
            {
                DataView dv = new DataView(dt);
                dv.RowFilter = "CoursewareType_ParentId = '0'";
                foreach (DataRowView dr in dv)
                {
                    strHtml.Append(@"<li>");
                    strHtml.Append(@"<div>" + HttpUtility.HtmlEncode(dr["CoursewareType_CtName"].ToString()));
                    strHtml.Append(@"<span style='display:none'>" + dr["CoursewareType_CtId"].ToString() + "</span></div>");
                    strHtml.Append(GetTreeNode(dr["CoursewareType_CtId"].ToString(), dt));
                    strHtml.Append(@"</li>");
                }
            }
            else
            {
                // When the table has no rows, a single red Nodata message item is written instead
                // of the tree.
                strHtml.Append(@"<li>");
                strHtml.Append(@"<div><span style='color:red;'>"+LanguageHelper.GetKey("Nodata")+"</span></div>");
                strHtml.Append(@"</li>");
            }
        }

        public  string  GetTreeNode(string parentID, DataTable dtNode)
        {
           
                //添加节点列表
            StringBuilder strHtml = new StringBuilder();
            // Filters the table passed in through a fresh view, so each recursion level reads the
            // same data without another query; a node with no children returns an empty string and
            // adds no ul.
            DataView dv = new DataView(dtNode);
                dv.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";
                if (dv.Count > 0)
                {
                     strHtml.Append(@"<ul>");
                    foreach (DataRowView dr in dv)
                    {
                        strHtml.Append(@"<li>");
                        strHtml.Append(@"<div>" + HttpUtility.HtmlEncode(dr["CoursewareType_CtName"].ToString()));
                        strHtml.Append(@"<span style='display:none'>" + dr["CoursewareType_CtId"].ToString() + "</span></div>");
                        strHtml.Append(GetTreeNode(dr["CoursewareType_CtId"].ToString(), dtNode));
                        strHtml.Append(@"</li>");
                    }
                    strHtml.Append(@"</ul>");
                }
            
            return strHtml.ToString();
        }


    }
}
