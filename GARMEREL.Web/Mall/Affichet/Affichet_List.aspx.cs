/*
 * Renders the notice list page from an HTML template rather than from markup. The template path is
 * built from the Template app setting and the current page name, with aspx swapped for htm. For a
 * signed-in user, a <$cslist(size,row) cslist$> tag is expanded into one copy of the row text per
 * notice, followed by paging links. TemplateOver then resolves the values added with ts.Add, and
 * the page is written out and the response ended.
 */
using System;
using System.Collections;

using System.Collections.Generic;
using System.Web;
using System.Web.Security;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using RM.Common.DotNetConfig;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetBean;
using System.Text;

namespace GARMEREL.Web.Mall.Affichet
{
    public class Affichet_List : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Templates ts = new Templates();
            string tp_styleroot = ConfigHelper.GetAppSettings("Template");
            StringBuilder sb = new StringBuilder();
            ADOTKS_Affichet prinovio = new ADOTKS_Affichet();
            // The last URL segment is the page file, so Affichet_List.aspx maps to
            // /Template/{Template}/Backstage/Affichet/Affichet_List.htm.
            sb.Append(ts.HtmlCommon(Server.MapPath("/Template/" + tp_styleroot + "/Backstage/Affichet/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), "/Backstage"));
            if (RequestSession.GetSessionUser() != null)
            {
                string userid = RequestSession.GetSessionUser().UserId.ToString();
                ts.Add("userid", userid);
                #region escms标签循环
                string wheres = "";
                int start = sb.ToString().IndexOf("<$cslist");
                // IndexOf returns -1 when the tag is absent, which skips the whole block.
                if (start > 0)
                {
                    //$cslist(18,36)
                    string tagStr = sb.ToString().Substring(start + 9, (sb.ToString().IndexOf(") cslist$>") - start - 9));
                    string size = "";
                    string content = "";
                    string empty = "";
                    int count = 0;
                    //截取tks中wheres部分
                    if (tagStr.Split(',').Length > 1)
                    {
                        size = tagStr.Split(',')[0];
                        // Everything after the first comma is the row text, so commas inside it
                        // are kept. size is the page size and must parse as an integer.
                        content = tagStr.Substring(tagStr.IndexOf(",") + 1);
                    }
                    else
                    {
                        size = tagStr;
                    }
                    #region 调用TKS中分页方法，获得记录集
                    int pageIndex = Request["page"] == null ? 1 : Convert.ToInt32(Request["page"]);
                    // A missing keyword is null, which passes this test and yields like '%%'.
                    // Single quotes are doubled to keep the value inside the SQL literal.
                    if (Request.QueryString["keyword"] != "")
                    {
                        wheres = "and Affichet_Name like '%" + (Request.QueryString["keyword"] ?? "").Replace("'", "''") + "%'";
                    }
                    IList<PRINOVIO_Affichet> list = ADOTKS_Affichet.GetAffichetList(userid, "", pageIndex, ref count, Convert.ToInt32(size), wheres);
                    if (list != null && list.Count > 0)
                    {
                        foreach (PRINOVIO_Affichet tk in list)
                        {
                            // Each notice yields one copy of the row text with [ID], [Name] and
                            // [Date] replaced, using the current culture's short date.
                            empty += content.Replace("[ID]", tk.Affichet_Id).Replace("[Name]", tk.Affichet_Name).Replace("[Date]", tk.Affichet_Date.ToShortDateString());
                        }
                    }
                    else
                    {
                        empty = content.Replace("[ID]", "暂无数据").Replace("[Name]", "暂无数据").Replace("[Date]", "暂无数据");
                    }

                    #endregion
                    #region 创建分页
                    // With a <$Page(sign) Page$> tag, NewPageDown links replace that tag and count
                    // is exposed to the template. Without one, PageDown links are appended after
                    // the rows. The offset 7 skips <$Page( itself.
                    if (sb.ToString().IndexOf("<$Page(") > 0)
                    {
                        string PageSign = sb.ToString().Substring(sb.ToString().IndexOf("<$Page") + 7, sb.ToString().IndexOf(") Page$>") - sb.ToString().IndexOf("<$Page") - 7);
                        RM.Common.DotNetUI.NewPageDown pg = new RM.Common.DotNetUI.NewPageDown();
                        sb.Replace("<$Page(" + PageSign + ") Page$>", pg.getfanye(int.Parse(size), count, PageSign));
                        ts.Add("count", count);
                    }
                    else
                    {
                        //escms页码样式
                        RM.Common.DotNetUI.PageDown pagedown = new RM.Common.DotNetUI.PageDown();
                        empty += pagedown.getfanye(int.Parse(size), count);
                    }
                    #endregion
                    // Replacing the full original tag text puts the rows, and any appended paging,
                    // where the tag stood.
                    sb.Replace("<$cslist(" + tagStr + ") cslist$>", empty);
                }
                #endregion
            }
            string Distributed = ConfigHelper.GetAppSettings("DistributedUrl");
            ts.Add("DistributedUrl", Distributed);
            string sbHtml = ts.TemplateOver(sb.ToString());
            Response.Write(sbHtml);
            Response.End();
        }
    }
}
