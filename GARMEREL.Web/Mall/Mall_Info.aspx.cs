/*
 * Renders a course detail page from an HTML template: Page_Load reads the id query value, loads
 * the courseware record and the template file, then fills each placeholder tag it finds with HTML
 * built from the record and related lookups. All detection and replacement work on one
 * StringBuilder, so later blocks search text that earlier blocks have already substituted. The
 * public CS_* fields carry the course name, price, teacher, duration and action links into the
 * template. The finished text goes through the Templates object's TemplateOver, is passed to
 * Mall_Index.CreateHtml and is written to the response; without an id the request is redirected to
 * the list page.
 */
using System;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GARMEREL.Busines;
using RM.Common.DotNetUI;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using System.Collections.Generic;
using CalroTra.Dal;
using GARMEREL.Web;

using GARMEREL.Web.Mall;
using RM.Common.DotNetBean;
using CalroTra.Models;
namespace GARMEREL.Web.Mall
{
    public class Mall_Info : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// These default to empty strings, so their tags are replaced by nothing when the
        /// courseware is missing or the courseware block is skipped.
        /// </summary>
        public string CS_name = "";
        public string CS_price = "";
        public string CS_teacher = "";
        public string CS_data = "";

        /// <summary>
        /// After the courseware block this holds complete anchor markup (two anchors for paid
        /// courses), not a bare URL; only inside the free, logged-in branch does it briefly hold a
        /// path.
        /// </summary>
        public string CS_url = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Receives the courseware and DistributedUrl through Add before TemplateOver processes
            // the final text.
            Templates app = new Templates();
            string id = Request.QueryString["id"];
            // A null or empty id skips all rendering and falls through to the redirect to
            // Mall_List.aspx.
            if (id != null && id != "")
            {
                string template = ConfigHelper.GetAppSettings("Template");

                System.Text.StringBuilder html = new System.Text.StringBuilder();
                string url = GARMEREL.Web.Mall.Mall_Index.CreateHtml(html.ToString(), "CS", "Info" + id);
                // The template path comes from the Template app setting plus the requested page
                // name with "aspx" swapped for "htm", e.g. a request for Mall_Info.aspx loads
                // /Template/<Template>/Mall_Info.htm.
                html.Append(app.HtmlCommon(Server.MapPath("/Template/" + template + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));
                #region 标签模版
                string hotList = "";
                string more = "";
                string title = "";
                // Default breadcrumb, kept when the course or its type cannot be resolved in the
                // hrefList step further down.
                string hrefList = "<a href='/'>首页</a> &gt;<a href='/Mall/Mall_List.aspx'>课程</a>";
                //实例化课件对象
                PRINOVIO_Courseware cs = new PRINOVIO_Courseware();
                //获取课件对象
                cs = new ADOTKS_Courseware().GetByKey(id);
                //课件对象放入app块里
                app.Add("cw", cs);
                // The course body is built only when the template contains both the list and
                // content tags; otherwise hotList, more and title stay empty and the CS_* fields
                // keep their empty defaults.
                if (html.ToString().IndexOf("$coursewarelist") > 0 && html.ToString().IndexOf("$coursewareContent") > 0)
                {
                    // GetByKey can return null for an unknown id; every later block also checks cs
                    // before using it.
                    if (cs == null)
                    {
                        hotList = LanguageHelper.GetKey("Null", "") ?? "";
                        more = LanguageHelper.GetKey("Null", "") ?? "";
                        title = LanguageHelper.GetKey("Null", "") ?? "";
                    }
                    else
                    {
                        // The details block opens the csinfo_txtli div here; each buy/learn branch
                        // below appends the closing </div>.
                        hotList += " <img src='/Training/Courseware/Courseware_Image.ashx?id=" + cs.Courseware_CsID + "' width='300' height='225' alt='" + cs.Courseware_CsName + "'class='csinfo_img fl' />";
                        hotList += "<div class='csinfo_txtli'><h1>" + cs.Courseware_CsName + "</h1>";
                        hotList += "<li>" + LanguageHelper.GetKey("Mall_AppendShopInfo_Price", "") + ":<strong style='color:red; font-size:18px;'> " + cs.Courseware_Price + "</strong>" + cs.Courseware_Unit + "</li>";
                        hotList += "<li>" + LanguageHelper.GetKey("Mall_Info_ZhuJiang", "") + ":" + cs.Courseware_CsTeacher + "</li>";
                        hotList += "<li>" + LanguageHelper.GetKey("Mall_Info_PeiXunData", "") + ":" + cs.Courseware_SumDate + LanguageHelper.GetKey("Courseware_Minute", "") + "</li>";
                        hotList += "<li>" + LanguageHelper.GetKey("Mall_Info_UpdateTime", "") + ":" + cs.Courseware_CsLastUpdateDate + "</li>";
                        hotList += "<li>" + LanguageHelper.GetKey("Mall_Info_PeiXunFs", "") + ":" + LanguageHelper.GetKey("Learn_kejian", "") + "</li>";

                        // CS_price joins price and unit without a separator, e.g. price 99 and
                        // unit "元" give "99元".
                        CS_name = cs.Courseware_CsName;
                        CS_price = cs.Courseware_Price + cs.Courseware_Unit;
                        CS_teacher = cs.Courseware_CsTeacher;
                        CS_data = cs.Courseware_SumDate.ToString();
                        // A zero price marks a free course: it gets a learn link instead of
                        // purchase and cart buttons.
                        if (cs.Courseware_Price == 0)
                        {
                            // Reads the session user directly, so a logged-in visitor gets a
                            // direct link and an anonymous one gets a login prompt.
                            if (RequestSession.GetSessionUser() != null)
                            {
                                // Both pattern spellings "三屏分模式" and "三分屏模式" map to Learn_Fen,
                                // "文档模式" maps to Learn_FenWen, and any other pattern, including
                                // null, falls back to LearnPC.
                                if (cs.Courseware_Pattern == "三屏分模式")
                                {
                                    hotList += " <a href='/Training/Learn/Learn_Fen.aspx?key=" + cs.Courseware_CsID + "' class='csinfo_buy'>" + LanguageHelper.GetKey("Mall_Info_PeiXunljlook", "") + "</a> </div>";
                                    CS_url = "/Training/Learn/Learn_Fen.aspx?key=" + cs.Courseware_CsID;
                                }
                                else if (cs.Courseware_Pattern == "文档模式")
                                {
                                    hotList += " <a href='/Training/Learn/Learn_FenWen.aspx?key=" + cs.Courseware_CsID + "' class='csinfo_buy'>" + LanguageHelper.GetKey("Mall_Info_PeiXunljlook", "") + "</a> </div>";
                                    CS_url = "/Training/Learn/Learn_FenWen.aspx?key=" + cs.Courseware_CsID;
                                }
                                else if (cs.Courseware_Pattern == "三分屏模式")
                                {
                                    hotList += " <a href='/Training/Learn/Learn_Fen.aspx?key=" + cs.Courseware_CsID + "' class='csinfo_buy'>" + LanguageHelper.GetKey("Mall_Info_PeiXunljlook", "") + "</a> </div>";
                                    CS_url = "/Training/Learn/Learn_Fen.aspx?key=" + cs.Courseware_CsID;
                                }
                                else
                                {
                                    hotList += " <a href='/Training/Learn/LearnPC.aspx?key=" + cs.Courseware_CsID + "' class='csinfo_buy'>" + LanguageHelper.GetKey("Mall_Info_PeiXunljlook", "") + "</a> </div>";
                                    CS_url = "/Training/Learn/LearnPC.aspx?key=" + cs.Courseware_CsID;
                                }
                                // Turns the bare path chosen above into the button markup that
                                // replaces the CS_url tag.
                                CS_url = "<a href='" + CS_url + "' class='btn btn-warning'>" + LanguageHelper.GetKey("Mall_Info_PeiXunljlook", "") + "</a>";
                            }
                            else
                            {
                                // Same pattern-to-page mapping as the logged-in branch, but the
                                // URL is only stored for the client-side login handler.
                                string CSLeranUrl = "";
                                if (cs.Courseware_Pattern == "三屏分模式")
                                {
                                    CSLeranUrl = "/Training/Learn/Learn_Fen.aspx?key=" + cs.Courseware_CsID;
                                }
                                else if (cs.Courseware_Pattern == "文档模式")
                                {
                                    CSLeranUrl = "/Training/Learn/Learn_FenWen.aspx?key=" + cs.Courseware_CsID;
                                }
                                else if (cs.Courseware_Pattern == "三分屏模式")
                                {
                                    CSLeranUrl = "/Training/Learn/Learn_Fen.aspx?key=" + cs.Courseware_CsID;
                                }
                                else
                                {
                                    CSLeranUrl = "/Training/Learn/LearnPC.aspx?key=" + cs.Courseware_CsID;
                                }

                                // The learn URL travels in the data attribute, and userlogin(this)
                                // is given the anchor so it can read it; the href itself does
                                // nothing.
                                hotList += " <a href='javascript:void();' onclick='javascript:userlogin(this);' class='csinfo_buy'  data='" + CSLeranUrl + "' >" + LanguageHelper.GetKey("Mall_Info_PeiXunLoginLook", "") + "</a> </div>";
                                CS_url = "<a href='javascript:void();' onclick='javascript:userlogin(this);' class='btn btn-warning '  data='" + CSLeranUrl + "' >" + LanguageHelper.GetKey("Mall_Info_PeiXunLoginLook", "") + "</a>";
                            }

                        }
                        else
                        {
                            // Paid courses get two addByCart calls that differ only in the last
                            // argument: 'buy' for the purchase button and '' for the add-to-cart
                            // button.
                            hotList += " <a href=\"javascript:addByCart('" + cs.Courseware_CsName + "','" + id + "','','" + cs.Courseware_Price + "','2','buy');\" class='csinfo_buy' style='float:left;margin-left:10px;'   >" + LanguageHelper.GetKey("Mall_AppendShopInfo_Ljgm", "") + "</a> <a href=\"javascript:addByCart('" + cs.Courseware_CsName + "','" + id + "','','" + cs.Courseware_Price + "','2', '');\" class='csinfo_buycart' id='csinfo_buycart'  >" + LanguageHelper.GetKey("Mall_AppendShopInfo_Jrgwc", "") + "</a> </div>";
                            CS_url = "<a href=\"javascript:addByCart('" + cs.Courseware_CsName + "','" + id + "','','" + cs.Courseware_Price + "','2','buy');\" class='btn btn-warning' style='float:left;margin-left:10px;'   >" + LanguageHelper.GetKey("Mall_AppendShopInfo_Ljgm", "") + "</a> " + "<a href=\"javascript:addByCart('" + cs.Courseware_CsName + "','" + id + "','','" + cs.Courseware_Price + "','2', '');\" class=' btn btn-danger' id='csinfo_buycart'  >" + LanguageHelper.GetKey("Mall_AppendShopInfo_Jrgwc", "") + "</a>";
                        }
                        #region 标题截取长度
                        // Names longer than 10 characters keep their first 9 plus a localized
                        // suffix, e.g. a 12-character name becomes 9 characters plus the suffix.
                        title = cs.Courseware_CsName;
                        if (title.Length > 10)
                        {
                            title = title.Substring(0, 9) + LanguageHelper.GetKey("Mall_AppendShopInfo_xxdetail", "");
                        }
                        #endregion
                        // A null description yields the localized placeholder followed by an empty
                        // paragraph, since the append below still runs.
                        if (cs.Courseware_CsDiscription == null)
                        {
                            more = LanguageHelper.GetKey("Null", "") ?? "";
                        }
                        more += "<p>" + cs.Courseware_CsDiscription + "</p>";
                    }
                }
                #endregion
                #region 替换

                // These replacements run whether or not the course block ran; a tag absent from
                // the template is simply left alone.
                html.Replace("<$cwname $>", title);
                html.Replace("<$CS_name $>", CS_name);
                html.Replace("<$CS_price $>", CS_price);
                html.Replace("<$CS_data $>", CS_data);
                html.Replace("<$CS_teacher $>", CS_teacher);
                html.Replace("<$CS_url $>", CS_url);
                html.Replace("<$coursewareContent $>", more);
                html.Replace("<$coursewarelist $>", hotList);
                string Detail = "";//课件详细
                // The tag has the form <$CoursewareDetail(n) $>, and n selects the detail class
                // passed to GetCSDetail.
                int indexDetail = html.ToString().IndexOf("<$CoursewareDetail");
                if (indexDetail > 0)
                {
                    // Skips the 19 characters of "<$CoursewareDetail(" and reads up to ") $>",
                    // e.g. "<$CoursewareDetail(3) $>" yields "3"; only the first tag's argument is
                    // read.
                    string classtype = html.ToString().Substring(indexDetail + 19, html.ToString().IndexOf(") $>", indexDetail) - indexDetail - 19);
                    // The tag argument must be an integer, as int.Parse converts it.
                    IList<PRINOVIO_CoursewareDetail> data = new ADOTKS_CoursewareDetail().GetCSDetail(id, int.Parse(classtype));
                    if (data != null && data.Count != 0)
                    {
                        foreach (var model in data)
                        {
                            string str = model.CoursewareDetail_Context;
                            // Detail texts longer than 10 characters keep their first 9 characters
                            // plus "...", and a null text is kept as is.
                            if ((str??"").Length > 10)
                            {
                                str = str.Substring(0, 9) + "...";
                            }
                            Detail += "<li>" + model.CoursewareDetail_Name + "：" + str + "</li>";
                        }
                    }
                    // Replaces every tag carrying the same argument; when there are no details the
                    // tag becomes an empty string.
                    html.Replace("<$CoursewareDetail(" + classtype + ") $>", Detail);
                }
                //授课讲师
                if (html.ToString().IndexOf("$courTeacher") > 0)
                {
                    //实例化字符串课件授课讲师
                    string teacherInfo = "";
                    //判断课件授课解释是否为空
                    if (cs != null)
                    {
                        //讲师备注
                        Hashtable the = DataFactory.SqlDataBase().GetHashtableById("Base_UserInfo", "User_ID", cs.Courseware_CsTeacherId);
                        // Concatenating with "" turns a missing or null remark into an empty
                        // string.
                        string remark = the["User_Remark"] + "";
                        string hrefs = "/Mall/User_Image.ashx?id=" + cs.Courseware_CsTeacherId;
                        if (hrefs == "")
                        {
                            teacherInfo = teacherInfo ?? "";
                        }
                        else
                        {
                            // Builds the full lecturer panel with photo, name, remark and a link
                            // to Mall_TInfo.aspx for that teacher.
                            teacherInfo += "<div class='index_main_lactur'> <h2>" + LanguageHelper.GetKey("Mall_Info_ZhuJiang", "") + " <span>Lecturer</span></h2>" + "  <img src='" + hrefs + "'>" +
                               "<br><strong>" + cs.Courseware_CsTeacher + "</strong><p>" + remark + "</p><div style='text-align:right'><a    id='T_ahref'  href='Mall_TInfo.aspx?id=" + cs.Courseware_CsTeacherId + "'>" + LanguageHelper.GetKey("Mall_Info_PeiXunGengD", "") + cs.Courseware_CsTeacher + LanguageHelper.GetKey("Mall_Info_PeiXunKeCw", "") + "</a></div> </div>";
                        }
                    }
                    else
                    {
                        // When no course was found, a hidden empty div takes the tag's place so no
                        // placeholder text remains.
                        teacherInfo += "<div style=\"display:none;\"></div>";
                    }


                    html.Replace("<$courTeacher $>", teacherInfo);
                }
                //授课讲师详细页面，精品讲师推荐
                if (html.ToString().IndexOf("$courTeacher_info") > 0)
                {
                    //实例化字符串课件授课讲师
                    string teacherInfo = "";
                    //判断课件授课解释是否为空
                    if (cs != null)
                    {
                        //讲师备注
                        Hashtable the = DataFactory.SqlDataBase().GetHashtableById("Base_UserInfo", "User_ID", cs.Courseware_CsTeacherId);
                        string remark = the["User_Remark"] + "";
                        string hrefs = "/Mall/User_Image.ashx?id=" + cs.Courseware_CsTeacherId;
                        if (hrefs == "")
                        {
                            teacherInfo = teacherInfo ?? "";
                        }
                        else
                        {
                            // Compact lecturer card: a 50×50 photo, a name linking to
                            // Mall_TInfo.aspx, and the remark.
                            teacherInfo += "<div class=\"u-face\"><a href=\"#\"><img width=\"50\" height=\"50\" alt=\"" + cs.Courseware_CsTeacher + "\" src=\"/Mall/User_Image.ashx?id=" + cs.Courseware_CsTeacherId + "\"></a></div>" +
                                "<div class=\"hLh30 txtOf\"><a class=\"c-333 fsize16 fl\" href=\"/Mall/Mall_TInfo.aspx?id=" + cs.Courseware_CsTeacherId + "\">" + cs.Courseware_CsTeacher + "</a></div>" +
                                "<div class=\"hLh20 txtOf\"><span class=\"c-999\">" + remark + "</span></div>"; ;
                        }
                    }
                    else
                    {
                        teacherInfo += "<div style=\"display:none;\"></div>";
                    }
                    html.Replace("<$courTeacher_info $>", teacherInfo);
                }
                //授课讲师的课件
                int cindex = html.ToString().IndexOf("$TeacherCourseware");
                if (cindex > 0)
                {
                    // "$TeacherCourseware(" is 19 characters, so the same extraction as the detail
                    // tag yields n from "<$TeacherCourseware(n) $>".
                    string classtype = html.ToString().Substring(cindex + 19, html.ToString().IndexOf(") $>", cindex) - cindex - 19);
                    string teacherCS = "";
                    if (cs != null)
                    {
                        // Lists courses fetched by the tag's number together with this course's
                        // Courseware_CtId, each card linking back to this page with its own id.
                        IList<PRINOVIO_Courseware> courlist = new ADOTKS_Courseware().GetAllNewIdByTypeId(int.Parse(classtype), cs.Courseware_CtId);
                        if (courlist != null)
                        {
                            foreach (var model in courlist)
                            {
                                PRINOVIO_Courseware modelCS = model;
                                teacherCS += "<li><a href='/Mall/Mall_Info.aspx?id=" + modelCS.Courseware_CsID + "'> <img src='/Training/Courseware/Courseware_Image.ashx?id=" + modelCS.Courseware_CsID + "' alt='" + modelCS.Courseware_CsName + "' width='196' height='148' /><br />" + modelCS.Courseware_CsName + "<br /><span class='fr'>￥" + modelCS.Courseware_Price + "</span></a></li>";
                            }

                        }
                        else
                        {
                            // A null list from the lookup, or a missing course, renders the
                            // localized placeholder instead of cards.
                            teacherCS = LanguageHelper.GetKey("Null", "") ?? "";
                        }
                    }
                    else
                    {
                        teacherCS = LanguageHelper.GetKey("Null", "") ?? "";
                    }
                    html.Replace("<$TeacherCourseware(" + classtype + ") $>", teacherCS);
                }
                //位置显示
                if (html.ToString().IndexOf("<$hrefList $>") > 0)
                {
                    if (cs != null)
                    {
                        List<PRINOVIO_CoursewareType> type = new ADOTKS_CoursewareType().GetByKey(cs.Courseware_CtId);
                        if (type != null && type.Count > 0)
                        {
                            // A top-level type (ParentId "0") links its own type id in the
                            // breadcrumb; otherwise the parent type's id is linked.
                            if (type[0].CoursewareType_ParentId == "0")
                                hrefList = "<a href='/Mall/Mall_Index.aspx'>" + LanguageHelper.GetKey("Page_firstPage", "") + "</a> &gt;<a href='/Mall/Mall_List.aspx?typeId=" + cs.Courseware_CtId + "'>" + LanguageHelper.GetKey("Mall_Info_PeiXunKeCw", "") + "</a>";
                            else
                                hrefList = "<a href='/Mall/Mall_Index.aspx'>" + LanguageHelper.GetKey("Page_firstPage", "") + "</a> &gt;<a href='/Mall/Mall_List.aspx?typeId=" + type[0].CoursewareType_ParentId + "'>" + LanguageHelper.GetKey("Mall_Info_PeiXunKeCw", "") + "</a>";
                        }
                    }
                }
                // Runs even when the tag was not found, leaving the text unchanged in that case.
                html.Replace("<$hrefList $>", hrefList);
                //课程列表属性
                int cslist = html.ToString().IndexOf("<$cslist");
                if (cslist > 0)
                {
                    // "<$cslist(" is 9 characters, so the argument is everything from there up to
                    // ") cslist$>", e.g. "<$cslist(8) cslist$>" yields "8".
                    string csvwr = html.ToString().Substring(cslist + 9, html.ToString().IndexOf(") cslist$>") - cslist - 9);
                    // Defaults: 10 recommended courses in random order (newid()), no type filter,
                    // and the built-in card markup when no format is given.
                    string counts = "10"; string csHtml = ""; string csname = ""; string csurlFormart = ""; string typeID = ""; string where = " and Courseware_recommended = 1  order by newid() ";
                    // With two parts, e.g. "8,<li>[NAME]</li>", the first is the count and
                    // everything after the first comma is the item format.
                    if (csvwr.Split(',').Length > 1)
                    {
                        counts = csvwr.Split(',')[0];
                        csurlFormart = csvwr.Substring(csvwr.IndexOf(",") + 1);
                    }
                    else
                        counts = csvwr;
                    // With three parts, e.g. "8,fmt,5", the last part becomes the type filter and
                    // the middle becomes the format: for "8,fmt,5" the Substring call gives "fmt".
                    if (csvwr.Split(',').Length > 2)
                    {
                        typeID = csvwr.Substring(csvwr.LastIndexOf(",") + 1);
                        csurlFormart = csvwr.Substring(csvwr.IndexOf(",") + 1, csvwr.LastIndexOf(",") - 2);
                        where = "and Courseware_recommended = 1 and Courseware_CtId='" + typeID + "'  order by newid()";
                    }
                    IList<PRINOVIO_Courseware> prolist = new ADOTKS_Courseware().GetAllNewId(Convert.ToInt32(counts), where);
                    if (prolist != null)
                    {
                        foreach (var model in prolist)
                        {
                            PRINOVIO_Courseware modelNews = model;
                            csname = modelNews.Courseware_CsName;
                            // Names over 16 characters are cut to 15 plus "..", and only the image
                            // alt text and the default card use the shortened name.
                            if (csname.Length > 16)
                            {
                                csname = csname.Substring(0, 15) + "..";
                            }
                            if (csurlFormart != "")
                            {
                                // Format tokens: [ID] course id, [NAME] full name, [$] price and
                                // unit, [Img] image tag, [Count] teaching count, [Teacher] teacher
                                // name.
                                csHtml += csurlFormart.Replace("[ID]", modelNews.Courseware_CsID).Replace("[NAME]", modelNews.Courseware_CsName).Replace("[$]", modelNews.Courseware_Price + " " + modelNews.Courseware_Unit).Replace("[Img]", "<img src='/Training/Courseware/Courseware_Image.ashx?id=" + modelNews.Courseware_CsID + "'  alt='" + csname + "' width='196' height='148' />").Replace("[Count]", modelNews.Courseware_CsTeachingCount + "").Replace("[Teacher]", modelNews.Courseware_CsTeacher);
                            }
                            else
                            {
                                csHtml += "<li><a href='/Mall/Mall_Info.aspx?id=" + modelNews.Courseware_CsID + "' target='_blank'><img src='/Training/Courseware/Courseware_Image.ashx?id=" + modelNews.Courseware_CsID + "'  alt='" + csname + "' width='196' height='148' /><br />" + csname + "<br /><strong>" + modelNews.Courseware_Price + " " + modelNews.Courseware_Unit + "</strong></a></li>";
                            }

                        }
                        // The replacement happens only when the list lookup returned a list;
                        // otherwise the cslist tag stays in the page.
                        html.Replace("<$cslist(" + csvwr + ") cslist$>", csHtml);
                    }
                }
                //显示学生的头像
                if (html.ToString().IndexOf("<$stu_num") > 0)
                {
                    // The orders fetched for this course supply the student avatars, and their
                    // count fills the stu_num tag.
                    IList<Finance_Order> orderList = new ADOTKS_Courseware().GetStudengByCsID(id, 0);
                    string orderstr = "";
                    // A null order list shows "0" and no avatars.
                    string count = orderList != null ? orderList.Count.ToString() : "0";
                    if (orderList != null && orderList.Count > 0)
                    {
                        foreach (Finance_Order model in orderList)
                        {
                            // User names are HTML-encoded both in the alt attribute and in the
                            // visible label.
                            orderstr += "<span><img alt=\"" + HttpUtility.HtmlEncode(model.Order_UserName) + "\" src=\"/Mall/User_Image.ashx?id=" + model.Order_UserID + "\"><tt class=\"c-999\">" + HttpUtility.HtmlEncode(model.Order_UserName) + "</tt></span>";
                        }
                    }
                    html.Replace("<$stu_num $>", count).Replace("<$stu_html $>", orderstr);
                }
                #endregion

                // DistributedUrl is added to app so that TemplateOver, which runs after this, can
                // use it.
                string distributedUrl = ConfigHelper.GetAppSettings("DistributedUrl");
                app.Add("DistributedUrl", distributedUrl);
                // TemplateOver runs twice: once for the CreateHtml call, with the same
                // "CS"/"Info"+id arguments as at the start, and once for the response.
                Mall_Index.CreateHtml(app.TemplateOver(html.ToString()), "CS", "Info" + id);
                Response.Write(app.TemplateOver(html.ToString()));
                // Ends the response so no further page output is appended after the rendered
                // template.
                Response.End();
            }
            else
            {
                Response.Redirect("Mall_List.aspx");
            }
        }
    }

}
