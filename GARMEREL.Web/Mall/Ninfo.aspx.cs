/*
 * Builds and writes out a news-article page from an HTML template chosen by the "Template" app
 * setting and the requested page name. Page_Load loads the template text into a StringBuilder and
 * registers values on a Templates object. It then substitutes article placeholders using the "nid"
 * query value and expands any courseware list placeholder. Finally it renders the text through
 * TemplateOver, passes the result to Mall_Index.CreateHtml under the name "Nifo" plus nid, and
 * ends the response. NewPRINOVIO5 runs first on every request and adds the news-type list and a
 * news record read by the "id" request value.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using RM.Common.DotNetBean;
using RM.Common.DotNetUI;
using GARMEREL.Busines;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetCode;
using System.Collections.Generic;

namespace GARMEREL.Web.Mall
{
    public partial class Ninfo : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            Mall_DAL malldal = new Mall_DAL();
            Templates odal = new Templates();
            string TemspName = ConfigHelper.GetAppSettings("Template");

            StringBuilder contents = new StringBuilder();
            // Runs before any template text is appended, so it receives an empty string; the same
            // name is passed again with the rendered page at the end.
            string nameps = Mall_Index.CreateHtml(contents.ToString(), "New", "Nifo" + Request.QueryString["nid"]);

            // The last URL segment has "aspx" replaced by "htm": a request for /Mall/Ninfo.aspx
            // reads /Template/{Template setting}/Ninfo.htm under the site root.
            contents.Append(odal.HtmlCommon(Server.MapPath("/Template/" + TemspName + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));

            if (RequestSession.GetSessionUser() != null)
            {
                // Only a logged-in session exposes "userid" to the template.
                odal.Add("userid", RequestSession.GetSessionUser().UserId);
            }
            // This runs before the placeholder checks, so "typelist", "$typeid" and "news" are
            // registered even when the template has no article placeholders.
            NewPRINOVIO5(odal, contents);
            // All article and courseware substitution is skipped unless the template contains the
            // title placeholder.
            if (contents.ToString().IndexOf("<$NewTitle $>") >= 0)
            {
                if (Request.QueryString["nid"] != null)
                {
                    // Convert.ToInt32 throws on a non-numeric nid, so only numeric values reach
                    // the lookup.
                    int Input = Convert.ToInt32(Request.QueryString["nid"]);
                    // An id of 0 is treated as "not found" without querying the database.
                    if (Input == 0)
                    {
                        contents = contents.Replace("<$NewContent $>", LanguageHelper.GetKey("Mall_fwxxbcz", ""));

                    }
                    else
                    {

                        DataSet ds = malldal.GetNewInfo(Input);

                        if (ds.Tables[0].Rows.Count > 0)
                        {

                            contents = contents.Replace("<$NewTitle $>", ds.Tables[0].Rows[0]["N_title"].ToString());
                            odal.Add("News", ds.Tables[0]);
                            odal.Add("mate", string.Concat(ds.Tables[0].Rows[0]["mate"]));
                            odal.Add("T_ID", Convert.ToInt32(ds.Tables[0].Rows[0]["N_type"]));
                            // When the AllType placeholder is present it is removed, and two lists
                            // are registered: sibling types that share this article type's parent,
                            // in Sort order, and the parent type itself as "TypeTitle".
                            int s = contents.ToString().IndexOf("<$AllType $>");
                            if (s > 0)
                            {
                                contents.Replace("<$AllType $>", "");
                                string sstr = " T_FID=(select T_FID from Mall_NewType where T_ID='" + Convert.ToInt32(ds.Tables[0].Rows[0]["N_type"]) + "' ) order by Sort asc";
                                odal.Add("AllType", new ADOMall_NewType().GetAll(sstr));
                                odal.Add("TypeTitle", new ADOMall_NewType().GetAll(" T_ID =(select T_Fid from Mall_NewType where T_ID='" + Convert.ToInt32(ds.Tables[0].Rows[0]["N_type"]) + "')"));
                            }
                            // Info bar with a category link to Nlist.aspx for the article's type,
                            // plus author, publish date and click count; an empty N_Number is
                            // shown as "0".
                            string t = "<div class='newtool' style=\"height:25px; border:1px #cccccc solid; background:#fff; text-align:center;\">" + LanguageHelper.GetKey("Ques_fenlei", "") + "：<a href=\"/Mall/Nlist.aspx?id=" + ds.Tables[0].Rows[0]["N_type"].ToString() + "\" class=\"a2\"  target=\"_blank\">" + ds.Tables[0].Rows[0]["T_TypeName"].ToString() + "</a>   " + LanguageHelper.GetKey("Mall_Author", "")+"：" + ds.Tables[0].Rows[0]["N_Author"].ToString() + "  　" + LanguageHelper.GetKey("Mall_fabudata", "") + "：" + ds.Tables[0].Rows[0]["N_date"].ToString() + " 　" + LanguageHelper.GetKey("Mall_dianjiNum", "") + "：" + (ds.Tables[0].Rows[0]["N_Number"].ToString() == "" ? "0" : ds.Tables[0].Rows[0]["N_Number"].ToString()) + "</div>";
                            string xgfj = "";
                            if (ds.Tables[0].Rows[0]["N_fj"].ToString() != "")
                            {
                                // The displayed file name drops "/up/", so an attachment at
                                // "/up/a.pdf" is labelled "a.pdf".
                                xgfj = "<center><strong><a href=" + ds.Tables[0].Rows[0]["N_fj"].ToString() + " class='a2' style=\"font-size:18px\">" + LanguageHelper.GetKey("Mall_downfujian", "") + "：《" + ds.Tables[0].Rows[0]["N_fj"].ToString().Replace("/up/", "") + "》</a></strong></center>";
                            }

                            string sad = "";
                            // Related news for the same type; column 0 of each row is used as the
                            // id and column 1 as the title.
                            DataSet djname = malldal.GetNewList(5, Convert.ToInt32(ds.Tables[0].Rows[0]["N_type"]));
                            if (djname != null)
                            {
                                if (djname.Tables[0].Rows.Count > 0)
                                {

                                    odal.Add("NewsList", djname.Tables[0]);
                                    sad = sad + "<h4>" + LanguageHelper.GetKey("Mall_xiangguanNew", "") + "</h4><hr />";
                                    for (int k = 0; k < djname.Tables[0].Rows.Count; k++)
                                    {
                                        string lien = "<a href='/Mall/Ninfo.aspx?nid=" + djname.Tables[0].Rows[k][0] + "'  >";
                                        // A non-empty "url" column overrides the default link back
                                        // to this page with that row's id.
                                        if (string.Concat(djname.Tables[0].Rows[k]["url"]) != "")
                                        {
                                            lien = "<a href='" + djname.Tables[0].Rows[k]["url"] + "' >";
                                        }
                                        sad = sad + "<li><img src=\"/Themes/Images/16/bullet_blue.png\" /> " + lien + djname.Tables[0].Rows[k][1] + "</a></li>";

                                    }

                                }
                                else
                                {

                                    // An empty or missing related list falls back to the "Nodata"
                                    // text in both branches.
                                    sad = "<li>" + LanguageHelper.GetKey("Nodata", "") + "</li>";
                                 
                                }
                            }
                            else
                            {

                                sad = "<li>" + LanguageHelper.GetKey("Nodata", "")  + "</li>";
                                
                            }

                            if (string.Concat(ds.Tables[0].Rows[0]["N_cantent"]) != "")
                            {
                                // The description ("dis") is the body with HTML stripped, cut to
                                // 260 characters: a 300-character text yields its first 260, and a
                                // 200-character text is kept whole.
                                string mates = WebHtmlHelper.TrimHtml(ds.Tables[0].Rows[0]["N_cantent"].ToString());

                                if (mates.Length > 260)
                                {
                                    odal.Add("dis", mates.Substring(0, 260));
                                }
                                else
                                {

                                    odal.Add("dis", mates.Substring(0, mates.Length));
                                }
                            }
                            // The content placeholder becomes info bar, raw body, attachment link
                            // and related list, in that order.
                            contents = contents.Replace("<$NewContent $>", t + ds.Tables[0].Rows[0]["N_cantent"].ToString() + xgfj + sad);
                            // The view count is updated only when the article row exists.
                            malldal.UpLookCount(Input);
                        }
                        else
                        {

                            contents = contents.Replace("<$NewContent $>", LanguageHelper.GetKey("Mall_fwxxbcz", ""));
                        }
                    }


                    // The placeholder has the form <$cslist(args) cslist$>; the 9 skipped
                    // characters are "<$cslist(", so str is the text between the parentheses. This
                    // runs for any nid, found or not.
                    int cs = contents.ToString().IndexOf("<$cslist");

                    if (cs > 0)
                    {
                        string str = contents.ToString().Substring(cs + 9, contents.ToString().IndexOf(") cslist$>") - cs - 9);
                        string dataco = "10";
                        string citem = "";
                        string cid = "";
                        // Only recommended courseware is selected, and "order by newid()" returns
                        // it in random order on each request.
                        string where = " and Courseware_recommended = 1  order by newid() ";
                        string ctid = "";
                        // With one argument it is the item count; with a comma the first part is
                        // the count and the rest is an item template.
                        if (str.Split(',').Length > 1)
                        {
                            dataco = str.Split(',')[0];
                            cid = str.Substring(str.IndexOf(",") + 1);
                        }
                        else
                        {
                            dataco = str;
                        }
                        // With three or more parts the last part filters by Courseware_CtId. For
                        // "8,X,3": IndexOf is 1 and LastIndexOf is 3, so cid is Substring(2, 1) =
                        // "X" and ctid is "3".
                        if (str.Split(',').Length > 2)
                        {

                            ctid = str.Substring(str.LastIndexOf(",") + 1);
                            cid = str.Substring(str.IndexOf(",") + 1, (str.LastIndexOf(",") - 2));
                            where = "and Courseware_recommended = 1 and Courseware_CtId='" + ctid + "'  order by newid()";
                        }

                        IList<PRINOVIO_Courseware>  tkid = new ADOTKS_Courseware().GetAllNewId(Convert.ToInt32(dataco),where );

                        if (tkid != null)
                        {
                            foreach (PRINOVIO_Courseware shang in tkid)
                            {
                                string Lenth = shang.Courseware_CsName;

                                // Names longer than 16 characters become their first 15 plus "..":
                                // a 20-character name shows as 17 characters, while a 16-character
                                // name is kept.
                                if (Lenth.Length > 16)
                                {
                                    Lenth = Lenth.Substring(0, 15) + "..";
                                }
                                if (cid != "")
                                {
                                    // Each item repeats the given template with [ID], [NAME] (full
                                    // name), [$] (price and unit), [Img] (image with the shortened
                                    // name as alt), [Count] and [Teacher] replaced.
                                    citem = citem + cid.Replace("[ID]", shang.Courseware_CsID).Replace("[NAME]", shang.Courseware_CsName).Replace("[$]", shang.Courseware_Price + " " + shang.Courseware_Unit).Replace("[Img]", "<img src='/Training/Courseware/Courseware_Image.ashx?id=" + shang.Courseware_CsID + "'  alt='" + Lenth + "' width='196' height='148' />").Replace("[Count]", shang.Courseware_CsTeachingCount + "").Replace("[Teacher]",shang.Courseware_CsTeacher);


                                }
                                else
                                {
                                    // Without an item template each course becomes a list item
                                    // linking to Mall_Info.aspx with its image, shortened name and
                                    // price.
                                    citem = citem + "<li><a href='/Mall/Mall_Info.aspx?id=" + shang.Courseware_CsID + "' target='_blank'><img src='/Training/Courseware/Courseware_Image.ashx?id=" + shang.Courseware_CsID + "'  alt='" + Lenth + "' width='196' height='148' /><br />" + Lenth + "<br /><strong>" + shang.Courseware_Price + " " + shang.Courseware_Unit + "</strong></a></li>";
                                }
                            }
                            // The whole placeholder, arguments included, is replaced; if the query
                            // returns null the placeholder stays in the page.
                            contents.Replace("<$cslist(" + str + ") cslist$>", citem);
                        }
                    }
                }
                else
                {

                    // Without nid both article placeholders show the not-found text.
                    contents = contents.Replace("<$NewTitle $>", LanguageHelper.GetKey("Mall_fwxxbcz", ""));
                    contents = contents.Replace("<$NewContent $>", LanguageHelper.GetKey("Mall_fwxxbcz", ""));
                }
            }
            string urlss = ConfigHelper.GetAppSettings("DistributedUrl");
            odal.Add("DistributedUrl", urlss);
            // Every value added above is applied here, so all odal.Add calls must come before this
            // line.
            string str1 = odal.TemplateOver(contents.ToString());
            Mall_Index.CreateHtml(str1, "New", "Nifo" + Request.QueryString["nid"]);
            Response.Write(str1);
            // Ends the request so nothing else is written after the rendered page.
            Response.End();

        }
        /// <summary>
        /// Reads "id" and "typeid" through Request's combined collections and registers template
        /// data. With a typeid it lists the type itself, its direct children and children of its
        /// children whose middle level has deletemark=1, in Sort order. Without it, it lists the
        /// top-level types (T_FID=0). It always adds "$typeid" and the news record found by id; a
        /// missing id converts to 0.
        /// </summary>
        public void NewPRINOVIO5(Templates html, StringBuilder htmls)
        {
            int id = Convert.ToInt32(Request["id"]);
            string type2 = Request["typeid"];
             ADOMall_NewType at=new ADOMall_NewType ();
             IList<Mall_NewType> nt;
             if ( !string.IsNullOrEmpty(type2))
             {
              // Doubles single quotes so the typeid stays inside the quoted SQL literals built on
              // the next line.
              string safeType = type2.Replace("'", "''");
              nt=   at.GetAllWhere(" AND T_ID='" + safeType + "' OR T_FID='" + safeType + "' OR T_FID IN(SELECT T_ID FROM Mall_NewType WHERE deletemark=1 AND T_FID='" + safeType + "')  order by Sort asc") ;
                  html.Add("typelist",nt);
              }
                else
             {
              nt=   at.GetAllWhere(" and T_FID=0  order by Sort asc") ;html.Add("typelist",nt);
                  
                }
             html.Add("$typeid", type2);
            ADOMall_News al = new ADOMall_News();
            Mall_News news= al.GetByKey(id);
            html.Add("news", news);
        }

    }
}
