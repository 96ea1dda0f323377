/*
 * Lets a signed-in user add a detail entry to the QA record whose id arrives in the request's
 * "key" parameter. ASP.NET runs Page_Load before the Save button's click handler on a postback, so
 * Save_Click sees the id read from the current request and builds a new detail row from the text
 * area and the session user.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RM.Common.DotNetUI;

using RM.Common.DotNetConfig;
using CalroTra.Dal;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Mall.QA
{
    public class QA_SysInfo : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected HtmlTextArea QADetail_Content;
        protected LinkButton Save;

        public string qaid = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The id is read again on every request, postbacks included. An empty or missing key
            // only shows an error alert and does not stop the page.
            qaid = Request["key"];
            if (string.IsNullOrEmpty(qaid))
            {
                ShowMsgHelper.Alert_Error("数据出现异常请刷新后重试");
            }
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            string detail = QADetail_Content.Value;
            if(qaid != "" && detail != "")
            {
                CalroTra.Models.PRINOVIO_QADetail model = new CalroTra.Models.PRINOVIO_QADetail() 
                { 
                    QA_ID = qaid,
                    QADetail_Content = detail,
                    QADetail_CrateDate = DateTime.Now,
                    DeleteMark = 1,
                    QADetail_Explain = "",
                    QADetail_UserId = RequestSession.GetSessionUser().UserId.ToString(),
                    QADetail_UserName = RequestSession.GetSessionUser().UserName.ToString(),
                    QADetail_Id = RM.Common.DotNetCode.CommonHelper.GetGuid
                
                };
                // A positive count from AddQADetailByQaid counts as success. Zero or less shows
                // the failure text. Both messages are looked up by language key.
                if (new ADOTKS_QADetail().AddQADetailByQaid(model) > 0)
                {
                    ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG", ""));
                }
                else
                {
                    ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB", ""));
                }
            }
        }
    }
}
