/*
 * Lets the signed-in user write or edit their own review entry for an uploaded item, stored in
 * PRINOVIO_Review_UE. The upload id and review id arrive as id and tid. The first load fills the
 * controls from the user's existing entry and builds the vote dropdown. Save_Click looks that
 * entry up again to decide whether to edit it or store a new id.
 */
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetCode;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Review
{
    public partial class PRINOVIO_Review_UE_Form : System.Web.UI.Page
    {
        private string key = string.Empty;
        private string PRINOVIO_Review_UploadID = "";
        private string PRINOVIO_Review_ID = "";
        ADOTKS_Review_UE dal = new ADOTKS_Review_UE();
        public int tpcount = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            this.key = Request["key"];
            PRINOVIO_Review_UploadID = Request["id"];
            PRINOVIO_Review_ID = Request["tid"];

            if (!this.Page.IsPostBack)
            {
                this.InitialData();
                PRINOVIO_Review_UEVote.Items.Add(new ListItem(LanguageHelper.GetKey("PRINOVIO_Review_UE_btj"), "0"));
                tpcount = dal.GetZige(RequestSession.GetSessionUser().UserId.ToString(), PRINOVIO_Review_UploadID);
                // Option 1 is offered only when GetZige returns a positive count for this user and
                // upload; option 0 is always added first.
                if (tpcount > 0)
                {
                    PRINOVIO_Review_UEVote.Items.Add(new ListItem(LanguageHelper.GetKey("PRINOVIO_Review_UE_tj"), "1"));
                    
                }
            }
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitialData()
        {
            string UserID = RequestSession.GetSessionUser().UserId.ToString();
            Hashtable map = dal.GetByKey(UserID, PRINOVIO_Review_UploadID);
            if (map.Count > 0 && map != null)
            {
                key = map["PRINOVIO_REVIEW_UEID"].ToString();
                ControlBindHelper.SetWebControls(this.Page, map);
            }
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            string key = string.Empty;
            string UserID = RequestSession.GetSessionUser().UserId.ToString();
            // The lookup is repeated here because the key set in InitialData belonged to the
            // earlier request's page instance and is not kept across a postback.
            Hashtable map = dal.GetByKey(UserID, PRINOVIO_Review_UploadID);
            if (map.Count > 0 && map != null)
            {
                // Setting both the local key and this.key to the existing id makes
                // Submit_AddOrEdit edit that row.
                key = map["PRINOVIO_REVIEW_UEID"].ToString();
                this.key = key;
            }
            else
            {
                key= RM.Common.DotNetCode.CommonHelper.GetGuid;
            }

            //获取参数
            Hashtable dataMap = ControlBindHelper.GetWebControls(this.Page);
            dataMap["PRINOVIO_Review_UEID"] = key;
            dataMap["PRINOVIO_Review_UploadID"] = PRINOVIO_Review_UploadID;
            dataMap["PRINOVIO_Review_ID"] = PRINOVIO_Review_ID;
            // Owner and link columns come from the request and the session rather than from the
            // form controls.
            dataMap["User_ID"] = RequestSession.GetSessionUser().UserId;
            dataMap["User_Name"] = RequestSession.GetSessionUser().UserName;
            if (DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_Review_UE", "PRINOVIO_Review_UEID", this.key, dataMap))
            {
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG") + "！");
            }
            else ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB") + "！");    

          
        }

   



    }
}
