/*
 * Builds an HTML nested-list tree of courseware types for the page. It starts with an "All class"
 * item, then adds each root type (parent '0') with its descendants to any depth as nested <ul>
 * lists. Names are HTML-encoded, and each item carries its type id in a hidden span. The rows come
 * from GetNameTable, and when it returns no rows a red "Null" item is shown instead of the tree.
 */
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web.UI.HtmlControls;

namespace GARMEREL.Web.Training.Courseware
{
    public partial class Courseware_PublicType : System.Web.UI.Page
    {
        /// <summary>
        /// The markup is built only on the first request, so on postbacks this stays empty.
        /// </summary>
        public StringBuilder strHtml = new StringBuilder();
        CalroTra.Dal.ADOTKS_CoursewareType user_idao = new CalroTra.Dal.ADOTKS_CoursewareType();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitInfo();
            }
        }

        public void InitInfo()
        {
            DataTable dt = user_idao.GetNameTable();
            // The "All class" item has no hidden id span, unlike every type item.
            strHtml.Append("<li><div>" + LanguageHelper.GetKey("All class") + "</div></li>");
            if (RM.Common.DotNetData.DataTableHelper.IsExistRows(dt))
            {
                DataView newdv1 = new DataView(dt);
                // Only rows whose parent column is the string '0' start the tree. A row whose
                // parent id matches no row is never reached.
                newdv1.RowFilter = "CoursewareType_ParentId = '0'";
                foreach (DataRowView row in newdv1)
                {
                    strHtml.Append("<li>");
                    strHtml.Append("<div>" + System.Web.HttpUtility.HtmlEncode(row["CoursewareType_CtName"].ToString()));
                    strHtml.Append("<span style='display:none'>" + row["CoursewareType_CtId"].ToString() + "</span></div>");
                    strHtml.Append(this.GetTreeNode(row["CoursewareType_CtId"].ToString(), dt));
                    strHtml.Append("</li>");
                }
            }
            else
            {
                strHtml.Append("<li>");
                strHtml.Append("<div><span style='color:red;'>" + LanguageHelper.GetKey("Null") + "</span></div>");
                strHtml.Append("</li>");
            }

        }

        public string GetTreeNode(string parentID, DataTable dtNode)
        {
            // This local builder hides the page field of the same name, and the caller appends the
            // returned string.
            StringBuilder strHtml = new StringBuilder();
            DataView newdv = new DataView(dtNode);
            newdv.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";
            if (newdv.Count > 0)
            {
                // A <ul> is written only when children exist, so leaves have no empty list. For
                // example, root A with child B gives
                // <li><div>A…</div><ul><li><div>B…</div></li></ul></li>.
                strHtml.Append("<ul>");
                foreach (DataRowView row in newdv)
                {
                    strHtml.Append("<li>");
                    strHtml.Append("<div>" + System.Web.HttpUtility.HtmlEncode(row["CoursewareType_CtName"].ToString()));
                    strHtml.Append("<span style='display:none'>" + row["CoursewareType_CtId"].ToString() + "</span></div>");
                    strHtml.Append(this.GetTreeNode(row["CoursewareType_CtId"].ToString(), dtNode));
                    strHtml.Append("</li>");
                }
                strHtml.Append("</ul>");
            }
            return strHtml.ToString();
        }
    }
}
