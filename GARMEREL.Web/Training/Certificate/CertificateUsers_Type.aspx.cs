/*
 * Builds an HTML nested-list tree of every certificate type for the page to render. It starts with
 * an "All class" item, then adds each root type (parent '0') with its descendants nested as <ul>
 * lists to any depth. Each type item shows its HTML-encoded name and carries its id in a hidden
 * span. When the table has no rows, a red "Null" item follows the "All class" item instead of the
 * tree.
 */
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web.UI.HtmlControls;
using CalroTra.Dal;

namespace GARMEREL.Web.Training.Certificate
{
    public partial class CertificateUsers_Type : GARMEREL.Web.App_Code.PageBase
    {
        /// <summary>
        /// Holds the generated list items. It is filled only on the first request, so it stays
        /// empty on postbacks.
        /// </summary>
        public StringBuilder strHtml = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.InitInfo();
            }
        }

        public void InitInfo()
        {
            DataTable dt = ADOTKS_CertificateType.GetAllCertificateType();
            // The "All class" entry has an empty hidden span, while every type item carries its id
            // there.
            strHtml.Append("<li><div>" + LanguageHelper.GetKey("All class") + "</div><span style='display:none'></span></li>");
            if (RM.Common.DotNetData.DataTableHelper.IsExistRows(dt))
            {
                DataView newdv1 = new DataView(dt);
                //取出根节点的类型
                newdv1.RowFilter = "CertificateType_ParentId = '0'";
                foreach (DataRowView row in newdv1)
                {
                    strHtml.Append("<li>");
                    // Names are HTML-encoded before output, and ids are written as they are.
                    strHtml.Append("<div>" + System.Web.HttpUtility.HtmlEncode(row["CertificateType_Name"].ToString()));
                    strHtml.Append("<span style='display:none'>" + row["CertificateType_Id"].ToString() + "</span></div>");
                    strHtml.Append(this.GetTreeNode(row["CertificateType_Id"].ToString(), dt));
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

        /// <summary>
        /// 证书类型的树形结构
        /// </summary>
        /// <param name="parentID">父类ID</param>
        /// <param name="dtNode">类型表</param>
        /// <returns></returns>
        public string GetTreeNode(string parentID, DataTable dtNode)
        {
            // Each call builds the markup for one level and calls itself once per child, so the
            // output nests as deep as the parent chain goes. A node with no children adds nothing.
            StringBuilder strHtml = new StringBuilder();
            DataView newdv = new DataView(dtNode);
            newdv.RowFilter = "CertificateType_ParentId = '" + parentID + "'";
            if (newdv.Count > 0)
            {
                // A <ul> is written only when children exist, so leaf items contain no empty list.
                // For example, root A with child B gives
                // <li><div>A…</div><ul><li><div>B…</div></li></ul></li>.
                strHtml.Append("<ul>");
                foreach (DataRowView row in newdv)
                {
                    strHtml.Append("<li>");
                    strHtml.Append("<div>" + System.Web.HttpUtility.HtmlEncode(row["CertificateType_Name"].ToString()));
                    strHtml.Append("<span style='display:none'>" + row["CertificateType_Id"].ToString() + "</span></div>");
                    strHtml.Append(this.GetTreeNode(row["CertificateType_Id"].ToString(), dtNode));
                    strHtml.Append("</li>");
                }
                strHtml.Append("</ul>");
            }
            return strHtml.ToString();
        }
    }
}
