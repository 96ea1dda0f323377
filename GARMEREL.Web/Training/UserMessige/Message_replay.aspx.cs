/*
 * Posts a reply to an existing message. Save_Click loads the message named by the key query value
 * and builds a reply whose sender is the session user and whose recipient is that message's
 * author. It then stores the reply and shows a localized success or failure alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using RM.Common.DotNetBean;
using CalroTra.Dal;
using RM.Common.DotNetEncrypt;
using CalroTra.Models;


namespace GARMEREL.Web.Training.UserMessige
{
    public class Message_replay : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HtmlTextArea Shares_AnswerContext;
        protected LinkButton Save;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Save_Click(object sender, EventArgs e)
        {
            ADOTKS_Messige_Send ad = new ADOTKS_Messige_Send();
            // Without a key, nothing is saved and no alert is shown. Request["key"] below reads
            // the same value, because the query string is checked first.
            if (Request.QueryString["key"] != null && Request.QueryString["key"].ToString() != "")
            {
                PRINOVIO_Messige_Send qa = new PRINOVIO_Messige_Send();

                PRINOVIO_Messige as2 = new ADOTKS_Messige().GetByKey(Request["key"].ToString());


                // Each reply gets a new GUID id and points back to the original through Send_FID;
                // a new reply is stored with Deletemark 1 and Send_Status 0.
                qa.Send_ID = System.Guid.NewGuid().ToString();
                qa.Send_FID = as2.Messige_ID.ToString();
                qa.Send_Content = Shares_AnswerContext.Value.ToString(); 
                qa.Send_Date = System.DateTime.Now;
                // The sender fields come from the session user, so a signed-in user is required
                // here.
                qa.Send_UserID = RequestSession.GetSessionUser().UserId.ToString();
                qa.Send_UserName = RequestSession.GetSessionUser().UserName.ToString();
                qa.Send_GetUserID = as2.Messige_UserID.ToString();
                qa.Send_GetUserName = as2.Messige_UserName.ToString();
                qa.Deletemark = 1;
                qa.Send_Status =0;

                // A return value from Add above zero counts as success.
                if (ad.Add(qa) > 0)
                {
                    ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("Int_hfsucc"));
                }
                else
                {
                    ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Int_hfshibai"));
                }
            }
        }
    }
}
