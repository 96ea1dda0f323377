/*
 * Add/edit form for QA categories stored in PRINOVIO_QAType. On first load it fills the parent
 * dropdown with root categories (parent '0'), each followed by its direct children. It preselects
 * a parent from FID and, when a key is given, binds that row into the controls. Save_Click reads
 * the controls back into a Hashtable and rejects names containing # / ? &. It then gives new rows
 * a GUID, maps an empty parent to "0" and submits the add or edit keyed by _key.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using GARMEREL.Busines;
using GARMEREL.Web.App_Code;
using RM.Common.DotNetConfig;
using CalroTra.Dal;
using RM.Common.DotNetUI;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;

namespace GARMEREL.Web.Mall.QA
{
    public partial class QAType_Form : PageBase
    {
        ADOTKS_QAType QAType = new ADOTKS_QAType();

        /// <summary>
        /// An empty _key means a new category is being added; otherwise it is the QAType_Id being
        /// edited.
        /// </summary>
        string _key;
        string _FID;
        
        protected void Page_Load(object sender, EventArgs e)
        {
            _key = Request["key"];
            _FID = Request["FID"];
            if (!IsPostBack)
            {
                // The dropdown is filled before FID or the edited row set its value, so the
                // options exist when selection happens.
                InitParentId();
                
                if (!string.IsNullOrEmpty(_FID))
                {
                    QAType_PrantId.Value = _FID;
                }
                if (!string.IsNullOrEmpty(_key))
                {

                    InitData();
                }
            }
        }

        /// <summary>
        /// 初始化编辑信息
        /// </summary>
        private void InitData()
        {
            Hashtable data = DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_QAType", "QAType_Id", _key);
            // Controls are bound only when the lookup returned a row.
            if (data.Count > 0 && data != null)
            {
                ControlBindHelper.SetWebControls(this.Page, data);
            }
        }

        /// <summary>
        /// 初始化父类ID
        /// </summary>
        public void InitParentId()
        {
            // The first option has an empty value meaning no parent, which Save_Click stores as
            // "0".
            QAType_PrantId.Items.Add(new ListItem(LanguageHelper.GetKey("Mall_bankuai", "板块") + " - " + LanguageHelper.GetKey("Parent", "父类"), ""));

            DataTable dt = QAType.DataTableGetAll();

            if (DataTableHelper.IsExistRows(dt))
            {
                DataView dv = new DataView(dt);
                // Roots are rows whose parent is '0'. Each root is followed directly by its own
                // children in the list.
                dv.RowFilter = "QAType_PrantId = '0'";
                foreach (DataRowView drv in dv)
                {
                    QAType_PrantId.Items.Add(new ListItem(drv["QAType_Name"].ToString(), drv["QAType_Id"].ToString()));
                    //递归获取父节点下的所有子节点  
                    GetTreeNode(drv["QAType_Id"].ToString(), dt);
                }
            }
            else
            {
                QAType_PrantId.Items.Add(new ListItem(LanguageHelper.GetKey("Nodata", "没有分类")));
            }
        }

        /// <summary>
        /// 递归获取父节点下的所有子节点
        /// </summary>
        /// <param name="parentID">父节点ID</param>
        /// <param name="dtNode">该父节点所有子节点</param>
        public void GetTreeNode(string parentID, DataTable dtNode)
        {
            // Only direct children of parentID are added, indented with a full-width space and a
            // dash; grandchildren are not listed.
            DataView view = new DataView(dtNode);
            view.RowFilter = "QAType_PrantId = '" + parentID + "'";

            if (view.Count > 0)
            {

                if (string.IsNullOrEmpty(_key))
                {
                    foreach (DataRowView drvChild in view)
                    {
                        QAType_PrantId.Items.Add(new ListItem("　- " + drvChild["QAType_Name"], drvChild["QAType_Id"].ToString()));
                    
                    }
                }
                else
                {
                    foreach (DataRowView drvChild in view)
                    {

                        // When editing, the child matching _key makes the dropdown select its
                        // parent. For example, editing child C under root R selects R.
                        if (drvChild["QAType_Id"].ToString() == _key) QAType_PrantId.Value = parentID;
                        QAType_PrantId.Items.Add(new ListItem("　- " + drvChild["QAType_Name"], drvChild["QAType_Id"].ToString()));
                    }
                }
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        protected void Save_Click(object sender, EventArgs e)
        {
            Hashtable htb = new Hashtable();
            htb = ControlBindHelper.GetWebControls(this.Page);
            // A name holding #, /, ? or & after its first character is rejected with an error, and
            // nothing is saved.
            if (htb["QAType_Name"].ToString().IndexOf("#") > 0 || htb["QAType_Name"].ToString().IndexOf("/") > 0 || htb["QAType_Name"].ToString().IndexOf("?") > 0 || htb["QAType_Name"].ToString().IndexOf("&") > 0)
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("CertificateType_Category names", "分类名称不能包含 # / ? & 等特殊文字"));
            }
            else
            {
                if (string.IsNullOrEmpty(_key))
                {
                    // A GUID is assigned only for new rows; an edit keeps the existing id passed
                    // as _key.
                    htb["QAType_Id"] = CommonHelper.GetGuid;
                }
                if (QAType_PrantId.Value == "") { htb["QAType_PrantId"] = "0"; }
                // DeleteMark is set to 1 on every add and every edit.
                htb["DeleteMark"] = 1;

                // The same call serves adding and editing, with _key passed alongside the table
                // and key column. Its boolean result picks the success or failure message.
                bool flag = DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_QAType", "QAType_Id", _key, htb);
                if (flag)
                {
                    ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG", "成功"));

                }
                else
                {
                    ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB", "失败"));
                }
            }
        }
    }
}
