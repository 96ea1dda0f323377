/*
 * Add and edit form for one Mall_Links row, keyed by the Key request value. On first load with a
 * key, the row is read by id and bound to the form controls. Save_Click collects the control
 * values, sets id to the existing key or a new GUID, and submits an add-or-edit.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GARMEREL.Busines;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Mall.Admin
{
    public partial class Link_Form : System.Web.UI.Page
    {
        string DataId;
        protected void Page_Load(object sender, EventArgs e)
        {
            DataId = Request["Key"];
            // Binding runs only on first load, so on postback the values the user posted are not
            // overwritten by the stored row.
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(DataId))
                    if (!IsPostBack)
                        InitialPageData();
            }
        }
        //页面数据初始化
        private void InitialPageData()
        {
            Hashtable ht = DataFactory.SqlDataBase().GetHashtableById("Mall_Links", "id", DataId);
            if (ht.Count > 0 && ht != null)
            {
                ControlBindHelper.SetWebControls(this.Page, ht);//给表单绑定数据
            }
        }



        protected void Save_Click(object sender, EventArgs e)
        {
            Hashtable ht = new Hashtable();
            ht = ControlBindHelper.GetWebControls(this.Page);
            // An empty DataId marks a new record, so a fresh GUID becomes its id, while DataId
            // itself stays empty when passed as the key to Submit_AddOrEdit.
            if (string.IsNullOrEmpty(DataId))
            {
                ht["id"] = CommonHelper.GetGuid;
            }
            else
            {
                ht["id"] = DataId;
            }
            bool result = DataFactory.SqlDataBase().Submit_AddOrEdit("Mall_Links", "id", DataId, ht);
            if (result)
            {
                // Both messages come from LanguageHelper keys.
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG"));

            }
            else
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB"));
            }
        }
    }
}
