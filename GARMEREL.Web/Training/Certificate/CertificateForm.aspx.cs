/*
 * Add/edit form for a certificate record in PRINOVIO_Certificate, keyed by the "key" request
 * value. On first load it fills the type dropdown with top-level certificate types, each followed
 * by its direct children. When a key is present, it then loads the record into the page controls.
 * Save_Click gathers the control values back into a hashtable and adds creation fields only for
 * new records. It then submits an insert or update and calls UpdateCount for the selected type.
 */
using System;
using System.Data;
using System.Web.UI;
using GARMEREL.Web.App_Code;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using GARMEREL.Busines;
using System.Collections;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using RM.Common.DotNetBean;
using CalroTra.Dal;


namespace GARMEREL.Web.Training.Certificate
{
    public partial class CertificateForm : PageBase
    {
        /// <summary>
        /// Empty means a new certificate. It is read on every request so Save_Click knows whether
        /// it is adding or editing.
        /// </summary>
        private string key;
        protected void Page_Load(object sender, EventArgs e)
        {
            key = Request["key"];
            if (!this.Page.IsPostBack)
            {
                // The dropdown is filled before InitData, so the stored type id already has a
                // matching option when the controls are bound.
                this.InitReferencePoint();
                if(!string.IsNullOrEmpty(key))
                 this.InitData();
            }
        }

        /// <summary>
        /// 初始化证书类型下拉框
        /// </summary>
        public void InitReferencePoint()
        {
            // The first option has an empty value, so leaving the type unchosen submits "".
            Certificate_TypeId.Items.Add(new System.Web.UI.WebControls.ListItem(LanguageHelper.GetKey("plaese_sel"), ""));
            DataTable dt = ADOTKS_CertificateType.GetAllCertificateType();
            if (DataTableHelper.IsExistRows(dt))
            {
                DataView dv = new DataView(dt);
                dv.RowFilter = "CertificateType_ParentId = '0'";
                foreach (DataRowView item in dv)
                {
                    Certificate_TypeId.Items.Add(new System.Web.UI.WebControls.ListItem(item["CertificateType_Name"].ToString(), item["CertificateType_Id"].ToString()));
                    // Each top-level type is followed at once by its children. Because GetTreeNode
                    // does not recurse, only one level below the roots appears.
                    GetTreeNode(item["CertificateType_Id"].ToString(), dt);
                }
            }
        }

        /// <summary>
        /// 生成子类型下拉项
        /// </summary>
        /// <param name="parentID">ParentId</param>
        /// <param name="dtNode">DataTable</param>
        public void GetTreeNode(string parentID, DataTable dtNode)
        {
            DataView dv = new DataView(dtNode);
            dv.RowFilter = "CertificateType_ParentId = '" + parentID + "'";
            if (dv.Count > 0)
            {
                foreach (DataRowView item in dv)
                    Certificate_TypeId.Items.Add(new System.Web.UI.WebControls.ListItem("　- " + item["CertificateType_Name"], item["CertificateType_Id"].ToString()));
            }
        }
        private void InitData()
        {
            Hashtable htEdit = DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_Certificate", "Certificate_Id", key);
            if (htEdit.Count > 0 && htEdit != null)
            {
                ControlBindHelper.SetWebControls(this.Page, htEdit);
                // The background is shown from /Resources/Certificate/ plus the stored file name,
                // while the icon column is used as a full path.
                if (htEdit["CERTIFICATE_BG"] != null && htEdit["CERTIFICATE_BG"].ToString() != "")
                    converImg.Attributes["src"] = string.Format("/Resources/Certificate/{0}", htEdit["CERTIFICATE_BG"]);

                if (htEdit["CERTIFICATE_ICON"] != null && htEdit["CERTIFICATE_ICON"].ToString() != "")
                    Img_Menu_Img.Attributes["src"] = htEdit["CERTIFICATE_ICON"].ToString();
            }
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            Hashtable ht = new Hashtable();
            ht = ControlBindHelper.GetWebControls(this.Page);
            string guid = string.Empty;
            if (string.IsNullOrEmpty(key))
            {
                guid = CommonHelper.GetGuid;
                // These creation fields are set only for new records: flag 0, DeleteMark 1, and
                // the creation time and user from the session. Edits leave them untouched.
                ht["Certificate_Flag"] = 0;
                ht["DeleteMark"] = 1;
                ht["Certificate_CreateDate"] = DateTime.Now.ToString();
                ht["Certificate_CreateUser"] = RequestSession.GetSessionUser().UserName;
                ht["Certificate_CreateUserId"] = RequestSession.GetSessionUser().UserId;
                
            }
            else
                guid = key;

            // The icon value is normalised to a path under /Themes/Images/32/. For example,
            // "star.png" becomes "/Themes/Images/32/star.png", while a value already carrying that
            // prefix is kept.
            ht["Certificate_Icon"] = Certificate_Icon.Value.StartsWith("/Themes/Images/32/") ? Certificate_Icon.Value : string.Format("/Themes/Images/32/{0}", Certificate_Icon.Value);
            ht["Certificate_Id"] = guid;
            ht["Certificate_TypeName"] = Certificate_TypeId.Items[Certificate_TypeId.SelectedIndex].Text.Replace("-", "").Trim();
            // The original key is passed rather than guid, so Submit_AddOrEdit receives an empty
            // key for new records and the existing id for edits.
            if (DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_Certificate", "Certificate_Id", key, ht))
            {
                // Runs only after a successful save. string.Concat turns a missing type id into ""
                // instead of failing.
                ADOTKS_CertificateType.UpdateCount(string.Concat(ht["Certificate_TypeId"]), -1);
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG"));
            }
            else
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB"));
        }
    }
}
