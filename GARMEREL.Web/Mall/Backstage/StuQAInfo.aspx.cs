/*
 * Renders a question detail page from an HTML template. Page_Load loads the template file named
 * after the current page. PRINOVIO5 then adds the question, its paged answers and the
 * question-type list, and replaces the pager marker in the template text. Templates.TemplateOver
 * produces the final HTML. Each request also increments the question's QA_Count and saves it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetConfig;
using RM.Common.DotNetBean;
using RM.Common.DotNetUI;
using CalroTra.Models;
using CalroTra.Dal;
using System.Web.Services;
using System.Text;
using RM.Common.DotNetCode;


namespace GARMEREL.Web.Mall.Backstage
{
    public class StuQAInfo : System.Web.UI.Page
    {
       

        protected void Page_Load(object sender, EventArgs e)
        {
            Templates tem = new Templates();
            //获取模板路径

            String templates = ConfigHelper.GetAppSettings("Template");

            //获取服务分布式信息
            String distributedUrl=ConfigHelper.GetAppSettings("DistributedUrl");

            StringBuilder html = new StringBuilder();

            // The template path swaps aspx for htm in the last URL segment, so StuQAInfo.aspx
            // loads Template/<setting>/Backstage/StuQAInfo.htm.
            html.Append(
                tem.HtmlCommon(Server.MapPath("/Template/"+templates+"/Backstage/" + this.Request.Url.Segments[this.Request.Url.Segments.Length - 1].Replace("aspx", "htm")), "/Backstage")
                );


            string userid = "";
            if (RequestSession.GetSessionUser() != null)
            {
                userid = RequestSession.GetSessionUser().UserId.ToString();
                tem.Add("userid", userid);
            }
            // Must run before TemplateOver because it edits the template text in place and adds
            // the values used in rendering.
            PRINOVIO5(tem, html);
            tem.Add("DistributedUrl", distributedUrl);
            this.Response.Write(tem.TemplateOver(html.ToString()));
        }
        #region 问题列表页面------------------------------  
        public void PRINOVIO5(Templates html, StringBuilder htmls)
        {
           string id=Request["qid"];
            ADOTKS_QAType tp = new ADOTKS_QAType();

            #region 问题详情
            ADOTKS_QA qa = new ADOTKS_QA();
            CalroTra.Models.PRINOVIO_QA qaobj = qa.GetByKey(id);
            // Every request raises QA_Count by one and writes it back through UpdateQAByCount
            // before the object is handed to the template.
            qaobj.QA_Count = qaobj.QA_Count + 1; new ADOTKS_QA().UpdateQAByCount(qaobj);
            html.Add("QaObj", qaobj);
            #endregion

            #region 回答列表页面-------------分页
            ADOTKS_QADetail qadetail = new ADOTKS_QADetail();
            int refcount = 0;
            // A missing PageSize converts to 0 and falls back to 8 rows below; a missing page
            // defaults to 1.
            int pagesize = Convert.ToInt32(this.Context.Request["PageSize"]);//每页显示记录条数
            int page = Request.QueryString["page"] != null ? Convert.ToInt32(Request.QueryString["page"].ToString()) : 1;
            if (pagesize == 0)
            {
                pagesize = 8;
            }
            string typeid = Request["typeid"];
            if (!string.IsNullOrEmpty(typeid))
            {                
                typeid = typeid.Replace("'", "''");
                // With a type id, the list holds that type, its direct children, and the children
                // of those direct children that have deletemark 1. Quotes are doubled before the
                // id is placed in the SQL text.
                IList<PRINOVIO_QAType> typelist = tp.GetAll(" AND QAType_Id='" + typeid + "' OR QAType_PrantId='" + typeid + "' OR QAType_PrantId IN(SELECT QAType_Id FROM PRINOVIO_QAType WHERE deletemark=1 AND QAType_PrantId='" + typeid + "')  order by QAType_Order asc");
                html.Add("typelist", typelist);
            }
            else
            {

                // Without a type id, only top-level types (parent 0) are listed, ordered by
                // QAType_Order.
                IList<PRINOVIO_QAType> typelist = tp.GetAll(" and QAType_PrantId=0  order by QAType_Order asc");
                html.Add("typelist", typelist);
            }

            // refcount receives the total number of answers to the question; the pager and the
            // template both use it.
            IList<PRINOVIO_QADetail> qadetaillist = qadetail.GetPageAll(id, page, pagesize, ref refcount);
            if (htmls.ToString().IndexOf("<$Page(") > 0)
            {
                // Takes the text between <$Page( and ) Page$>. The offset 7 is the length of
                // <$Page(, so <$Page(abc) Page$> yields abc.
                string abc = htmls.ToString().Substring(htmls.ToString().IndexOf("<$Page") + 7, htmls.ToString().IndexOf(") Page$>") - htmls.ToString().IndexOf("<$Page") - 7);

                if (qadetaillist != null && qadetaillist.Count > 0)
                { 
                    NewPageDown newpagedown=new NewPageDown();
                    // When there are answers, the marker becomes pager HTML built from the page
                    // size, the total count and the extracted argument; when there are none, the
                    // marker is removed.
                    htmls.Replace("<$Page(" + abc + ") Page$>", newpagedown.getfanye(pagesize, refcount, abc));
                }
                else
                {
                    htmls.Replace("<$Page(" + abc + ") Page$>", "");
                }
            }
                html.Add("detaillist", qadetaillist);
                html.Add("refcount", refcount);
                #endregion
        }
        #endregion
    }
}
