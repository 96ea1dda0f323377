/*
 * Renders the question detail page from a theme template, filled with template variables and with
 * HTML fragments built here. GetHTML first calls NewPRINOVIO5, which uses the "qid" parameter to
 * register the question, its category list and a paged reply list. Only when "qaid" is given does
 * it then run binddt, which pages the replies into the replace, replace1 and Take fragments, and
 * bindQA, which raises the view count and builds the header. These results pass through the class
 * fields into the template before TemplateOver renders it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using RM.Common.DotNetBean;
using CalroTra.Dal;
using System.Text;
using CalroTra.Models;
using RM.Common.DotNetConfig;
using System.Web.SessionState;

namespace GARMEREL.Web.Mall.QA
{
    /// <summary>
    /// 内容:问答问题详细信息的查看，点击评论按提交到数据表，重新加载该问题解答数据表绑定.
    /// </summary>
    public partial class QAInfo : System.Web.UI.Page,IRequiresSessionState
    {
        /// <summary>
        /// These public fields carry HTML fragments and counts from binddt and bindQA to GetHTML,
        /// which registers them as template variables; each starts empty for every request.
        /// </summary>
        public string tit = "";
        public string Take = "";
        public string replace = ""; 
        public string replace1 = "";
        public string Page = "";
        public string QAcount = "";
        public string title = "";
        public string content = "";
        /// <summary>
        /// dt holds the page of replies loaded by binddt; bindQA reads its row count, so binddt has
        /// to run first.
        /// </summary>
        DataTable dt = new DataTable();
        public int count = 0;
        public int sizecount = 0;
        /// <summary>
        /// pagesize goes with sizecount to the &lt;$Page1(...) Page$1&gt; pager, separately from
        /// the 20 rows per page that binddt loads.
        /// </summary>
        public int pagesize = 8;
        public CalroTra.Models.PRINOVIO_QA qa = new CalroTra.Models.PRINOVIO_QA();
        public DataTable replace_dt=null;
        /// <summary>
        /// login becomes true in bindQA when the signed-in user wrote the question; bindTake checks
        /// it to decide whether to offer the adopt link.
        /// </summary>
        bool login=false;
        protected void Page_Load(object sender, EventArgs e)
        {
         
            // The template name comes from the last URL segment with "aspx" changed to "htm", so
            // QAInfo.aspx becomes QAInfo.htm.
            Response.Write(GetHTML(Request.Url.ToString(), Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")));
            Response.End();
        }
        public string GetHTML(string url, string moban)
        {
            CalroTra.Dal.Templates html = new CalroTra.Dal.Templates();
            String theme = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("Template");
            System.Text.StringBuilder htmls = new System.Text.StringBuilder();
            string qaid = Request.QueryString["qaid"];
            htmls.Append(html.HtmlCommon(Server.MapPath("/Template/" + theme + "/" + moban), ""));
            NewPRINOVIO5(html, htmls);
            // Without a qaid parameter only the values from NewPRINOVIO5 are registered, and the
            // <$Page1 placeholder is left as it is.
            if (!string.IsNullOrEmpty(qaid))
            {
                binddt(qaid);
                bindQA(qaid);
                html.Add("tit", tit);
              
                html.Add("content", content);
                html.Add("Page", Page);
                html.Add("Take", Take);
                html.Add("replace", replace);
                html.Add("replace1", replace1);
                html.Add("count", count);
                html.Add("qa", qa);
                html.Add("replace_dt", replace_dt);
                string DistributedUrl = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("DistributedUrl");
                html.Add("DistributedUrl", DistributedUrl);
                if (RequestSession.GetSessionUser() != null)
                {
                    string userid = RequestSession.GetSessionUser().UserId.ToString();
                    html.Add("userid", userid);
                }

                if (htmls.ToString().IndexOf("<$Page1(") > 0)
                {
                    // The text between "<$Page1(" and ") Page$1>" is passed to the pager; the +8
                    // skips the eight characters of "<$Page1(", so "<$Page1(abc) Page$1>" yields
                    // "abc".
                    string LanguageList = htmls.ToString().Substring(htmls.ToString().IndexOf("<$Page1") + 8, htmls.ToString().IndexOf(") Page$1>") - htmls.ToString().IndexOf("<$Page1") - 8);
                   
                    RM.Common.DotNetUI.NewPageDown pagedown = new RM.Common.DotNetUI.NewPageDown();
                    htmls.Replace("<$Page1(" + LanguageList + ") Page$1>", pagedown.getfanye(pagesize, sizecount, LanguageList));
                    if (sizecount > 0)
                    {
                        if (sizecount / pagesize == 0)
                        {

                            htmls.Replace("[endpage]", System.Convert.ToString(count / sizecount));
                        }
                        else
                        {
                            htmls.Replace("[endpage]", System.Convert.ToString(count / sizecount + 1));
                        }
                      
                    }
                 
                 

                }
            
            }
            string _HTML = html.TemplateOver(htmls.ToString());
            return _HTML;
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="qaid">问答ID</param>
        public void bindQA(string qaid)
        {
            // Each view adds one to QA_Count and saves it before the header is built, so the view
            // count shown includes the current request.
            qa = new CalroTra.Dal.ADOTKS_QA().GetByKey(qaid);
            qa.QA_Count += 1;
            new CalroTra.Dal.ADOTKS_QA().UpdateQAByCount(qa);
            if (RequestSession.GetSessionUser() != null)
            {
                if (RequestSession.GetSessionUser().UserId.Equals(qa.QA_UserID))
                {
                    login = true;
                }
            }
            tit = tit + " <h1>" + HttpUtility.HtmlEncode(qa.QA_Title) + "</h1>";
            // count stays 0 when the loaded reply table is missing or empty; otherwise it is the
            // number of rows binddt loaded.
            if (dt != null && dt.Rows.Count != 0)
            {
                  int count1 = dt.Rows.Count;
                count = count1;
            }
            QAcount = qa.QA_Count.ToString();
            // The hidden li with id 'key' carries the question id into the page. Labels come from
            // LanguageHelper, and the date is formatted with the pattern stored under the DateTime
            // key.
            tit = tit +"<ul> <li style='display:none' id='key'>"+qa.QA_ID+"</li><li>" +LanguageHelper.GetKey("Mall_Author","")+":"+ HttpUtility.HtmlEncode(qa.QA_UserName) + "</li><li class='li'>" + LanguageHelper.GetKey("Mall_fabiaodata","") + ":" + qa.QA_CreateDate.ToString(LanguageHelper.GetKey("DateTime","")) + "</li><li>" + LanguageHelper.GetKey("Mall_liulan","") + ":<b>" + qa.QA_Count + "</b></li> <li>" + LanguageHelper.GetKey("Mall_huifu", "") + ":<b>" + count + "</b></li> <li>" + LanguageHelper.GetKey("Ques_fenlei","") + ":" + qa.QA_TypeName + "</li></ul>";
            tit = tit +"<div>"+ HttpUtility.HtmlEncode(qa.QA_Content) + " </div>";
            // content keeps the raw question text, while the header above uses the encoded
            // version.
            content = qa.QA_Content;
        }
        /// <summary>
        /// 问题解答数据绑定，分页显示
        /// </summary>
        /// <param name="qaid">问答ID</param>
        public void binddt(string qaid)
        {
            HttpCookie cookie = new HttpCookie("cookiecount");
            int pagecount=0;
            int pagesize1=20;
            // page defaults to 1 when the parameter is absent, and a non-numeric value makes
            // Convert.ToInt32 throw; binddt loads 20 replies per page.
            int page = Request["page"]==null ?1 :Convert.ToInt32(Request["page"]);
            dt=new ADOTKS_QADetail().GetAllPagebyQAID(qaid,page,pagesize1,ref pagecount);
            int xh = 1;
            // xh is the floor number shown beside each reply; on page 3 it starts at (3-1)*20 =
            // 40, and on page 1 at 1.
            if (page!=1)
            {
                xh = ( page-1 ) * pagesize1;
            }
            bool roletype = false;
            if (RequestSession.GetSessionUser() != null)
            {
                // Only users whose RoleType is 1 get a delete link on each reply.
                if ( RequestSession.GetSessionUser().RoleType.ToString() == "1") 
                    roletype = true;
            }
            if (dt != null)
            {
                 replace_dt=dt;
                foreach (DataRow item in dt.Rows)
                {
                    // Rows whose QADetail_Take is "0" are ordinary replies and go into both
                    // replace and replace1; any other value marks an adopted answer, which goes
                    // into Take.
                    if (item["QADetail_Take"].ToString() == "0")
                    {
                        replace += "<div class=\"reply\" >";
                        if (roletype)
                        {
                            replace += "<div class=\"QAdelete\"><a href=\"javascript:DeleteQAD('"+item["QADetail_Id"]+"')\">"+ LanguageHelper.GetKey("Delete", "") + "</a></div>";
                        }
                        // The adopt link from bindTake is inserted right after the replier's name.
                        replace +="<span class=\"F\">"+xh+"F</span> <span>"+HttpUtility.HtmlEncode(item["QADetail_UserName"].ToString())+"</span>"+ bindTake(item, qaid) + " <div class=\"context\"><p>"+HttpUtility.HtmlEncode(item["QADetail_Content"].ToString())+"</p></div><span class=\"right\">"+item["QADetail_CrateDate"]+"</span> </div>";
                        // replace1 is a second layout of the same replies, with the avatar loaded
                        // from User_Image.ashx by the replier's id.
                        replace1 += "<li><div class=\"noter-pic\"><img src=\"/Mall/User_Image.ashx?id=" + item["QADetail_UserId"] + "\" alt=\"\" width=\"50\" height=\"50\"></div><div class=\"of hLh20\">";
                        replace1 += "<span class=\"fl\"><font class=\"fsize12 c-blue\"> " + HttpUtility.HtmlEncode(item["QADetail_UserName"].ToString()) + "</font><font class=\"fsize12 c-999 ml5\">回复：</font></span>";
                        replace1 += "</div><div class=\"noter-txt mt5\"><p>" + HttpUtility.HtmlEncode(item["QADetail_Content"].ToString()) + "</p></div></li>";
                        xh += 1;
                    }
                    else
                    {
                     
                        Take += "<div class=\"reply manyi\">";
                        Take += "<span style='background-color:red;font-size:15px;color:White;margin-left:10px;'>"+count+"</b></li> <li>"+LanguageHelper.GetKey("Mall_caina","")+"</span> <span>" + HttpUtility.HtmlEncode(item["QADetail_UserName"].ToString()) + "</span>";
                        Take += " <div class=\"context\"><p>" + HttpUtility.HtmlEncode(item["QADetail_Content"].ToString()) + "</p></div><span class=\"right\">" + item["QADetail_CrateDate"] + "</span> </div>";
                        // On pages after the first, an adopted answer lowers xh by one.
                        if (page != 1)
                        {
                            xh -= 1;
                        }
                     
                    }
                }
            }
            RM.Common.DotNetUI.PageDown pagedown = new RM.Common.DotNetUI.PageDown();
            // The pager is built from the 20-row page size and the pagecount value that the query
            // filled in.
            Page = pagedown.getfanye(pagesize1, pagecount);
        }
        /// <summary>
        /// 绑定照片链接
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string bindpicture(string id)
        {
            PRINOVIO_Mall_AD tma = new ADOTKS_Mall_AD().GetByKey(id);
            string html;
            // AD_Size holds width*height, so "300*200" gives the image a width of 300 and a height
            // of 200.
            html = "<img src=\"" + tma.AD_PhotoPath + "\" width=\"" + tma.AD_Size.Split('*')[0] + "\" height=\"" + tma.AD_Size.Split('*')[1] + "\" />";
            return html;
        }
        /// <summary>
        /// 判断是否显示采纳
        /// </summary>
        /// <param name="item"></param>
        /// <param name="qaid"></param>
        /// <returns></returns>
        public string bindTake(DataRow item,string qaid)
        {
            string backstring = "";
            // The link appears only when login is already true at the time of the call; it calls
            // the page script onbindTake with the reply id and the question id.
            if (login)
            {
                backstring = "<span style=\"float:right;background-color:#FFEFEF;\"><a href=\"javascript:onbindTake('"+item["QADetail_Id"]+"','"+qaid+"') \">"+LanguageHelper.GetKey("Mall_caina","")+"</a></span>";
                    
            }
            return backstring;
        }

        public void NewPRINOVIO5(CalroTra.Dal.Templates html, System.Text.StringBuilder htmls)
        {
            ADOTKS_QAType PRINOVIO_QATypeDao = new ADOTKS_QAType();
            ADOTKS_QA PRINOVIO_QADao = new ADOTKS_QA();
            // This part reads "qid", not the "qaid" used by GetHTML. It encodes the title, content
            // and user name on the object before registering it as QaObj.
            string QAID = Request["qid"];//问答id
            PRINOVIO_QA QA = PRINOVIO_QADao.GetByKey(QAID);
            if (QA != null)
            {
                QA.QA_Title = HttpUtility.HtmlEncode(QA.QA_Title);
                QA.QA_Content = HttpUtility.HtmlEncode(QA.QA_Content);
                QA.QA_UserName = HttpUtility.HtmlEncode(QA.QA_UserName);
            }
            html.Add("QaObj", QA);
            //问答回复
            ADOTKS_QADetail ADOTKS_QADetailDao = new ADOTKS_QADetail();
            int Count = 0;
            // A missing or zero PageSize gives 8 rows per page, since Convert.ToInt32 returns 0
            // for a null string; a missing page parameter gives page 1.
            int Size = Convert.ToInt32(this.Context.Request["PageSize"]);
            int Page = Request.QueryString["page"] != null ? Convert.ToInt32(Request.QueryString["page"].ToString()) : 1;
            if (Size == 0)
            {
                Size = 8;
            }

            string typeid = Request["typeid"];//问答分类id
            // With a typeid, the list holds that type, its children, and the children of those
            // children whose parent row has deletemark 1. Without a typeid it holds the top-level
            // types. Both lists are ordered by QAType_Order.
            if (!string.IsNullOrEmpty(typeid))
            {
                // Single quotes in typeid are doubled because the value is placed three times into
                // the filter text.
                string safeTypeid = typeid.Replace("'", "''");
                IList<PRINOVIO_QAType> typelist = PRINOVIO_QATypeDao.GetAll(" AND QAType_Id='" + safeTypeid + "' OR QAType_PrantId='" + safeTypeid + "' OR QAType_PrantId IN(SELECT QAType_Id FROM PRINOVIO_QAType WHERE deletemark=1 AND QAType_PrantId='" + safeTypeid + "')  order by QAType_Order asc");//问答分类
                html.Add("typelist", typelist);
            }
            else
            {
                IList<PRINOVIO_QAType> typelist = PRINOVIO_QATypeDao.GetAll(" and QAType_PrantId=0  order by QAType_Order asc");
                html.Add("typelist", typelist);
            }
            // Count is filled through ref, then passed to the pager and registered as refcount.
            IList<PRINOVIO_QADetail> detaillist = ADOTKS_QADetailDao.GetPageAll(QAID, Page, Size, ref Count);//问答回复
            if (htmls.ToString().IndexOf("<$Page(") > 0)
            {
                // The +7 skips "<$Page(", so "<$Page(abc) Page$>" yields "abc". The placeholder is
                // replaced by the pager when there are replies and by an empty string otherwise.
                string LanguageList = htmls.ToString().Substring(htmls.ToString().IndexOf("<$Page") + 7, htmls.ToString().IndexOf(") Page$>") - htmls.ToString().IndexOf("<$Page") - 7);
                if (detaillist != null && detaillist.Count > 0)
                {
                    RM.Common.DotNetUI.NewPageDown pagedown = new RM.Common.DotNetUI.NewPageDown();
                    htmls.Replace("<$Page(" + LanguageList + ") Page$>", pagedown.getfanye(Size, Count, LanguageList));
                }
                else
                {
                    htmls.Replace("<$Page(" + LanguageList + ") Page$>", "");
                }
            }
            if (detaillist != null)
            {
                foreach (PRINOVIO_QADetail d in detaillist)
                {
                    // Reply content and user names are encoded in place before the list is
                    // registered as detaillist.
                    d.QADetail_Content = HttpUtility.HtmlEncode(d.QADetail_Content);
                    d.QADetail_UserName = HttpUtility.HtmlEncode(d.QADetail_UserName);
                }
            }
            html.Add("detaillist", detaillist);
            html.Add("refcount", Count);
        }
    }
}
