/*
 * Records a points entry for the user whose id is the "key" query value. The form's controls are
 * gathered into a hashtable by name. A new id, the user's id and name, and the session operator's
 * id and name are then added before the row is submitted to PRINOVIO_Integra.
 */
using System;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetUI;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
using System.Collections;
using GARMEREL.Busines.DAL;
namespace GARMEREL.Web.Training.Credit
{
    public partial class Integra_Form : System.Web.UI.Page
    {
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Save_Click(object sender, EventArgs e)
        {
            // Without a key, nothing is saved and no message is shown.
            if (Request.QueryString["key"] != null)
            {
                Hashtable ht = new Hashtable();
                ht = ControlBindHelper.GetWebControls(this.Page);
                ht["Integra_ID"] = CommonHelper.GetGuid;               
                RM_UserInfo_Dal userDao = new RM_UserInfo_Dal();
                // The user's name is looked up from the id, so the entry stores both.
                ht["User_Name"] = userDao.GetUserName(Request.QueryString["key"].ToString());
                ht["User_ID"] = Request.QueryString["key"].ToString();
                // The operator is the logged-in session user, so this needs an active session.
                ht["OperUserID"] = RequestSession.GetSessionUser().UserId.ToString();                    
                ht["OperUserName"] = RequestSession.GetSessionUser().UserName.ToString();
                // Passing null as the key, together with a fresh Integra_ID, makes every save a
                // new entry rather than an edit of an earlier one.
                if (DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_Integra", "Integra_ID", null, ht))
                {
                    ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG"));
                }
                else
                {
                    ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB"));
                }
            }
        }
    }
}
