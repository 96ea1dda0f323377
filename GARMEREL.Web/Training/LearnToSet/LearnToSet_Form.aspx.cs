/*
 * Edits the Set_IsOpen flag of one learning-setting row given by the Key request value, offered as
 * option "0" or "1". Interacts.ashx reads this flag from one fixed row: 0 there holds new
 * interactions with DeleteMark 2. The first load selects the stored value, and Save writes the
 * chosen value together with the current user's name and shows a localized success or failure
 * alert.
 */
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.IDAO;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;
using RM.Common.DotNetCode;
using GARMEREL.Web.App_Code;
using System;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using CalroTra.Models;
namespace GARMEREL.Web.Training.LearnToSet {
    public class LearnToSet_Form : PageBase, System.Web.SessionState.IRequiresSessionState {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlSelect Set_IsOpen;
        protected System.Web.UI.WebControls.LinkButton Save;

        private ADOTKS_LearnToSet ado = new ADOTKS_LearnToSet();
        private string key = "";

        protected void Page_Load(object sender, EventArgs e) {
            // Read on every request, postbacks included, because Page_Load runs before Save_Click
            // and the handler needs the key.
            key = Request["Key"];
            if (!IsPostBack) {
                Set_IsOpen.Items.Add(new ListItem(LanguageHelper.GetKey("ToSetOpen",""), "0"));
                Set_IsOpen.Items.Add(new ListItem(LanguageHelper.GetKey("ToSetClose", ""), "1"));
                // Without a Key, nothing is preselected and Save does nothing.
                if (!string.IsNullOrEmpty(key)) {
                    PRINOVIO_LearnToSet model = ado.GetByKey(key);
                    Set_IsOpen.Value = model.Set_IsOpen.ToString();
                }
            }
        }

        protected void Save_Click(object sender, EventArgs e) {

            if (!string.IsNullOrEmpty(key)) {
                string user = RequestSession.GetSessionUser().UserName + "";
                // More than 0 affected rows counts as success. Convert.ToInt32 can only see "0" or
                // "1" from the two options.
                if(ado.UpdateIsOpen(Convert.ToInt32(Set_IsOpen.Value),key,user)>0){
                    ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG",""));
                }
                else{
                     ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("SB",""));
                }
            }
        }
    }
}
