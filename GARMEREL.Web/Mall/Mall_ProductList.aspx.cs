/*
 * Renders the mall product list page: it loads an HTML template chosen by the Template app setting
 * and the request's file name, fills its <$...$> tags from query-string filters, and writes the
 * result straight to the response. Page_Load first sets the keyName field and then calls
 * NewPRINOVIO5, which queries one page of products, adds it and a type list to the Templates
 * object, and may already replace the <$Page(...) Page$> tag. When status is not "1", Page_Load
 * then builds its own SQL filter and sort. It renders the <$cslist(...) cslist$> block row by row
 * and replaces the price, sort and category-navigation tags in a fixed order. Finally
 * Templates.TemplateOver renders the remaining template data, the output is passed to
 * Mall_Index.CreateHtml under a name built from the filters, and the response is ended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Mall
{
    /// <summary>
    /// Code-behind page whose Page_Load writes the whole response itself and then ends it.
    /// </summary>
    public class Mall_ProductList : System.Web.UI.Page
    {
        /// <summary>
        /// Search text taken from the keyName query value. Page_Load sets it before calling
        /// NewPRINOVIO5, because both methods add a LIKE filter on AppendProduct_Name from it.
        /// </summary>
        string keyName=string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            string coursewarel = Request.Url.ToString();
            // Default heading for <$typetitle $>. It is replaced by the selected type's name only
            // when typeid is given and ErCsType is empty.
            string Name = LanguageHelper.GetKey("Mall_AppendShopList_AllDetail", "");
            // Request[...] looks in the query string and then in the other request collections. A
            // missing value means page 1, and Convert.ToInt32 throws on a non-numeric one.
            int Page_Index = Request["page"] == null ? 1 : Convert.ToInt32(Request["page"]);



            string Status = Request.QueryString["status"];

            string Type = Request.QueryString["typeid"];
            string TypeChild = Request.QueryString["typechildId"];
            string TypeChild2 = Request.QueryString["typechildId2"];
            string Money = Request.QueryString["money"];
            string ErCsType = Request.QueryString["ErCsType"];
            string order = Request.QueryString["order"];
            // Localized sort labels split on '|'. A label's position is the order value its link
            // sends, so label 0 pairs with case "0" of the order switch below.
            string[] orders = LanguageHelper.GetKey("Mall_Productlistshaixuan", "").Split('|');
            // Default sort when order is missing or outside 0 to 5: newest
            // AppendProduct_CreateDate first.
            string sortField = "AppendProduct_CreateDate", sort = "desc";
            string Courseteacher = Request.QueryString["Teacher"];
            keyName = Request.QueryString["keyName"];
           
            CalroTra.Dal.Templates html = new CalroTra.Dal.Templates();
            string TemplateName = ConfigHelper.GetAppSettings("Template");
            StringBuilder htmls = new StringBuilder();
            string result = htmls.ToString();
            // Called with an empty string before the template is loaded, using the same name
            // argument as the final call at the end of Page_Load. The filter values are joined
            // with no separator: typeid=3, order=1 and page 2 give "ProductList312".
            string uname = Mall_Index.CreateHtml(result, "Pro", "ProductList" + Type + TypeChild + TypeChild2 + ErCsType + order + Money + Page_Index + keyName);
            // The template file comes from the last URL path segment with "aspx" replaced by
            // "htm". A request for /Mall/Mall_ProductList.aspx?page=2 loads /Template/<Template
            // setting>/Mall_ProductList.htm, because Segments leaves out the query string.
            htmls.Append(html.HtmlCommon(Server.MapPath("/Template/" + TemplateName + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm") + ""), ""));
            // Runs before the status check, so its cslist and typelist data is added for every
            // status. It also replaces any <$Page(...) Page$> tag before the cslist block below
            // looks for one.
            NewPRINOVIO5(html, htmls);
            // Status "1" skips all tag filling here and only adds a data-access object under
            // "list". Any other value, including none, renders the filtered list and the
            // navigation.
            if (Status != "1")
            {
                string all = "";
                string dd = "";
                string df = "";
                string df1 = "";
                string df2 = "";
                string df3 = "";
                string df4 = "";
                string df5 = "";
                string df6 = "";
                string allLi = "";

                // The price links come in two shapes: plain anchors for <$money $> and <li> items
                // for <$moneyby $>. IndexOf > 0 means a tag at position 0 of the template counts
                // as absent. The links carry typeid, ErCsType, typechildId and order but not
                // keyName, Teacher, typechildId2 or page, so following one drops those filters.
                if (htmls.ToString().IndexOf("<$money $>") > 0)
                {
                    // Query values pass through AttrEncode before going into the single-quoted
                    // href. A null value becomes an empty parameter, e.g. "typeid=&&ErCsType=".
                    all = "<a href='/Mall/Mall_ProductList.aspx?typeid=" + AttrEncode(Type) + "&&ErCsType=" + AttrEncode(ErCsType) + "&&typechildId=" + AttrEncode(TypeChild) + "&&order=" + AttrEncode(order) + "'>" + LanguageHelper.GetKey("ExamHistory_List_All", "") + "</a> ";
                    df = "<a href='/Mall/Mall_ProductList.aspx?money=0&&typeid=" + AttrEncode(Type) + "&&ErCsType=" + AttrEncode(ErCsType) + "&&typechildId=" + AttrEncode(TypeChild) + "&&order=" + AttrEncode(order) + "'>" + LanguageHelper.GetKey("Mall_AppendShopList_ShopMianF", "") + "</a> ";
                    df1 = "<a href='/Mall/Mall_ProductList.aspx?money=1&&typeid=" + AttrEncode(Type) + "&&ErCsType=" + AttrEncode(ErCsType) + "&&typechildId=" + AttrEncode(TypeChild) + "&&order=" + AttrEncode(order) + "'>1~100</a> ";
                    df2 = "<a href='/Mall/Mall_ProductList.aspx?money=2&&typeid=" + AttrEncode(Type) + "&&ErCsType=" + AttrEncode(ErCsType) + "&&typechildId=" + AttrEncode(TypeChild) + "&&order=" + AttrEncode(order) + "' >101~500</a> ";
                    df3 = "<a href='/Mall/Mall_ProductList.aspx?money=3&&typeid=" + AttrEncode(Type) + "&&ErCsType=" + AttrEncode(ErCsType) + "&&typechildId=" + AttrEncode(TypeChild) + "&&order=" + AttrEncode(order) + "'>500以上</a> ";
                }

                if (htmls.ToString().IndexOf("<$moneyby $>") > 0)
                {
                    allLi = "<li class=\"current\"><a href='/Mall/Mall_ProductList.aspx?typeid=" + AttrEncode(Type) + "&&ErCsType=" + AttrEncode(ErCsType) + "&&typechildId=" + AttrEncode(TypeChild) + "&&order=" + AttrEncode(order) + "'>" + LanguageHelper.GetKey("ExamHistory_List_All", "") + "</a> </li>";
                    dd = "<li><a href='/Mall/Mall_ProductList.aspx?money=0&&typeid=" + AttrEncode(Type) + "&&ErCsType=" + AttrEncode(ErCsType) + "&&typechildId=" + AttrEncode(TypeChild) + "&&order=" + AttrEncode(order) + "'>" + LanguageHelper.GetKey("Mall_AppendShopList_ShopMianF", "") + "</a></li> ";
                    df4 = "<li><a href='/Mall/Mall_ProductList.aspx?money=1&&typeid=" + AttrEncode(Type) + "&&ErCsType=" + AttrEncode(ErCsType) + "&&typechildId=" + AttrEncode(TypeChild) + "&&order=" + AttrEncode(order) + "'>1~100</a></li> ";
                    df5 = "<li><a href='/Mall/Mall_ProductList.aspx?money=2&&typeid=" + AttrEncode(Type) + "&&ErCsType=" + AttrEncode(ErCsType) + "&&typechildId=" + AttrEncode(TypeChild) + "&&order=" + AttrEncode(order) + "' >101~500</a></li> ";
                    df6 = "<li><a href='/Mall/Mall_ProductList.aspx?money=3&&typeid=" + AttrEncode(Type) + "&&ErCsType=" + AttrEncode(ErCsType) + "&&typechildId=" + AttrEncode(TypeChild) + "&&order=" + AttrEncode(order) + "'>500以上</a></li> ";
                }


                // The list tag has the form <$cslist(size,item markup) cslist$>, where size is the
                // page size and the item markup is repeated once per product.
                int tag = htmls.ToString().IndexOf("<$cslist");
                string cslistHtml = "";
                if (tag > 0)
                {
                    // 9 is the length of "<$cslist(". For <$cslist(12,<li>[NAME]</li>) cslist$>,
                    // Content is "12,<li>[NAME]</li>". Content is reused later to rebuild the
                    // exact tag text for Replace.
                    String Content = htmls.ToString().Substring(tag + 9, htmls.ToString().IndexOf(") cslist$>") - tag - 9);
                   
                    String pagesize = "";
                    String temp = "";
                    // pagesize is the text before the first comma and temp is all the text after
                    // it, so the item markup may itself contain commas. With no comma, temp stays
                    // empty and no rows are produced.
                    if (Content.Split(',').Length > 1)
                    {
                        pagesize = Content.Split(',')[0];
                        temp = Content.Substring(Content.IndexOf(",") + 1);
                    }
                    else //取当前页面模板设置的数量
                    {
                        pagesize = Content;
                    }
                    string SearchMoneyEnd = "";
                    // Maps money to an SQL price condition and swaps the matching link, in both
                    // shapes, for an unlinked current entry. For example, money=2 gives "between
                    // 101 and 500" and marks 101~500, while a missing or unknown value gives ">=
                    // 0" and marks All.
                    switch (Money)
                    {
                        case "0": SearchMoneyEnd = "between 0 and 0"; df = "<a href=\"#\"><strong> " + LanguageHelper.GetKey("Mall_AppendShopList_ShopMianF", "") + " </strong>"; dd = "<li class=\"current\"><a href=\"#\">" + LanguageHelper.GetKey("Mall_AppendShopList_ShopMianF", "") + " </a></li>"; break;
                        case "1": SearchMoneyEnd = "between 1 and 100"; df1 = "<a href=\"#\"><strong> 1~100 </strong>"; df4 = "<li class=\"current\"><a href=\"#\"> 1~100 </a></li>"; break;
                        case "2": SearchMoneyEnd = "between 101 and 500"; df2 = "<a href=\"#\"><strong> 101~500 </strong>"; df5 = "<li class=\"current\"><a href=\"#\"> 101~500</li>"; break;
                        case "3": SearchMoneyEnd = "> 500"; df3 = "<a href=\"#\"><strong> 500以上</strong>"; df6 = "<li class=\"current\"><a href=\"#\"> 500以上</a></li>"; break;
                        default: SearchMoneyEnd = ">= 0"; all = "<a href=\"#\"><strong> " + LanguageHelper.GetKey("ExamHistory_List_All", "") + " </strong> "; allLi = "<li class=\"current\"><a href=\"#\">" + LanguageHelper.GetKey("ExamHistory_List_All", "") + "</a></li>"; break;


                    }
                    // Picks the sort column and direction from order. For example, order=1 sorts
                    // by AppendProduct_Name ascending, and any value outside 0 to 5 keeps the
                    // CreateDate default.
                    switch (order)
                    {
                        case "0": sortField = " AppendProduct_GlanceCount"; sort = " desc"; break;//访问量
                        case "1": sortField = " AppendProduct_Name"; sort = " asc"; break; //名称
                        case "2": sortField = "  AppendProduct_UPDate"; sort = " desc"; break;  // 时间
                        case "3": sortField = "  AppendProduct_Dispatching"; sort = " desc"; break; // 发货
                        case "4": sortField = "  AppendProduct_Recommended"; sort = " desc"; break; // 推荐排序
                        case "5": sortField = "  AppendProduct_BuyCount"; sort = " desc"; break; // 购买排序
                        default: break;
                    }
                    // int.Parse throws if the size before the comma is not a whole number. count
                    // starts at the page size, is passed by ref to GetAppendPageList, and is then
                    // used as the total row count for listcount and the pager.
                    int count = int.Parse(pagesize);
                    string SearchTerm = "";
                    IList<Base_AppendProduct> tte = null;
                    // Filters are chosen by priority. ErCsType, together with the price band, wins
                    // over typeid, and typechildId is used only when ErCsType is empty. Every
                    // branch includes the price condition, and values are quoted through SqlSafe,
                    // which doubles single quotes.
                    if (ErCsType != null && ErCsType != "")
                    {
                        SearchTerm += " and AppendProduct_Price " + SearchMoneyEnd + " and AppendProduct_Specialty='" + SqlSafe(ErCsType) + "' ";
                    }
                    else if (Type != "" && Type != null)
                    {
                        // Matches products whose type is typeid itself, a direct child of it, or a
                        // child of one of those children: three levels of the
                        // PRINOVIO_CoursewareType tree.
                        SearchTerm += " and AppendProduct_Price " + SearchMoneyEnd + " and (AppendProduct_Type in  (select CoursewareType_CtId from PRINOVIO_CoursewareType  where CoursewareType_Parentid ='" + SqlSafe(Type) + "') or AppendProduct_Type='" + SqlSafe(Type) + "'  or AppendProduct_Type in (select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_Parentid in( select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_Parentid='" + SqlSafe(Type) + "') )) ";
                        // Looks up typeid's own record so its name can serve as the page title. A
                        // null result falls back to the localized "Null" text.
                        IList<PRINOVIO_CoursewareType> lstType = new ADOTKS_CoursewareType().GetByKey(Type);


                        if (lstType == null)
                        {
                            Name = LanguageHelper.GetKey("Null", "") ?? "";
                        }
                        else
                        {
                            Name =lstType[0].CoursewareType_CtName ;
                        }
                        // A child selection replaces the three-level condition (the assignment is
                        // =, not +=). It narrows to typechildId2 when given, otherwise to
                        // typechildId, in both cases plus that type's direct children. The price
                        // condition is rebuilt because the assignment drops it.
                        if (TypeChild != null && TypeChild != "")
                        {
                            if (TypeChild2 != null && TypeChild2 != "")
                            {
                                SearchTerm = " and AppendProduct_Price " + SearchMoneyEnd + " and AppendProduct_Type in (select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_CtId='" + SqlSafe(TypeChild2) + "' or CoursewareType_Parentid='" + SqlSafe(TypeChild2) + "')";
                            }
                            else
                            {
                                SearchTerm = " and AppendProduct_Price " + SearchMoneyEnd + " and AppendProduct_Type in (select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_CtId='" + SqlSafe(TypeChild) + "' or CoursewareType_Parentid='" + SqlSafe(TypeChild) + "')";
                            }
                            
                        }
                    }
                    else if (Type == null || Type == "")
                    {
                        // Without typeid, typechildId2 or typechildId still narrow the list the
                        // same way. With none of them, only the price band applies.
                        if (TypeChild != null && TypeChild != "")
                        {
                            if (TypeChild2 != null && TypeChild2 != "")
                            {
                                SearchTerm += " and AppendProduct_Price " + SearchMoneyEnd + " and AppendProduct_Type in (select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_CtId='" + SqlSafe(TypeChild2) + "' or CoursewareType_Parentid='" + SqlSafe(TypeChild2) + "')";
                            }
                            else
                            {
                                SearchTerm += " and AppendProduct_Price " + SearchMoneyEnd + " and AppendProduct_Type in (select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_CtId='" + SqlSafe(TypeChild) + "' or CoursewareType_Parentid='" + SqlSafe(TypeChild) + "')";
                            }

                        }
                        else
                        {
                            SearchTerm += " and AppendProduct_Price " + SearchMoneyEnd;
                        }
                    }
                    // The name and teacher searches are appended after the branches, so they
                    // combine with any filter above. The % on both sides turns each into a
                    // contains-match.
                    if (!string.IsNullOrEmpty(keyName)) {
                        SearchTerm += " and AppendProduct_Name like '%" + SqlSafe(keyName) + "%' ";
                    }
                    if (!string.IsNullOrEmpty(Courseteacher)) { 
                        SearchTerm +="  and AppendProduct_TeacherName like '%"+ SqlSafe(Courseteacher)+"%'";
                    }
                    // Fetches one page of products. The sort field and direction from the order
                    // switch are passed separately from the WHERE fragment.
                    tte = new CalroTra.Dal.ADOBase_AppendProduct().GetAppendPageList(Page_Index, int.Parse(pagesize), SearchTerm, ref count, sortField, sort);

                    // listcount is added to the template data even when no rows come back.
                    html.Add("listcount", count);
                    if (tte != null && tte.Count > 0)
                    {
                        foreach (Base_AppendProduct item in tte)
                        {
                            // Names longer than 22 characters are cut to 22 characters plus "...",
                            // so a 30-character name shows its first 22. This changes the item
                            // objects themselves.
                            if (item.AppendProduct_Name.Length > 22)
                            {
                                item.AppendProduct_Name = item.AppendProduct_Name.Substring(0, 22) + "...";
                            }
                            if (temp != "")
                            {
                                // Each row is the item markup with its placeholders filled. [$]
                                // gets the price and unit joined by a space, [Money] gets the
                                // price alone, and [Dis] gets the description.
                                cslistHtml += temp.Replace("[ID]", item.AppendProduct_ID).Replace("[path]", item.AppendProduct_Photo).Replace("[NAME]", item.AppendProduct_Name).Replace("[$]",item.AppendProduct_Price+" "+item.AppendProduct_Unit).Replace("[Dis]", item.AppendProduct_Discription).Replace("[Money]", item.AppendProduct_Price + "").Replace("[url]", item.AppendProduct_Url)
                                    .Replace("[Teacher]", item.AppendProduct_TeacherName).Replace("[TypeName]", item.TypeName)
                                    .Replace("[ClassCount]", item.AppendProduct_ClassCount + "")
                                    .Replace("[Base_AppendProduct_OldPrice]", item.Base_AppendProduct_OldPrice + "").Replace("[GlanceCount]", item.AppendProduct_GlanceCount + "").Replace("[BuyCount]", item.AppendProduct_BuyCount + "");
                            }
                        }

                        // The closing div and </ul> are appended once, after all rows and before
                        // any appended pager.
                        cslistHtml +="    <div class='clear'></div></ul>";
                        // A template pager <$Page(code) Page$> is filled by NewPageDown with the
                        // code between the parentheses. NewPRINOVIO5 has already replaced every
                        // copy of the first such tag, so this test only succeeds for a second,
                        // different pager tag; otherwise the PageDown pager is appended to the
                        // list markup.
                        if (htmls.ToString().IndexOf("<$Page(") > 0)
                        {
                            // 7 is the length of "<$Page(", so <$Page(abc) Page$> yields
                            // ValidateCode "abc".
                            string ValidateCode = htmls.ToString().Substring(htmls.ToString().IndexOf("<$Page") + 7, htmls.ToString().IndexOf(") Page$>") - htmls.ToString().IndexOf("<$Page") - 7);
                            if (tte != null && tte.Count > 0)
                            {
                                NewPageDown con = new NewPageDown();
                                htmls.Replace("<$Page(" + ValidateCode + ") Page$>", con.getfanye(int.Parse(pagesize), count, ValidateCode));
                            }
                            else
                            {
                                htmls.Replace("<$Page(" + ValidateCode + ") Page$>", "");
                            }


                        }
                        else
                        {
                            PageDown con = new PageDown();
                            cslistHtml = cslistHtml + con.getfanye(int.Parse(pagesize), count);
                        }
                        // Rebuilds the original tag from Content, so the whole <$cslist(...)
                        // cslist$> block, item markup included, is swapped for the rendered rows.
                        htmls.Replace("<$cslist(" + Content + ") cslist$>", cslistHtml);
                    }
                    else
                    {
                        // With no rows, the list shows a no-data image from the default template
                        // folder, whatever the Template setting is, and any pager tag is removed.
                        cslistHtml = cslistHtml + "<img src='/Template/default/Images/nodata.gif'>";
                        htmls.Replace("<$cslist(" + Content + ") cslist$>", cslistHtml);

                        if (htmls.ToString().IndexOf("<$Page(") > 0)
                        {
                            string ValidateCode = htmls.ToString().Substring(htmls.ToString().IndexOf("<$Page") + 7, htmls.ToString().IndexOf(") Page$>") - htmls.ToString().IndexOf("<$Page") - 7);
                            htmls.Replace("<$Page(" + ValidateCode + ") Page$>", "");
                        }
                    }

                    // The price links and the title are replaced here only when the template has a
                    // cslist tag.
                    htmls.Replace("<$moneyby $>", allLi + dd + df4 + df5 + df6);
                    htmls.Replace("<$money $>", all + df + df1 + df2 + df3);
                    htmls.Replace("<$typetitle $>", Name);

                }

                // Sort links come either from <$orderBy $> (built-in markup) or from
                // <$orderBy(fragment) orderBy$> (custom markup).
                int tag2 = htmls.ToString().IndexOf("<$orderBy");
                if (tag2 > 0)
                {
                    String temp = "";
                    try
                    {
                        // 10 is the length of "<$orderBy(". The <$orderBy $> form has no ")
                        // orderBy$>", so IndexOf returns -1 and the negative length makes
                        // Substring throw. The catch then leaves temp empty, which selects the
                        // built-in markup.
                        temp = htmls.ToString().Substring(tag2 + 10, htmls.ToString().IndexOf(") orderBy$>") - tag2 - 10);
                    }
                    catch { }



                    if (string.IsNullOrEmpty(temp))//没有区域翻译
                    {
                        string courwarestr = "<strong>" + LanguageHelper.GetKey("Mall_AppendShopList_Shaixuan", "") + ":</strong>";

                        // One entry per label in orders. The current order gets an unlinked <li
                        // class="current">; each other entry gets a link with order=i that keeps
                        // typeid, typechildId, money and ErCsType.
                        for (int i = 0; i < orders.Length; i++)
                        {
                            if (order == i.ToString())
                            {
                                courwarestr = courwarestr + "<li class=\"current\"><a href=\"#\">" + orders[i] + "</a></li>  ";
                            }
                            else
                            {
                                courwarestr = courwarestr + "<a href=\"/Mall/Mall_ProductList.aspx?order=" + i + "&&typeid=" + AttrEncode(Type) + "&&typechildId=" + AttrEncode(TypeChild) + "&&money=" + AttrEncode(Money) + "&&ErCsType=" + AttrEncode(ErCsType) + "\">" + orders[i] + "</a>  ";
                            }


                        }

                        // StringBuilder.Replace returns the same builder, so this assignment does
                        // not change which object htmls refers to.
                        htmls = htmls.Replace("<$orderBy $>", courwarestr);
                    }
                    else
                    {
                        string courwarestr = "";
                        // In the custom fragment, [ID] is the order index, [2] is typeid, [3]
                        // typechildId, [4] money, [5] ErCsType and [orderName] the label. The
                        // current entry ignores the fragment, because temp.Replace(temp, x) just
                        // yields x.
                        for (int i = 0; i < orders.Length; i++)
                        {
                            if (order == i.ToString())
                            {
                                courwarestr += temp.Replace(temp, "<li class=\"current\"><a href=\"#\">" + orders[i] + "</a></li>");
                            }
                            else
                            {
                                courwarestr += temp.Replace("[ID]", i + "").Replace("[2]", AttrEncode(Type)).Replace("[3]", AttrEncode(TypeChild)).Replace("[4]", AttrEncode(Money) + "").Replace("[5]", AttrEncode(ErCsType) + "").Replace("[orderName]", orders[i]);
                            }


                        }
                        htmls.Replace("<$orderBy(" + temp + ") orderBy$>", courwarestr);
                    }
                }
                // The prefix "<$CoursewareTypeChildList" also matches
                // "<$CoursewareTypeChildList2". Handling the second-level tags first means the
                // later ChildList search no longer lands on tags this section has already
                // replaced.
                int tag3 = htmls.ToString().IndexOf("<$CoursewareTypeChildList2");

                // Fallback content, starting with the current title as an unlinked anchor. The
                // branches below may reset it.
                string allTypeChild2 = "<a>" + Name + "</a>";
                if (tag3 > 0)
                {
                    String temp = "";
                    try
                    {
                        // 27 is the length of "<$CoursewareTypeChildList2(". As with orderBy, the
                        // plain <$CoursewareTypeChildList2 $> form leaves temp empty through the
                        // caught exception.
                        temp = htmls.ToString().Substring(tag3 + 27, htmls.ToString().IndexOf(") CoursewareTypeChildList2$>") - tag3 - 27);
                    }
                    catch { }
                    IList<PRINOVIO_CoursewareType> tte = null;
                    if (!string.IsNullOrEmpty(Type))
                    {
                        // With typeid set, this lists the children of typechildId, not of typeid:
                        // the third level below the top type.
                        tte = new ADOTKS_CoursewareType().GetByParentId(TypeChild);
                        if (tte != null)
                        {
                            if (string.IsNullOrEmpty(temp))//没有区域翻译
                            {
                                foreach (PRINOVIO_CoursewareType tt in tte)
                                {
                                    PRINOVIO_CoursewareType cw = tt;
                                    if (TypeChild2 != null)
                                    {
                                        // Contains is a substring test: with typechildId2 "15",
                                        // the ids "1", "5" and "15" all get the bold current form.
                                        if (TypeChild2.Contains(cw.CoursewareType_CtId))
                                        {
                                            allTypeChild2 += " <a href=\"#\"><strong> " + cw.CoursewareType_CtName + " </strong> ";
                                        }
                                        else
                                        {
                                            // Non-current entries link to this page with
                                            // typechildId2 set and typechildId and typeid kept.
                                            // Other filters such as money and order are not
                                            // carried.
                                            allTypeChild2 += " <a href='/Mall/Mall_ProductList.aspx?typechildId2=" + cw.CoursewareType_CtId + "&&typechildId=" + AttrEncode(TypeChild) + "&&typeid=" + AttrEncode(Type) + "'/>" + cw.CoursewareType_CtName + "</a> ";
                                        }
                                    }
                                    else
                                    {
                                        allTypeChild2 += " <a href='/Mall/Mall_ProductList.aspx?typechildId2=" + cw.CoursewareType_CtId + "&&typechildId=" + AttrEncode(TypeChild) + " &&typeid=" + AttrEncode(Type) + "'/>" + cw.CoursewareType_CtName + "</a> ";
                                    }
                                }
                                allTypeChild2 += "<br/>";
                            }
                            else
                            {
                                allTypeChild2 = "";
                                foreach (PRINOVIO_CoursewareType cw in tte)
                                {
                                    PRINOVIO_CoursewareType zz = cw;
                                    // The custom-fragment path compares ids with ==, so only an
                                    // exact match becomes current. Its placeholders are
                                    // [TypeChildId2], [TypeChildId], [Type] and [TypeName].
                                    if (zz.CoursewareType_CtId == TypeChild2)
                                    {
                                        allTypeChild2 += temp.Replace(temp, "<strong> " + zz.CoursewareType_CtName + " </strong>");
                                    }
                                    else
                                    {
                                        allTypeChild2 += temp.Replace("[TypeChildId2]", zz.CoursewareType_CtId).Replace("[TypeChildId]", AttrEncode(TypeChild)).Replace("[Type]", AttrEncode(Type)).Replace("[TypeName]", zz.CoursewareType_CtName); ;
                                    }

                                }
                                // Only the custom tag form is replaced here; the plain form is
                                // handled by the shared Replace after this block.
                                htmls.Replace("<$CoursewareTypeChildList2(" + temp + ") CoursewareTypeChildList2$>", allTypeChild2);
                            }
                        }
                    }
                    else
                    {
                        // Without typeid, a template that also contains a tag starting
                        // "<$CoursewareTypeList2" gets both ChildList2 forms cleared. Otherwise
                        // the plain form shows All plus every top-level type (parent id "0") as
                        // typechildId2 links.
                        if (htmls.ToString().IndexOf("<$CoursewareTypeList2") > 0)
                        {
                            allTypeChild2 = "";
                            htmls.Replace("<$CoursewareTypeChildList2 $>", allTypeChild2);
                            htmls.Replace("<$CoursewareTypeChildList2(" + temp + ") CoursewareTypeChildList2$>", allTypeChild2);
                        }
                        else
                        {
                            allTypeChild2 = "<a href=\"#\"><strong>" + LanguageHelper.GetKey("ExamHistory_List_All", "") + "</strong> ";


                            tte = new ADOTKS_CoursewareType().GetByParentId("0");
                            if (tte != null)
                            {
                                foreach (PRINOVIO_CoursewareType tt in tte)
                                {
                                    PRINOVIO_CoursewareType tk = tt;

                                    allTypeChild2 += " <a href='/Mall/Mall_ProductList.aspx?typechildId2=" + tk.CoursewareType_CtId + "&&typechildId=" + AttrEncode(TypeChild) + " &&typeid=" + AttrEncode(Type) + "'/>" + tk.CoursewareType_CtName + "</a> ";
                                }
                            }
                        }
                    }
                    // Fills the plain tag with whatever markup the branches produced. If typeid
                    // was set but the child query returned null, that is only the title anchor.
                    htmls.Replace("<$CoursewareTypeChildList2 $>", allTypeChild2);
                }

                int tag0 = htmls.ToString().IndexOf("<$CoursewareTypeChildList");

                string allTypeChild = "<a>" + Name + "</a>";
                if (tag0 > 0)
                {
                    String temp = "";
                    try
                    {
                        // 26 is the length of "<$CoursewareTypeChildList(".
                        temp = htmls.ToString().Substring(tag0 + 26, htmls.ToString().IndexOf(") CoursewareTypeChildList$>") - tag0 - 26);
                    }
                    catch { }
                    IList<PRINOVIO_CoursewareType> tte = null;
                    if (!string.IsNullOrEmpty(Type))
                    {
                        // Lists the direct children of typeid. The links carry the child's id as
                        // typechildId and its ParentId as typeid, and drop typechildId2, price and
                        // sort.
                        tte = new ADOTKS_CoursewareType().GetByParentId(Type);
                        if (tte != null)
                        {
                            if (string.IsNullOrEmpty(temp))//没有区域翻译
                            {
                                foreach (PRINOVIO_CoursewareType tt in tte)
                                {

                                    PRINOVIO_CoursewareType cw = tt;
                                    if (TypeChild != null)
                                    {
                                        // As at the second level, Contains marks every id that is
                                        // a substring of typechildId, e.g. "1" and "2" when
                                        // typechildId is "12".
                                        if (TypeChild.Contains(cw.CoursewareType_CtId))
                                        {
                                            allTypeChild += " <a href=\"#\"><strong> " + cw.CoursewareType_CtName + " </strong> ";
                                        }
                                        else
                                        {
                                            allTypeChild += " <a href='/Mall/Mall_ProductList.aspx?typechildId=" + cw.CoursewareType_CtId + " &&typeid=" + cw.CoursewareType_ParentId + "'/>" + cw.CoursewareType_CtName + "</a> ";
                                        }
                                    }
                                    else
                                    {
                                        allTypeChild += " <a href='/Mall/Mall_ProductList.aspx?typechildId=" + cw.CoursewareType_CtId + " &&typeid=" + cw.CoursewareType_ParentId + "'/>" + cw.CoursewareType_CtName + "</a> ";
                                    }
                                }
                                allTypeChild += "<br/>";
                            }
                            else
                            {
                                allTypeChild = "";
                                foreach (PRINOVIO_CoursewareType cw in tte)
                                {
                                    PRINOVIO_CoursewareType zz = cw;
                                    // The custom fragment uses an exact match for the current
                                    // entry. Its placeholders are [TypeChildId], [Type] and
                                    // [TypeName].
                                    if (zz.CoursewareType_CtId == TypeChild)
                                    {
                                        allTypeChild += temp.Replace(temp, "<strong> " + zz.CoursewareType_CtName + " </strong>");
                                    }
                                    else
                                    {
                                        allTypeChild += temp.Replace("[TypeChildId]", zz.CoursewareType_CtId).Replace("[Type]", zz.CoursewareType_ParentId).Replace("[TypeName]", zz.CoursewareType_CtName); ;
                                    }

                                }
                                htmls.Replace("<$CoursewareTypeChildList(" + temp + ") CoursewareTypeChildList$>", allTypeChild);
                            }

                        }
                    }
                    else
                    {
                        // This test is also true when only a <$CoursewareTypeList2 tag exists. In
                        // either case both ChildList forms are cleared.
                        if (htmls.ToString().IndexOf("<$CoursewareTypeList") > 0)
                        {
                            allTypeChild = "";
                            htmls.Replace("<$CoursewareTypeChildList $>", allTypeChild);
                            htmls.Replace("<$CoursewareTypeChildList(" + temp + ") CoursewareTypeChildList$>", allTypeChild);
                        }
                        else
                        {
                            // Otherwise the plain tag lists All, marked current, and each
                            // top-level type as a typeid link.
                            allTypeChild = "<a href=\"#\"><strong>" + LanguageHelper.GetKey("ExamHistory_List_All", "") + "</strong> ";


                            tte = new ADOTKS_CoursewareType().GetByParentId("0");
                            if (tte != null)
                            {
                                foreach (PRINOVIO_CoursewareType tt in tte)
                                {
                                    PRINOVIO_CoursewareType tk = tt;

                                    allTypeChild += " <a href='/Mall/Mall_ProductList.aspx?typeid=" + tk.CoursewareType_CtId + "'/>" + tk.CoursewareType_CtName + "</a> ";
                                }
                            }
                        }
                    }
                    htmls.Replace("<$CoursewareTypeChildList $>", allTypeChild);
                }



                // Top-level type navigation, in the form <$CoursewareTypeList $> or
                // <$CoursewareTypeList(fragment) CoursewareTypeList$>. IndexOf also matches a
                // remaining <$CoursewareTypeList2 tag, since it shares this prefix.
                int tag1 = htmls.ToString().IndexOf("<$CoursewareTypeList");

                if (tag1 > 0)
                {
                    String temp = "";
                    try
                    {
                        // 21 is the length of "<$CoursewareTypeList(".
                        temp = htmls.ToString().Substring(tag1 + 21, htmls.ToString().IndexOf(") CoursewareTypeList$>") - tag1 - 21);
                    }
                    catch { }

                    // Top-level types are those with parent id "0". The selected one is the type
                    // whose id equals typeid.
                    IList<PRINOVIO_CoursewareType> tte = new ADOTKS_CoursewareType().GetByParentId("0");
                    String allcoursewaetype = "";
                    if (tte != null)
                    {
                        if (string.IsNullOrEmpty(temp))//没有区域翻译
                        {

                            foreach (PRINOVIO_CoursewareType tt in tte)
                            {
                                PRINOVIO_CoursewareType cw = tt;
                                if (Type == cw.CoursewareType_CtId)
                                {
                                    allcoursewaetype += " <a href=\"#\"><strong> " + cw.CoursewareType_CtName + " </strong> ";
                                }
                                else
                                {
                                    allcoursewaetype += " <a href='/Mall/Mall_ProductList.aspx?typeid=" + cw.CoursewareType_CtId + "'/>" + cw.CoursewareType_CtName + "</a> ";
                                }

                            }

                        }
                        else
                        {

                            foreach (PRINOVIO_CoursewareType tt in tte)
                            {
                                PRINOVIO_CoursewareType cw = tt;
                                if (Type == cw.CoursewareType_CtId)
                                {
                                    allcoursewaetype += temp.Replace(temp, "<li class=\"current\"><a href=\"#\">" + cw.CoursewareType_CtName + "</a></li>");
                                }
                                else
                                {
                                    // Custom fragment placeholders are [TypeName], [typeid],
                                    // [money], [ErCsType], [order] and [typechildId]. Unlike the
                                    // plain links, these keep the price, sort and child filters.
                                    allcoursewaetype += temp.Replace("[TypeName]", cw.CoursewareType_CtName).Replace("[typeid]", cw.CoursewareType_CtId).Replace("[money]", AttrEncode(Money)).Replace("[ErCsType]", AttrEncode(ErCsType)).Replace("[order]", AttrEncode(order)).Replace("[typechildId]", AttrEncode(TypeChild));
                                }

                            }

                        }

                    }
                    else
                    {
                        // A null type list shows a single current entry with the localized "Null"
                        // text.
                        allcoursewaetype = allcoursewaetype + "<li  class=\"current\"><a href=\"#\">" + LanguageHelper.GetKey("Null", "") + " </a></li>";
                    }
                    // Which tag form gets replaced follows from whether a fragment was extracted
                    // above.
                    if (string.IsNullOrEmpty(temp))//没有区域翻译
                    {
                        htmls.Replace("<$CoursewareTypeList $>", allcoursewaetype);
                    }
                    else
                    {
                        htmls.Replace("<$CoursewareTypeList(" + temp + ") CoursewareTypeList$>", allcoursewaetype);
                    }
                }

            }



            else
            {
                string companyidarea = "5";
                // For status "1", a new ADOBase_AppendProduct object is added to the template data
                // under "list", and no tags are replaced in Page_Load.
                html.Add("list", new ADOBase_AppendProduct());
            }



            // These values are added on every path. <$typetitle $> is replaced again here because
            // the earlier replacement only happens when the template has a cslist tag.
            html.Add("status", Status);
            htmls.Replace("<$typetitle $>", Name);
            string DistributedUrl = ConfigHelper.GetAppSettings("DistributedUrl");
            html.Add("DistributedUrl", DistributedUrl);
            // TemplateOver renders the template with every value added to html, including cslist
            // and typelist from NewPRINOVIO5. Replace calls on htmls after this point would not
            // reach the output.
            string counts = html.TemplateOver(htmls.ToString());


            // The finished page is passed to Mall_Index.CreateHtml with the same name argument as
            // the earlier call that used an empty string.
            Mall_Index.CreateHtml(counts, "Pro", "ProductList" + Type + TypeChild + TypeChild2 + ErCsType + order + Money + Page_Index + keyName);
            Response.Write(counts);
            // Response.End stops the request after the write, so nothing more is added to the
            // output. In ASP.NET it does this by throwing ThreadAbortException.
            Response.End();
        }
        #region NewPRINOVIO
        /// <summary>
        /// Runs a second product query from its own request values (PageSize, page, typeid, Forder,
        /// NullMoney, MachMoney) and the keyName field. It adds the results to the template data as
        /// cslist and typelist, and Page_Load calls it first on every request.
        /// </summary>
        public void NewPRINOVIO5(Templates html, StringBuilder htmls)
        {
            ADOBase_AppendProduct ado = new ADOBase_AppendProduct();//第三方课程DAL
            // Convert.ToInt32 turns a missing PageSize into 0, which becomes 8 below; a
            // non-numeric value throws.
            int pageSize = Convert.ToInt32(Context.Request["PageSize"]);//每页显示数量

            // Only the query string is read for page here; a missing value means page 1.
            int pageIndex = Request.QueryString["page"] != null ? Convert.ToInt32(Request.QueryString["page"].ToString()) : 1;
            if (pageSize == 0)
            {
                pageSize = 8;
            }
           
            string typeid = Request["typeid"];
            string whereType = "";
            string orderFiled = Request["Forder"];
            // Forder is used as a column name, so it is set to null unless it has only letters,
            // digits and underscores. "AppendProduct_Name" passes; "name desc" becomes null.
            if (!string.IsNullOrEmpty(orderFiled) && !Regex.IsMatch(orderFiled, "^[A-Za-z0-9_]+$"))
            {
                orderFiled = null;
            }
            string orderTy = "desc";
            // A price sort lists the cheapest first; every other field sorts descending.
            if (orderFiled == "Courseware_Price")
            {
                orderTy = "asc";
            }

            int TotalCount = 0;

            // With typeid, typelist comes from GetTypeChild and the WHERE fragment covers the
            // type, its children and their children. Without it, typelist holds every top-level
            // type.
            if (!string.IsNullOrEmpty(typeid))
            {
                GetTypeChild(html, htmls, typeid);
                whereType = "and AppendProduct_Type IN(SELECT CoursewareType_CtId FROM PRINOVIO_CoursewareType WHERE deletemark=1 AND CoursewareType_CtId='" + SqlSafe(typeid) + "' or CoursewareType_ParentId='" + SqlSafe(typeid) + "' or CoursewareType_ParentId in(SELECT CoursewareType_CtId FROM PRINOVIO_CoursewareType  WHERE CoursewareType_ParentId='" + SqlSafe(typeid) + "'))";
            }
            else
            {
                CalroTra.Dal.ADOTKS_CoursewareType ados = new CalroTra.Dal.ADOTKS_CoursewareType();
                // The 0 is concatenated as text, giving CoursewareType_ParentId='0'.
                IList<PRINOVIO_CoursewareType> Typelist = ados.GetAll(" and CoursewareType_ParentId='" + 0 + "'");


                html.Add("typelist", Typelist);
            }
            
             // NullMoney 1 keeps only items priced 0 and 2 only items priced above 0; other values
             // add nothing.
             string NullMoney = Request["NullMoney"];
             if (!string.IsNullOrEmpty( NullMoney)) 
             {
                 if (NullMoney == "1")
                 {
                     whereType += " and Courseware_Price=0";
                 }
                 else if (NullMoney == "2")
                 {
                     whereType += " and Courseware_Price>0";
                 }
             }


             // Relies on the keyName field, which Page_Load sets before calling this method.
             if (!string.IsNullOrEmpty(keyName)) {

                 whereType += " and AppendProduct_Name like '%" + SqlSafe(keyName) + "%' ";
             }
            // MachMoney bands: 1 is up to 100, 2 is over 100 up to 300, 3 is over 300 up to 500,
            // and 4 is over 500, so a price of 300 falls in band 2. Other values add no condition.
            string MachMoney = Request["MachMoney"];
            if (!string.IsNullOrEmpty(MachMoney)) 
            {
                switch (MachMoney)
                {
                    case "1": whereType += " and Courseware_Price<=100"; ; break;
                    case "2": whereType += " and Courseware_Price>100 and  Courseware_Price<=300"; ; break;
                    case "3": whereType += " and Courseware_Price>300 and  Courseware_Price<=500"; ; break;
                    case "4": whereType += " and Courseware_Price>500"; ; break;

                }
            }

            // TotalCount is filled through ref and sets the page count for the pager below.
            IList<Base_AppendProduct> tte2 = ado.GetAppendPageList(pageIndex, pageSize, whereType, ref TotalCount, orderFiled, orderTy);
            html.Add("cslist", tte2);


            
            // Replaces every copy of the first <$Page(code) Page$> tag with a NewPageDown pager
            // for this query, or removes it when nothing came back. Page_Load's list code then no
            // longer finds that tag.
            if (htmls.ToString().IndexOf("<$Page(") > 0)
            {
                string ValidateCode = htmls.ToString().Substring(htmls.ToString().IndexOf("<$Page") + 7, htmls.ToString().IndexOf(") Page$>") - htmls.ToString().IndexOf("<$Page") - 7);
                if (tte2 != null && tte2.Count > 0)
                {
                    NewPageDown con = new NewPageDown();
                    htmls.Replace("<$Page(" + ValidateCode + ") Page$>", con.getfanye(pageSize, TotalCount, ValidateCode));
                }
                else
                {
                    htmls.Replace("<$Page(" + ValidateCode + ") Page$>", "");
                }


            }
        
        }
        /// <summary>
        /// 获得子栏目
        /// </summary>
        /// <param name="html"></param>
        /// <param name="htmls"></param>
        /// <param name="typeid"></param>
        public void GetTypeChild(Templates html,StringBuilder htmls, string typeid)
        {
            CalroTra.Dal.ADOTKS_CoursewareType ados = new CalroTra.Dal.ADOTKS_CoursewareType();
            // typelist holds the selected type and its direct children, from a condition that
            // matches either id. typeid is quoted through SqlSafe.
            IList<PRINOVIO_CoursewareType> Typelist = ados.GetAll("  and CoursewareType_CtId='" + SqlSafe(typeid) + "' or  CoursewareType_ParentId='" + SqlSafe(typeid) + "'");

            html.Add("typelist", Typelist);
        }
        #endregion

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. it's
        /// becomes it''s. Null stays null and concatenates as an empty string.
        /// </summary>
        private static string SqlSafe(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// HTML-attribute-encodes a value and also turns &gt; into &amp;gt;, so a&gt;"b becomes
        /// a&amp;gt;&amp;quot;b. Null stays null.
        /// </summary>
        private static string AttrEncode(string value)
        {
            return value == null ? null : HttpUtility.HtmlAttributeEncode(value).Replace(">", "&gt;");
        }
    }
}
