/*
 * Renders a mall page by loading the HTML template named after the requested page, expanding its
 * custom tags from courseware, teacher and article data, and caching the result. Page_Load turns
 * the URL into a template name and writes whatever GetHTML returns. GetHTML either returns a
 * cached string or runs each tag section in turn on one shared StringBuilder: course list, teacher
 * list, newest courses, most-taught courses, photo links. It then registers session values with
 * the Templates instance and runs TemplateOver last. GetLinks supplies the first image address
 * found in an article's text for the photo section.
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
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using CalroTra.Dal;
using RM.Common.DotNetBean;
using GARMEREL.Busines;
using CalroTra.Models;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace GARMEREL.Web.Mall
{
    /// <summary>
    /// Mall_Index 的摘要说明
    /// </summary>
    public class Mall_Index_Login : System.Web.UI.Page
    {
        public string htmlstr = "";

        /// <summary>
        /// Turns the last URL segment into the template file name, so "Mall_Index_Login.aspx"
        /// becomes "Mall_Index_Login.htm"; Replace changes every "aspx" in the segment, not only
        /// the extension.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            Response.Write(GetHTML(Request.Url.ToString(), Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")));

            // Ending the response here keeps the page's own markup out of the output, so only the
            // generated HTML is sent.
            Response.End();
        }
        /// <summary>
        /// Returns the cached string for this URL and user if one exists. Otherwise it builds the
        /// page from the template, caches it and returns it, so database queries run only on a
        /// cache miss.
        /// </summary>
        public string GetHTML(string url, string moban)
        {
            // For an anonymous visitor the key is the URL followed by "|". For a logged-in user it
            // is the URL, "|", the user id, "|" and the Open flag as text, e.g. "…|U1|True".
            string cacheKey = url + "|";
            if (RequestSession.GetSessionUser() != null)
            {
                // The user id and Open flag are in the key because both are handed to the template
                // engine below, so one user's rendering is never served to another.
                cacheKey += RequestSession.GetSessionUser().UserId + "|" + RequestSession.GetSessionUser().Open.ToString();
            }
            if (CacheHelper.GetCache(cacheKey) == null)
            {
                Templates t1 = new Templates();
                // The "Template" app setting picks the folder under /Template that holds the .htm
                // files.
                string Moban = ConfigHelper.GetAppSettings("Template");
                StringBuilder HTML = new StringBuilder();
                HTML.Append(t1.HtmlCommon(Server.MapPath("/Template/" + Moban + "/" + moban)));

            #region 课程设置
            // Course tag syntax is <$cslist(args) cslist$>, where args is "count",
            // "count,itemMarkup" or "count,itemMarkup,categoryId".
            if (HTML.ToString().IndexOf("<$cslist") > 0)
            {
                // The offset 9 is the length of "<$cslist(", and the text runs up to ") cslist$>".
                // Only the first cslist tag's arguments are read.
                string key = HTML.ToString().Substring(HTML.ToString().IndexOf("<$cslist") + 9, HTML.ToString().IndexOf(") cslist$>") - HTML.ToString().IndexOf("<$cslist") - 9);
                // Defaults: 10 recommended courses in random order (order by newid()), rendered
                // with the built-in <li> markup.
                string count = "10", LiHtml = "", ThisHtml = "", where = " and Courseware_recommended = 1  order by newid() ", id = "";
                // Example: "8,<li>[NAME]</li>" gives count "8" and item markup "<li>[NAME]</li>".
                if (key.Split(',').Length > 1)
                {
                    count = key.Split(',')[0];
                    ThisHtml = key.Substring(key.IndexOf(",") + 1);
                }
                else
                {
                    count = key;
                }
                // With three or more comma parts, the text after the last comma becomes the
                // category id. So a comma inside the item markup turns its tail into a category
                // filter. Example: "8,<li>[NAME]</li>,5" filters on category 5.
                if (key.Split(',').Length > 2)
                {
                    id = key.Substring(key.LastIndexOf(",")+1);
                    ThisHtml = key.Substring(key.IndexOf(",")+1, key.LastIndexOf(",") - key.IndexOf(",") - 1);
                    where = "and Courseware_recommended = 1 and Courseware_CtId='" + id + "'  order by newid()";
                }

                
                // Convert.ToInt32 throws when count is not numeric.
                List<PRINOVIO_Courseware> listCourseware = new ADOTKS_Courseware().GetAllNewId(Convert.ToInt32(count), where);
                // When the DAL returns null, the tag is left in the HTML because the Replace is
                // inside this block.
                if(listCourseware!=null){
                foreach (PRINOVIO_Courseware tkc in listCourseware)
                {
                    string teName = tkc.Courseware_CsName;
                    // Names over 16 characters are cut to 15 plus "..", so a 20-character name
                    // becomes 17 characters. The short form is used only for alt text and the
                    // default item; [NAME] keeps the full name.
                    if (teName.Length > 16)
                    {
                        teName = teName.Substring(0, 15) + "..";
                    }
                    string strHref = "";
                    // The course's pattern string picks the learning page. Any pattern other than
                    // the three listed opens Learn_Custom.aspx.
                    if (tkc.Courseware_Pattern == "三屏分模式")
                    {
                        strHref = "<a href='/Training/Learn/Learn_Fen.aspx?key=" + tkc.Courseware_CsID + "' target=\"_blank\">";
                    }
                    else if (tkc.Courseware_Pattern == "文档模式")
                    {
                        strHref = "<a href='/Training/Learn/LearnFiles.aspx?key=" + tkc.Courseware_CsID + "' target=\"_blank\">";
                    }
                    else if (tkc.Courseware_Pattern == "大屏模式")
                    {
                        strHref = "<a href='/Training/Learn/LearnPC.aspx?key=" + tkc.Courseware_CsID + "'  target=\"_blank\">";
                    }
                    else
                    {
                        strHref = "<a href='/Training/Learn/Learn_Custom.aspx?key=" + tkc.Courseware_CsID + "'  target=\"_blank\">";
                    }
                    // Item markup placeholders: [ID], [NAME], [$] (price and unit), [Img],
                    // [Count], [Teacher], [Dis], and [Href], which is only the opening <a> tag.
                    if (ThisHtml != "")
                    {
                        LiHtml += ThisHtml.Replace("[ID]", tkc.Courseware_CsID).Replace("[NAME]", tkc.Courseware_CsName).Replace("[$]", tkc.Courseware_Price + " " + tkc.Courseware_Unit).Replace("[Img]", "<img src='/Training/Courseware/Courseware_Image.ashx?id=" + tkc.Courseware_CsID + "'  alt='" + teName + "' width='196' height='148' />").Replace("[Count]", tkc.Courseware_CsTeachingCount + "").Replace("[Teacher]", tkc.Courseware_CsTeacher).Replace("[Href]", strHref).Replace("[Dis]", tkc.Courseware_CsDiscription);
                    }
                    else
                    {
                        LiHtml += "<li><a href='/Mall/Mall_Info.aspx?id=" + tkc.Courseware_CsID + "' target='_blank'><img src='/Training/Courseware/Courseware_Image.ashx?id=" + tkc.Courseware_CsID + "'  alt='" + teName + "' width='196' height='148' /><br />" + teName + "<br /><strong>" + tkc.Courseware_Price + " " + tkc.Courseware_Unit + "</strong></a></li>";
                    }
                }


                // The tag is rebuilt from the parsed arguments. Every occurrence of that exact
                // text is replaced, but a cslist tag with different arguments stays in the output.
                HTML.Replace("<$cslist(" + key + ") cslist$>", LiHtml);
                }
            }
            #endregion
            #region 教师
            // Teacher tag syntax is <$Teacherlist(N) $>. The offset 14 is the length of
            // "<$Teacherlist(".
            int Indext = HTML.ToString().IndexOf("<$Teacherlist");
            if (Indext > 0)
            {
                // The end is the first ") $>" anywhere in the template, so no other tag ending
                // that way may come before this one.
                string key = HTML.ToString().Substring(Indext + 14, HTML.ToString().IndexOf(") $>") - Indext - 14);
                string LiHtml = null;
                #region DAL
                
                // The tag argument is placed straight into "select top", so it must be a number;
                // rows are users with deletemark=1 and User_RoleType '2'.
                string Where1 = "select top " + key + " * from Base_UserInfo where deletemark=1 and User_RoleType='2'";
                StringBuilder sb = new StringBuilder();
                sb.Append(Where1);
                DataTable dt1 = DataFactory.SqlDataBase().GetDataTableBySQL(sb);
                // LiHtml starts as null. With zero rows the tag is replaced by nothing, because
                // StringBuilder.Replace treats a null replacement as empty.
                if (dt1 != null)
                {
                    for (int i = 0; i < dt1.Rows.Count; i++)
                    {
                        LiHtml += "<li><a href='Mall_TInfo.aspx?id=" + dt1.Rows[i]["User_ID"] + "' target='_blank'><img src='/Mall/User_Image.ashx?id=" + dt1.Rows[i]["User_ID"] + "'alt='" + dt1.Rows[i]["User_Name"].ToString() + "' width='196' height='196' /><br /><strong>" + dt1.Rows[i]["User_Name"] + "</strong></a></li>";
                    }

                    HTML.Replace("<$Teacherlist(" + key + ") $>", LiHtml);
                }
                #endregion




            }
            #endregion

            #region 最新1
            int NewCsListTopIndexStart = HTML.ToString().IndexOf("<$NewCsListTop");
            int NewCsListPIndexStart = HTML.ToString().IndexOf("<$NewCsListP");
            // Newest courses: a <$NewCsListTop(args) NewCsListTop$> tag parsed like cslist, plus
            // an optional <$NewCsListP(x,pairMarkup) NewCsListP$> tag. Courses have
            // Courseware_recommended <> 0 and are sorted by upload date, newest first.
            if (NewCsListTopIndexStart > 0)
            {
                #region "课程设置"
                string key = "";
                string count = "10";
                string ThisHtml = "";
                string where = " and  Courseware_recommended <> 0 order by Courseware_CsUploadDate desc";
                string ss5 = "";
                string id = "";
                // The offset 15 is the length of "<$NewCsListTop(".
                key = HTML.ToString().Substring(NewCsListTopIndexStart + 15, HTML.ToString().IndexOf(") NewCsListTop$>") - NewCsListTopIndexStart - 15);
                if (key.Split(',').Length > 1)
                {
                    count = key.Split(',')[0];
                    ThisHtml = key.Substring(key.IndexOf(",") + 1);
                }
                else
                {
                    count = key;
                }
                if (key.Split(',').Length > 2)
                {
                    id = key.Substring(key.LastIndexOf(",") + 1);
                    where = " and  Courseware_recommended <> 0 and Courseware_CtId='" + id + "' order by Courseware_CsUploadDate desc";
                    ThisHtml = key.Substring(key.IndexOf(",") + 1, key.LastIndexOf(",") - key.IndexOf(",") - 1);
                }
                string LiHtmlP = "";
                if (NewCsListPIndexStart > 0)
                {
                    // The offset 13 is the length of "<$NewCsListP(". Text before the first comma
                    // is discarded; the rest is pair markup using [Href1]/[Name1] and
                    // [Href2]/[Name2].
                    LiHtmlP = HTML.ToString().Substring(NewCsListPIndexStart + 13, HTML.ToString().IndexOf(") NewCsListP$>") - NewCsListPIndexStart - 13);
                    if (LiHtmlP.Split(',').Length > 1)
                    {
                        ss5 = LiHtmlP.Substring(LiHtmlP.IndexOf(",") + 1);
                    }
                }



               
                #region DAL

                string LiHtml1 = "";
                string LiHtml2 = "";
                int i = 1;
                // A fixed 18 courses are fetched whatever count says. Items 1..count fill the top
                // list and the rest fill pairs. With count 6, items 7–18 make six pairs.
                List<PRINOVIO_Courseware> listCourseware = new ADOTKS_Courseware().GetAllNewId(18, where);
                foreach (PRINOVIO_Courseware tkc in listCourseware)
                {
                    string strHref = "";
                    if (tkc.Courseware_Pattern == "三屏分模式")
                    {
                        strHref = "<a href='/Training/Learn/Learn_Fen.aspx?key=" + tkc.Courseware_CsID + "' onclick='IsLogin(this);return false;' target=\"_blank\">";
                    }
                    else if (tkc.Courseware_Pattern == "文档模式")
                    {
                        strHref = "<a href='/Training/Learn/Learn_FenWen.aspx?key=" + tkc.Courseware_CsID + "' onclick='IsLogin(this);return false;' target=\"_blank\">";
                    }
                    else
                    {
                        strHref = "<a href='/Training/Learn/LearnPC.aspx?key=" + tkc.Courseware_CsID + "' onclick='IsLogin(this);return false;' target=\"_blank\">";
                    }
                    string teName = tkc.Courseware_CsName;
                    // The shortened name (10 characters plus "...") is written back to the entity,
                    // so both lists show it.
                    if (teName.Length > 10)
                    {
                        tkc.Courseware_CsName = tkc.Courseware_CsName.Substring(0, 10) + "...";
                    }
                    if (i <= int.Parse(count))
                    {
                        LiHtml1 += ThisHtml.Replace("[Href]", strHref).Replace("[ID]", tkc.Courseware_CsID).Replace("[Count]", tkc.Courseware_CsTeachingCount + "").Replace("[TeacherName]", tkc.Courseware_CsTeacher ?? "").Replace("[Name]", tkc.Courseware_CsName);
                    }
                    else
                    {
                        // An odd i appends a fresh copy of the pair markup with its first slot
                        // filled. An even i fills [Href2]/[Name2] across the whole string, and
                        // only the newest copy still has them. With an odd count such as 5, item 6
                        // arrives while LiHtml2 is empty and is not shown.
                        if (i % 2 != 0)
                        {
                            LiHtml2 += ss5.Replace("[Href1]", strHref).Replace("[Name1]", tkc.Courseware_CsName);
                        }
                        else
                        {
                            LiHtml2 = LiHtml2.Replace("[Href2]", strHref).Replace("[Name2]", tkc.Courseware_CsName);
                        }
                    }
                    i++;
                }
                // Without a P tag, LiHtmlP is "", so this targets "<$NewCsListP() NewCsListP$>".
                HTML.Replace("<$NewCsListP(" + LiHtmlP + ") NewCsListP$>", LiHtml2);
                HTML.Replace("<$NewCsListTop(" + key + ") NewCsListTop$>", LiHtml1);
                #endregion
                #endregion
            }
            #endregion

            #region 热点1
            int NewCsListTop = HTML.ToString().IndexOf("<$CountCsListTop");
            int NewCsListP = HTML.ToString().IndexOf("<$CountCsListP");
            // Most-taught courses use the same scheme as the newest block, sorted by
            // Courseware_CsTeachingCount descending. The offsets 15 and 17 are the lengths of
            // "<$CountCsListP(" and "<$CountCsListTop(".
            if (NewCsListTop > 0)
            {
                #region "课程设置"
                string key = "";
                string count = "10";
                string ThisHtml = "";
                string where = "and  Courseware_recommended <> 0  order by Courseware_CsTeachingCount desc";
                string id = "";
                string ss = "";
                string ss5 = "";
                if (NewCsListP > 0)
                {
                    ss = HTML.ToString().Substring(NewCsListP + 15, HTML.ToString().IndexOf(") CountCsListP$>") - NewCsListP - 15);
                    if (ss.Split(',').Length > 1)
                    {
                        ss5 = ss.Substring(ss.IndexOf(",") + 1);
                    }
                }
                key = HTML.ToString().Substring(NewCsListTop + 17, HTML.ToString().IndexOf(") CountCsListTop$>") - NewCsListTop - 17);
                if (key.Split(',').Length > 1)
                {
                    count = key.Split(',')[0];
                    ThisHtml = key.Substring(key.IndexOf(",") + 1);
                }
                else
                {
                    count = key;
                }
                if (key.Split(',').Length > 2)
                {
                    id = key.Substring(key.LastIndexOf(",") + 1);
                    where = " and  Courseware_recommended <> 0 and Courseware_CtId='" + id + "' order by Courseware_CsTeachingCount desc";
                    ThisHtml = key.Substring(key.IndexOf(",") + 1, key.LastIndexOf(",") - key.IndexOf(",") - 1);
                }


                #region DAL
                string LiHtml1 = "";
                string LiHtml2 = "";
                int i = 1;
                List<PRINOVIO_Courseware> listCourseware = new ADOTKS_Courseware().GetAllNewId(18, where);
                foreach (PRINOVIO_Courseware tkc in listCourseware)
                {
                    string strHref = "";
                    if (tkc.Courseware_Pattern == "三屏分模式")
                    {
                        strHref = "<a href='/Training/Learn/Learn_Fen.aspx?key=" + tkc.Courseware_CsID + "' onclick='IsLogin(this);return false;' target=\"_blank\">";
                    }
                    else if (tkc.Courseware_Pattern == "文档模式")
                    {
                        strHref = "<a href='/Training/Learn/Learn_FenWen.aspx?key=" + tkc.Courseware_CsID + "' onclick='IsLogin(this);return false;' target=\"_blank\">";
                     }
                    else{
                        strHref = "<a href='/Training/Learn/LearnPC.aspx?key=" + tkc.Courseware_CsID + "' onclick='IsLogin(this);return false;' target=\"_blank\">";
                    }
                    string teName = tkc.Courseware_CsName;
                    if (teName.Length > 10)
                    {
                        tkc.Courseware_CsName = tkc.Courseware_CsName.Substring(0, 10) + "...";
                    }
                    if (i <= int.Parse(count))
                    {
                        LiHtml1 += ThisHtml.Replace("[Href]", strHref).Replace("[ID]", tkc.Courseware_CsID).Replace("[Count]", tkc.Courseware_CsTeachingCount + "").Replace("[TeacherName]", tkc.Courseware_CsTeacher ?? "").Replace("[Name]", tkc.Courseware_CsName);
                    }
                    else
                    {
                        if (i % 2 != 0)
                        {
                            LiHtml2 += ss5.Replace("[Href1]", strHref).Replace("[Name1]", tkc.Courseware_CsName);
                        }
                        else
                        {
                            LiHtml2 = LiHtml2.Replace("[Href2]", strHref).Replace("[Name2]", tkc.Courseware_CsName);
                        }
                    }
                    i++;
                }

                HTML.Replace("<$CountCsListP(" + ss + ") CountCsListP$>", LiHtml2);
                HTML.Replace("<$CountCsListTop(" + key + ") CountCsListTop$>", LiHtml1);
                #endregion

                #endregion
            }
            #endregion
             

            #region 推荐建设工作感悟
            // The photo tag becomes one image link per article row from GetNewListByN_Type(1, 5),
            // using the first <img> address in the row's text.
            if (HTML.ToString().IndexOf("<$Photo $>") > 0)
            {
                DataTable dt = new Mall_DAL().GetNewListByN_Type(1, 5);
                StringBuilder strr = new StringBuilder();
                if (dt != null)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        ArrayList list = GetLinks(row["text"].ToString());
                        // Articles whose text has no image are skipped, so fewer than the fetched
                        // rows may appear.
                        if (list.Count == 0)
                        {
                            continue;
                        }
                        strr.Append(" <a href=\"/Mall/Ninfo.aspx?nid=" + row["id"] + "\" target=\"_blank\"><img src=\"" + list[0].ToString() + "\" width=\"360\" height=\"270\" alt=\"" + row["title"] + "\" /></a>");
                    }
                }
                else
                {
                    // A fixed placeholder image is used only when the DAL returns null, not when
                    // it returns zero rows.
                    strr.Append("<a href=\"#\" target=\"_blank\"><img src='/Template/wanbei/Images/lbt.jpg'></a>");
                }
                HTML.Replace("<$Photo $>", strr.ToString());
            }
            #endregion

            // Objects and session values are registered under names the template's own syntax can
            // use. They must be added before TemplateOver runs.
            t1.Add("ADOTKS_CustomGroup", new ADOTKS_CustomGroup());
            if (RequestSession.GetSessionUser() != null)
            {
                t1.Add("OpenZu", RequestSession.GetSessionUser().Open.ToString());
                t1.Add("userid", RequestSession.GetSessionUser().UserId);
            }
            // TemplateOver runs after every custom tag is expanded, so its output is what gets
            // cached.
            string sstr = t1.TemplateOver(HTML.ToString());
            CacheHelper.Insert(cacheKey, sstr);
            return sstr;
            }
            else
            {
                return CacheHelper.GetCache(cacheKey).ToString();
            }
        }


        /// <summary>
        /// Returns at most one image address: the lookbehind matches text after "&lt;img…src=\""
        /// and the lazy match stops at the next quote. The loop breaks as soon as the list holds
        /// one entry, which makes the duplicate check and Sort act on a single item. Example:
        /// "&lt;img class=a src=\"x.jpg\"&gt;&lt;img src=\"y.jpg\"&gt;" gives ["x.jpg"].
        /// </summary>
        public static ArrayList GetLinks(string htmlCode)
        {
            ArrayList list = new ArrayList();
            // The match is case-insensitive, and because "." does not cross line breaks, the <img
            // and src must be on one line.
            string regUrl = @"(?<=<img.+src="").+?(?="")";
            System.Text.RegularExpressions.Regex regLink = new System.Text.RegularExpressions.Regex(regUrl, RegexOptions.IgnoreCase);
            MatchCollection matches = regLink.Matches(htmlCode);
            for (int i = 0; i <= matches.Count - 1; i++)
            {
                bool same = false;
                string strNew = matches[i].ToString();
                foreach (string str in list)
                {
                    if (strNew == str)
                    {
                        same = true;
                        break;
                    }
                }
                if (!same)
                    list.Add(strNew);
                if (list.Count == 1)
                {
                    break;
                }
            }
            list.Sort();
            return list;
        }
    }
}
