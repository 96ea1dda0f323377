/*
 * Renders a backstage Q&A listing page from an HTML template named after the requested page.
 * Page_Load loads the template text into a StringBuilder. PRINOVIO5 then reads the query string,
 * adds the category list and one page of questions to the Templates object, and rewrites the pager
 * marker inside that same builder. It therefore has to run after the template is loaded and before
 * TemplateOver renders the result. SqlEscape doubles single quotes in request values that are
 * spliced into SQL filter text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetBean;
using RM.Common.DotNetUI;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Mall.Backstage
{
    public partial class StuQA_Index : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Templates html = new Templates();
            string t = ConfigHelper.GetAppSettings("Template");
            string url = ConfigHelper.GetAppSettings("DistributedUrl");
            System.Text.StringBuilder htmls = new System.Text.StringBuilder();

            // The last URL segment names the template, with "aspx" replaced by "htm", so a request
            // ending in StuQA_Index.aspx loads /Template/{Template
            // setting}/Backstage/StuQA_Index.htm.
            htmls.Append(html.HtmlCommon(Server.MapPath("/Template/" + t + "/Backstage/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), "/Backstage"));
            string userid = "";
            if (RequestSession.GetSessionUser() != null)
            {
                userid = RequestSession.GetSessionUser().UserId.ToString();
                html.Add("userid", userid);
            }
            PRINOVIO5(html, htmls);
            html.Add("DistributedUrl", url);
            Response.Write(html.TemplateOver(htmls.ToString()));
        }

        public void PRINOVIO5(Templates html, StringBuilder htmls)
        {
            // Convert.ToInt32 of a missing PageSize parameter gives 0, which the check below turns
            // into the default size of 8; a missing page parameter means page 1.
            int PageSize = System.Convert.ToInt32(this.Context.Request["PageSize"]);
            int pageIndex = Request.QueryString["page"] != null ? System.Convert.ToInt32(Request.QueryString["page"].ToString()) : 1;
            if (PageSize == 0)
            {
                PageSize = 8;
            }
            string typeid = Request["typeid"];
            string where = "";
            string Order = Request["Order"];
            string orderType = "desc";
            int total = 0;
            // Order is kept only if it is non-empty and made of letters, digits and underscores;
            // anything else falls back to QA_CreateDate, and the direction passed on is fixed to
            // desc.
            if (string.IsNullOrEmpty(Order) || !Order.All(c => char.IsLetterOrDigit(c) || c == '_'))
            {
                Order = "QA_CreateDate";
            }
            ADOTKS_QA dd = new ADOTKS_QA();
            ADOTKS_QAType tid = new ADOTKS_QAType();
            if (!string.IsNullOrEmpty(typeid))
            {
                // With a type chosen, the category list holds that type, its direct children and
                // the children of those children, while the question filter below covers only the
                // type and its direct children. Without a type, only top-level categories (parent
                // 0) are listed and questions are not filtered by type.
                IList<PRINOVIO_QAType> tids = tid.GetAll(" AND QAType_Id='" + SqlEscape(typeid) + "' OR QAType_PrantId='" + SqlEscape(typeid) + "' OR QAType_PrantId IN(SELECT QAType_Id FROM PRINOVIO_QAType WHERE deletemark=1 AND QAType_PrantId='" + SqlEscape(typeid) + "')  order by QAType_Order asc");
                html.Add("typelist", tids);
                where = " and QA_TypeId in(select QAType_Id from PRINOVIO_QAType where deletemark=1 AND (QAType_Id='" + SqlEscape(typeid) + "' OR QAType_PrantId='" + SqlEscape(typeid) + "'))";
            }
            else
            {
                IList<PRINOVIO_QAType> tids = tid.GetAll(" and QAType_PrantId=0  order by QAType_Order asc");
                html.Add("typelist", tids);
            }
            string keyword = Request["keywork"];
            if (!string.IsNullOrEmpty(keyword))
            {
                where += " AND QA_Title like '%" + SqlEscape(keyword) + "%'";
            }
            IList<PRINOVIO_QA> it = dd.GetPageAll(where, Order, orderType, pageIndex, PageSize, ref total);
            html.Add("qalist", it);
            if (htmls.ToString().IndexOf("<$Page(") > 0)
            {
                // The pager argument is the text between "<$Page(" (7 characters) and ") Page$>".
                // For example, "<$Page(abc) Page$>" gives "abc", which getfanye receives with the
                // page size and total; when no questions come back the marker is simply removed.
                string str = htmls.ToString().Substring(htmls.ToString().IndexOf("<$Page") + 7, htmls.ToString().IndexOf(") Page$>") - htmls.ToString().IndexOf("<$Page") - 7);
                if (it != null && it.Count > 0)
                {
                    NewPageDown down = new NewPageDown();



                    htmls.Replace("<$Page(" + str + ") Page$>", down.getfanye(PageSize, total, str));
                }
                else
                {
                    htmls.Replace("<$Page(" + str + ") Page$>", "");
                }
            }


        }

        private static string SqlEscape(string value)
        {
            // Each single quote becomes two, as SQL string literals require; null is returned
            // unchanged.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
