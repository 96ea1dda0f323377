/*
 * Edits one row of PRINOVIO_CertificateUsers2 chosen by the "key" request value. Page_Load fills
 * the certificate and sex lists and, on first load with a key, InitData copies the stored row into
 * controls matched by name. Save_Click reads those controls back into a Hashtable, sets id,
 * password and stamps, and submits it. The asterisk placeholder set in InitData is what Save_Click
 * checks to keep the stored password.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GARMEREL.Busines;
using RM.Common.DotNetUI;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetBean;
using RM.Common.DotNetEncrypt;
using GARMEREL.Web.App_Code;

namespace GARMEREL.Web.Training.Certificate
{
    public partial class UnderlineUser_Form : PageBase
    {
        /// <summary>
        /// Empty or missing means a new user is being entered.
        /// </summary>
        public string _key = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            C_sex.Items.Add(new ListItem("1 - " + LanguageHelper.GetKey("User_woman"), "0"));
            C_sex.Items.Add(new ListItem("0 - " + LanguageHelper.GetKey("User_man"), "1"));
            _key = Request["key"];
            if (!IsPostBack)
            {
                IList list = ADOTKS_Certificate.GetAll();
                if (list != null && list.Count > 0)
                {
                    foreach (PRINOVIO_Certificate mod in list)
                    {
                        C_cid.Items.Add(new ListItem(mod.Certificate_Name, mod.Certificate_Id));
                    }
                }
                // Without a key the form stays blank.
                if (!String.IsNullOrEmpty(_key))
                {
                    InitData();
                }
            }
        }

        public void InitData()
        {
            Hashtable ht = DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_CertificateUsers2", "C_user_id", _key);
            ControlBindHelper.SetWebControls(this.Page, ht);
            // Save_Click compares against this exact text.
            C_password.Value = "******";
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            string _GUID = CommonHelper.GetGuid;
            Hashtable ht = new Hashtable();
            // Editing keeps the existing id; a new record uses the fresh GUID.
            if (!String.IsNullOrEmpty(_key))
            {
                _GUID = _key;
            }
            ht = ControlBindHelper.GetWebControls(this.Page);
            ht["C_user_id"] = _GUID;
            // Dropping the column keeps the stored hash; any other text, even empty, is hashed.
            if (!String.IsNullOrEmpty(_key) && C_password.Value == "******")
            {
                ht.Remove("C_password");
            }
            else
            {
                ht["C_password"] = Md5Helper.MD5(C_password.Value, 32);
            }
            ht["deletemark"] = 1;
            ht["C_dataTime"] = DateTime.Now;
            // _key, not _GUID, is passed as the lookup value.
            bool _r = DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_CertificateUsers2", "C_user_id", _key, ht);
            if (_r)
            {
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("True"));//成功
            }
            else
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("False"));//失敗
            }
        }
    }
}
