/*
 * Edit form for one PRINOVIO_Review_WA row identified by the key request parameter. On first load
 * the row is read into a Hashtable and bound onto controls whose IDs match column names. Save
 * collects those controls, writes them keyed on RWorksAttribute_id, and for a new entry also adds
 * a Base_AppendProperty row named after RWorksAttribute_name.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Text;
using GARMEREL.Busines;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using GARMEREL.Web.App_Code;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Training.Review
{
    public partial class PRINOVIO_Review_WA_Form : PageBase
    {
        string key = string.Empty;
        public StringBuilder moreScript = new StringBuilder();

        protected void Page_Load(object sender, EventArgs e)
        {
            // key is read on every request, including postbacks, because Save_Click depends on it
            // to tell new entries from edits.
            key = Request["key"];
            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(key))
                    InitialData();
            }
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitialData()
        {
            Hashtable ht = DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_Review_WA", "RWorksAttribute_id", key);
            if (ht.Count > 0 && ht != null)
            {
                ControlBindHelper.SetWebControls(this.Page, ht);
            }
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            string key_id = string.Empty;
            string userId = string.Empty;
            if (string.IsNullOrEmpty(key))
            {
                // The generated GUID goes into the row itself, while the original, possibly empty,
                // key is what Submit_AddOrEdit receives as the match value.
                key_id = CommonHelper.GetGuid;
            }
            else key_id = key;
            Hashtable hash = ControlBindHelper.GetWebControls(this.Page);
            hash["RWorksAttribute_id"] = key_id;
            if (DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_Review_WA", "RWorksAttribute_id", key, hash))
            {
                Hashtable hash1 = new Hashtable();
                hash1["Property_Function"] = hash["RWorksAttribute_name"];
                hash1["Property_Control_ID"] = "0";
                hash1["Property_ID"] = CommonHelper.GetGuid;
                hash1["CreateUserId"] = RequestSession.GetSessionUser().UserId;
                hash1["CreateUserName"] = RequestSession.GetSessionUser().UserName;
                // The && short-circuits, so the Base_AppendProperty row is written only when key
                // was empty. The success alert follows either way once the main save has
                // succeeded.
                bool flag = string.IsNullOrEmpty(key) && DataFactory.SqlDataBase().Submit_AddOrEdit("Base_AppendProperty", "Property_ID", null, hash1);
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG")+"！");
            }
            else
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB")+"！");
        }
    }
}
