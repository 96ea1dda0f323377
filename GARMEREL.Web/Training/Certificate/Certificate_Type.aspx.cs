/*
 * Builds a nested <ul>/<li> tree of certificate types into the public strHtml builder for the page
 * markup. It starts with an "All class" entry, then adds one <li> per top-level type (parent id
 * '0'). Beneath each, GetTreeNode recursively appends a <ul> of its children. Every node's id
 * travels in a hidden span beside its name. When there are no types at all, a red "Null" entry
 * follows the "All class" item.
 */
using System;
using System.Data;
using System.Text;
using System.Web.UI;
using CalroTra.Dal;
using GARMEREL.Web.App_Code;
using RM.Common.DotNetData;
using RM.Common.DotNetConfig;
using GARMEREL.Busines;
using RM.Common.DotNetUI;
using RM.Common.DotNetBean;
using CalroTra.Models;
namespace GARMEREL.Web.Training.Certificate
{
    public partial class Certificate_Type : PageBase
    {
        /// <summary>
        /// Filled only on the first load.
        /// </summary>
        public StringBuilder strHtml = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitInfo();
            }
        }
        #region 生成证书类型树
        /// <summary>
        /// 生成证书类型树
        /// </summary>
        public void InitInfo()
        {
            DataTable dt = ADOTKS_CertificateType.GetAllCertificateType();
            // The "All class" entry's hidden span is empty, so picking it yields no type id.
            strHtml.Append("<li><div>" + LanguageHelper.GetKey("All class") + "</div><span style='display:none'></span></li>");
            if (DataTableHelper.IsExistRows(dt))
            {
                DataView dv = new DataView(dt);
                dv.RowFilter = "CertificateType_ParentId = '0'";
                foreach (DataRowView item in dv)
                {
                    strHtml.Append("<li>");
                    strHtml.Append("<div>" + item["CertificateType_Name"].ToString());
                    strHtml.Append("<span style='display:none'>" + item["CertificateType_Id"].ToString() + "</span></div>");
                    strHtml.Append(GetTreeNode(item["CertificateType_Id"].ToString(), dt));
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
            // This local builder shadows the field, so each level returns its own fragment for the
            // caller to insert.
            StringBuilder strHtml = new StringBuilder();
            DataView dv = new DataView(dtNode);
            dv.RowFilter = "CertificateType_ParentId = '" + parentID + "'";
            // A type without children returns "", so leaves get no empty <ul>.
            if (dv.Count > 0)
            {
                strHtml.Append("<ul>");
                foreach (DataRowView item in dv)
                {
                    strHtml.Append("<li>");
                    strHtml.Append("<div>" + item["CertificateType_Name"]);
                    strHtml.Append("<span style='display:none'>" + item["CertificateType_Id"].ToString() + "</span></div>");
                    strHtml.Append(GetTreeNode(item["CertificateType_Id"].ToString(), dtNode));
                    strHtml.Append("</li>");
                }
                strHtml.Append("</ul>");
            }
            return strHtml.ToString();
        }
        #endregion
    }
}
