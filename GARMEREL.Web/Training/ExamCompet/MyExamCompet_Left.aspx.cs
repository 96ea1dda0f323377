/*
 * Builds the current user's exam competitions as HTML list items in strHtml. If there is no
 * session user, Page_Load ends the session and redirects to the index page, passing the current
 * script URL as the url parameter. Otherwise, on the first load InitInfo queries competitions by
 * the user's id and Open value. The list starts with a localized item whose hidden span is empty.
 * Then comes one item per competition, with its name shown and its id in a hidden span, both
 * HTML-encoded. When the query returns null or no rows, a red no-data item follows instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Text;
using System.Web.UI;
using System.Collections;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CalroTra.Dal;
using RM.Common.DotNetConfig;
using GARMEREL.Busines;
using RM.Common.DotNetUI;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using RM.Common.DotNetBean;
using CalroTra.Models;

namespace GARMEREL.Web.Training.ExamCompet
{
    public class MyExamCompet_Left : GARMEREL.Web.App_Code.PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        public StringBuilder strHtml = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (RequestSession.GetSessionUser() == null)
            {
                Session.Abandon();
                Session.Clear();
                Response.Redirect("/Index.htm?url=" + RequestHelper.GetScriptUrl);
            }
            else
            {
                if (!IsPostBack)
                {
                    InitInfo();
                }
            }
        }
        public void InitInfo()
        {
            string UserId = RequestSession.GetSessionUser().UserId.ToString();
            string open = RequestSession.GetSessionUser().Open.ToString();
            IList<CalroTra.Models.PRINOVIO_ExamCompet> list = (IList<CalroTra.Models.PRINOVIO_ExamCompet>)new ADOTKS_ExamCompet().GetMyExamCompet(UserId, open);
            strHtml.Append("<li><div>" + LanguageHelper.GetKey("ExamCompet_qbjxjh","") + "</div><span style='display:none'></span></li>");
            if (list != null && list.Count > 0)
            {
                foreach (CalroTra.Models.PRINOVIO_ExamCompet model in list)
                    strHtml.AppendFormat("<li><div>{0}<span style='display:none'>{1}</span></div></li>", HttpUtility.HtmlEncode(model.ExamCompet_Name), HttpUtility.HtmlEncode(Convert.ToString(model.ExamCompet_Id)));
            }
            else
            {
                strHtml.Append("<li>");
                strHtml.Append("<div><span style='color:red;'>"+LanguageHelper.GetKey("Nodata","")+"</span></div>");
                strHtml.Append("</li>");
            }
        }
    }
}
