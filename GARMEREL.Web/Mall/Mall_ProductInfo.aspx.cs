/*
 * Renders the public detail page for one bundled product, chosen by the "id" query value, by
 * filling a site template and writing the resulting HTML straight to the response. The template
 * file is loaded into one StringBuilder, and each "<$...$>" tag found in it is replaced by a
 * section built from the product record and its detail rows, which are loaded once into il and
 * shared by every section. Some detail rows end the request early: a product with exactly one "商品"
 * or "课程" detail redirects to that item's own page. Extra values go to the Templates object
 * through Add, and TemplateOver produces the final text, which is also handed to
 * Mall_Index.CreateHtml before being written.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetConfig;
using System.Text;
using RM.Common.DotNetBean;
using RM.Common.DotNetData;
using System.Data.SqlClient;
using System.Net.Security;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Xml.XPath;

namespace GARMEREL.Web.Mall
{
    public class Mall_ProductInfo : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing or empty id skips all rendering and redirects to the product list at the
            // bottom of the method.
            string id = Request.QueryString["id"];
            if (id != null && id != "")
            {
                CalroTra.Dal.Templates tem = new CalroTra.Dal.Templates();
                //获取当前配置模板
                string template = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("Template");
                System.Text.StringBuilder list = new StringBuilder();
                string customer = string.Empty;

                // CreateHtml is called here with an empty string under the same two keys used for
                // the rendered page near the end of the method; a non-empty returned URL sends the
                // visitor there before any template work is done.
                string url = Mall_Index.CreateHtml(list.ToString(), "Pro", "ProducttInfo" + id);
                // "userid" is registered with the template only when a session user exists, so
                // anonymous visitors get no value for it.
                if (RM.Common.DotNetBean.RequestSession.GetSessionUser() != null)
                {
                    if (RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString() != "" && RM.Common.DotNetBean.RequestSession.GetSessionUser() != null)
                    {
                        tem.Add("userid", RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString() != "" ? RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString() : "");
                    }
                }

                if (!string.IsNullOrEmpty(url))
                {
                    // Response.Redirect with one argument ends the response, so nothing below runs
                    // once a URL is returned.
                    Response.Redirect(url);
                }

                //获取模板
                list.Append(tem.HtmlCommon(Server.MapPath("/Template/" + template + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));

                string cwname = "";

                // Default breadcrumb; the hrefList block further down replaces it with a link to
                // the product's course type when that type can be found.
                string xmlpath = "<a href='/'>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Page_firstPage")
                    + "</a> &gt;<a href='/Mall/Mall_ProductList.aspx'>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_Info_PeiXunJingXtc") + "</a>";

                StringBuilder ProductInfo = new StringBuilder();
                StringBuilder ProduceDiscription = new StringBuilder();
                StringBuilder ProductOther = new StringBuilder();
                Base_AppendProduct ap = new Base_AppendProduct();
                ADOBase_AppendProduct ado = new ADOBase_AppendProduct();
                CalroTra.Dal.Base_AppendProductDetail detail = new CalroTra.Dal.Base_AppendProductDetail();
                ADOBase_AppendProductDetail detailDal = new ADOBase_AppendProductDetail();
                IList<CalroTra.Dal.Base_AppendProductDetail> il = null;
                // Detail rows of the product; the ProductOther, ChapterList and LivList sections
                // all read this same list.
                il = detailDal.GetAllByAppendProduct_ID(id);
                // The product record is registered as "Pro" for TemplateOver, independently of the
                // ProductInfo section, which loads it again.
                tem.Add("Pro", ado.GetByKey(id));
                #region 其他列表
                //<$ProductOther $> 内容列表
                if (list.ToString().IndexOf("<$ProductOther") > 0)
                {
                    if (il != null && il.Count > 0)
                    {
                        // With exactly one detail row of type "商品" or "课程", the visitor is
                        // redirected to that item's page and the response ends; any other single
                        // type falls through to the list.
                        if (il.Count == 1)
                        {
                            switch (il[0].AppendProductDetail_Type)
                            {
                                case "商品":
                                    Response.Redirect("/Mall/Mall_AppendShopInfo.aspx?id=" + il[0].AppendProductDetail_OtherID);
                                    break;
                                case "课程":
                                    Response.Redirect("/Mall/Mall_Info.aspx?id=" + il[0].AppendProductDetail_OtherID);
                                    break;
                            }
                        }
                        ProductOther.Append("<ul>");
                        IList<CalroTra.Models.Base_AppendShopWare> ShopWare = null;
                        IList<PRINOVIO_Courseware> Csw = null;
                        IList<CalroTra.Models.PRINOVIO_ExaminationPaper> Exam = null;
                        // The three linked-item lists are looked up by the product id, not taken
                        // from il; il only decides whether the list is built at all.
                        ShopWare = new ADOBase_AppendShopWare().GetAllByKey(id);
                        Csw = new ADOBase_AppendShopWare().GetAllCSByKey(id);
                        Exam = new ADOBase_AppendShopWare().GetAllExamByKey(id);
                        if (ShopWare != null)
                        {
                            foreach (CalroTra.Models.Base_AppendShopWare shopware in ShopWare)
                            {
                                ProductOther.Append("<li><img src='" + shopware.ShopWare_Photo +
                                    "' width='150px' height='150px'/><br />" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_AppendShopList_ShopName")
                                    + "<a href=\"javascript:ahref('/Mall/Mall_AppendShopInfo.aspx?id="
                                    + shopware.ShopWare_ID + "')\">" + shopware.ShopWare_Name + "</a></li>");

                            }
                        }
                        if (Csw != null)
                        {
                            foreach(CalroTra.Models.PRINOVIO_Courseware cw in Csw)
                            {
                                ProductOther.Append("<li><img src='/Training/Courseware/Courseware_Image.ashx?id="
                              + cw.Courseware_CsID + "' width='150px' height='150px'/><br />" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_AppendShopList_ShopName")
                              + "<a href=\"javascript:ahref('/Mall/Mall_Info.aspx?id="
                              + cw.Courseware_CsID + "');\">" + cw.Courseware_CsName + "</a></li>");
                            }
                        }
                        if (Exam != null)
                        {
                            foreach (CalroTra.Models.PRINOVIO_ExaminationPaper exam in Exam)
                            {
                                // Exam papers get a fixed icon and their name but no link.
                                ProductOther.Append("<li><img src='/Themes/Images/32/4946_future-projects.png' width='32px' height='32px' /><br />" + RM.Common.DotNetConfig.LanguageHelper.GetKey("MyExamPlan-sjm") + exam.Examination_Name + "</li>");
                            }
                        }
                        ProductOther.Append("</ul>");
                    }
                    else
                    {
                        // No detail rows gives the localized "Null" text instead of a list.
                        ProductOther.Append(RM.Common.DotNetConfig.LanguageHelper.GetKey("Null"));
                    }
                    // Only the exact form with one space before "$>" is replaced.
                    list.Replace("<$ProductOther $>", ProductOther.ToString());


                }

                //<$ProductOther( $> 内容列表
                if (list.ToString().IndexOf("<$ProductOther(") > 0)
                {
                    // Both forms build the plain list and the card markup in customer side by
                    // side; the text inside the parentheses decides which one is inserted.
                    if (il != null)
                    {
                        // Same early redirect as in the plain section: a single "商品" or "课程"
                        // detail ends the request here.
                        if (il.Count == 1)
                        {
                            switch (il[0].AppendProductDetail_Type)
                            {
                                case "商品":
                                    Response.Redirect("/Mall/Mall_AppendShopInfo.aspx?id=" + il[0].AppendProductDetail_OtherID);
                                    break;
                                case "课程":
                                    Response.Redirect("/Mall/Mall_Info.aspx?id=" + il[0].AppendProductDetail_OtherID);
                                    break;
                            }
                        }
                        IList<CalroTra.Models.Base_AppendShopWare> ShopWare = null;
                        IList<PRINOVIO_Courseware> Csw = null;
                        IList<CalroTra.Models.PRINOVIO_ExaminationPaper> Exam = null;
                        ShopWare = new ADOBase_AppendShopWare().GetAllByKey(id);
                        Csw = new ADOBase_AppendShopWare().GetAllCSByKey(id);
                        Exam = new ADOBase_AppendShopWare().GetAllExamByKey(id);
                        // Card row template; "[img]" and "[name]" are filled in for each linked
                        // item and the results are concatenated into customer.
                        string licont = "<li><div class=\"cc-l-wrap\"><div class=\"course-img\"><img xsrc=\"[img]\" src=\"[img]\" class=\"img-responsive\" alt=\"\" /><div class=\"cc-mask\"></div></div><h3 class=\"hLh30 txtOf mt10\"><a href=\"#\" title=\"[name]\" class=\"course-title fsize18 c-333\">[name]</a></h3></div></li> ";
                        if (ShopWare != null)
                        {
                            foreach (CalroTra.Models.Base_AppendShopWare shopware in ShopWare)
                            {
                                ProductOther.Append("<li><img src='" + shopware.ShopWare_Photo +
                                        "' width='150px' height='150px'/><br />" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_AppendShopList_ShopName")
                                        + "<a href=\"javascript:ahref('/Mall/Mall_AppendShopInfo.aspx?id="
                                        + shopware.ShopWare_ID + "')\">" + shopware.ShopWare_Name + "</a></li>");
                                customer += licont.Replace("[img]", shopware.ShopWare_Photo).Replace("[href]", "javascript:ahref('/Mall/Mall_AppendShopInfo.aspx?id=" + shopware.ShopWare_ID + "')").Replace("[name]", shopware.ShopWare_Name);

                            }
                        }
                        if (Csw != null)
                        {
                            foreach (PRINOVIO_Courseware cw in Csw)
                            {
                                customer += licont.Replace("[img]", "/Training/Courseware/Courseware_Image.ashx?id=" + cw.Courseware_CsID).Replace("[href]", "javascript:ahref('/Mall/Mall_Info.aspx?id=" + cw.Courseware_CsID + "')").Replace("[name]", cw.Courseware_CsName);
                                ProductOther.Append("<li><img src='/Training/Courseware/Courseware_Image.ashx?id="
                                + cw.Courseware_CsID + "' width='150px' height='150px'/><br />" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_AppendShopList_ShopName")
                                + "<a href=\"javascript:ahref('/Mall/Mall_Info.aspx?id="
                                + cw.Courseware_CsID + "');\">" + cw.Courseware_CsName + "</a></li>");
                            }
                        }
                        if (Exam != null)
                        {
                            foreach (CalroTra.Models.PRINOVIO_ExaminationPaper exam in Exam)
                            {
                                customer += licont.Replace("[img]", "/Themes/Images/32/4946_future-projects.png").Replace("[href]", "#").Replace("[name]", exam.Examination_Name);
                                ProductOther.Append("<li><img src='/Themes/Images/32/4946_future-projects.png' width='32px' height='32px' /><br />" + RM.Common.DotNetConfig.LanguageHelper.GetKey("MyExamPlan-sjm") + exam.Examination_Name + "</li>");
                            }
                        }
                    }
                    else
                    {
                        ProductOther.Append(RM.Common.DotNetConfig.LanguageHelper.GetKey("Null"));
                    }
                    //<$ProductOther(7x5简单的布局器) ProductOther$>
                    string title = list.ToString().Substring(list.ToString().IndexOf("<$ProductOther(")
                       + 15, list.ToString().IndexOf(") ProductOther$>") - list.ToString().IndexOf("<$ProductOther(") - 15);
                    // An empty title inserts the plain list; any non-empty title inserts the card
                    // markup, and the title text itself never appears in the output.
                    if (string.IsNullOrEmpty(title))
                    {
                        list.Replace("<$ProductOther(" + title + ") ProductOther$>", ProductOther.ToString());
                    }
                    else
                    {
                        list.Replace("<$ProductOther(" + title + ") ProductOther$>", customer);
                    }
                }
                #endregion

                #region 章节列表
                //$ChapterList$
                if (list.ToString().IndexOf("<$ChapterList(") > 0)
                {
                    string ChapterList = "";

                    string licont = "";
                    // Skipping 15 characters passes over "<$ChapterList(" and one following space,
                    // so the tag is written as "<$ChapterList( row) ChapterList$>"; the
                    // replacement below rebuilds the tag in that same spaced form.
                    string title = list.ToString().Substring(list.ToString().IndexOf("<$ChapterList(")
                       + 15, list.ToString().IndexOf(") ChapterList$>") - list.ToString().IndexOf("<$ChapterList(") - 15);
                    // A non-empty title is used as the row template, with "[name]" replaced by
                    // each chapter's name; otherwise a default heading row is used.
                    if (!string.IsNullOrEmpty(title))
                    {
                        licont = title;
                    }
                    else
                    {
                        licont = "<li><div><h3 class=\"hLh30 txtOf mt10\"><a href=\"#\" title=\"[name]\" class=\"course-title fsize18 c-333\">[name]</a></h3></div></li> ";
                    }
                    int iLu = 0;
                    if (il != null && il.Count > 0)
                    {
                        foreach (CalroTra.Dal.Base_AppendProductDetail v in il)
                        {
                            // Only "章节" rows are counted in iLu and rendered; other detail types
                            // are ignored here.
                            switch (v.AppendProductDetail_Type)
                            {
                                case "章节":
                                    iLu++;
                                    ChapterList += licont.Replace("[name]", v.AppendProductDetail_OtherName);
                                    break;
                            }

                        }
                    }
                    else
                    {
                        ChapterList = RM.Common.DotNetConfig.LanguageHelper.GetKey("Null");
                    }

                    // With no chapter rows the output is empty, which also clears the "Null" text
                    // set when il has no rows at all.
                    if (iLu == 0)
                    {
                        ChapterList = "";
                    }
                    list.Replace("<$ChapterList( " + title + ") ChapterList$>", ChapterList);
                }



                #endregion

                #region 直播列表
                //$LivList$
                if (list.ToString().IndexOf("<$LivList(") > 0)
                {
                    string ChapterList = "";

                    string licont = "<li><div class=\"cc-l-wrap\"><div class=\"course-img\"><img xsrc=\"[img]\" src=\"[img]\" class=\"img-responsive\" alt=\"\" /><div class=\"cc-mask\"></div></div><h3 class=\"hLh30 txtOf mt10\"><a href=\"#\" title=\"[name]\" class=\"course-title fsize18 c-333\">[name]</a></h3></div></li> ";
                    string ID = "";
                    if (il != null && il.Count > 0)
                    {
                        foreach (CalroTra.Dal.Base_AppendProductDetail v in il)
                        {
                            switch (v.AppendProductDetail_Type)
                            {
                                // Collects the ids of "直播" rows as a quoted, comma-separated list,
                                // doubling any single quote; ids a and b'c give 'a','b''c'.
                                case "直播":
                                    if (ID == "")
                                        ID = "'" + (v.AppendProductDetail_OtherID ?? "").Replace("'", "''") + "'";
                                    else
                                        ID += ",'" + (v.AppendProductDetail_OtherID ?? "").Replace("'", "''") + "'";
                                    break;
                            }
                        }
                    }
                    // With no live ids the filter is " and 1=2 ", which matches no row, so the
                    // list comes back empty instead of holding every broadcast.
                    string wher = " and 1=2 ";
                    if (ID != "")
                        wher = " and LiveTelecast_Id in (" + ID + ")";

                    // The filter fragment is passed to GetAll as text, so it is either the
                    // empty-result condition above or an IN list over LiveTelecast_Id.
                    System.Collections.IList list2 = CalroTra.Dal.ADOTKS_LiveTelecast.GetAll(wher);
                    if (list2 != null)
                    {
                        if (list2.Count > 0)
                        {
                            foreach (PRINOVIO_LiveTelecast Live in list2)
                            {
                                // Each broadcast becomes a card with its name and the cover image
                                // under /LiveTelecast/UserImg/.
                                ChapterList += licont.Replace("[name]", Live.LiveTelecast_Name).Replace("[img]", "/LiveTelecast/UserImg/" + Live.LiveTelecast_CoverName);
                            }
                        }
                    }
                    // 10 is the length of "<$LivList(". Both branches below insert the same live
                    // list, so the title only has to match for the tag to be replaced.
                    string title = list.ToString().Substring(list.ToString().IndexOf("<$LivList(")
                       + 10, list.ToString().IndexOf(") LivList$>") - list.ToString().IndexOf("<$LivList(") - 10);
                    if (string.IsNullOrEmpty(title))
                    {
                        list.Replace("<$LivList(" + title + ") LivList$>", ChapterList);
                    }
                    else
                    {
                        list.Replace("<$LivList(" + title + ") LivList$>", ChapterList);
                    }
                }



                #endregion

                #region 产品信息与详细

                // The product block is built only when the template contains both the ProductInfo
                // and the ProductContent tags.
                if (list.ToString().IndexOf("$ProductInfo") > 0 && list.ToString().IndexOf("$ProductContent") > 0)
                {
                    ap = ado.GetByKey(id);
                    // A missing product fills the info, description and cwname with the localized
                    // "Null" text.
                    if (ap == null)
                    {
                        ProductInfo.Append(RM.Common.DotNetConfig.LanguageHelper.GetKey("Null"));
                        ProduceDiscription.Append(RM.Common.DotNetConfig.LanguageHelper.GetKey("Null"));
                        cwname = RM.Common.DotNetConfig.LanguageHelper.GetKey("Null");
                    }
                    else
                    {
                        ProductInfo.Append(" <img src='" + ap.AppendProduct_Photo + "' width='300' height='225' alt='" + ap.AppendProduct_Name + "'class='csinfo_img fl' />");
                        ProductInfo.Append("<div class='csinfo_txtli'><h1>" + ap.AppendProduct_Name
                            + "</h1>");
                        ProductInfo.Append("<li>"
                        + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_AppendShopInfo_Price")
                        + ":<strong style='color:red; font-size:18px;'>￥ "
                        + ap.AppendProduct_Price
                        + " </strong> " + ap.AppendProduct_Unit + "</li>");
                        ProductInfo.Append("<li>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_Info_PeiXunKm")
                            + ":" + ap.AppendProduct_Specialty
                            + "</li>");
                        ProductInfo.Append("<li>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_Info_ZhuJiang")
                            + ":" + ap.AppendProduct_TeacherName + "</li>");
                        ProductInfo.Append("<li>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_Info_PeiXunData")
                            + ":" + ap.AppendProduct_ClassCount + "</li>");
                        // Two links call addByCart with the name, the product id twice, the price
                        // and "2"; the last argument is "buy" for immediate purchase and empty for
                        // add-to-cart.
                        ProductInfo.Append("<a href=\"javascript:addByCart('"
                            + ap.AppendProduct_Name
                            + "','" + id + "','" + id +
                           "','" + ap.AppendProduct_Price
                           + "','2','buy');\"  class='csinfo_buy' style='float:left;margin-left:10px;'>"
                           + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_AppendShopInfo_Ljgm")
                           + "</a>  <a href=\"javascript:addByCart('"
                           + ap.AppendProduct_Name
                           + "','" + id + "','" + id + "','"
                            + ap.AppendProduct_Price + "','2','');\" id=\"csinfo_buycart\" class='csinfo_buycart'  >"
                           + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_AppendShopInfo_Jrgwc") + "</a></div>");

                        cwname = ap.AppendProduct_Name;
                        // Names longer than 10 characters are cut to their first 9 and given a
                        // localized suffix: a 12-character name keeps 9, while a 10-character name
                        // is left whole.
                        if (cwname.Length > 10)
                        {
                            cwname = cwname.Substring(0, 9) + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_AppendShopInfo_xxdetail");
                        }
                        if (ap.AppendProduct_Discription == null)
                        {
                            ProduceDiscription.Append(RM.Common.DotNetConfig.LanguageHelper.GetKey("Null"));
                        }
                        else
                        {
                            ProduceDiscription.Append("<p>" + ap.AppendProduct_Discription + "</p>");
                        }
                    }
                }

                // These replacements run even when the product block was skipped, in which case
                // the tags become empty strings.
                list.Replace("<$cwname $>", cwname);
                list.Replace("<$ProductContent $>", ProduceDiscription.ToString());
                list.Replace("<$ProductInfo $>", ProductInfo.ToString());
                // ap starts as a new object and is reassigned only in the product block, so it is
                // non-null here even when that block did not run.
                if (list.ToString().IndexOf("<$hrefList $>") > 0 && ap != null)
                {
                    IList<PRINOVIO_CoursewareType> list2 = new ADOTKS_CoursewareType().GetByKey(ap.AppendProduct_Type);
                    if (list2 != null && list2.Count > 0)
                    {
                        // A type whose parent id is "0" is top-level and is linked directly;
                        // otherwise the breadcrumb links to its parent type.
                        if (list2[0].CoursewareType_ParentId == "0")
                        {
                            xmlpath = "<a href='/Mall/Mall_Index.aspx'>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Page_firstPage")
                                + "</a> &gt;<a href='/Mall/Mall_ProductList.aspx?typeId=" + ap.AppendProduct_Type
                                + "'>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_Info_PeiXunKeCw") + "</a>";
                        }
                        else
                        {
                            xmlpath = "<a href='/Mall/Mall_Index.aspx'>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Page_firstPage")
                                + "</a> &gt;<a href='/Mall/Mall_ProductList.aspx?typeId=" + list2[0].CoursewareType_ParentId
                                + "'>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mall_Info_PeiXunKeCw") + "</a>";
                        }
                    }
                }

                list.Replace("<$hrefList $>", xmlpath);

                #endregion
                #region 学习人数
                //学习人数
                if (list.ToString().IndexOf("<$stu_num") > 0)
                {
                    //获取购买该课程的所有人
                    IList<Finance_Order> user = new ADOTKS_Courseware().GetStudengByTCID(id);
                    string userteacher = "";
                    // stu_num is the number of orders returned for this product id.
                    string stu_num = user.Count.ToString();
                    if (user != null && user.Count > 0)
                    {
                        foreach (Finance_Order u in user)
                        {
                            // Each buyer is shown as an avatar served by User_Image.ashx, with the
                            // user name HTML-encoded in both the alt text and the caption.
                            userteacher = userteacher + "<span><img alt=\"" + HttpUtility.HtmlEncode(u.Order_UserName) + "\" src=\"/Mall/User_Image.ashx?id=" + u.Order_UserID + "\"><tt class=\"c-999\">" + HttpUtility.HtmlEncode(u.Order_UserName) + "</tt></span>";
                        }
                    }
                    // StringBuilder.Replace returns the same builder, so the chained call applies
                    // both replacements to list.
                    list.Replace("<$stu_num $>", stu_num).Replace("<$stu_html $>", userteacher);
                }
                #endregion
                // Registers the product record again as "bap" and the configured DistributedUrl
                // for TemplateOver.
                tem.Add("bap", ado.GetByKey(id));
                string DistributedUrl = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("DistributedUrl");
                tem.Add("DistributedUrl", DistributedUrl);

                // The fully rendered page goes to CreateHtml under the same keys as the first call
                // at the top.
                Mall_Index.CreateHtml(tem.TemplateOver(list.ToString()), "Pro", "ProducttInfo" + id);

                // TemplateOver runs a second time on the same text to produce the response body,
                // and Response.End stops the page from rendering anything else.
                Response.Write(tem.TemplateOver(list.ToString()));
                Response.End();
            }
            else
            {
                // A relative redirect that resolves inside the /Mall/ folder.
                Response.Redirect("Mall_ProductList.aspx");

            }
        }
    }
}
