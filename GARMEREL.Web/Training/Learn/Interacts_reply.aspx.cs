/*
 * Posts a reply to an existing interaction record. When Save is clicked, it loads the record named
 * by the Key query value and turns it into a new record addressed back to that record's author.
 * The new record is filled with the session user and the text-area content, then added through the
 * data layer.
 */
using System;
using System.Web;
using CalroTra.Dal;
using CalroTra.Models;
using GARMEREL.Web.App_Code;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
using RM.Common.DotNetUI;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Training.Learn
{
    public partial class Interacts_reply : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Does nothing when Key is missing or empty; otherwise the reply is stored as a separate
        /// row through Add.
        /// </summary>
        protected void Save_Click(object sender, EventArgs e)
        {
            ADOTKS_Interacts dal = new ADOTKS_Interacts();
          
            if (Request.QueryString["Key"] != null && Request.QueryString["Key"].ToString() != "")
            {
                PRINOVIO_Interacts model = dal.GetByKey(Request.QueryString["Key"].ToString());
                // The original's id and answerer become the reply's target before a fresh id and
                // the current user overwrite them; reversing this order would point the reply at
                // itself.
                model.Interacts_ToItId = model.Interacts_ItId;
                model.Interacts_ItId = CommonHelper.GetGuid;
                model.Interacts_ToAnswerId = model.Interacts_AnswerId;
                model.Interacts_ToAnswerName = model.Interacts_AnswerName;
                model.Interacts_AnswerId = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString();//回答人注
                model.Interacts_AnswerName = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserName.ToString(); //回答人姓名
                model.Interacts_Datetime = DateTime.Now;
                model.PlayTime = model.PlayTime + Convert.ToSingle(999.99);

                model.Shares_AnswerContext = Shares_AnswerContext.Value;
                int ok = dal.Add(model);
                if (ok > 0)
                {
                    ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("Int_hfsucc", ""));
                }
                else
                {
                    ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Int_hfshibai", ""));
                }
            }
            else
            {
            }
        }
    }
}
