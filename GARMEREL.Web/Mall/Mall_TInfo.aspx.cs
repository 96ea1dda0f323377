/*
 * Renders a teacher's profile page from an HTML template. It loads the template named after the
 * request URL and fills its custom tags with the teacher's record and course lists. It then runs
 * the text through the Templates engine and writes the result. The "id" query value drives the
 * user lookup and both course queries. Mall_Index.CreateHtml is called twice with the key
 * "TeacherInfo"+id: first with empty text, where a non-empty result redirects, and last with the
 * finished page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARMEREL.Busines;
using System.Data;
using RM.Common.DotNetCode;
using RM.Common.DotNetUI;
using System.Text;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using CalroTra.Models;
using CalroTra.Dal;

namespace GARMEREL.Web.Mall
{
    public class Mall_TInfo : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Request.QueryString["id"];
            Templates html = new Templates();
            string files = ConfigHelper.GetAppSettings("Template");
            StringBuilder htmls = new StringBuilder();
            // Passes empty text only to get a redirect target back; a non-empty result sends the
            // browser there, and Response.Redirect ends the request by default.
            string isTruestr = Mall_Index.CreateHtml(htmls.ToString(), "Tea", "TeacherInfo" + id);
            if (!string.IsNullOrEmpty(isTruestr))
            {
                Response.Redirect(isTruestr);
            }
            // The template file is the last URL segment with "aspx" replaced by "htm", so a
            // request for Mall_TInfo.aspx loads /Template/{Template setting}/Mall_TInfo.htm.
            htmls.Append(html.HtmlCommon(Server.MapPath("/Template/" + files + "/" + this.Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));
            DataTable user = new DataTable();
            // The user is only queried for a non-empty id; otherwise user stays an empty table, so
            // the Teacherlist tag gets the Nodata text and no user values are added to the
            // template.
            if (id != null && id != "")
            {
                string strsql = "select * from Base_UserInfo where User_ID=@User_ID";
                SqlParam[] parm = { new  SqlParam("@User_ID",id) };
                StringBuilder sql = new StringBuilder();
                sql.Append(strsql);
                user = DataFactory.SqlDataBase().GetDataTableBySQL(sql,parm,"","",300);
            }
            // Runs before the tag replacements below, so a pager tag it replaces is gone by the
            // time the TeacherCourseware block checks for one.
            NewPRINOVIO5(id, htmls, html);
            if (htmls.ToString().IndexOf("<$Teacherlist") > 0)
            {
                string wz = "";
                if (user != null && user.Rows.Count > 0)
                {
                    // Name and remark are HTML-encoded before going into the markup; the photo is
                    // served by User_Image.ashx using the row's user_id rather than the USER_PHOTO
                    // column read above.
                    string tips = HttpUtility.HtmlEncode(user.Rows[0]["User_Remark"]+ "");
                    string img = user.Rows[0]["USER_PHOTO"] + "";
                    string tit = HttpUtility.HtmlEncode(user.Rows[0]["User_Name"] + "");
                    wz += " <img src='/Mall/User_Image.ashx?id=" + user.Rows[0]["user_id"] + "''" + " width='200' height='200' alt='" + tit + "'class='csinfo_img fl' />";
                    wz += "<div class='csinfo_txtli'><h1>" + LanguageHelper.GetKey("Mall_zsjs", "") + ":<strong>" + tit + "</strong></h1>";
                    if (tips != null && tips != "")
                    {
                        wz += "<li>" + LanguageHelper.GetKey("Mall_jsjs", "") + "：" + tips + "</li></div>";
                    }
                    else
                    {
                        wz += "<li>" + LanguageHelper.GetKey("Mall_zwjs", "") + "</li></div>";
                    }
                    // The cwname tag is only filled when a user row exists.
                    htmls.Replace("<$cwname $>", tit);
                    htmls.Replace("<$Teacherlist $>", wz);
                }
                else
                {
                    htmls.Replace("<$Teacherlist $>", LanguageHelper.GetKey("Nodata", ""));
                }
            }

            int num = htmls.ToString().IndexOf("<$TeacherCourseware");
            if (num > 0)
            {
                string strsql = "and Courseware_CsTeacherId=@Courseware_CsTeacherId";
                // The offset 20 is the length of "<$TeacherCourseware(", so hl is the argument
                // text up to ") TeacherCourseware$>".
                string hl = htmls.ToString().Substring(num + 20, htmls.ToString().IndexOf(") TeacherCourseware$>") - num - 20);
                int PageIndex = Request["page"] == null ? 1 : Convert.ToInt32(Request["page"]);
                int RecordCount = 0;
                int PageSize = 0;
                string NoticeTitle = "";
                // With a comma, the text before it is the page size and everything after the first
                // comma is an item template. For example, "6,<li>[C_Name]</li>" gives PageSize 6
                // and NoticeTitle "<li>[C_Name]</li>". Without a comma, PageSize stays 0 and the
                // default item markup is used.
                if (htmls.ToString().Substring(num + 20, htmls.ToString().IndexOf(") TeacherCourseware$>") - num - 20).Split(',').Length > 1)
                {
                    PageSize = Convert.ToInt32(htmls.ToString().Substring(num + 20, htmls.ToString().IndexOf(") TeacherCourseware$>") - num - 20).Split(',')[0]);
                    NoticeTitle = htmls.ToString().Substring(num + 20, htmls.ToString().IndexOf(") TeacherCourseware$>") - num - 20).Substring(htmls.ToString().Substring(num + 20, htmls.ToString().IndexOf(") TeacherCourseware$>") - num - 20).IndexOf(",") + 1);
                }
                else
                {
                    hl = htmls.ToString().Substring(num + 20, htmls.ToString().IndexOf(") TeacherCourseware$>") - num - 20);
                }
                string r = "";
                SqlParam[] parm = { new  SqlParam("@Courseware_CsTeacherId",id) };
                // The filter fragment is passed with the teacher id as a parameter; RecordCount is
                // filled in for the pager below.
                IList<PRINOVIO_Courseware> djs = new ADOTKS_Courseware().GetUserCSList(PageIndex, PageSize, strsql, ref RecordCount, parm);
                if (djs != null && djs.Count > 0)
                {
                    foreach (PRINOVIO_Courseware dj in djs)
                    {
                        // Names over 10 characters are cut to 9 plus "...". A 12-character name
                        // becomes 12 characters, 9 of them from the name. This changes the objects
                        // in the returned list.
                        if (dj.Courseware_CsName.Length > 10)
                        {
                            dj.Courseware_CsName = dj.Courseware_CsName.Substring(0, 9) + "...";
                        }
                        if (NoticeTitle != "" && NoticeTitle != null)
                        {
                            // Each [C_…] placeholder in the item template is replaced with the
                            // matching courseware field, and the results are concatenated for
                            // every item.
                            r += NoticeTitle.Replace("[C_ID]", dj.Courseware_CsID.ToString()).Replace("[C_Name]", dj.Courseware_CsName.ToString()).Replace("[C_Price]", dj.Courseware_Price.ToString()).Replace("[C_Unit]", dj.Courseware_Unit.ToString()).Replace("[C_Count]", dj.Courseware_CsShareCount.ToString()).Replace("[C_CsInteractCount]", dj.Courseware_CsInteractCount.ToString());
                        }
                        else
                        {
                            r += "<li>" +
                                      "<a href='/Training/Learn/Learn_FenWen.aspx?key=" + dj.Courseware_CsID + "' target='_blank'><img src='/Training/Courseware/Courseware_Image.ashx?id=" + dj.Courseware_CsID + "'" +
                                        "  alt='" + dj.Courseware_CsName + "' width='196' height='148' /><br />" + dj.Courseware_CsName + "<br /><strong>￥" + dj.Courseware_Price + "</strong></a></li> ";
                        }

                    }
                }
                else
                {
                    r = "<li><img width=\"100%\" src=\"/Template/free/Images/nodata.gif\"></li>";
                }
                // A pager tag still present here uses this query's PageSize and RecordCount. The
                // offset 7 is the length of "<$Page(", and l is the argument text before ")
                // Page$>".
                if (htmls.ToString().IndexOf("<$Page(") > 0)
                {
                    string l = htmls.ToString().Substring(htmls.ToString().IndexOf("<$Page") + 7, htmls.ToString().IndexOf(") Page$>") - htmls.ToString().IndexOf("<$Page") - 7);
                    if (djs != null && djs.Count > 0)
                    {
                        NewPageDown lists5 = new NewPageDown();
                        htmls.Replace("<$Page(" + l + ") Page$>", lists5.getfanye(PageSize, RecordCount, l));
                    }
                    else
                    {
                        htmls.Replace("<$Page(" + l + ") Page$>", "");
                    }
                }
                // Rebuilds the full tag from its argument so the exact original text is replaced.
                htmls.Replace("<$TeacherCourseware(" + hl + ") TeacherCourseware$>", r);
            }
            if (user != null && user.Rows.Count > 0)
            {
                // The table and its first row are registered under three keys for the template
                // engine to read.
                html.Add("Tea", user);
                html.Add("Teas", user.Rows[0]);
                html.Add("user", user.Rows[0]);
            }
            string DistributedUrl = ConfigHelper.GetAppSettings("DistributedUrl");
            html.Add("DistributedUrl", DistributedUrl);
            // The template is rendered twice: once for CreateHtml under the same key used for the
            // redirect check, and once for the response.
            Mall_Index.CreateHtml(html.TemplateOver(htmls.ToString()), "Tea", "TeacherInfo" + id);
            Response.Write(html.TemplateOver(htmls.ToString()));
            Response.End();
        }

        /// <summary>
        /// Loads the teacher's courses for the "usercs" template value and fills the first pager
        /// tag from that query's page size and total count.
        /// </summary>
        public void NewPRINOVIO5(string id, StringBuilder htmls, Templates html)
        {
            ADOTKS_Courseware prinovio = new ADOTKS_Courseware();
            int count = 0;
            // A missing PageSize gives Convert.ToInt32(null) = 0, which falls back to 8; a
            // non-numeric value throws.
            int pagesize = Convert.ToInt32(Request["PageSize"]);
            string index = Request.QueryString["page"] != null ? Request.QueryString["page"].ToString() : "1";
            if (pagesize == 0)
            {
                pagesize = 8;
            }
            int page = Convert.ToInt32(index);
            // The id goes into the filter text with single quotes doubled, so O'B becomes 'O''B';
            // a null id becomes an empty string.
            IList<PRINOVIO_Courseware> usercs = prinovio.GetAllNewId(" and Courseware_CsTeacherId='" + (id ?? "").Replace("'", "''") + "'", page, pagesize, ref count, "", "desc");
            html.Add("usercs", usercs);
            if (htmls.ToString().IndexOf("<$Page(") > 0)
            {
                string s = htmls.ToString().Substring(htmls.ToString().IndexOf("<$Page") + 7, htmls.ToString().IndexOf(") Page$>") - htmls.ToString().IndexOf("<$Page") - 7);
                if (usercs != null && usercs.Count > 0)
                {
                    NewPageDown lists5 = new NewPageDown();
                    htmls.Replace("<$Page(" + s + ") Page$>", lists5.getfanye(pagesize, count, s));
                }
                else
                {
                    htmls.Replace("<$Page(" + s + ") Page$>", "");
                }
            }
        }
    }
}
