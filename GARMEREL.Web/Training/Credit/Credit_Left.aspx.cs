/*
 * Builds a nested list of the organisation tree into strHtml for the page markup. InitInfo starts
 * from organisations whose ParentId is '0'. GetTreeNode then recurses by ParentId, nesting each
 * organisation's children in a <ul>, with every id carried in a hidden span beside the name. When
 * the organisation list has no rows, a single red "Null" item is shown instead.
 */
using System;
using System.Data;
using System.Text;
using System.Web.UI;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.IDAO;
using GARMEREL.Web.App_Code;
using RM.Common.DotNetData;
using RM.Common.DotNetConfig;
using GARMEREL.Busines;
using RM.Common.DotNetUI;
namespace GARMEREL.Web.Training.Credit
{
    public partial class Credit_Left : PageBase
    {
        public StringBuilder strHtml = new StringBuilder();
        /// <summary>
        /// Source of the organisation rows for the whole tree.
        /// </summary>
        private RM_UserInfo_IDAO user_idao = new RM_UserInfo_Dal();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitInfo();
            }
        }
        #region 生成用户组织架构树

        public void InitInfo()
        {
            // One table feeds every level; each level only filters it through a DataView, so the
            // database is queried once.
            DataTable dt = user_idao.GetOrganizeList();
            if (DataTableHelper.IsExistRows(dt))
            {
                DataView dv = new DataView(dt);
                dv.RowFilter = "ParentId = '0'";
                foreach (DataRowView item in dv)
                {
                    strHtml.Append("<li>");
                    strHtml.Append("<div>" + item["Organization_Name"].ToString());
                    strHtml.Append("<span style='display:none'>" + item["Organization_ID"].ToString() + "</span></div>");
                    strHtml.Append(GetTreeNode(item["Organization_ID"].ToString(), dt));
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
            // This local builder shadows the field, so each call returns just its own subtree.
            StringBuilder strHtml = new StringBuilder();
            DataView dv = new DataView(dtNode);
            dv.RowFilter = "ParentId = '" + parentID + "'";
            // An organisation with no children adds no empty <ul> and returns "".
            if (dv.Count > 0)
            {
                strHtml.Append("<ul>");
                foreach (DataRowView item in dv)
                {
                    strHtml.Append("<li>");
                    strHtml.Append("<div>" + item["Organization_Name"]);
                    strHtml.Append("<span style='display:none'>" + item["Organization_ID"].ToString() + "</span></div>");
                    strHtml.Append(GetTreeNode(item["Organization_ID"].ToString(), dtNode));
                    strHtml.Append("</li>");
                }
                strHtml.Append("</ul>");
            }
            return strHtml.ToString();
        }
        #endregion
    }
}
