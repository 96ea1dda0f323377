/*
 * Renders a course catalogue page by loading an HTML template, replacing its placeholder tokens
 * with generated markup, and writing the result straight to the response. Page_Load reads the
 * filters from the request: category, child category, price band, secondary type, sort order,
 * keyword, state and page. It joins them into a key and redirects if Mall_Index.CreateHtml returns
 * a path for that key. Otherwise each template block is filled in turn: newest items, price links,
 * sort links, the paged course list, secondary types, child categories and top-level categories. A
 * block runs only when its token is found past position 0. The StringBuilder html is the shared
 * state every block reads and edits in place, while the templates object collects values that
 * TemplateOver uses in the final render.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using System.Text;
using RM.Common.DotNetUI;
using System.Collections.Generic;
namespace GARMEREL.Web.Mall.Backstage
{
    /// <summary>
    /// Web Forms page whose whole output is produced in Page_Load and written by hand, with no use
    /// of its own markup.
    /// </summary>
    public class Mall_List : System.Web.UI.Page
    {
        protected HtmlForm form1;

        /// <summary>
        /// Blocks run in a fixed order because later blocks use variables set by earlier ones. The
        /// price links built near the top are bolded inside the course list block, and
        /// titTypechild22 set there becomes the label of the child category list.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string requestURL = Request.Url.ToString();

           CalroTra.Dal.Templates templates = new  CalroTra.Dal.Templates();
            // Names the template folder, so the markup is loaded from
            // /Template/{Template}/Backstage/ using this page's file name with "aspx" swapped for
            // "htm".
            string temp = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("Template");
            StringBuilder html = new StringBuilder();
            //课程分类
            string type ="";
            //课程子类
            string typechild = "";
            //价格
            string mon = "";
            //二次课程分类
            string CsType ="";
            //排序
            string orderStyle = "";
            // Each query value is HTML-encoded before it is placed into links, SQL filter text and
            // the cache key.
            type = Server.HtmlEncode(Request.QueryString["typeid"]);
            typechild = Server.HtmlEncode(Request.QueryString["typechildId"]);
            mon = Server.HtmlEncode(Request.QueryString["money"]);
            CsType = Server.HtmlEncode(Request.QueryString["ErCsType"]);
            orderStyle = Server.HtmlEncode(Request.QueryString["order"]);

            // Labels for the three sort options, indexed by the order value. 0 is teaching count,
            // 1 is course name and 2 falls to the default upload-date sort in the switch further
            // down. The ?? "" keeps a missing language key from becoming null inside the
            // concatenated links.
            string[] orderNames = new string[]{
                LanguageHelper.GetKey("Mall_Info_PeiXunCiShu", "") ?? "",
                LanguageHelper.GetKey("Learn_kechengname", "") ?? "",
                LanguageHelper.GetKey("Mall_Info_PeiXunNewCw", "") ?? ""
            };


            // Both defaults are always overwritten by the orderStyle switch, which has a default
            // branch.
            string orderName = "Courseware_CsUploadDate";
            string orderType = "desc";
            // Request[...] searches the query string, form, cookies and server variables. A
            // non-empty state adds the Courseware_State=0 filter and fills every
            // [Courseware_State] placeholder.
            string strWhere1 = Server.HtmlEncode(Request["state"]);
            string strWhere = Server.HtmlEncode(Request["keywork"]);
            string es_strWhere = Server.HtmlEncode(Request["keyName"]);
            string titTypechild = "";
            // A missing page means page 1. A non-numeric page value makes Convert.ToInt32 throw
            // before any output is written.
            int pageIndex = Request["page"] == null ? 1 : Convert.ToInt32(Request["page"]);

            // Fid is used only by the NewList block, which is skipped when Fid is empty.
            string fid = Server.HtmlEncode(Request.QueryString["Fid"]);

            //检查静态文件
            string _html = Mall_Index.CreateHtml(html.ToString(), "BackstageCS", "List" + type + typechild + mon + CsType + orderStyle + strWhere1 + strWhere + es_strWhere + pageIndex);
            // At this point html is still empty, so only the key matters. With typeid "5", no
            // other filters and page 2, the key is "List52". A non-empty return value is treated
            // as a URL and the visitor is redirected to it instead of rendering.
            if (!string.IsNullOrEmpty(_html)) { Response.Redirect(_html); return; }

            //读取文件
            html.Append(templates.HtmlCommon(Server.MapPath("/Template/" + temp + "/Backstage/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), "/Backstage"));
            // Gives the template the current user's id when someone is logged in.
            if (RequestSession.GetSessionUser() != null)
            {
                templates.Add("userid", RequestSession.GetSessionUser().UserId);
            }
            //显示最新课程
            if (html.ToString().IndexOf("<$NewList") > 0 && !string.IsNullOrEmpty(fid))
            {
                // The token has the form <$NewList(count,markup) NewList$>, and 10 is the length
                // of "<$NewList(". For "<$NewList(5,<li>x</li>) NewList$>", html2 is
                // "5,<li>x</li>", length is "5" and thml is "<li>x</li>".
                int idx = html.ToString().IndexOf("<$NewList");
                string html2 = html.ToString().Substring(idx + 10, html.ToString().IndexOf(") NewList$>") - idx - 10);
                Mall_DAL dal = new Mall_DAL();
                string length = "";
                string thml = "";
                // Without a comma, length stays empty and Convert.ToInt32("") in the next call
                // throws, so this token needs a count and a comma.
                if (html2.Split(',').Length > 1)
                {
                    length = html2.Split(',')[0];
                    thml = html2.Substring(html2.IndexOf(",") + 1);
                }

                // The generated markup replaces the whole token. An empty result simply removes
                // the token.
                string div = dal.GetNewlistHTML(Convert.ToInt32(fid), "1", Convert.ToInt32(length), thml, 0, null, null);
                if (string.IsNullOrEmpty(div))
                {
                    html.Replace("<$NewList(" + html2 + ") NewList$>", "");
                }
                else
                {
                    html.Replace("<$NewList(" + html2 + ") NewList$>", div);
                }
            }
            // Fetches courseware for the selected category tree and hands it to the template as
            // "cs", then strips the marker.
            if (html.ToString().IndexOf("<$CssCw") > 0)
            {
                ADOTKS_Courseware cw = new ADOTKS_Courseware();
                int attendid = 12;
                // The filter matches courseware in category type itself, or in any category whose
                // parent is type or one of type's direct children, limited to rows with
                // deletemark=1 as written.
                IList lists = cw.GetAllNewId(attendid, " and (Courseware_CtId in(select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_CtId='" + type + "'  and deletemark=1 )  or Courseware_CtId in ( select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_ParentId  in( select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_CtId in (select CoursewareType_CtId from PRINOVIO_CoursewareType  where CoursewareType_CtId='" + type + "' or CoursewareType_ParentId='" + type + "' and deletemark=1))))");
                templates.Add("cs", lists);
                html.Replace("<$CssCw>", "");
            }

            //价格条件
            string moneys = "";
            string money1 = "";
            string money2 = "";
            string money3 = "";
            string money4 = "";
            // Price links are built only when the page has a <$money $> token. Each link keeps the
            // category, secondary type and sort filters but drops the keyword, state and page.
            if (html.ToString().IndexOf("<$money $>") > 0)
            {
                moneys = "<a href='Mall_List.aspx?typeid=" + type + "&&ErCsType=" + CsType + "&&typechildId=" + typechild + "&&order=" + orderStyle + "'>" + LanguageHelper.GetKey("ExamHistory_List_All", "") + "</a> ";
                // money codes 0 to 3 match the price bands chosen in the course list block: free,
                // 1 to 100, 101 to 500 and above 500.
                money1 = "<a href='Mall_List.aspx?money=0&&typeid=" + type + "&&ErCsType=" + CsType + "&&typechildId=" + typechild + "&&order=" + orderStyle + "'>" + LanguageHelper.GetKey("Mall_AppendShopList_ShopMianF", "") + "</a> ";
                money2 = "<a href='Mall_List.aspx?money=1&&typeid=" + type + "&&ErCsType=" + CsType + "&&typechildId=" + typechild + "&&order=" + orderStyle + "'>1~100</a> ";
                money3 = "<a href='Mall_List.aspx?money=2&&typeid=" + type + "&&ErCsType=" + CsType + "&&typechildId=" + typechild + "&&order=" + orderStyle + "' >101~500</a> ";
                money4 = "<a href='Mall_List.aspx?money=3&&typeid=" + type + "&&ErCsType=" + CsType + "&&typechildId=" + typechild + "&&order=" + orderStyle + "'>500以上</a> ";
            }

            //排序方式
            int idox = html.ToString().IndexOf("<$orderBy");
            // Supports two forms. A bare <$orderBy $> gets built-in links. <$orderBy(markup)
            // orderBy$> repeats the given markup once per sort option, and 10 is the length of
            // "<$orderBy(".
            if (idox > 0)
            {
                string orderbyHTML = "";
                // With the bare form, the closing ") orderBy$>" is not found, so IndexOf gives -1.
                // The Substring length then goes negative and throws. The empty catch leaves
                // orderbyHTML empty, which selects the built-in branch.
                try
                {
                    orderbyHTML = html.ToString().Substring(idox + 10, html.ToString().IndexOf(") orderBy$>") - idox - 10);
                }
                catch { }
                if (string.IsNullOrEmpty(orderbyHTML))
                {
                    string titleStr = "<strong>排序:</strong>";
                    // Loops over the three sort options in orderNames. The active one is shown
                    // bold behind a "#" link, and the others link back with every current filter
                    // except keyword and state.
                    for (int i = 0; i < 3; i++)
                    {
                        if (orderStyle == i.ToString())
                        {
                            titleStr += "<a href=\"#\"><strong>" + orderNames[i] + "</strong></a>  ";
                        }
                        else
                        {
                            titleStr += "<a href=\"/Mall/Mall_List.aspx?order=" + i + "&&typeid=" + type + "&&typechildId=" + typechild + "&&money=" + mon + "&&ErCsType=" + CsType + "\">" + orderNames[i] + "</a>  ";
                        }
                    }
                    // StringBuilder.Replace edits html in place and returns the same instance, so
                    // the assignment does not change the reference.
                    html = html.Replace("<$orderBy $>", titleStr);
                }
                else
                {
                    string titleStr = "";
                    for (int i = 0; i < 3; i++)
                    {
                        if (orderStyle == i.ToString())
                        {
                            // Replacing the snippet with itself as the search text turns the
                            // active option into just its bold label, with no link.
                            titleStr += orderbyHTML.Replace(orderbyHTML, "<strong>" + orderNames[i] + "</strong>");
                        }
                        else
                        {
                            // Placeholders filled in the custom snippet: [ID] is the order value,
                            // [2] type, [3] child category, [4] price code, [5] secondary type,
                            // [orderName] the label and [Courseware_State] the state.
                            titleStr += orderbyHTML.Replace("[ID]", i.ToString()).Replace("[2]", type).Replace("[3]", typechild).Replace("[4]", mon).Replace("[5]", CsType).Replace("[orderName]", orderNames[i]).Replace("[Courseware_State]", strWhere1);
                        }
                    }
                    // The whole token, including its inner markup, is swapped for the concatenated
                    // options.
                    html.Replace("<$orderBy(" + orderbyHTML + ") orderBy$>", titleStr);
                }
            }

            // Maps the order value to a column and direction passed to GetUserCSList. "1" sorts by
            // name ascending, "0" by teaching count descending, and anything else, including "2"
            // or no value, by upload date descending.
            switch (orderStyle)
            {
                case "1":
                    orderName = " Courseware_CsName";
                    orderType = "asc";
                    break;
                case "0":
                    orderName = " Courseware_CsTeachingCount";
                    orderType = "desc";
                    break;
                default:
                    orderName = "  Courseware_CsUploadDate";
                    orderType = "desc";
                    break;
            }

            //课程列表
            int csIdx = html.ToString().IndexOf("<$cslist");
            string html3 = "";
            // Default breadcrumb values: titTypechild is a link to the unfiltered list and
            // titTypechild22 a plain label. Both are replaced when a category is selected, and
            // titTypechild22 is later reused as the first link of the child category list.
            titTypechild = "<a href='/Mall/Mall_List.aspx'>" + LanguageHelper.GetKey("Mall_AppendShopList_AllDetail", "") + "</a>";
            string titTypechild22 = LanguageHelper.GetKey("Mall_AppendShopList_AllDetail", "");

            // The course list block runs only when the template has a <$cslist(...) cslist$>
            // token. The price, type title and TitType tokens are filled only inside it.
            if (csIdx > 0)
            {
                // The token is <$cslist(pageSize[,itemMarkup]) cslist$>, and 9 is the length of
                // "<$cslist(". For "<$cslist(12,<div>[NAME]</div>) cslist$>", length is "12" and
                // thml is "<div>[NAME]</div>". The split happens at the first comma only, so the
                // item markup may itself contain commas.
                string cshtml = html.ToString().Substring(csIdx + 9, html.ToString().IndexOf(") cslist$>") - csIdx - 9);
                string length = "";
                string thml = "";
                if (cshtml.Split(',').Length > 1)
                {
                    length = cshtml.Split(',')[0];
                    thml = cshtml.Substring(cshtml.IndexOf(",") + 1);
                }
                else
                {
                    // With no comma the whole content is the page size, and thml stays empty,
                    // which selects the built-in list item markup.
                    length = cshtml;
                }
                string mark = "";
                // Turns the price code into a SQL condition on courseware_price. It also replaces
                // the matching price link with bold text, so the active band is not clickable. Any
                // other value, including none, allows every price and bolds the "All" link.
                switch (mon)
                {
                    case "0":
                        mark = "between 0 and 0";
                        money1 = "<strong> " + LanguageHelper.GetKey("Mall_AppendShopList_ShopMianF", "") + " </strong>";
                        break;
                    case "1":
                        mark = "between 1 and 100";
                        money2 = "<strong> 1~100 </strong>";
                        break;
                    case "2":
                        mark = "between 101 and 500";
                        money3 = "<strong> 101~500 </strong>";
                        break;
                    case "3":
                        mark = "> 500";
                        money4 = "<strong> 500以上</strong>";
                        break;
                    default:
                        mark = ">= 0";
                        moneys = "<strong>" + LanguageHelper.GetKey("ExamHistory_List_All", "") + "  </strong> ";
                        break;
                }
                // top starts as the page size and is passed by ref. After the query it is used as
                // the total number of matching rows, both for the count token and for the pager.
                int top = int.Parse(length);
                string strWhere2 = "";
                IList<PRINOVIO_Courseware> csList = null;
                // Only one filter source is used, in this order: keyword, then secondary type,
                // then category, then price alone. A keyword search ignores the price band and
                // categories, and it also matches category names when keyName is given.
                if (strWhere != null && strWhere != "")
                {
                    strWhere2 = " and (Courseware_CsName like '%" + strWhere + "%'" + (string.IsNullOrEmpty(es_strWhere) ? "" : " or CoursewareType_CtName like '%" + es_strWhere + "%'") + ")";

                }
                else if (CsType != null && CsType != "")
                {
                    strWhere2 = " and courseware_price " + mark + " and Courseware_ClassTypeTwo='" + CsType + "' ";
                }
                else if (type != "" && type != null)
                {
                    // Matches courseware in category type, in its children, or in its
                    // grandchildren.
                    strWhere2 = " and courseware_price " + mark + " and Courseware_CtId in  (select CoursewareType_CtId from PRINOVIO_CoursewareType  where CoursewareType_Parentid in (select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_CtId='" + type + "') or CoursewareType_CtId='" + type + "' or CoursewareType_CtId in (select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_Parentid in( select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_Parentid='" + type + "') ) )";
                    string typeIds = "";
                    // The title shows the child category when one is selected, otherwise the
                    // category itself.
                    if (string.IsNullOrEmpty(typechild))
                    {
                        typeIds = type;
                    }
                    else
                    {
                        typeIds = typechild;
                    }
                    // When no category row is found, both titles fall back to the "Null" language
                    // text.
                    IList<PRINOVIO_CoursewareType> farte = new ADOTKS_CoursewareType().GetByKey(typeIds);
                    if (farte == null || farte.Count <= 0)
                    {
                        titTypechild = LanguageHelper.GetKey("Null", "") + " ";
                        titTypechild22 = LanguageHelper.GetKey("Null", "") + " ";

                    }
                    else
                    {
                        titTypechild22 = farte[0].CoursewareType_CtName;
                    }
                    IList<PRINOVIO_CoursewareType> fate = new ADOTKS_CoursewareType().GetByKey(type);
                    if (fate == null || fate.Count <= 0)
                    {
                        titTypechild = LanguageHelper.GetKey("Null", "") + " ";
                    }
                    else
                    {
                        // The breadcrumb link shows the parent category's name but points at
                        // typeIds. When a child is selected, that makes it a link to the child
                        // category.
                        titTypechild = "<a href='/Mall/Mall_List.aspx?typeid=" + typeIds + "'>" + fate[0].CoursewareType_CtName + "</a>";
                    }
                    if (typechild != null && typechild != "")
                    {
                        // A selected child category replaces the wider filter above. It narrows
                        // the list to the child and its direct children, still within the price
                        // band.
                        strWhere2 = " and courseware_price " + mark + " and Courseware_CtId in (select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_CtId='" + typechild + "'or CoursewareType_Parentid='" + typechild + "')";
                    }
                }
                else
                {
                    strWhere2 = " and courseware_price " + mark;
                }
                // The state filter is appended after whichever branch was taken, so it also
                // applies to keyword searches.
                if (!string.IsNullOrEmpty(strWhere1))
                {
                    strWhere2 = strWhere2 + " and Courseware_State=0";
                }

                IList<Finance_OrderInfo> Lists = null;

                //课程类型
                if (html.ToString().IndexOf("<$Courseware_Pattern $>") > 0)
                {
                    // A <$Courseware_Pattern $> token in the template restricts the list to the
                    // document pattern value and is then removed from the output.
                    strWhere2 = strWhere2 + " and Courseware_Pattern='文档模式'";
                    html.Replace("<$Courseware_Pattern $>", "");
                }

                // Fetches one page of courseware, using the page number, the page size, the built
                // filter and the sort chosen earlier.
                csList = new ADOTKS_Courseware().GetUserCSList(pageIndex, int.Parse(length), strWhere2, ref top, orderName, orderType);

                // The total count is written even when the page turns out empty.
                html.Replace("<$CoursewareCount $>", top.ToString());



                templates.Add("listcount", top);
                if (RequestSession.GetSessionUser() != null)
                {
                    // A logged-in user's orders are loaded once and used below to mark courses
                    // they already own.
                    Lists = new ADOFinance_OrderInfo().GetOrderInfoByUserID(RequestSession.GetSessionUser().UserId.ToString());
                }
                if (csList != null && csList.Count > 0)
                {
                    foreach (PRINOVIO_Courseware item in csList)
                    {

                        string url1 = "";
                        string url = "";

                        // Picks the learning page from the courseware pattern. The first two
                        // pattern values both open Learn_Fen, the document pattern opens
                        // LearnFiles, the next pattern opens LearnPC, and any other value opens
                        // Learn_Custom. url1 is the opening anchor tag and url the bare path.
                        if (item.Courseware_Pattern == "三分屏模式")
                        {
                            url1 = "<a href='/Training/Learn/Learn_Fen.aspx?key=" + item.Courseware_CsID + "' target=\"_blank\">";
                            url = "/Training/Learn/Learn_Fen.aspx?key=" + item.Courseware_CsID;
                        }
                        else if (item.Courseware_Pattern == "三屏分模式")
                        {
                            url1 = "<a href='/Training/Learn/Learn_Fen.aspx?key=" + item.Courseware_CsID + "' target=\"_blank\">";
                            url = "/Training/Learn/Learn_Fen.aspx?key=" + item.Courseware_CsID;
                        }
                        else if (item.Courseware_Pattern == "文档模式")
                        {
                            url1 = "<a href='/Training/Learn/LearnFiles.aspx?key=" + item.Courseware_CsID + "' target=\"_blank\">";
                            url = "/Training/Learn/LearnFiles.aspx?key=" + item.Courseware_CsID;
                        }
                        else if (item.Courseware_Pattern == "大屏模式")
                        {
                            url1 = "<a href='/Training/Learn/LearnPC.aspx?key=" + item.Courseware_CsID + "'  target=\"_blank\">";
                            url = "/Training/Learn/LearnPC.aspx?key=" + item.Courseware_CsID;
                        }
                        else
                        {
                            url1 = "<a href='/Training/Learn/Learn_Custom.aspx?key=" + item.Courseware_CsID + "'  target=\"_blank\">";
                            url = "/Training/Learn/Learn_Custom.aspx?key=" + item.Courseware_CsID;
                        }

                        // Changes the item in place, so a 200-character description becomes its
                        // first 130 characters plus "...", and that shortened text is what [Dis]
                        // receives.
                        if (item.Courseware_CsDiscription != null && item.Courseware_CsDiscription.Length > 130)
                        {
                            item.Courseware_CsDiscription = item.Courseware_CsDiscription.Substring(0, 130) + "...";
                        }

                        string hdd = "";
                        if (!string.IsNullOrEmpty(item.Courseware_CsDiscription))
                        {
                            hdd = item.Courseware_CsDiscription;
                            if (hdd.Length > 23)
                            {
                                hdd = item.Courseware_CsDiscription.Substring(0, 20) + "..";
                            }
                        }
                        // A non-empty thml means the template supplied its own item markup with
                        // bracket placeholders. Otherwise the built-in list item is used.
                        if (thml != "")
                        {
                            if (Lists != null)
                            {
                                // A course counts as bought when the user has an order with this
                                // course as Product_ID whose end time is now or later. Only this
                                // branch fills [Buy] with the purchased label and substitutes
                                // [STYLE].
                                if (Lists.Where(p => p.Product_ID == item.Courseware_CsID && p.Order_EndTime >= DateTime.Now).Count() > 0)
                                {
                                    html3 += thml.Replace("[Href]", url1).Replace("[ID]", item.Courseware_CsID).Replace("[NAME]", item.Courseware_CsName).Replace("[$]", item.Courseware_Price + " " + item.Courseware_Unit).Replace("[Teacher]", item.Courseware_CsTeacher).Replace("[Buy]", LanguageHelper.GetKey("Mall_Info_PeiXunYixuan", "") ?? "").Replace("[Url]", item.Courseware_Url).Replace("[Dis]", item.Courseware_CsDiscription).Replace("[Fen]", Convert.ToString(item.Courseware_Xuefen)).Replace("[STYLE]", "class=\"ListBuy\"").Replace("[Money]", item.Courseware_Price + "").Replace("[Count]", item.Courseware_CsTeachingCount + "").Replace("[Courseware_OldPrice]", item.Courseware_OldPrice + "").Replace("[movieurl]", url).Replace("[TYPE]", item.CoursewareType_CtName).Replace("[Date]", item.Courseware_CsUploadDate.ToShortDateString()).Replace("[Courseware_CsInteractCount]", item.Courseware_CsInteractCount.ToString());
                                }
                                else
                                {
                                    // Same substitutions for a logged-in user who has not bought
                                    // the course, with [Buy] emptied.
                                    html3 += thml.Replace("[Href]", url1).Replace("[ID]", item.Courseware_CsID).Replace("[NAME]", item.Courseware_CsName).Replace("[$]", item.Courseware_Price + " " + item.Courseware_Unit).Replace("[Teacher]", item.Courseware_CsTeacher).Replace("[Buy]", "").Replace("[Url]", item.Courseware_Url).Replace("[Dis]", item.Courseware_CsDiscription).Replace("[Fen]", Convert.ToString(item.Courseware_Xuefen)).Replace("[Money]", item.Courseware_Price + "").Replace("[Count]", item.Courseware_CsTeachingCount + "").Replace("[Courseware_OldPrice]", item.Courseware_OldPrice + "").Replace("[movieurl]", url).Replace("[TYPE]", item.CoursewareType_CtName).Replace("[Date]", item.Courseware_CsUploadDate.ToShortDateString()).Replace("[Courseware_CsInteractCount]", item.Courseware_CsInteractCount.ToString());
                                }
                            }
                            else
                            {
                                // Same substitutions for anonymous visitors, with [Buy] emptied.
                                html3 += thml.Replace("[Href]", url1).Replace("[ID]", item.Courseware_CsID).Replace("[NAME]", item.Courseware_CsName).Replace("[$]", item.Courseware_Price + " " + item.Courseware_Unit).Replace("[Teacher]", item.Courseware_CsTeacher).Replace("[Buy]", "").Replace("[Url]", item.Courseware_Url).Replace("[Dis]", item.Courseware_CsDiscription).Replace("[Fen]", Convert.ToString(item.Courseware_Xuefen)).Replace("[Money]", item.Courseware_Price + "").Replace("[Count]", item.Courseware_CsTeachingCount + "").Replace("[Courseware_OldPrice]", item.Courseware_OldPrice + "").Replace("[movieurl]", url).Replace("[TYPE]", item.CoursewareType_CtName).Replace("[Date]", item.Courseware_CsUploadDate.ToShortDateString()).Replace("[Courseware_CsInteractCount]", item.Courseware_CsInteractCount.ToString());
                            }
                        }
                        else
                        {
                            // Built-in item: a link to Mall_Info wrapping a 196 by 148 image from
                            // the courseware image handler, the name, and the price with its unit.
                            html3 += "<li>" +
                                "<a href='/Mall/Mall_Info.aspx?id=" + item.Courseware_CsID + "' target='_blank'>" +
                                "<img src='/Training/Courseware/Courseware_Image.ashx?id=" + item.Courseware_CsID + "'  alt='" + item.Courseware_CsName + "' width='196' height='148' />" +
                                "<br />" + item.Courseware_CsName + "<br />" +
                                "<strong>" + item.Courseware_Price + " " + item.Courseware_Unit + "</strong>" +
                                "</a>" +
                                "</li>";
                        }
                    }
                    // Closes the list and wrapper elements around the token, so the template is
                    // expected to open them before <$cslist.
                    html3 += "    </ul></div></div><div class='clear'></div>";
                    // With a <$Page(arg) Page$> token, NewPageDown renders the pager in that
                    // token's place, and 7 is the length of "<$Page(". Without it, PageDown output
                    // is appended to the list markup instead.
                    if (html.ToString().IndexOf("<$Page(") > 0)
                    {

                        string attendid = html.ToString().Substring(html.ToString().IndexOf("<$Page") + 7, html.ToString().IndexOf(") Page$>") - html.ToString().IndexOf("<$Page") - 7);
                        if (csList != null && csList.Count > 0)
                        {
                            NewPageDown tt1 = new NewPageDown();

                            html.Replace("<$Page(" + attendid + ") Page$>", tt1.getfanye(int.Parse(length), top, attendid));
                        }
                        else
                        {
                            html.Replace("<$Page(" + attendid + ") Page$>", "");
                        }
                    }
                    else
                    {
                        PageDown tt = new PageDown();
                        html3 += tt.getfanye(int.Parse(length), top);
                    }

                    // The whole cslist token, including its inner markup, is replaced by the
                    // rendered items and pager.
                    html.Replace("<$cslist(" + cshtml + ") cslist$>", html3);
                }
                else
                {
                    // An empty result shows the no-data image with the same closing tags, and the
                    // page token is removed.
                    html3 = "<img src='/Template/default/Images/nodata.gif'></ul></div></div><div class='clear'></div>";
                    html.Replace("<$cslist(" + cshtml + ") cslist$>", html3);
                    if (html.ToString().IndexOf("<$Page(") > 0)
                    {

                        string attendid = html.ToString().Substring(html.ToString().IndexOf("<$Page") + 7, html.ToString().IndexOf(") Page$>") - html.ToString().IndexOf("<$Page") - 7);

                        html.Replace("<$Page(" + attendid + ") Page$>", "");

                    }

                }

                // The bold or linked price options are joined in a fixed order: All, free, then
                // the three bands.
                html.Replace("<$money $>", moneys + money1 + money2 + money3 + money4);
                html.Replace("<$typetitle $>", titTypechild22);
                html.Replace("<$TitType $>", titTypechild);
            }
            // Secondary type links come from the pipe-separated ErCsType app setting. With "A|B"
            // and ErCsType=B, the output is an "All" link, a link for A and bold B. Each link
            // carries only ErCsType, so it drops every other filter.
            if (html.ToString().IndexOf("<$ErCsType $>") > 0)
            {
                // The setting must exist, since Split is called on the value directly.
                string cttype = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("ErCsType");
                string[] Ercstypes = cttype.Split('|');
                string ercslist = "";
                if (Ercstypes != null)
                {
                    // "All" is a link that clears the filter only while a secondary type is
                    // selected. Otherwise it is shown bold.
                    if (CsType != null && CsType != "")
                    {
                        ercslist = ercslist + "<a href=\"Mall_List.aspx?ErCsType=\">" + LanguageHelper.GetKey("ExamHistory_List_All", "") + "</a> ";
                    }
                    else
                    {
                        ercslist = ercslist + "<strong>" + LanguageHelper.GetKey("ExamHistory_List_All", "") + "</a></strong> ";
                    }
                    for (int i = 0; i < Ercstypes.Count(); i++)
                    {
                        if (CsType == Ercstypes[i])
                        {
                            ercslist = ercslist + "<strong>" + Ercstypes[i] + "</strong> ";
                        }
                        else
                        {
                            ercslist = ercslist + "<a href=\"Mall_List.aspx?ErCsType=" + Ercstypes[i] + "\">" + Ercstypes[i] + "</a> ";
                        }
                    }
                }
                else
                {
                    ercslist = LanguageHelper.GetKey("Null", "") ?? "";
                }
                html = html.Replace("<$ErCsType $>", ercslist);
            }
            IList<PRINOVIO_CoursewareType> Type = null;
            // Loads the direct children of the selected category, hands them to the template as
            // "TypeChile" and reuses them in the child list below.
            if (type != "" && type != null)
            {
                Type = new ADOTKS_CoursewareType().GetByParentId(type);
                templates.Add("TypeChile", Type);
            }
            //课程类型
            int TypeTemplate = html.ToString().IndexOf("<$CoursewareTypeChildList");
            // The child list starts with a link to the selected category, labelled with the title
            // set in the course list block.
            string oneTypelist = "<a href=\"/Mall/Mall_List.aspx?typeid=" + type + "\">" + titTypechild22 + " </a>";
            if (TypeTemplate > 0)
            {
                string cshtml = "";
                try
                {
                    // 26 is the length of "<$CoursewareTypeChildList(". As with orderBy, the bare
                    // token makes Substring throw, and the empty catch leaves cshtml empty.
                    cshtml = html.ToString().Substring(TypeTemplate + 26, html.ToString().IndexOf(") CoursewareTypeChildList$>") - TypeTemplate - 26);
                }
                catch { }
                if (type != "" && type != null)
                {
                    if (Type != null)
                    {
                        if (string.IsNullOrEmpty(cshtml))
                        {
                            foreach (var item in Type)
                            {
                                PRINOVIO_CoursewareType cslist = item;
                                {
                                    // The active child is found with Contains on the typechild
                                    // string, so it is a substring match. With typechild "12", the
                                    // children with ids "1", "2" and "12" would all be shown bold.
                                    if (typechild != null && typechild.Contains(cslist.CoursewareType_CtId))
                                    {
                                        oneTypelist += "<a href=\"#\"> <strong> " + cslist.CoursewareType_CtName + " </strong></a> ";
                                    }
                                    else
                                    {
                                        oneTypelist += " <a href='/Mall/Mall_List.aspx?typechildId=" + cslist.CoursewareType_CtId + " &&typeid=" + cslist.CoursewareType_ParentId + "'/>" + cslist.CoursewareType_CtName + "</a> ";
                                    }
                                }
                            }
                            oneTypelist += "<br/>";
                        }
                        else
                        {
                            // Custom markup replaces the default leading link entirely. The active
                            // child becomes bold text, and the others get [Courseware_State],
                            // [TypeChildId], [Type] and [TypeName] filled.
                            oneTypelist = "";
                            foreach (var item in Type)
                            {
                                PRINOVIO_CoursewareType cslist = item;
                                if (cslist.CoursewareType_CtId == typechild)
                                {
                                    oneTypelist += cshtml.Replace(cshtml, "<strong> " + cslist.CoursewareType_CtName + " </strong>");

                                }
                                else
                                {
                                    oneTypelist += cshtml.Replace("[Courseware_State]", strWhere1).Replace("[TypeChildId]", cslist.CoursewareType_CtId).Replace("[Type]", cslist.CoursewareType_ParentId).Replace("[TypeName]", cslist.CoursewareType_CtName);
                                }
                            }
                            // Replaces the full custom token. The bare-token replace after this
                            // branch then finds nothing to change.
                            html.Replace("<$CoursewareTypeChildList(" + cshtml + ") CoursewareTypeChildList$>", oneTypelist);
                        }
                    }
                }
                else
                {
                    // With no category selected, a page that also shows the top-level list gets an
                    // empty child list. Otherwise a bold "All" plus links to every top-level
                    // category, those with parent "0", is shown here.
                    if (html.ToString().IndexOf("<$CoursewareTypeList") > 0)
                    {
                        oneTypelist = "";
                        html.Replace("<$CoursewareTypeChildList $>", oneTypelist);
                        html.Replace("<$CoursewareTypeChildList(" + cshtml + ") CoursewareTypeChildList$>", oneTypelist);
                    }
                    else
                    {

                        oneTypelist = "<a><strong>" + LanguageHelper.GetKey("ExamHistory_List_All", "") + "</strong></a> ";
                        IList<PRINOVIO_CoursewareType> allType = new ADOTKS_CoursewareType().GetByParentId("0");
                        if (allType != null)
                        {
                            foreach (var item in allType)
                            {
                                PRINOVIO_CoursewareType cslist = item;
                                oneTypelist += " <a href='/Mall/Mall_List.aspx?typeid=" + cslist.CoursewareType_CtId + "'/>" + cslist.CoursewareType_CtName + "</a> ";
                            }
                        }
                    }
                }
                // Fills the bare token. It is a no-op when the custom form was used.
                html.Replace("<$CoursewareTypeChildList $>", oneTypelist);
            }
            int TypeList = html.ToString().IndexOf("<$CoursewareTypeList");
            // 21 is the length of "<$CoursewareTypeList(". A bare token again leaves cshtml empty
            // through the caught exception.
            if (TypeList > 0)
            {
                string cshtml = "";
                try
                {
                    cshtml = html.ToString().Substring(TypeList + 21, html.ToString().IndexOf(") CoursewareTypeList$>") - TypeList - 21);
                }
                catch { }
                // Top-level categories are those whose parent id is "0".
                IList<PRINOVIO_CoursewareType> allType = new ADOTKS_CoursewareType().GetByParentId("0");
                string onelist = "";
                if (allType != null)
                {
                    if (string.IsNullOrEmpty(cshtml))
                    {
                        foreach (var item in allType)
                        {
                            PRINOVIO_CoursewareType cslist = item;
                            // The selected category is bold without a link. Every other category
                            // links with only its typeid, which clears child, price, sort and
                            // keyword filters.
                            if (type == cslist.CoursewareType_CtId)
                            {
                                onelist += " <a> <strong> " + cslist.CoursewareType_CtName + " </strong></a> ";
                            }
                            else
                            {
                                onelist += " <a href='/Mall/Mall_List.aspx?typeid=" + cslist.CoursewareType_CtId + "'/>" + cslist.CoursewareType_CtName + "</a> ";
                            }
                        }
                    }
                    else
                    {
                        foreach (var item in allType)
                        {
                            PRINOVIO_CoursewareType cslist = item;
                            if (type == cslist.CoursewareType_CtId)
                            {
                                // Replacing the snippet with itself as the search text leaves only
                                // the bold name for the active category.
                                onelist += cshtml.Replace(cshtml, "<strong>" + cslist.CoursewareType_CtName + " </strong>");

                            }
                            else
                            {
                                // Custom snippet placeholders: [Courseware_State], [TypeName] and
                                // [typeid].
                                onelist += cshtml.Replace("[Courseware_State]", strWhere1).Replace("[TypeName]", cslist.CoursewareType_CtName).Replace("[typeid]", cslist.CoursewareType_CtId);
                            }
                        }
                    }
                }
                else
                {
                    // When no category list comes back, the token shows the "Null" language text
                    // in bold.
                    onelist = onelist + "<strong> " + LanguageHelper.GetKey("Null", "") + "</strong>";
                }
                // The replace uses whichever token form was found, bare when no inner markup was
                // extracted.
                if (string.IsNullOrEmpty(cshtml))
                {
                    html.Replace("<$CoursewareTypeList $>", onelist);
                }
                else
                {
                    html.Replace("<$CoursewareTypeList(" + cshtml + ") CoursewareTypeList$>", onelist);
                }
            }


            // Values and data access objects added here are made available to the template when
            // TemplateOver renders it.
            string pressTemplatetUrl = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("DistributedUrl");

            templates.Add("DistributedUrl", pressTemplatetUrl);

            templates.Add("ADOTKS_Credit", new ADOTKS_Credit());
            templates.Add("ADOTKS_CustomGroup", new ADOTKS_CustomGroup());
            templates.Add("DataType", new ADOTKS_CoursewareType().GetAll());


            // Renders the final page from the filled markup and every value added to templates.
            string href = templates.TemplateOver(html.ToString());
            // Only output rendered without a session user is passed to CreateHtml, using the same
            // key built before rendering. Any later request with matching filters that gets a
            // non-empty path back is redirected at the top of Page_Load.
            if (RequestSession.GetSessionUser() == null)
                Mall_Index.CreateHtml(href.ToString(), "BackstageCS", "List" + type + typechild + mon + CsType + orderStyle + strWhere1 + strWhere + es_strWhere + pageIndex);
            Response.Write(href);
            // Ends the response right after the rendered template, so nothing from the page's own
            // markup follows it.
            Response.End();
        }
    }
}
