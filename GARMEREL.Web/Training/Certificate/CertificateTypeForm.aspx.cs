/*
 * Serves the add and edit form for a certificate type. On the first load it fills the parent
 * dropdown with root types and their direct children, preselects the parent passed in FID, and,
 * when a key is given, loads the stored row into the form controls. On save it reads the controls
 * back into a hashtable and rejects names that contain certain separator characters. It gives new
 * rows a GUID id and default values, and turns an empty parent into "0", the root marker the
 * dropdown filters on. It then writes the PRINOVIO_CertificateType row. InitParentId runs before
 * the FID assignment and before InitData, so the values those steps set have options to match.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using CalroTra.Dal;
using GARMEREL.Busines;
using RM.Common.DotNetData;
using RM.Common.DotNetCode;

namespace GARMEREL.Web.Training.Certificate
{
    public partial class CertificateTypeForm : GARMEREL.Web.App_Code.PageBase
    {
        /// <summary>
        /// Holds the id of the type being edited, taken from the request. An empty value means a
        /// new type is being created.
        /// </summary>
        private string _key;
        private string _FID;//父级的ID
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both values are read again on every request, postbacks included, because Save_Click
            // depends on _key to decide between a new row and an existing one.
            _key = Request["key"];
            _FID = Request["FID"];
            if (!IsPostBack)
            {
                this.InitParentId();
                if (!string.IsNullOrEmpty(_FID))
                {
                    // Preselects the parent passed in FID. InitData runs afterwards and may
                    // replace it with the stored parent.
                    CertificateType_ParentId.Value = _FID;
                }
                if (!string.IsNullOrEmpty(_key))
                {
                    this.InitData();
                }
            }
        }

        private void InitData()
        {
            // Looks the row up by CertificateType_Id. Its values are pushed onto the page controls
            // whose ids match the column names, such as CertificateType_Name and
            // CertificateType_ParentId.
            Hashtable ht = DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_CertificateType", "CertificateType_Id", _key);
            if (ht.Count > 0 && ht != null)
            {
                ControlBindHelper.SetWebControls(this.Page, ht);
            }
        }
        /// <summary>
        /// 初始化上级类别
        /// </summary>
        public void InitParentId()
        {
            // The first option has an empty value, and Save_Click stores an empty selection as
            // parent "0", which makes the type a root type.
            CertificateType_ParentId.Items.Add(new ListItem(LanguageHelper.GetKey("CertificateType_parent"), ""));
            DataTable dt = ADOTKS_CertificateType.GetAllCertificateType();
            if (RM.Common.DotNetData.DataTableHelper.IsExistRows(dt))
            {
                DataView newdv1 = new DataView(dt);
                //取出根节点的类型
                newdv1.RowFilter = "CertificateType_ParentId = '0'";
                foreach (DataRowView row in newdv1)
                {
                    // Only root types and, through GetTreeNode, their direct children are offered
                    // as parents. GetTreeNode here does not recurse, so grandchildren never appear
                    // in the list.
                    CertificateType_ParentId.Items.Add(new ListItem(row["CertificateType_Name"].ToString(), row["CertificateType_Id"].ToString()));
                    this.GetTreeNode(row["CertificateType_Id"].ToString(), dt);

                }
            }
        }


        /// <summary>
        /// 绑定树
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="dtNode"></param>
        public void GetTreeNode(string parentID, DataTable dtNode)
        {
            DataView newdv = new DataView(dtNode);
            // Picks the rows whose parent column equals parentID, compared as a string.
            newdv.RowFilter = "CertificateType_ParentId = '" + parentID + "'";
            if (newdv.Count > 0)
            {
                if (string.IsNullOrEmpty(_key))
                {
                    foreach (DataRowView row in newdv)
                    {
                        // Each child is prefixed with a full-width space and a dash, which marks
                        // one level of nesting under the root option just added.
                        CertificateType_ParentId.Items.Add(new ListItem("　- " + row["CertificateType_Name"], row["CertificateType_Id"].ToString()));

                    }
                }
                else
                {
                    foreach (DataRowView row in newdv)
                    {
                        // When editing, finding the edited type among these children selects its
                        // parent in the dropdown. InitData runs later and can set the value again.
                        if (row["CertificateType_Id"].ToString() == _key)
                            CertificateType_ParentId.Value = parentID;
                        CertificateType_ParentId.Items.Add(new ListItem("　- " + row["CertificateType_Name"], row["CertificateType_Id"].ToString()));
                    }
                }
            }
        }
        protected void Save_Click(object sender, EventArgs e)
        {
            Hashtable ht = new Hashtable();
            ht = ControlBindHelper.GetWebControls(this.Page);

            // A name that contains #, /, ? or & at any position after the first character gets an
            // error message, and nothing is written.
            if (ht["CertificateType_Name"].ToString().IndexOf("#") > 0 || ht["CertificateType_Name"].ToString().IndexOf("/") > 0 || ht["CertificateType_Name"].ToString().IndexOf("?") > 0 || ht["CertificateType_Name"].ToString().IndexOf("&") > 0)
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("CertificateType_Category names"));
                return;
            }

            if (string.IsNullOrEmpty(_key))
            {
                // Only new rows get a fresh GUID key, a zero count and DeleteMark 1. When editing,
                // these columns are not added to the hashtable here.
                ht["CertificateType_Id"] = CommonHelper.GetGuid;//主键ID
                ht["CertificateType_Count"] = 0;
                ht["DeleteMark"] = 1;
            }
            if (CertificateType_ParentId.Value == "")
            {
                // An empty selection becomes "0", the same value InitParentId filters on to find
                // root types.
                ht["CertificateType_ParentId"] = "0";
            }
            //操作数据
            bool result = DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_CertificateType", "CertificateType_Id", _key, ht);
            
            // The outcome is shown as the localized message keyed CG on success or SB on failure.
            if (result)
            {
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG"));
            }
            else
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB"));
            }
        }
    }
}
