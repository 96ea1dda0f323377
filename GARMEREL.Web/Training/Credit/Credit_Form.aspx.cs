/*
 * Shows and saves a credit record for a user. On first load with a Credit_ID in the query string,
 * the stored row is read and its explanation is put in the text area. On save, control values are
 * gathered into a hashtable, and the id, user and operator fields are filled in. Submit_AddOrEdit
 * then adds or updates the PRINOVIO_Credit row, keyed by creditid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using System.Collections;
using CalroTra.Models;
using System.Data.SqlClient;
using RM.Common.DotNetCode;

namespace GARMEREL.Web.Training.Credit
{
    public partial class Credit_Form : System.Web.UI.Page
    {
        /// <summary>
        /// Read from the query string on every request, postbacks included, so Save_Click sees the
        /// same id the page was opened with.
        /// </summary>
        public String creditid;
        protected void Page_Load(object sender, EventArgs e)
        {
            creditid = Request.QueryString["Credit_ID"];

            if (!IsPostBack && !string.IsNullOrEmpty(creditid))
            {
                Hashtable dd = GARMEREL.Busines.DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_Credit", "Credit_ID", creditid);
                if (dd != null)
                {

                    // Adding an empty string turns a null value into an empty string instead of
                    // failing.
                    CreditExplain.Value = dd["CREDITEXPLAIN"] + "";
                }

            }

        }

        protected void Save_Click(object sender, EventArgs e)
        {
            //接收传递过来userID的值
            if (Request.QueryString["key"] != null)
            {
                // Nothing is saved and no message is shown when the key parameter is absent.
                Hashtable hashtable = new Hashtable();
                //自动绑定控件值
                hashtable = RM.Common.DotNetUI.ControlBindHelper.GetWebControls(this.Page);
                // An empty creditid means a new record, which gets a fresh GUID; otherwise the
                // existing id is kept.
                if (string.IsNullOrEmpty(creditid))
                {
                    //获取新ID
                    hashtable["Credit_ID"] = RM.Common.DotNetCode.CommonHelper.GetGuid;
                }
                else
                {
                    hashtable["Credit_ID"] = creditid;
                }
                GARMEREL.Busines.DAL.RM_UserInfo_Dal userBLL = new GARMEREL.Busines.DAL.RM_UserInfo_Dal();
                // The user name is looked up from the key, and the key itself is stored as
                // User_ID.
                hashtable["User_Name"] = userBLL.GetUserName(Request.QueryString["key"].ToString());
                hashtable["User_ID"] = Request.QueryString["key"].ToString();
                // The operator fields record the logged-in session user, not the user being
                // credited.
                hashtable["OperUserID"] = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString();
                hashtable["OperUserName"] = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserName.ToString();
                //添加或修改
                if (GARMEREL.Busines.DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_Credit", "Credit_ID", creditid, hashtable))
                {
                    // Success and failure texts are looked up by key through LanguageHelper.
                    RM.Common.DotNetUI.ShowMsgHelper.AlertMsg(RM.Common.DotNetConfig.LanguageHelper.GetKey("CG"));
                }
                else
                {
                    RM.Common.DotNetUI.ShowMsgHelper.Alert_Error(RM.Common.DotNetConfig.LanguageHelper.GetKey("SB"));
                }
            }
        }
    }
}
