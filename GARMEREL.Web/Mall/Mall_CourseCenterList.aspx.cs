/*
 * Builds a course mall listing page by loading an HTML template and replacing placeholder markers
 * in it with HTML built from query-string filters and database lookups. Page_Load reads the
 * template into one StringBuilder, then runs a chain of blocks, each guarded by a search for its
 * own marker. Markers of the form <$Name(args) Name$> carry inner row templates or comma-separated
 * settings, which each block cuts out by the fixed length of its opening tag. Local values such as
 * the filters, the sort field, the price links and typetitle are set by earlier blocks and read by
 * later ones, so the order of the blocks matters. The Templates object collects extra values
 * through Add, finishes the text with TemplateOver, and the result is written before the response
 * is ended.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using RM.Common.DotNetJson;
using RM.Common.DotNetUI;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using CalroTra.Dal;

using CalroTra.Models;

using RM.Common.DotNetConfig;




namespace GARMEREL.Web.Mall
{
    /// <summary>
    /// Produces its whole response by hand in Page_Load and ends the response there.
    /// </summary>
    public class Mall_CourseCenterList : System.Web.UI.Page
    {

        /// <summary>
        /// Each block tests for its own marker, so a template turns on only the features it
        /// contains, and a marker that is absent skips its block.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string url = Request.Url.ToString(); //取得当前页面的URL    

            // The same instance loads the template file, receives named values through Add, and
            // finishes the text through TemplateOver, so it is kept for the whole request.
            CalroTra.Dal.Templates templates = new CalroTra.Dal.Templates();
            // The appSettings value names the folder used in the /Template/<name>/ paths below.
            string strTemplate = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("Template");

            StringBuilder sBuilder = new StringBuilder();
            if (Request["list"] == "1")//课件
            {
                sBuilder.Append(templates.HtmlCommon(Server.MapPath("/Template/" + strTemplate + "/Member_MallList.htm"), ""));
            }
            else//教材
            {
                // The template file is named after the requested page: the last URL segment with
                // "aspx" turned into "htm", so Mall_CourseCenterList.aspx loads
                // Mall_CourseCenterList.htm from the template folder.
                sBuilder.Append(templates.HtmlCommon(Server.MapPath("/Template/" + strTemplate + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));
            }

            // Query values are HTML-encoded because they are put into link markup and template
            // text, and later checks treat a null value and an empty one the same way.
            string type = Server.HtmlEncode(Request.QueryString["typeid"]);//类型
            string typechild = Server.HtmlEncode(Request.QueryString["typechildId"]);//子类型
            string money = Server.HtmlEncode(Request.QueryString["money"]);//钱
            string brand = Server.HtmlEncode(Request.QueryString["ErCsType"]);//品牌
            string order = Server.HtmlEncode(Request.QueryString["order"]);//排序

            // The three labels are indexed by the order value: 0 for teaching count, 1 for name
            // and 2 for upload date, matching the sort switch below. The ?? "" turns a missing
            // language key into an empty label.
            string[] str_orderName = { RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_Info_PeiXunCiShu", "") ?? "", RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_kechengname", "") ?? "", RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_Info_PeiXunNewCw", "") ?? "" };
            // These defaults are always overwritten by the order switch further down.
            string orderString = "Courseware_CsUploadDate";//排序的字段
            string orderTy = "desc";//排序的方式
                                    //(课件状态
            string Courseware_State = Server.HtmlEncode(Request.QueryString["state"]);
            //关键字
            string keyWord = Server.HtmlEncode(Request.QueryString["keywork"]);
            //关键字名称
            string keyName = Server.HtmlEncode(Request.QueryString["keyName"]);
            //扩展分类
            string typehtml = "";
            //(垂直媒体频道课程最新列表

            string Fid = Server.HtmlEncode(Request.QueryString["Fid"]);//垂直媒体ID

            // The newest-list block runs only when a Fid is given. Its marker content starts right
            // after the 10-character "<$NewList(" and ends before ") NewList$>".
            if (sBuilder.ToString().IndexOf("<$NewList") > 0 && !string.IsNullOrEmpty(Fid))
            {
                //取得<$NewList(和) NewList$>之间的字符 
                int innum = sBuilder.ToString().IndexOf("<$NewList");
                // For example, "<$NewList(5,<li>…</li>) NewList$>" yields "5,<li>…</li>", which is
                // split below into a count of 5 and a row template.
                string inhtml = sBuilder.ToString().Substring(innum + 10, sBuilder.ToString().IndexOf(") NewList$>") - innum - 10);

                CalroTra.Dal.Mall_DAL mdCourse = new CalroTra.Dal.Mall_DAL();
                string inhtml_top = "";
                string inhtml_num = "";

                // The content must contain a comma with a number before it. Without one,
                // inhtml_num stays empty and Convert.ToInt32 throws a FormatException, as it also
                // does for a non-numeric Fid.
                if (inhtml.Split(',').Length > 1)
                {
                    inhtml_num = inhtml.Split(',')[0];
                    // Only the first comma splits the content, so the row template may itself
                    // contain commas.
                    inhtml_top = inhtml.Substring(inhtml.IndexOf(",") + 1);

                }
                string inhtml_strnew = mdCourse.GetNewlistHTML(Convert.ToInt32(Fid), "1", Convert.ToInt32(inhtml_num), inhtml_top, 0, null, null);
                if (string.IsNullOrEmpty(inhtml_strnew))
                {
                    // The marker text is rebuilt from the extracted content so the Replace matches
                    // the template exactly. An empty result removes the marker.
                    sBuilder.Replace("<$NewList(" + inhtml + ") NewList$>", "");
                }
                else
                {
                    sBuilder.Replace("<$NewList(" + inhtml + ") NewList$>", inhtml_strnew);
                }
            }
            // <$CssCw> acts only as a flag. It hands the 12 newest coursewares of the selected
            // type, its children and their children to the template engine under "cs", then
            // removes the marker.
            if (sBuilder.ToString().IndexOf("<$CssCw") > 0)//获取最新课件
            {
                CalroTra.Dal.ADOTKS_Courseware name = new CalroTra.Dal.ADOTKS_Courseware();
                int nums = 12;
                // SqlText doubles single quotes because type is placed inside quoted SQL literals.
                var ls = name.GetAllNewId(nums, " and (Courseware_CtId in(select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_CtId='" + SqlText(type) + "'  and deletemark=1 )  or Courseware_CtId in ( select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_ParentId  in( select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_CtId in (select CoursewareType_CtId from PRINOVIO_CoursewareType  where CoursewareType_CtId='" + SqlText(type) + "' or CoursewareType_ParentId='" + SqlText(type) + "' and deletemark=1))))");
                templates.Add("cs", ls);
                sBuilder.Replace("<$CssCw>", "");
            }
            // The price-filter links are built only when the <$money $> marker exists, bolded by
            // the price switch in the course list block, and written into the page only at the end
            // of that block.
            string listAll = "";
            string list1 = "";
            string list2 = "";
            string list3 = "";
            string list4 = "";

            if (sBuilder.ToString().IndexOf("<$money $>") > 0)
            {
                // Each link keeps the current type, brand, child type and order, and changes only
                // money.
                listAll = "<a href='Mall_List.aspx?typeid=" + type + "&&ErCsType=" + brand + "&&typechildId=" + typechild + "&&order=" + order + "'>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamHistory_List_All", "") + "</a> ";

                list1 = "<a href='Mall_List.aspx?money=0&&typeid=" + type + "&&ErCsType=" + brand + "&&typechildId=" + typechild + "&&order=" + order + "'>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_AppendShopList_ShopMianF", "") + "</a> ";
                list2 = "<a href='Mall_List.aspx?money=1&&typeid=" + type + "&&ErCsType=" + brand + "&&typechildId=" + typechild + "&&order=" + order + "'>1~100</a> ";
                list3 = "<a href='Mall_List.aspx?money=2&&typeid=" + type + "&&ErCsType=" + brand + "&&typechildId=" + typechild + "&&order=" + order + "' >101~500</a> ";
                list4 = "<a href='Mall_List.aspx?money=3&&typeid=" + type + "&&ErCsType=" + brand + "&&typechildId=" + typechild + "&&order=" + order + "'>500以上</a> ";

            }
            // There are two forms. "<$orderBy $>" produces built-in markup, while "<$orderBy(tpl)
            // orderBy$>" repeats tpl for each of the three options, filling [ID], [2] to [5],
            // [orderName] and [Courseware_State].
            if (sBuilder.ToString().IndexOf("<$orderBy") > 0)
            {
                string orderBy_html = "";
                try
                {
                    // In the bare form there is no ") orderBy$>", so IndexOf returns -1 and the
                    // negative length makes Substring throw. The empty catch leaves orderBy_html
                    // empty, and that empty value selects the built-in form.
                    orderBy_html = sBuilder.ToString().Substring(sBuilder.ToString().IndexOf("<$orderBy") + 10, sBuilder.ToString().IndexOf(") orderBy$>") - sBuilder.ToString().IndexOf("<$orderBy") - 10);
                }
                catch
                {
                }
                if (string.IsNullOrEmpty(orderBy_html))
                {
                    string CommFull = "<strong>排序:</strong>";
                    for (int i = 0; i < 3; i++)//类型
                    {
                        // The active option is shown in bold instead of as a link. Because the
                        // comparison is against "0", "1" and "2", an absent order highlights none
                        // of them.
                        if (order == i.ToString())
                        {
                            CommFull = CommFull + "<a href=\"#\"><strong>" + str_orderName[i] + "</strong></a>  ";
                        }
                        else
                        {
                            CommFull = CommFull + "<a href=\"/Mall/Mall_List.aspx?order=" + i + "&&typeid=" + type + "&&typechildId=" + typechild + "&&money=" + money + "&&ErCsType=" + brand + "\">" + str_orderName[i] + "</a>  ";
                        }
                    }

                    sBuilder = sBuilder.Replace("<$orderBy $>", CommFull);
                }
                else
                {
                    string CommFull = "";
                    for (int i = 0; i < 3; i++)//类型
                    {
                        if (order == i.ToString())
                        {
                            // Replacing the whole template with the bold name makes the active
                            // option a plain bold label with no link.
                            CommFull = CommFull + orderBy_html.Replace(orderBy_html, "<strong>" + str_orderName[i] + "</strong>");
                        }
                        else
                        {
                            CommFull = CommFull + orderBy_html.Replace("[ID]", i.ToString()).Replace("[2]", type).Replace("[3]", typechild).Replace("[4]", money).Replace("[5]", brand).Replace("[orderName]", str_orderName[i]).Replace("[Courseware_State]", Courseware_State);
                        }
                    }
                    sBuilder.Replace("<$orderBy(" + orderBy_html + ") orderBy$>", CommFull);
                }
            }


            // Maps order to a sort column and direction. Any other value, including null, sorts by
            // upload date, newest first.
            switch (order)//排序
            {
                case "0":
                    orderString = " Courseware_CsTeachingCount";
                    orderTy = "desc";
                    break;
                case "1":
                    orderString = " Courseware_CsName";
                    orderTy = "asc";
                    break;
                default:
                    orderString = "  Courseware_CsUploadDate";
                    orderTy = "desc";
                    break;
            }


            // The list marker reads "<$cslist(pagesize,rowTemplate) cslist$>" or just
            // "<$cslist(pagesize) cslist$>". Its content starts after the 9-character opening tag,
            // and a missing closing tag makes Substring throw, which is not caught here.
            int cslist = sBuilder.ToString().IndexOf("<$cslist");//课件列表
            string cshtml = "";
            // These "all" labels stay in place unless a type is selected. typetitle is also reused
            // by the child-type links later on.
            typehtml = "<a href='/Mall/Mall_List.aspx'>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_AppendShopList_AllDetail", "") + "</a>";
            string typetitle = RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_AppendShopList_AllDetail", "");
            if (cslist > 0)
            {
                string cshtmlhtml = sBuilder.ToString().Substring(cslist + 9, sBuilder.ToString().IndexOf(") cslist$>") - cslist - 9);
                string pagesize = "";
                string topsize = "";
                // For "12,<li>[NAME]</li>", pagesize is "12" and topsize is "<li>[NAME]</li>".
                // With no comma, topsize stays empty and the built-in <li> markup is used for each
                // row.
                if (cshtmlhtml.Split(',').Length > 1)
                {
                    pagesize = cshtmlhtml.Split(',')[0];
                    topsize = cshtmlhtml.Substring(cshtmlhtml.IndexOf(",") + 1);
                }
                else
                {
                    pagesize = cshtmlhtml;
                }

                // The page defaults to 1, and a non-numeric value makes Convert.ToInt32 throw.
                int page = Request["page"] == null ? 1 : Convert.ToInt32(Request["page"]);
                string PriceBetween = "";

                // Maps the money code to a SQL price condition and replaces the matching price
                // link with a bold label. For example, money=2 gives "courseware_price between 101
                // and 500", while null or an unknown code gives ">= 0" and bolds "All".
                switch (money)//价格
                {
                    case "0":
                        PriceBetween = "between 0 and 0";
                        list1 = "<strong> " + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_AppendShopList_ShopMianF", "") + " </strong>";
                        break;
                    case "1":
                        PriceBetween = "between 1 and 100";
                        list2 = "<strong> 1~100 </strong>";
                        break;
                    case "2":
                        PriceBetween = "between 101 and 500";
                        list3 = "<strong> 101~500 </strong>";
                        break;
                    case "3":
                        PriceBetween = "> 500";
                        list4 = "<strong> 500以上</strong>";
                        break;
                    default:
                        PriceBetween = ">= 0";
                        listAll = "<strong>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamHistory_List_All", "") + "  </strong> ";
                        break;
                }


                // count starts at the page size. After GetUserCSList, which takes it by ref, its
                // value is used as the total both for listcount and for the pager.
                int count = int.Parse(pagesize);
                string sqlWhere = "";

                IList<PRINOVIO_Courseware> csList = null;
                // Only one filter applies, in this order of priority: keyword, then brand, then
                // type. The keyword branch is the only one that leaves out the price condition.
                if (keyWord != null && keyWord != "")//关键字
                {
                    // The keyword is matched against the course name, and keyName against the type
                    // name.
                    sqlWhere = " and (Courseware_CsName like '%" + SqlText(keyWord) + "%' or CoursewareType_CtName like '%" + SqlText(keyName) + "%')";

                }
                else if (brand != null && brand != "")//品牌
                {
                    sqlWhere = " and courseware_price " + PriceBetween + " and Courseware_ClassTypeTwo='" + SqlText(brand) + "' ";

                }
                else if (type != "" && type != null)//当前类型及子类
                {

                    // The subqueries select the type itself, the types whose parent is that type,
                    // and the types whose parent is one of those, which reaches two levels below
                    // the chosen type.
                    sqlWhere = " and courseware_price " + PriceBetween + " and Courseware_CtId in  (select CoursewareType_CtId from PRINOVIO_CoursewareType  where CoursewareType_Parentid in (select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_CtId='" + SqlText(type) + "') or CoursewareType_CtId='" + SqlText(type) + "' or CoursewareType_CtId in (select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_Parentid in( select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_Parentid='" + SqlText(type) + "') ) )";

                    CalroTra.Dal.ADOTKS_CoursewareType Cwt_typename = new CalroTra.Dal.ADOTKS_CoursewareType();
                    IList<PRINOVIO_CoursewareType> cc1 = Cwt_typename.GetByKey(type);
                    // Only a null result counts as not found. Otherwise the first entry supplies
                    // the name used in the title and link.
                    if (cc1 == null)
                    {
                        typehtml = RM.Common.DotNetConfig.LanguageHelper.GetKey("Null", "") + " ";
                        typetitle = RM.Common.DotNetConfig.LanguageHelper.GetKey("Null", "") + " ";
                    }
                    else
                    {
                        typehtml = "<a href='/Mall/Mall_List.aspx?typeid=" + type + "'>" + cc1[0].CoursewareType_CtName + "</a>";
                        typetitle = cc1[0].CoursewareType_CtName;
                    }

                    if (typechild != null && typechild != "")//类型下的子类型
                    {
                        // A child type replaces the whole condition, keeping only the price and
                        // narrowing the list to that child and its direct children.
                        sqlWhere = " and courseware_price " + PriceBetween + " and Courseware_CtId in (select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_CtId='" + SqlText(typechild) + "'or CoursewareType_Parentid='" + SqlText(typechild) + "')";
                    }
                }

                else
                {
                    sqlWhere = " and courseware_price " + PriceBetween;//包括全部
                }

                // Any non-empty state value adds Courseware_State=0, whatever the value is.
                if (!string.IsNullOrEmpty(Courseware_State))
                {
                    sqlWhere = sqlWhere + " and Courseware_State=0";
                }

                IList<Finance_OrderInfo> userStudyRecord = null;

                // This marker is only a switch: it limits the list to document-mode coursewares
                // and is then removed.
                if (sBuilder.ToString().IndexOf("<$Courseware_Pattern $>") > 0)
                {
                    sqlWhere = sqlWhere + " and Courseware_Pattern='文档模式'";
                    sBuilder.Replace("<$Courseware_Pattern $>", "");
                }

                CalroTra.Dal.ADOTKS_Courseware adoPrinovio_Courseware = new CalroTra.Dal.ADOTKS_Courseware();
                csList = adoPrinovio_Courseware.GetUserCSList(page, int.Parse(pagesize), sqlWhere, ref count, orderString, orderTy);
                templates.Add("listcount", count);
                // Purchase records are loaded only for a signed-in user. Otherwise userStudyRecord
                // stays null and no row is marked as bought.
                if (RM.Common.DotNetBean.RequestSession.GetSessionUser() != null)
                {
                    CalroTra.Dal.ADOFinance_OrderInfo adoi = new CalroTra.Dal.ADOFinance_OrderInfo();
                    userStudyRecord = adoi.GetOrderInfoByUserID(RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString());
                }
                if (csList != null && csList.Count > 0)
                {
                    foreach (PRINOVIO_Courseware item in csList)
                    {
                        string csHref = "";
                        // The link target depends on the play mode. Any pattern not named here
                        // goes to the custom player page.
                        if (item.Courseware_Pattern == "三屏分模式")//三分屏
                        {
                            csHref = "<a href='/Training/Learn/Learn_Fen.aspx?key=" + item.Courseware_CsID + "' target=\"_blank\">";
                        }
                        else if (item.Courseware_Pattern == "文档模式")//文档
                        {
                            csHref = "<a href='/Training/Learn/LearnFiles.aspx?key=" + item.Courseware_CsID + "' target=\"_blank\">";
                        }
                        else if (item.Courseware_Pattern == "大屏模式")//大屏
                        {
                            csHref = "<a href='/Training/Learn/LearnPC.aspx?key=" + item.Courseware_CsID + "'  target=\"_blank\">";
                        }
                        else//自动播放模式
                        {
                            csHref = "<a href='/Training/Learn/Learn_Custom.aspx?key=" + item.Courseware_CsID + "'  target=\"_blank\">";
                        }

                        //课件描述
                        if (item.Courseware_CsDiscription != null && item.Courseware_CsDiscription.Length > 130)
                        {
                            // The cut text is written back into the item, so [Dis] gets at most
                            // 130 characters plus "...".
                            item.Courseware_CsDiscription = item.Courseware_CsDiscription.Substring(0, 130) + "...";
                        }

                        //前台显示课件简介
                        string Courseware_CsDiscription = "";
                        if (!string.IsNullOrEmpty(item.Courseware_CsDiscription))
                        {
                            Courseware_CsDiscription = item.Courseware_CsDiscription;
                            if (Courseware_CsDiscription.Length > 23)
                            {
                                Courseware_CsDiscription = item.Courseware_CsDiscription.Substring(0, 20) + "..";
                            }
                        }
                        // A non-empty topsize means each row comes from the template, with
                        // placeholders such as [Href], [ID], [NAME], [$], [Teacher], [Buy], [Url],
                        // [Dis], [Fen], [Money], [Count] and [Courseware_OldPrice] filled from the
                        // item.
                        if (topsize != "")
                        {


                            if (userStudyRecord != null)
                            {
                                // A course counts as bought when an order has its ID as Product_ID
                                // and an end time no earlier than the local time now. Such rows
                                // get the bought label in [Buy] and the ListBuy class in [STYLE].
                                if (userStudyRecord.Where(p => p.Product_ID == item.Courseware_CsID && p.Order_EndTime >= DateTime.Now).Count() > 0)//判断是否已购买过
                                {
                                    cshtml = cshtml + topsize.Replace("[Href]", csHref).Replace("[ID]", item.Courseware_CsID).Replace("[NAME]", item.Courseware_CsName).Replace("[$]", Convert.ToString(item.Courseware_Price) + " " + item.Courseware_Unit + "").Replace("[Teacher]", item.Courseware_CsTeacher).Replace("[Buy]", RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_Info_PeiXunYixuan", "") ?? "").Replace("[Url]", item.Courseware_Url).Replace("[Dis]", item.Courseware_CsDiscription).Replace("[Fen]", System.Convert.ToString(item.Courseware_Xuefen)).Replace("[STYLE]", "class=\"ListBuy\"").Replace("[Money]", item.Courseware_Price + "").Replace("[Count]", item.Courseware_CsTeachingCount + "").Replace("[Courseware_OldPrice]", item.Courseware_OldPrice + "");
                                }
                                else
                                {
                                    cshtml = cshtml + topsize.Replace("[Href]", csHref).Replace("[ID]", item.Courseware_CsID).Replace("[NAME]", item.Courseware_CsName).Replace("[$]", Convert.ToString(item.Courseware_Price) + " " + item.Courseware_Unit + "").Replace("[Teacher]", item.Courseware_CsTeacher).Replace("[Buy]", "").Replace("[Url]", item.Courseware_Url).Replace("[Dis]", item.Courseware_CsDiscription).Replace("[Fen]", System.Convert.ToString(item.Courseware_Xuefen)).Replace("[Money]", item.Courseware_Price + "").Replace("[Count]", item.Courseware_CsTeachingCount + "").Replace("[Courseware_OldPrice]", item.Courseware_OldPrice + "");
                                }
                            }
                            else
                            {
                                cshtml = cshtml + topsize.Replace("[Href]", csHref).Replace("[ID]", item.Courseware_CsID).Replace("[NAME]", item.Courseware_CsName).Replace("[$]", Convert.ToString(item.Courseware_Price) + " " + item.Courseware_Unit + "").Replace("[Teacher]", item.Courseware_CsTeacher).Replace("[Buy]", "").Replace("[Url]", item.Courseware_Url).Replace("[Dis]", item.Courseware_CsDiscription).Replace("[Fen]", System.Convert.ToString(item.Courseware_Xuefen)).Replace("[Money]", item.Courseware_Price + "").Replace("[Count]", item.Courseware_CsTeachingCount + "").Replace("[Courseware_OldPrice]", item.Courseware_OldPrice + "");
                            }

                        }
                        else
                        {
                            // The built-in row is an <li> that links to the detail page and shows
                            // a 196x148 image from the image handler, the name, and the price with
                            // its unit.
                            cshtml = cshtml + "<li><a href='/Mall/Mall_Info.aspx?id=" + item.Courseware_CsID + "' target='_blank'><img src='/Training/Courseware/Courseware_Image.ashx?id=" + item.Courseware_CsID + "'  alt='" + item.Courseware_CsName + "' width='196' height='148' /><br />" + item.Courseware_CsName + "<br /><strong>" + item.Courseware_Price + " " + item.Courseware_Unit + "</strong></a></li>";
                        }

                    }

                    // Only a closing </ul> is appended; no opening tag is written in this method.
                    cshtml = cshtml + "    <div class='clear'></div></ul>";

                    // "<$Page(" is 7 characters long. Its inner text is passed to NewPageDown as a
                    // pager template. When there is no such marker, the PageDown pager is appended
                    // straight after the rows.
                    if (sBuilder.ToString().IndexOf("<$Page(") > 0)
                    {
                        string Page = sBuilder.ToString().Substring(sBuilder.ToString().IndexOf("<$Page") + 7, sBuilder.ToString().IndexOf(") Page$>") - sBuilder.ToString().IndexOf("<$Page") - 7);
                        if (csList != null && csList.Count > 0)
                        {
                            RM.Common.DotNetUI.NewPageDown pagedown = new RM.Common.DotNetUI.NewPageDown();
                            sBuilder.Replace("<$Page(" + Page + ") Page$>", pagedown.getfanye(int.Parse(pagesize), count, Page));
                        }
                        else
                        {
                            sBuilder.Replace("<$Page(" + Page + ") Page$>", "");
                        }
                    }
                    else
                    {
                        RM.Common.DotNetUI.PageDown pagedown = new RM.Common.DotNetUI.PageDown();
                        cshtml = cshtml + pagedown.getfanye(int.Parse(pagesize), count);
                    }
                    // The list marker is rebuilt from its extracted content, so the match is exact
                    // and the rows and pager take its place.
                    sBuilder.Replace("<$cslist(" + cshtmlhtml + ") cslist$>", cshtml);

                }
                else
                {
                    // An empty result shows an image taken from the default template folder, not
                    // from the configured one.
                    cshtml = "<img src='/Template/default/Images/nodata.gif'>";
                    sBuilder.Replace("<$cslist(" + cshtmlhtml + ") cslist$>", cshtml);
                }
                // The <$money $>, <$typetitle $> and <$TitType $> markers are filled only here, so
                // they are replaced only when the template also has a cslist marker.
                sBuilder.Replace("<$money $>", listAll + list1 + list2 + list3 + list4);

                sBuilder.Replace("<$typetitle $>", typetitle);

                sBuilder.Replace("<$TitType $>", typehtml);

            }
            // The brand choices come from the pipe-separated appSettings value ErCsType. The
            // current brand is shown in bold and every other brand is a link.
            if (sBuilder.ToString().IndexOf("<$ErCsType $>") > 0)
            {
                string brandStr = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("ErCsType");//配置文件里的品牌

                string[] strBrand = brandStr.Split('|');
                string brandType = "";

                if (strBrand != null)
                {
                    if (brand != null && brand != "")
                    {
                        // When a brand is selected, "All" becomes a link with an empty ErCsType,
                        // which clears the brand filter.
                        brandType = brandType + "<a href=\"Mall_List.aspx?ErCsType=\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamHistory_List_All", "") + "</a> ";
                    }
                    else
                    {
                        brandType = brandType + "<strong>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamHistory_List_All", "") + "</a></strong> ";
                    }
                    for (int i = 0; i < strBrand.Count(); i++)
                    {
                        if (brand == strBrand[i])
                        {
                            brandType = brandType + "<strong>" + strBrand[i] + "</strong> ";
                        }
                        else
                        {
                            // Brand links carry only ErCsType, so choosing a brand drops the other
                            // filters.
                            brandType = brandType + "<a href=\"Mall_List.aspx?ErCsType=" + strBrand[i] + "\">" + strBrand[i] + "</a> ";
                        }
                    }
                }
                else
                {
                    brandType = RM.Common.DotNetConfig.LanguageHelper.GetKey("Null", "") ?? "";
                }
                sBuilder = sBuilder.Replace("<$ErCsType $>", brandType);
            }

            IList<PRINOVIO_CoursewareType> coursewaretypechild = null;
            if (type != "" && type != null)//类型
            {
                CalroTra.Dal.ADOTKS_CoursewareType Cwt_bytid = new CalroTra.Dal.ADOTKS_CoursewareType();
                // The children of the selected type are fetched once, given to the template engine
                // under "TypeChile", and reused by the child-type block below.
                coursewaretypechild = Cwt_bytid.GetByParentId(type);
                templates.Add("TypeChile", coursewaretypechild);
            }

            //课程子类型的处理
            int CoursewareTypeChildList = sBuilder.ToString().IndexOf("<$CoursewareTypeChildList");

            // The child list starts with a link back to the selected type, labelled with
            // typetitle. That label is the "all" text unless the course list block set it.
            string childTypehtml = "<a href=\"/Mall/Mall_List.aspx?typeid=" + type + "\">" + typetitle + " </a>";
            if (CoursewareTypeChildList > 0)
            {
                string CoursewareTypeChildListStr = "";
                try
                {
                    // 26 is the length of "<$CoursewareTypeChildList(". As with orderBy, the bare
                    // marker makes Substring throw, and the empty catch leaves the content empty
                    // so the built-in form is chosen.
                    CoursewareTypeChildListStr = sBuilder.ToString().Substring(CoursewareTypeChildList + 26, sBuilder.ToString().IndexOf(") CoursewareTypeChildList$>") - CoursewareTypeChildList - 26);
                }
                catch
                {
                }

                if (type != "" && type != null)//类型
                {
                    if (coursewaretypechild != null)
                    {
                        if (string.IsNullOrEmpty(CoursewareTypeChildListStr))
                        {
                            foreach (PRINOVIO_CoursewareType twtc in coursewaretypechild)
                            {
                                {
                                    // Contains does a substring test, so any child whose ID
                                    // appears inside the typechildId value is highlighted.
                                    if (typechild != null && typechild.Contains(twtc.CoursewareType_CtId))
                                    {
                                        childTypehtml = childTypehtml + "<a href=\"#\"> <strong> " + twtc.CoursewareType_CtName + " </strong></a> ";
                                    }
                                    else
                                    {
                                        // Each child link sets typechildId to the child and typeid
                                        // to the child's parent.
                                        childTypehtml = childTypehtml + " <a href='/Mall/Mall_List.aspx?typechildId=" + twtc.CoursewareType_CtId + " &&typeid=" + twtc.CoursewareType_ParentId + "'/>" + twtc.CoursewareType_CtName + "</a> ";
                                    }
                                }
                            }
                            childTypehtml = childTypehtml + "<br/>";
                        }
                        else
                        {
                            // The template form drops the leading parent link. It fills
                            // [Courseware_State], [TypeChildId], [Type] and [TypeName], and the
                            // exact match becomes a bold name.
                            childTypehtml = "";
                            foreach (PRINOVIO_CoursewareType twtc in coursewaretypechild)
                            {
                                if (twtc.CoursewareType_CtId == typechild)
                                {
                                    childTypehtml = childTypehtml + CoursewareTypeChildListStr.Replace(CoursewareTypeChildListStr, "<strong> " + twtc.CoursewareType_CtName + " </strong>");
                                }
                                else
                                {
                                    childTypehtml = childTypehtml + CoursewareTypeChildListStr.Replace("[Courseware_State]", Courseware_State).Replace("[TypeChildId]", twtc.CoursewareType_CtId).Replace("[Type]", twtc.CoursewareType_ParentId).Replace("[TypeName]", twtc.CoursewareType_CtName);
                                }
                            }

                            sBuilder.Replace("<$CoursewareTypeChildList(" + CoursewareTypeChildListStr + ") CoursewareTypeChildList$>", childTypehtml);

                        }
                    }
                }
                else
                {
                    // With no type selected: if the template also has a top-level type list, the
                    // child-list markers are blanked. Otherwise the top-level types (parent "0")
                    // are listed after a bold "All".
                    if (sBuilder.ToString().IndexOf("<$CoursewareTypeList") > 0)
                    {
                        childTypehtml = "";

                        sBuilder.Replace("<$CoursewareTypeChildList $>", childTypehtml);
                        sBuilder.Replace("<$CoursewareTypeChildList(" + CoursewareTypeChildListStr + ") CoursewareTypeChildList$>", childTypehtml);
                    }
                    else
                    {

                        childTypehtml = "<a><strong>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamHistory_List_All", "") + "</strong></a> ";
                        coursewaretypechild = new CalroTra.Dal.ADOTKS_CoursewareType().GetByParentId("0");

                        if (coursewaretypechild != null)
                        {
                            foreach (PRINOVIO_CoursewareType twtc in coursewaretypechild)
                            {

                                childTypehtml = childTypehtml + " <a href='/Mall/Mall_List.aspx?typeid=" + twtc.CoursewareType_CtId + "'/>" + twtc.CoursewareType_CtName + "</a> ";
                            }
                        }
                    }

                }
                // The bare marker is replaced in every branch, and this does nothing when the
                // template lacks it.
                sBuilder.Replace("<$CoursewareTypeChildList $>", childTypehtml);

            }

            // The top-level types (parent "0") are listed here. 21 is the length of
            // "<$CoursewareTypeList(", and the catch-on-bare-marker rule used above applies to
            // this marker too.
            int CoursewareTypeList = sBuilder.ToString().IndexOf("<$CoursewareTypeList");//类型列表
            if (CoursewareTypeList > 0)
            {
                string CoursewareTypeListStr = "";
                try
                {
                    CoursewareTypeListStr = sBuilder.ToString().Substring(CoursewareTypeList + 21, sBuilder.ToString().IndexOf(") CoursewareTypeList$>") - CoursewareTypeList - 21);
                }
                catch
                {
                }
                IList<PRINOVIO_CoursewareType> coursewaretype = new CalroTra.Dal.ADOTKS_CoursewareType().GetByParentId("0");
                string coursewaretypehtml = "";
                if (coursewaretype != null)
                {
                    if (string.IsNullOrEmpty(CoursewareTypeListStr))
                    {
                        foreach (PRINOVIO_CoursewareType twt in coursewaretype)
                        {
                            if (type == twt.CoursewareType_CtId)
                            {
                                coursewaretypehtml = coursewaretypehtml + " <a> <strong> " + twt.CoursewareType_CtName + " </strong></a> ";
                            }
                            else
                            {
                                coursewaretypehtml = coursewaretypehtml + " <a href='/Mall/Mall_List.aspx?typeid=" + twt.CoursewareType_CtId + "'/>" + twt.CoursewareType_CtName + "</a> ";
                            }

                        }
                    }
                    else
                    {
                        foreach (PRINOVIO_CoursewareType twt in coursewaretype)
                        {
                            if (type == twt.CoursewareType_CtId)
                            {
                                coursewaretypehtml = coursewaretypehtml + CoursewareTypeListStr.Replace(CoursewareTypeListStr, "<strong>" + twt.CoursewareType_CtName + " </strong>");
                            }
                            else
                            {
                                // The template form fills [Courseware_State], [TypeName] and
                                // [typeid], and the selected type becomes a bold name with no
                                // link.
                                coursewaretypehtml = coursewaretypehtml + CoursewareTypeListStr.Replace("[Courseware_State]", Courseware_State).Replace("[TypeName]", twt.CoursewareType_CtName).Replace("[typeid]", twt.CoursewareType_CtId);
                            }

                        }
                    }
                }
                else
                {
                    coursewaretypehtml = coursewaretypehtml + "<strong> " + RM.Common.DotNetConfig.LanguageHelper.GetKey("Null", "") + "</strong>";
                }
                // The form of the marker to replace is chosen by whether any inner content was
                // extracted.
                if (string.IsNullOrEmpty(CoursewareTypeListStr))
                {
                    sBuilder.Replace("<$CoursewareTypeList $>", coursewaretypehtml);
                }
                else
                {
                    sBuilder.Replace("<$CoursewareTypeList(" + CoursewareTypeListStr + ") CoursewareTypeList$>", coursewaretypehtml);
                }
            }
            // TemplateOver does the final pass with the values added earlier. Response.End then
            // stops the request, which in ASP.NET raises a ThreadAbortException, so nothing after
            // it runs.
            string strOut = templates.TemplateOver(sBuilder.ToString());
            Response.Write(strOut);
            Response.End();
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal: "a'b" becomes
        /// "a''b". A null value stays null, and concatenation then treats it as empty.
        /// </summary>
        private static string SqlText(string s)
        {
            return s == null ? null : s.Replace("'", "''");
        }
    }
}
