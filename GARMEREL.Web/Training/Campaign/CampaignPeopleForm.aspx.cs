/*
 * Adds or edits one person in PRINOVIO_CampaignPeople for a campaign. The query string supplies
 * both ids: "key" is the person being edited and "id" is the owning campaign. On first load an
 * existing record fills the controls. Save_Click validates the phone number and, when adding,
 * rejects duplicates within the campaign through Judge. It can store an uploaded photo under a
 * per-person folder, hashes the password unless the masked placeholder is left untouched, and
 * submits everything as one hashtable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using System.IO;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetEncrypt;
using RM.Common.DotNetCode;
using RM.Common.DotNetImage;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Campaign
{
    public partial class CampaignPeopleForm : System.Web.UI.Page
    {
        public string script = string.Empty;
        /// <summary>
        /// key is empty when adding a new person; id is the campaign the person belongs to.
        /// </summary>
        string key;
        string id;

        protected void Page_Load(object sender, EventArgs e)
        {
            key = Request["key"];
            id = Request["id"];
            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(key))
                    InitData();
            }
        }

        private void InitData()
        {
            Hashtable ht = DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_CampaignPeople", "CampaignPeople_Id", key);

            if (ht.Count > 0 && ht != null)
            {
                // Controls are filled from hashtable entries whose keys match their IDs. The
                // password box then gets a fixed mask, so the stored hash is never shown;
                // Save_Click recognises that mask.
                ControlBindHelper.SetWebControls(this.Page, ht);
                CampaignPeople_Pwd.Value = "******";
            }
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            string type = "";
            string savename = "";
            // The only check is that the trimmed value is exactly 11 characters long; the
            // characters themselves are not checked.
            if (!(CampaignPeople_No.Value.Trim().Length == 11))
            {
                ShowMsgHelper.Alert_Error("请输入正确的手机号码！");
                return;
            }
            Hashtable keyValueExt = new Hashtable();
            keyValueExt = ControlBindHelper.GetWebControls(this.Page);
            string Id = string.Empty;
            if (string.IsNullOrEmpty(key))
            {
                // The duplicate check runs only when adding. A new person gets a fresh GUID and
                // Deletemark 1.
                if (Judge())
                {
                    ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("CampPeopleExist"));
                    return;
                }
                Id = CommonHelper.GetGuid;
                keyValueExt["Deletemark"] = 1;
            }
            else
            {
                Id = key;
            }
            if (FileUpload1.PostedFile.FileName != "")
            {
                ImgOperate op = new ImgOperate();//调用图像处理类
                string isimg = op.Verifyimg(FileUpload1);
                // Id becomes a directory name below, so separators, other invalid filename
                // characters and ".." are rejected before any path is built.
                if (Id.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || Id.Contains(".."))
                {
                    ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB"));
                    return;
                }
                string path = Server.MapPath("/Resources/Campaign/" + Id + "/");
                if (isimg == "ok")
                {
                    string fileName = FileUpload1.PostedFile.FileName;
                    int idx = fileName.LastIndexOf(".");
                    type = fileName.Substring(idx).ToString();
                    // The save name joins date and time parts without zero padding. Together with
                    // the extension taken from the last dot, it forms the stored file name.
                    savename = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + DateTime.Now.Millisecond.ToString();
                    if (!Directory.Exists(path))
                    {
                        try
                        {
                            Directory.CreateDirectory(path);
                        }
                        catch (Exception)
                        {
                            ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("UserInfo_Form_cjsb"));
                            return;
                        }
                    }
                    path = path + savename + type;
                    FileUpload1.PostedFile.SaveAs(path);
                }
                else
                {
                    ShowMsgHelper.Alert_Error(isimg);
                    return;
                }
                // The photo is recorded as a site-relative URL that mirrors the physical folder
                // used above. If no file was chosen, the existing photo value is left as the form
                // supplied it.
                keyValueExt["CampaignPeople_Photo"] = "/Resources/Campaign/" + Id + "/" + savename + type;
            }
            // A flag value of "1" stamps the current time as the check time; any other value
            // clears it to an empty string.
            if (CampaignPeople_Flag.Value == "1")
            {
                keyValueExt["CampaignPeople_CheckTime"] = DateTime.Now;
            }
            else
            {
                keyValueExt["CampaignPeople_CheckTime"] = "";
            }
            // When editing with the mask unchanged, the password key is removed so the stored hash
            // is kept. Otherwise the trimmed value, with all spaces removed, is MD5-hashed to 32
            // characters.
            if (!string.IsNullOrEmpty(key) && CampaignPeople_Pwd.Value.Trim() == "******")
                keyValueExt.Remove("CampaignPeople_Pwd");
            else
                keyValueExt["CampaignPeople_Pwd"] = Md5Helper.MD5(CampaignPeople_Pwd.Value.Trim().Replace(" ", ""), 32);
            keyValueExt["Campaign_Id"] = id;
            keyValueExt["CampaignPeople_Id"] = Id;
            keyValueExt["CampaignPeople_remark"] = "管理员";
            // The original key (empty when adding) is passed along with the computed Id in the row
            // data.
            if (DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_CampaignPeople", "CampaignPeople_Id", key, keyValueExt))
            {
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG"));
            }
            else
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB"));
        }

        /// <summary>
        /// Returns true when any person already in this campaign has the same trimmed phone number.
        /// Any exception yields false, which lets the save go ahead.
        /// </summary>
        private bool Judge()
        {
            try
            {
                ADOTKS_CampaignPeople adoCamp = new ADOTKS_CampaignPeople();
                PRINOVIO_CampaignPeople camp = new PRINOVIO_CampaignPeople();
                // A null campaign id becomes an empty string, and single quotes are doubled before
                // the id is placed in the filter text.
                IList listCamp = adoCamp.GetAll(" and Campaign_Id ='" + (id ?? "").Replace("'", "''") + "'");
                for (int i = 0; i < listCamp.Count; i++)
                {
                    camp = (PRINOVIO_CampaignPeople)listCamp[i];
                    if (camp.CampaignPeople_No.Trim().Equals(CampaignPeople_No.Value.Trim()))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
