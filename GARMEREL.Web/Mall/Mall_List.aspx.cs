/*
 * Builds the course mall listing page by loading an HTML template and filling its placeholder tags
 * with filter menus, sort links, a paged course list and type and teacher menus, all driven by
 * query-string values and data-access calls. Page_Load first passes a key built from the filter
 * values to Mall_Index.CreateHtml and redirects if a non-empty string comes back. Otherwise it
 * fills the template and passes the finished HTML back to the same method with the same key.
 * NewPRINOVIO5 runs early and reads the keywork field, so Page_Load must set that field before
 * calling it. NewPRINOVIO5 adds a second course list to the template model, with GetTypeChild
 * supplying its type list. Tags are replaced in sequence in one StringBuilder, and
 * Templates.TemplateOver then merges every value added with html.Add.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Linq;
using System.Collections.Generic;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetUI;
using RM.Common.DotNetConfig;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Mall
{
    public partial class Mall_List : System.Web.UI.Page
    {
        /// <summary>
        /// Kept as a field rather than a local because NewPRINOVIO5 reads it to replace its whole
        /// filter with a name search.
        /// </summary>
        private string keywork = string.Empty;
        /// <summary>
        /// Searched against the course type name, and only when keywork is also non-empty.
        /// </summary>
        private string keyName = string.Empty;
        /// <summary>
        /// Runs as one pass over the template text, and each region acts only when its tag is
        /// present. Every tag check in this file uses IndexOf(...) &gt; 0, so a tag at the very
        /// start of the template counts as absent.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            #region 判读静态页是否存在
            string url = Request.Url.ToString();
            // Collects the model values added with html.Add throughout the method; TemplateOver
            // consumes them at the end.
            Templates html = new Templates();
            string Temp = ConfigHelper.GetAppSettings("Template");
            StringBuilder htmls = new StringBuilder();
            // The query values are HTML-encoded once here and reused in SQL fragments, links and
            // the cache key. Later code tests them for both null and empty.
            string typeid = Server.HtmlEncode(Request.QueryString["typeid"]);//大类
            string teacherid = Server.HtmlEncode(Request.QueryString["teacherid"]);//教师
            string typechildId = Server.HtmlEncode(Request.QueryString["typechildId"]);  //小类            
            string money = Server.HtmlEncode(Request.QueryString["money"]);  //价格
            string ErCsType = Server.HtmlEncode(Request.QueryString["ErCsType"]);  //二级分类
            string orderByNum = Server.HtmlEncode(Request.QueryString["order"]);  // 排序
            // Index i labels sort option i. Option 0 sorts by teaching count, option 1 by course
            // name and option 2 by upload date, matching the switch on orderByNum below. The ?? ""
            // keeps a missing language key from putting null into the links.
            string[] orderNames = { LanguageHelper.GetKey("Mall_Info_PeiXunCiShu", "") ?? "", LanguageHelper.GetKey("Learn_kechengname", "") ?? "", LanguageHelper.GetKey("Mall_Info_PeiXunNewCw", "") ?? "" };

            // These starting values are always overwritten by the switch on orderByNum, whose
            // default branch picks the same column and direction.
            string orderByStr = "Courseware_CsUploadDate";//排序方法
            string orderType = "desc";//升序还是降序
            // Only emptiness matters for the SQL filter; the raw value is copied into the template
            // links.
            string state = Server.HtmlEncode(Request["state"]);
            keywork = Server.HtmlEncode(Request["keywork"]);
            keyName = Server.HtmlEncode(Request["keyName"]);
            string pageinfo = "";


            // A missing page number means page 1. A non-numeric value makes Convert.ToInt32 throw
            // a FormatException.
            int pageindex = Request["page"] == null ? 1 : Convert.ToInt32(Request["page"]);
            string Fid = Server.HtmlEncode(Request.QueryString["Fid"]);

            // htmls is still empty here, so only the key matters. The key is "List" followed by
            // the raw filter values. For example, typeid=5, order=1 and page 2 with nothing else
            // set give "List512", because null pieces concatenate as empty strings.
            string ss = (string)Mall_Index.CreateHtml(htmls.ToString(), "BackstageCS", "List" + typeid + typechildId + money + ErCsType + orderByNum + state + keywork + keyName + pageindex);
            if (!string.IsNullOrEmpty(ss))
            {
                // With a single argument, Response.Redirect ends the request, so none of the code
                // below runs for a page that is already stored.
                Response.Redirect(ss);
            }

            // The template file is named after the requested page. Mall_List.aspx maps to
            // /Template/{Template setting}/Backstage/Mall_List.htm, and "/Backstage" is passed to
            // HtmlCommon.
            htmls.Append(html.HtmlCommon(Server.MapPath("/Template/" + Temp + "/Backstage/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), "/Backstage"));
            // Runs before every other region, so any <$Page(...) tag it replaces is gone by the
            // time the course-list region checks for one.
            NewPRINOVIO5(html, htmls);
            #endregion

            // Only a logged-in user gets a userid model value. The session user is fetched again
            // for each use.
            if (RequestSession.GetSessionUser() != null)
            {
                html.Add("userid", RequestSession.GetSessionUser().UserId);
            }
            html.Add("teacherId", teacherid);

            #region     新书
            // Fid is required as well as the tag, because it is converted to an int for
            // GetNewlistHTML.
            if (htmls.ToString().IndexOf("<$NewList") > 0 && !string.IsNullOrEmpty(Fid))
            {
                int sss = htmls.ToString().IndexOf("<$NewList");//得到标记的位置
                // "<$NewList(" is 10 characters long, so id is the text between "(" and ")
                // NewList$>". If the closing marker is missing, the length goes negative and
                // Substring throws; this block has no try/catch.
                string id = htmls.ToString().Substring(sss + 10, htmls.ToString().IndexOf(") NewList$>") - sss - 10);
                CalroTra.Dal.Mall_DAL Dt = new Mall_DAL();
                string oneid = "";//第一个
                string towid = "";//第二个
                // The text before the first comma goes to towid, and everything after it, commas
                // included, goes to oneid. Without a comma towid stays "", and Convert.ToInt32("")
                // throws a FormatException.
                if (id.Split(',').Length > 1)
                {
                    towid = id.Split(',')[0];
                    oneid = id.Substring(id.IndexOf(",") + 1);
                }
                string newshuji = Dt.GetNewlistHTML(Convert.ToInt32(Fid), "1", Convert.ToInt32(towid), oneid, 0, null, null);
                // Either way the whole tag, including its inline argument text, is replaced, so
                // the tag text never reaches the browser.
                if (string.IsNullOrEmpty(newshuji))
                {
                    htmls.Replace("<$NewList(" + id + ") NewList$>", "");
                }
                else
                {
                    htmls.Replace("<$NewList(" + id + ") NewList$>", newshuji);
                }
            }
            #endregion

            #region  创作库
            string cs = "";
            if (htmls.ToString().IndexOf("<$CssCw") > 0)
            {
                ADOTKS_Courseware csDal = new ADOTKS_Courseware();
                // Passed to GetAllNewId with the type filter; the resulting list goes to the
                // template under the name "cs".
                int topNum = 12;

                // Selects courses whose type is typeid itself, or a type whose parent is typeid or
                // one of typeid's children. The effect covers the type plus two levels below it.
                // AND binds tighter than OR here, so deletemark=1 applies only to the clause just
                // before it.
                cs = " and (Courseware_CtId in(select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_CtId='" + typeid + "'  and deletemark=1 )  or Courseware_CtId in ( select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_ParentId  in( select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_CtId in (select CoursewareType_CtId from PRINOVIO_CoursewareType  where CoursewareType_CtId='" + typeid + "' or CoursewareType_ParentId='" + typeid + "' and deletemark=1))))";
                IList dt20 = csDal.GetAllNewId(topNum, cs);
                html.Add("cs", dt20);
                // The check matches the prefix "<$CssCw", but only the exact text "<$CssCw>" is
                // removed.
                htmls = htmls.Replace("<$CssCw>", "");

            }
            #endregion




            #region  课件类型菜单
            string qu = "";
            string z500 = "";
            string y500To100 = "";
            string a101To500 = "";
            string f500 = "";
            // Builds one link per price band, each keeping the current type, sub-type and sort.
            // The price switch in the course-list region later swaps the active band for bold
            // text. The joined menu is written into <$money $> only inside that region.
            if (htmls.ToString().IndexOf("<$money $>") > 0)
            {
                qu = "<a href='Mall_List.aspx?typeid=" + typeid + "&&ErCsType=" + ErCsType
                   + "&&typechildId=" + typechildId
                   + "&&order=" + orderByNum + "'>" + LanguageHelper.GetKey("ExamHistory_List_All", "") + "</a> ";
                z500 = "<a href='Mall_List.aspx?money=0&&typeid=" + typeid + "&&ErCsType=" + ErCsType
                     + "&&typechildId=" + typechildId
                     + "&&order=" + orderByNum + "'>" + LanguageHelper.GetKey("Mall_AppendShopList_ShopMianF", "") + "</a> ";
                y500To100 = "<a href='Mall_List.aspx?money=1&&typeid=" + typeid + "&&ErCsType=" + ErCsType
                     + "&&typechildId=" + typechildId
                     + "&&order=" + orderByNum + "'>1~100</a> ";
                a101To500 = "<a href='Mall_List.aspx?money=2&&typeid=" + typeid + "&&ErCsType=" + ErCsType
                   + "&&typechildId=" + typechildId
                   + "&&order=" + orderByNum + "' >101~500</a> ";
                f500 = "<a href='Mall_List.aspx?money=3&&typeid=" + typeid + "&&ErCsType=" + ErCsType
                   + "&&typechildId=" + typechildId
                   + "&&order=" + orderByNum + "'>500以上</a> ";
            }
            #endregion

            #region  排序规则
            // "<$orderBy(" is 10 characters long. A template can use either the plain form
            // "<$orderBy $>" or "<$orderBy(template) orderBy$>".
            int ss_orderBy = htmls.ToString().IndexOf("<$orderBy");
            if (ss_orderBy > 0)
            {
                string id = "";
                try
                {
                    // For the plain form, IndexOf(") orderBy$>") returns -1 and gives a negative
                    // length. Substring then throws, the empty catch swallows it, and id stays
                    // empty, which selects the built-in markup below.
                    id = htmls.ToString().Substring(ss_orderBy + 10, htmls.ToString().IndexOf(") orderBy$>") - ss_orderBy - 10);
                }
                catch { }
                // Built-in sort bar. For example, with order=1 the name label is bold with an href
                // of "#", while options 0 and 2 link back here with the current type, sub-type,
                // money and ErCsType values.
                if (string.IsNullOrEmpty(id))
                {
                    string orderBy = "<strong>排序:</strong>";
                    for (int i = 0; i < 3; i++)
                    {
                        if (orderByNum == i.ToString())
                        {
                            orderBy += "<a href=\"#\"><strong>" + orderNames[i] + "</strong></a>  ";
                        }
                        else
                        {
                            orderBy += "<a href=\"/Mall/Mall_List.aspx?order=" + i + "&&typeid=" + typeid
                                + "&&typechildId=" + typechildId
                                + "&&money=" + money + "&&ErCsType=" + ErCsType + "\">" + orderNames[i] + "</a>  ";
                        }
                    }
                    // StringBuilder.Replace changes the builder in place and returns the same
                    // instance, so this assignment acts just like the unassigned Replace calls
                    // elsewhere.
                    htmls = htmls.Replace("<$orderBy $>", orderBy);
                }
                else
                {
                    // Template-driven sort bar: the inline template is repeated once per option,
                    // three times in all.
                    string orderBy = "";
                    for (int i = 0; i < 3; i++)
                    {
                        if (orderByNum == i.ToString())
                        {
                            // Replacing the whole of id with the label returns just the bold
                            // label, so the selected option drops the inline template markup
                            // entirely.
                            orderBy += id.Replace(id, "<strong>" + orderNames[i] + "</strong>");
                        }
                        else
                        {
                            // Placeholders: [ID] is the option number, [2] to [5] are typeid,
                            // typechildId, money and ErCsType, [orderName] is the label and
                            // [Courseware_State] is state. A null value removes its placeholder.
                            orderBy += id.Replace("[ID]", i.ToString()).Replace("[2]", typeid)
                            .Replace("[3]", typechildId).Replace("[4]", money).Replace("[5]", ErCsType)
                            .Replace("[orderName]", orderNames[i]).Replace("[Courseware_State]", state);
                        }
                    }
                    htmls.Replace("<$orderBy(" + id + ") orderBy$>", orderBy);
                }
            }


            // Maps the sort number to a column and direction for GetUserCSList. "1" sorts by name
            // ascending, "0" by teaching count descending, and anything else, including null, by
            // upload date descending.
            switch (orderByNum)
            {
                case "1":
                    orderByStr = " Courseware_CsName";
                    orderType = "asc";
                    break;
                case "0":
                    orderByStr = " Courseware_CsTeachingCount";
                    orderType = "desc";
                    break;
                default:
                    orderByStr = "  Courseware_CsUploadDate";
                    orderType = "desc";
                    break;
            }
            #endregion

            #region 课件列表
            // "<$cslist(" is 9 characters long. This Substring has no try/catch, so a cslist tag
            // without ") cslist$>" throws.
            int ss_cslist = htmls.ToString().IndexOf("<$cslist");//得到标记的位置
            string aa_cslist = "";
            // Breadcrumb and title defaults. Both are replaced when typeid is set, and each
            // becomes the "Null" text when the type lookup comes back empty.
            pageinfo = "<a href='/Mall/Mall_List.aspx'>" + LanguageHelper.GetKey("Mall_AppendShopList_AllDetail", "") + "</a>";
            string tier = LanguageHelper.GetKey("Mall_AppendShopList_AllDetail", "");
            if (ss_cslist > 0)
            {
                string id = htmls.ToString().Substring(ss_cslist + 9, htmls.ToString().IndexOf(") cslist$>") - ss_cslist - 9);
                string pageSize = "";//记录条数
                string pageHtml = "";//列表样式
                // For "20,<li>[NAME]</li>", pageSize is "20" and pageHtml is "<li>[NAME]</li>".
                // Without a comma, the whole id is the page size and each course uses the built-in
                // markup.
                if (id.Split(',').Length > 1)
                {
                    pageSize = id.Split(',')[0];
                    pageHtml = id.Substring(id.IndexOf(",") + 1);//列表样式
                }
                else
                {
                    pageSize = id;
                }
                string weizhi = "";//金额查询条件





                // Turns the money band into a SQL price condition and swaps that band's link for
                // bold text. Any other value, including null, means no price limit and a bold
                // "All".
                switch (money)
                {
                    case "0":
                        weizhi = "between 0 and 0";
                        z500 = "<strong> " + LanguageHelper.GetKey("Mall_AppendShopList_ShopMianF", "") + " </strong>";
                        break;
                    case "1":
                        weizhi = "between 1 and 100";
                        y500To100 = "<strong> 1~100 </strong>";
                        break;
                    case "2":
                        weizhi = "between 101 and 500";
                        a101To500 = "<strong> 101~500 </strong>";
                        break;
                    case "3":
                        weizhi = "> 500";
                        f500 = "<strong> 500以上</strong>";
                        break;
                    default:
                        weizhi = ">= 0";
                        qu = "<strong>" + LanguageHelper.GetKey("ExamHistory_List_All", "") + "  </strong> ";
                        break;
                }

                // Starts at the page size, is passed by ref to GetUserCSList and is then shown as
                // the course count. int.Parse throws if the tag's size text is not numeric.
                int totalCount = int.Parse(pageSize);
                string strWhere = "";
                IList<PRINOVIO_Courseware> courses = null;
                // The filters are chosen by priority: a keyword search first, then the
                // second-level category, then the type, and otherwise price alone. The keyword
                // search ignores the price band.
                if (keywork != null && keywork != "")
                {
                    strWhere = " and (Courseware_CsName like '%" + keywork + "%'" + (string.IsNullOrEmpty(keyName) ? "" : " or CoursewareType_CtName like '%" + keyName + "%'") + ")";
                }
                else
                {
                    // The second-level category filter combines the price band with an exact
                    // Courseware_ClassTypeTwo match.
                    if (ErCsType != null && ErCsType != "")
                    {
                        strWhere = " and courseware_price " + weizhi + " and Courseware_ClassTypeTwo='" + ErCsType + "' ";
                    }
                    else
                    {
                        // When a type is set, the filter covers the type, its children and its
                        // grandchildren, and the breadcrumb and title are resolved from the type
                        // table.
                        if (typeid != "" && typeid != null)
                        {
                            strWhere = " and courseware_price " + weizhi + " and Courseware_CtId in  (select CoursewareType_CtId from PRINOVIO_CoursewareType  where CoursewareType_Parentid in (select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_CtId='" + typeid + "') or CoursewareType_CtId='" + typeid + "' or CoursewareType_CtId in (select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_Parentid in( select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_Parentid='" + typeid + "') ) )";

                            string coursewarerootid = "";
                            // The title names the sub-type when one is given and otherwise the
                            // type. For example, typeid=3 with typechildId=7 titles the page with
                            // type 7's name.
                            if (string.IsNullOrEmpty(typechildId))
                            {
                                coursewarerootid = typeid;
                            }
                            else
                            {
                                coursewarerootid = typechildId;
                            }
                            IList<PRINOVIO_CoursewareType> dtcoursewareRoot = new ADOTKS_CoursewareType().GetByKey(coursewarerootid);//课件父类
                            if (dtcoursewareRoot != null && dtcoursewareRoot.Count > 0)
                            {
                                tier = dtcoursewareRoot[0].CoursewareType_CtName;
                            }
                            else
                            {
                                pageinfo = LanguageHelper.GetKey("Null", "") + " ";
                                tier = LanguageHelper.GetKey("Null", "") + " ";
                            }



                            // The breadcrumb text is typeid's name, but it links to
                            // coursewarerootid, which is the sub-type when one is given.
                            IList<PRINOVIO_CoursewareType> dtCoursewareType = new ADOTKS_CoursewareType().GetByKey(typeid);
                            if (dtCoursewareType == null || dtCoursewareType.Count <= 0)
                            {
                                pageinfo = LanguageHelper.GetKey("Null", "") + " ";
                            }
                            else
                            {
                                pageinfo = "<a href='/Mall/Mall_List.aspx?typeid=" + coursewarerootid + "'>" + dtCoursewareType[0].CoursewareType_CtName + "</a>";
                            }
                            // A sub-type replaces the wider type filter built above. Only that
                            // sub-type and its direct children remain, still limited by the price
                            // band.
                            if (typechildId != "" && typechildId != null)
                            {
                                strWhere = " and courseware_price " + weizhi + " and Courseware_CtId in (select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_CtId='" + typechildId + "'or CoursewareType_Parentid='" + typechildId + "')";
                            }

                        }
                        else
                        {
                            strWhere = " and courseware_price " + weizhi + "";
                        }
                    }
                }

                // Any non-empty state adds the same fixed condition; the value itself is not used
                // in the SQL.
                if (!string.IsNullOrEmpty(state))
                {
                    strWhere += " and Courseware_State=0";
                }

                IList<Finance_OrderInfo> orders = null;

                // The tag's presence alone limits the list to the document pattern, the same value
                // that routes a course to LearnFiles.aspx below. The tag is then removed.
                if (htmls.ToString().IndexOf("<$Courseware_Pattern $>") > 0)
                {
                    strWhere += " and Courseware_Pattern='文档模式'";
                    htmls.Replace("<$Courseware_Pattern $>", "");
                }

                // pageindex is one-based and pageSize is the tag's count. totalCount comes back
                // through ref for the count tag and the pager.
                courses = new ADOTKS_Courseware().GetUserCSList(pageindex, int.Parse(pageSize), strWhere, ref totalCount, orderByStr, orderType);
                htmls.Replace("<$CoursewareCount $>", totalCount.ToString());
                html.Add("listcount", totalCount);
                // Orders are loaded only for a logged-in user. With null orders, every item takes
                // the not-bought branch below.
                if (RequestSession.GetSessionUser() != null)
                {
                    //获取当前登陆用户的订单记录
                    orders = new ADOFinance_OrderInfo().GetOrderInfoByUserID(RequestSession.GetSessionUser().UserId.ToString());
                }
                #region 循环课件
                if (courses != null && courses.Count > 0)
                {
                    foreach (PRINOVIO_Courseware item in courses)
                    {
                        string href = "", movieurl = "";
                        // Chooses the learning page by pattern. The first two pattern values both
                        // open Learn_Fen.aspx, the document pattern opens LearnFiles.aspx, the
                        // next one opens LearnPC.aspx, and any other value opens
                        // Learn_Custom.aspx.
                        if (item.Courseware_Pattern == "三分屏模式")
                        {
                            href = "<a href='/Training/Learn/Learn_Fen.aspx?key=" + item.Courseware_CsID + "' target=\"_blank\">";
                            movieurl = "/Training/Learn/Learn_Fen.aspx?key=" + item.Courseware_CsID;
                        }
                        else if (item.Courseware_Pattern == "三屏分模式")
                        {
                            href = "<a href='/Training/Learn/Learn_Fen.aspx?key=" + item.Courseware_CsID + "' target=\"_blank\">";
                            movieurl = "/Training/Learn/Learn_Fen.aspx?key=" + item.Courseware_CsID;
                        }
                        else if (item.Courseware_Pattern == "文档模式")
                        {
                            href = "<a href='/Training/Learn/LearnFiles.aspx?key=" + item.Courseware_CsID + "' target=\"_blank\">";
                            movieurl = "/Training/Learn/LearnFiles.aspx?key=" + item.Courseware_CsID;
                        }
                        else if (item.Courseware_Pattern == "大屏模式")
                        {
                            href = "<a href='/Training/Learn/LearnPC.aspx?key=" + item.Courseware_CsID + "'  target=\"_blank\">";
                            movieurl = "/Training/Learn/LearnPC.aspx?key=" + item.Courseware_CsID;
                        }
                        else
                        {
                            href = "<a href='/Training/Learn/Learn_Custom.aspx?key=" + item.Courseware_CsID + "'  target=\"_blank\">";
                            movieurl = "/Training/Learn/Learn_Custom.aspx?key=" + item.Courseware_CsID;
                        }
                        // The item itself is changed, so [Dis] gets at most 130 characters plus
                        // "...". For example, a 200-character description becomes 133 characters.
                        if (item.Courseware_CsDiscription != null && item.Courseware_CsDiscription.Length > 130)
                        {
                            item.Courseware_CsDiscription = item.Courseware_CsDiscription.Substring(0, 130) + "...";
                        }
                        string Courseware_CsDiscription = "";
                        if (!string.IsNullOrEmpty(item.Courseware_CsDiscription))
                        {
                            Courseware_CsDiscription = item.Courseware_CsDiscription;
                            if (Courseware_CsDiscription.Length > 23)
                            {
                                Courseware_CsDiscription = item.Courseware_CsDiscription.Substring(0, 20) + "..";
                            }
                        }
                        //列表页

                        if (pageHtml != "")
                        {
                            if (orders != null)
                            {
                                // A course counts as bought when any order has its id as
                                // Product_ID and an end time not yet passed. Only then do [Buy]
                                // and [STYLE] get values.
                                if (orders.Where(p => p.Product_ID == item.Courseware_CsID && p.Order_EndTime >= DateTime.Now).Count() > 0)//查找数据库中已购买的列表
                                {
                                    aa_cslist += pageHtml.Replace("[Href]", href).Replace("[ID]", item.Courseware_CsID).Replace("[NAME]", item.Courseware_CsName)
                                    .Replace("[$]", item.Courseware_Price + " " + item.Courseware_Unit).Replace("[Teacher]", item.Courseware_CsTeacher).Replace("[Buy]", LanguageHelper.GetKey("Mall_Info_PeiXunYixuan", "") ?? "").Replace("[Url]", item.Courseware_Url).Replace("[Dis]", item.Courseware_CsDiscription)
                                    .Replace("[Fen]", Convert.ToString(item.Courseware_Xuefen)).Replace("[STYLE]", "class=\"ListBuy\"").Replace("[Money]", item.Courseware_Price + "").Replace("[Count]", item.Courseware_CsTeachingCount + "").Replace("[Courseware_OldPrice]", item.Courseware_OldPrice + "")
                                    .Replace("[movieurl]", movieurl).Replace("[TYPE]", item.CoursewareType_CtName).Replace("[Date]", item.Courseware_CsUploadDate.ToShortDateString()).Replace("[Courseware_CsInteractCount]", item.Courseware_CsInteractCount.ToString());
                                }
                                else
                                {
                                    // Not-bought rendering: [Buy] becomes empty and [STYLE] is not
                                    // substituted.
                                    aa_cslist += pageHtml.Replace("[Href]", href).Replace("[ID]", item.Courseware_CsID).Replace("[NAME]", item.Courseware_CsName)
                                  .Replace("[$]", item.Courseware_Price + " " + item.Courseware_Unit).Replace("[Teacher]", item.Courseware_CsTeacher).Replace("[Buy]", "")
                                   .Replace("[Url]", item.Courseware_Url).Replace("[Dis]", item.Courseware_CsDiscription)
                                  .Replace("[Fen]", Convert.ToString(item.Courseware_Xuefen)).Replace("[Money]", item.Courseware_Price + "").Replace("[Count]", item.Courseware_CsTeachingCount + "").Replace("[Courseware_OldPrice]", item.Courseware_OldPrice + "")
                                  .Replace("[movieurl]", movieurl).Replace("[TYPE]", item.CoursewareType_CtName).Replace("[Date]", item.Courseware_CsUploadDate.ToShortDateString()).Replace("[Courseware_CsInteractCount]", item.Courseware_CsInteractCount.ToString());
                                }

                            }
                            else
                            {
                                aa_cslist += pageHtml.Replace("[Href]", href).Replace("[ID]", item.Courseware_CsID).Replace("[NAME]", item.Courseware_CsName)
                                .Replace("[$]", item.Courseware_Price + " " + item.Courseware_Unit).Replace("[Teacher]", item.Courseware_CsTeacher).Replace("[Buy]", "")
                                .Replace("[Url]", item.Courseware_Url).Replace("[Dis]", item.Courseware_CsDiscription)
                                .Replace("[Fen]", Convert.ToString(item.Courseware_Xuefen)).Replace("[Money]", item.Courseware_Price + "").Replace("[Count]", item.Courseware_CsTeachingCount + "").Replace("[Courseware_OldPrice]", item.Courseware_OldPrice + "")
                                .Replace("[movieurl]", movieurl).Replace("[TYPE]", item.CoursewareType_CtName).Replace("[Date]", item.Courseware_CsUploadDate.ToShortDateString()).Replace("[Courseware_CsInteractCount]", item.Courseware_CsInteractCount.ToString());
                            }
                        }
                        else
                        {
                            // Built-in item: a 196x148 image from Courseware_Image.ashx together
                            // with the name and price, linking to Mall_Info.aspx in a new window.
                            aa_cslist = aa_cslist + "<li><a href='/Mall/Mall_Info.aspx?id=" + item.Courseware_CsID + "' target='_blank'><img src='/Training/Courseware/Courseware_Image.ashx?id=" + item.Courseware_CsID + "'  alt='" + item.Courseware_CsName + "' width='196' height='148' /><br />" + item.Courseware_CsName + "<br /><strong>" + item.Courseware_Price + " " + item.Courseware_Unit + "</strong></a></li>";
                        }
                    }


                    // The closing markup is added after the items whatever template was used, and
                    // the no-data branch closes the same way.
                    aa_cslist += "    </ul></div></div><div class='clear'></div>";
                    // A pager tag can still be here only if NewPRINOVIO5 did not replace it first.
                    if (htmls.ToString().IndexOf("<$Page(") > 0)
                    {
                        // "<$Page(" is 7 characters long, so ss_page is the pager's inline
                        // template, which NewPageDown.getfanye fills from the page size and total.
                        string ss_page = htmls.ToString().Substring(htmls.ToString().IndexOf("<$Page") + 7, htmls.ToString().IndexOf(") Page$>") - htmls.ToString().IndexOf("<$Page") - 7);
                        if (courses != null && courses.Count > 0)
                        {
                            NewPageDown page = new NewPageDown();
                            htmls.Replace("<$Page(" + ss_page + ") Page$>", page.getfanye(int.Parse(pageSize), totalCount, ss_page));
                        }
                        else
                        {
                            htmls.Replace("<$Page(" + ss_page + ") Page$>", "");
                        }
                    }
                    else
                    {
                        // Without a pager tag, PageDown's output is appended directly after the
                        // list markup.
                        PageDown pages = new PageDown();
                        aa_cslist = aa_cslist + pages.getfanye(int.Parse(pageSize), totalCount);
                    }
                    htmls.Replace("<$cslist(" + id + ") cslist$>", aa_cslist);
                }
                else
                {
                    // An empty result shows the nodata image and removes any pager tag so that no
                    // links point to empty pages.
                    aa_cslist = "<img src='/Template/default/Images/nodata.gif'></ul></div></div><div class='clear'></div>";
                    htmls.Replace("<$cslist(" + id + ") cslist$>", aa_cslist);
                    if (htmls.ToString().IndexOf("<$Page(") > 0)
                    {
                        string ss_page = htmls.ToString().Substring(htmls.ToString().IndexOf("<$Page") + 7, htmls.ToString().IndexOf(") Page$>") - htmls.ToString().IndexOf("<$Page") - 7);
                        htmls.Replace("<$Page(" + ss_page + ") Page$>", "");
                    }
                }
                #endregion
                // The money links, the title and the breadcrumb are written only here, so they
                // depend on the cslist tag being present.
                htmls.Replace("<$money $>", qu + z500 + y500To100 + a101To500 + f500);
                htmls.Replace("<$typetitle $>", tier);

                htmls.Replace("<$TitType $>", pageinfo);


            }
            #endregion 课件列表

            #region
            // The category menu comes from the pipe-separated ErCsType app setting. For example,
            // "A|B|C" with ErCsType=B gives an "All" link that clears the filter, links for A and
            // C, and bold text for B.
            if (htmls.ToString().IndexOf("<$ErCsType $>") > 0)
            {
                string aa = ConfigHelper.GetAppSettings("ErCsType");
                string[] cc = aa.Split('|');
                string dd = "";
                if (cc != null)
                {
                    if (ErCsType != null && ErCsType != "")
                    {
                        dd = dd + "<a href=\"Mall_List.aspx?ErCsType=\">" + LanguageHelper.GetKey("ExamHistory_List_All", "") + "</a> ";
                    }
                    else
                    {
                        dd = dd + "<strong>" + LanguageHelper.GetKey("ExamHistory_List_All", "") + "</a></strong> ";
                    }

                    for (int i = 0; i < cc.Count(); i++)
                    {
                        if (ErCsType == cc[i])
                        {
                            dd = dd + "<strong>" + cc[i] + "</strong> ";
                        }
                        else
                        {
                            dd = dd + "<a href=\"Mall_List.aspx?ErCsType=" + cc[i] + "\">" + cc[i] + "</a> ";
                        }
                    }
                }
                else
                {
                    dd = dd + LanguageHelper.GetKey("Null", "") ?? "";
                }
                htmls = htmls.Replace("<$ErCsType $>", dd);
            }
            #endregion

            #region 二级课件类型菜单

            IList<PRINOVIO_CoursewareType> dtChild = null;


            // The child types are loaded only for a selected type. They feed both the TypeChile
            // model value and the child menu below.
            if (typeid != "" && typeid != null)
            {
                dtChild = new ADOTKS_CoursewareType().GetByParentId(typeid);
                html.Add("TypeChile", dtChild);
            }


            // The child menu starts with a link to the current type, labelled with the title
            // worked out in the course-list region.
            string one_CoursewareTypeChildList = "<a href=\"/Mall/Mall_List.aspx?typeid=" + typeid + "\">" + tier + " </a>";
            #region 输出二级目录
            // "<$CoursewareTypeChildList(" is 26 characters long. The plain form makes Substring
            // throw, which leaves id empty, as with orderBy.
            int ss_CoursewareTypeChildList = htmls.ToString().IndexOf("<$CoursewareTypeChildList");//课程类型
            if (ss_CoursewareTypeChildList > 0)
            {
                string id = "";
                try
                {
                    id = htmls.ToString().Substring(ss_CoursewareTypeChildList + 26, htmls.ToString().IndexOf(") CoursewareTypeChildList$>") - ss_CoursewareTypeChildList - 26);
                }
                catch { }
                if (typeid != "" && typeid != null)  //查询二级类型的课件
                {
                    if (dtChild != null)
                    {
                        // Built-in child menu: a child is shown in bold when typechildId contains
                        // its id, and otherwise it links with its own id and parent. A null
                        // typechildId adds no children, only the trailing "<br/>".
                        if (string.IsNullOrEmpty(id))  //没有多个课件
                        {
                            foreach (PRINOVIO_CoursewareType item in dtChild)
                            {
                                if (typechildId != null)
                                {
                                    if (typechildId.Contains(item.CoursewareType_CtId))
                                    {
                                        one_CoursewareTypeChildList += "<a href=\"#\"> <strong> " + item.CoursewareType_CtName + " </strong></a> ";
                                    }
                                    else
                                    {
                                        one_CoursewareTypeChildList = one_CoursewareTypeChildList + " <a href='/Mall/Mall_List.aspx?typechildId=" + item.CoursewareType_CtId
                                           + " &&typeid=" + item.CoursewareType_ParentId
                                           + "'/>" + item.CoursewareType_CtName + "</a> ";
                                    }
                                }
                            }
                            one_CoursewareTypeChildList += "<br/>";
                        }
                        else
                        {
                            // Template form: the starting link is dropped and only the per-child
                            // entries are kept.
                            one_CoursewareTypeChildList = "";
                            foreach (PRINOVIO_CoursewareType item in dtChild)
                            {
                                if (item.CoursewareType_CtId == typechildId)
                                {
                                    // The selected child replaces the template with a current-item
                                    // entry whose click calls GetChildren with the child id and
                                    // the teacher id.
                                    one_CoursewareTypeChildList += id.Replace(id, "<li class=\"current\"> <a onclick=\"GetChildren('" + item.CoursewareType_CtId + "', '" + teacherid + "')\">" + item.CoursewareType_CtName + " </a></li>");
                                }
                                else
                                {

                                    // Other children fill [Courseware_State], [TypeChildId],
                                    // [Type] (the parent id) and [TypeName].
                                    one_CoursewareTypeChildList += id.Replace("[Courseware_State]", state)
                                  .Replace("[TypeChildId]", item.CoursewareType_CtId).Replace("[Type]", item.CoursewareType_ParentId).Replace("[TypeName]", item.CoursewareType_CtName);
                                }
                            }
                            htmls.Replace("<$CoursewareTypeChildList(" + id + ") CoursewareTypeChildList$>", one_CoursewareTypeChildList);
                        }
                    }
                }
                else
                {
                    // With no type selected and a top-level menu also on the page, the child menu
                    // is emptied in both tag forms so the top-level types are not listed twice.
                    if (htmls.ToString().IndexOf("<$CoursewareTypeList") > 0)
                    {
                        one_CoursewareTypeChildList = "";
                        htmls.Replace("<$CoursewareTypeChildList $>", one_CoursewareTypeChildList);
                        htmls.Replace("<$CoursewareTypeChildList(" + id + ") CoursewareTypeChildList$>", one_CoursewareTypeChildList);
                    }
                    else
                    {
                        // Otherwise the child menu itself lists the top-level types, those with
                        // parent "0", after a bold "All".
                        one_CoursewareTypeChildList = "<a><strong>" + LanguageHelper.GetKey("ExamHistory_List_All", "") + "</strong></a> ";
                        IList<PRINOVIO_CoursewareType> dtChild1 = new ADOTKS_CoursewareType().GetByParentId("0");//课程类型
                        if (dtChild1 != null)
                        {
                            foreach (PRINOVIO_CoursewareType item1 in dtChild1)
                            {
                                one_CoursewareTypeChildList = one_CoursewareTypeChildList + " <a href='/Mall/Mall_List.aspx?typeid=" + item1.CoursewareType_CtId
                                    + "'/>" + item1.CoursewareType_CtName + "</a> ";
                            }
                        }
                    }

                }
                // Replaces the plain form in every branch. In the template branch, the inline form
                // has already been replaced above.
                htmls.Replace("<$CoursewareTypeChildList $>", one_CoursewareTypeChildList);
            }
            #endregion
            #region 输出一级菜单
            int ss_CoursewareTypeList = htmls.ToString().IndexOf("<$CoursewareTypeList");//课程类型
            if (ss_CoursewareTypeList > 0)
            {
                string id = "";
                try
                {
                    // "<$CoursewareTypeList(" is 21 characters long. A plain tag leaves id empty
                    // through the caught exception.
                    id = htmls.ToString().Substring(ss_CoursewareTypeList + 21, htmls.ToString().IndexOf(") CoursewareTypeList$>") - ss_CoursewareTypeList - 21);
                }
                catch { }
                // Top-level types are those whose parent id is "0".
                IList<PRINOVIO_CoursewareType> dtCw = new ADOTKS_CoursewareType().GetByParentId("0");//课程类型
                string type1 = "";
                if (dtCw != null)
                {
                    if (string.IsNullOrEmpty(id))//没有子id
                    {
                        foreach (PRINOVIO_CoursewareType item in dtCw)
                        {
                            // The selected type is emitted twice in the built-in form, once as a
                            // bold anchor and once as a current list item.
                            if (typeid == item.CoursewareType_CtId)
                            {
                                type1 = type1 + " <a> <strong> " + item.CoursewareType_CtName + " </strong></a> ";
                                type1 = type1 + "<li class=\"current\"> <a>" + item.CoursewareType_CtName + " </a></li> ";
                            }
                            else
                            {
                                type1 = type1 + " <a href='/Mall/Mall_List.aspx?typeid=" + item.CoursewareType_CtId
                                    + "'/>" + item.CoursewareType_CtName + "</a> ";
                            }
                        }

                    }
                    else
                    {
                        foreach (PRINOVIO_CoursewareType item in dtCw)
                        {
                            if (typeid == item.CoursewareType_CtId)
                            {
                                // As in the child menu, the selected entry ignores the inline
                                // template and becomes a current item that calls GetChildren.
                                type1 += id.Replace(id, "<li class=\"current\"> <a onclick=\"GetChildren('" + item.CoursewareType_CtId + "', '" + teacherid + "')\">" + item.CoursewareType_CtName + " </a></li>");
                            }
                            else
                            {
                                type1 = type1 + id.Replace("[Courseware_State]", state)
                                   .Replace("[TypeName]", item.CoursewareType_CtName).Replace("[typeid]", item.CoursewareType_CtId).Replace("[teacherid]", teacherid);
                            }
                        }
                    }
                }
                else
                {
                    type1 = type1 + "<strong> " + LanguageHelper.GetKey("Null", "") + "</strong>";
                }
                // The emptiness of id decides which tag form is replaced, matching how the tag was
                // parsed.
                if (string.IsNullOrEmpty(id))
                {
                    htmls.Replace("<$CoursewareTypeList $>", type1);
                }
                else
                {
                    htmls.Replace("<$CoursewareTypeList(" + id + ") CoursewareTypeList$>", type1);
                }
            }
            #endregion
            #endregion

            #region 课件教师
            // "<$CoursewareTeacherList(" is 24 characters long, and it is parsed the same way as
            // the other menus.
            int ss_CoursewareTeacherList = htmls.ToString().IndexOf("<$CoursewareTeacherList");//教师
            if (ss_CoursewareTeacherList > 0)
            {

                string id = "";
                try
                {
                    id = htmls.ToString().Substring(ss_CoursewareTeacherList + 24, htmls.ToString().IndexOf(") CoursewareTeacherList$>") - ss_CoursewareTeacherList - 24);
                }
                catch { }
                // The teacher menu lists users whose User_RoleType is 2.
                IList<Base_UserInfo> dt123 = new ADOBase_UserInfo().GetAll(" and User_RoleType = 2");
                string nn_CoursewareTeacherList = "";
                if (dt123 != null)
                {
                    // In the built-in form the current teacher becomes an item with an href of
                    // "#". The others link with their id and the current typeid.
                    if (string.IsNullOrEmpty(id))
                    {
                        foreach (Base_UserInfo item in dt123)
                        {
                            if (teacherid == item.User_ID)
                            {
                                nn_CoursewareTeacherList = nn_CoursewareTeacherList + "<li class=\"current\"> <a href=\"#\"> " + item.User_Name + "</a> </li>";
                            }
                            else
                            {
                                nn_CoursewareTeacherList = nn_CoursewareTeacherList + " <li><a href='/Mall/Mall_List.aspx?teacherid=" + item.User_ID + "&&typeid=" + typeid
                                     + "'/>" + item.User_Name + "</a> </li>";
                            }
                        }
                    }
                    else
                    {
                        // Template form: [TeacherName], [teacherid] and [typeid] are filled for
                        // each teacher other than the selected one.
                        foreach (Base_UserInfo item in dt123)
                        {
                            if (teacherid == item.User_ID)
                            {
                                nn_CoursewareTeacherList += id.Replace(id, "<li class=\"current\"><a href=\"#\">" + item.User_Name + " </a></li>");
                            }
                            else
                            {
                                nn_CoursewareTeacherList += id.Replace("[TeacherName]", item.User_Name).Replace("[teacherid]", item.User_ID).Replace("[typeid]", typeid);
                            }
                        }
                    }
                }
                else
                {
                    nn_CoursewareTeacherList = nn_CoursewareTeacherList + "<li><a href=\"#\"><strong> " + LanguageHelper.GetKey("Null", "") + "</strong></a></li>";
                }
                if (string.IsNullOrEmpty(id))
                {
                    htmls.Replace("<$CoursewareTeacherList $>", nn_CoursewareTeacherList);
                }
                else
                {
                    htmls.Replace("<$CoursewareTeacherList(" + id + ") CoursewareTeacherList$>", nn_CoursewareTeacherList);
                }
            }
            #endregion


            // These model values are only added for the template. TemplateOver decides how they
            // are used.
            string newurl = ConfigHelper.GetAppSettings("DistributedUrl");
            html.Add("DistributedUrl", newurl);
            html.Add("ADOTKS_Credit", new ADOTKS_Credit());
            html.Add("ADOTKS_CustomGroup", new ADOTKS_CustomGroup());
            html.Add("DataType", new ADOTKS_CoursewareType().GetAll());

            // Merges every html.Add value into the filled text and produces the final page.
            string ss1 = html.TemplateOver(htmls.ToString());
            // Stored under the same key used in the lookup at the start, but with "CS" where the
            // lookup passed "BackstageCS".
            Mall_Index.CreateHtml(ss1.ToString(), "CS", "List" + typeid + typechildId + money + ErCsType + orderByNum + state + keywork + keyName + pageindex);
            Response.Write(ss1);
            // Ends the response so that nothing more is written after the rendered template.
            Response.End();
        }

        #region 频道分页
        /// <summary>
        /// Builds a second paged course list for the template under "cslist". It reads its own
        /// parameters (PageSize, Forder, NullMoney, MachMoney) and fills the first
        /// &lt;$Page(...)&gt; tag.
        /// </summary>
        public void NewPRINOVIO5(Templates html, StringBuilder htmls)
        {
            ADOTKS_Courseware prinovioCourseware = new ADOTKS_Courseware();
            // A missing PageSize gives 0 through Convert.ToInt32(null), and 0 falls back to 8
            // items. An empty or non-numeric value throws.
            int size = Convert.ToInt32(Context.Request["PageSize"]);
            int num = Request.QueryString["page"] != null ? Convert.ToInt32(Request.QueryString["page"].ToString()) : 1;
            if (size == 0)
                size = 8;
            // Single quotes are doubled here, the SQL form for a quote inside a string literal,
            // because the value is placed between quotes in the filter.
            string typeId = Request["typeid"];//大类ID
            if (typeId != null)
            {
                typeId = typeId.Replace("'", "''");
            }

            string strwhere = "";
            // The sort column is kept only if it consists of letters, digits and underscores;
            // otherwise it becomes null.
            string orderByStr = Request["Forder"];
            if (!string.IsNullOrEmpty(orderByStr) && !System.Text.RegularExpressions.Regex.IsMatch(orderByStr, "^[A-Za-z0-9_]+$"))
            {
                orderByStr = null;
            }
            string ByStr = "desc";
            // Price sorts ascending, and every other column, or null, sorts descending.
            if (orderByStr == "Courseware_Price")
            {
                ByStr = "asc"; ;
            }
            int coun = 0;
            // With a type, the type list holds that type and its children, and the filter covers
            // the type with deletemark=1 plus its children and grandchildren. Without one, the
            // type list holds the top-level types.
            if (!string.IsNullOrEmpty(typeId))
            {
                //查找子类型菜单
                GetTypeChild(html, htmls, typeId);
                strwhere = "and Courseware_CtId IN(SELECT CoursewareType_CtId FROM PRINOVIO_CoursewareType WHERE deletemark=1 AND CoursewareType_CtId='" + typeId + "' or CoursewareType_ParentId='" + typeId + "' or CoursewareType_ParentId in(SELECT CoursewareType_CtId FROM PRINOVIO_CoursewareType  WHERE CoursewareType_ParentId='" + typeId + "'))";
            }
            else
            {
                ADOTKS_CoursewareType ctts = new ADOTKS_CoursewareType();
                IList<PRINOVIO_CoursewareType> ctts1 = ctts.GetAll(" and CoursewareType_ParentId='" + 0 + "'");
                html.Add("typelist", ctts1);
            }
            // NullMoney "1" keeps free courses and "2" keeps paid ones; any other value adds
            // nothing.
            string NullMoney = Request["NullMoney"];//是否免费
            if (!string.IsNullOrEmpty(NullMoney))
            {
                if (NullMoney == "1")
                {
                    strwhere += " and Courseware_Price=0";

                }
                else if (NullMoney == "2")
                {
                    strwhere += " and Courseware_Price>0";
                }
            }
            // MachMoney bands: "1" is up to 100, "2" is above 100 up to 300, "3" is above 300 up
            // to 500 and "4" is above 500. These bands differ from the money bands used in
            // Page_Load.
            string MachMoney = Request["MachMoney"];//价格区间
            if (!string.IsNullOrEmpty(MachMoney))
            {
                switch (MachMoney)
                {
                    case "1":
                        strwhere += " and Courseware_Price<=100";
                        break;
                    case "2":
                        strwhere += " and Courseware_Price>100 and  Courseware_Price<=300";
                        break;
                    case "3":
                        strwhere += " and Courseware_Price>300 and  Courseware_Price<=500";

                        break;
                    case "4":
                        strwhere += " and Courseware_Price>500";

                        break;
                }
            }
            // A keyword assigns rather than appends, so the type and price conditions above are
            // dropped and only the name search remains.
            if (keywork != null && keywork != "")
            {
                strwhere = " and Courseware_CsName like '%" + keywork + "%'";
            }
            // The call uses num as the one-based page and size as the page size; coun is passed by
            // ref and used as the total for the pager.
            IList<PRINOVIO_Courseware> cslist = prinovioCourseware.GetAllNewId(strwhere, num, size, ref coun, orderByStr, ByStr);
            html.Add("cslist", cslist);
            // The pager tag is replaced whether or not any courses came back, so Page_Load's list
            // region sees it only if a second such tag exists.
            if (htmls.ToString().IndexOf("<$Page(") > 0)
            {
                string ss_page = htmls.ToString().Substring(htmls.ToString().IndexOf("<$Page") + 7, htmls.ToString().IndexOf(") Page$>") - htmls.ToString().IndexOf("<$Page") - 7);
                if (cslist != null && cslist.Count > 0)
                {
                    NewPageDown page = new NewPageDown();
                    htmls.Replace("<$Page(" + ss_page + ") Page$>", page.getfanye(size, coun, ss_page));
                }
                else
                {
                    htmls.Replace("<$Page(" + ss_page + ") Page$>", "");
                }
            }
        }
        #endregion
        #region 子类型
        /// <summary>
        /// Adds the type whose id is typeid together with its direct children under "typelist".
        /// NewPRINOVIO5 calls it only after doubling the quotes in the value.
        /// </summary>
        public void GetTypeChild(Templates html, StringBuilder htmls, string typeid)
        {
            ADOTKS_CoursewareType ctts = new ADOTKS_CoursewareType();
            IList<PRINOVIO_CoursewareType> ulist = ctts.GetAll("  and CoursewareType_CtId='" + typeid + "' or  CoursewareType_ParentId='" + typeid + "'");
            html.Add("typelist", ulist);
        }
        #endregion
    }
}
