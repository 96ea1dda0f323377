/*
 * Renders the open-questionnaire page from an HTML template instead of the page's own markup. The
 * template file is chosen from the request URL. For a signed-in user, the <$cslist(...) cslist$>
 * block is expanded into one row per questionnaire whose start is before now and whose end is
 * after now, newest first. The user id, the row count and DistributedUrl are added as template
 * values, then the result is written and the response is ended.
 */
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.DataBase;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using RM.DataBase.DataBase.SqlServer;

using CalroTra.Dal;
using CalroTra.Models;


namespace GARMEREL.Web.Mall.Affichet
{
    public partial class WenJuan : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            IDbHelper indao = new SqlServerHelper("");
            Templates tmp = new Templates();
            string project = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("Template");
            StringBuilder outhtml = new StringBuilder();
            CalroTra.Dal.ADOTKS_AskVolume askvolume = new ADOTKS_AskVolume();
            // The last URL segment selects the template, e.g. WenJuan.aspx maps to WenJuan.htm
            // under /Template/{Template setting}/Backstage/Affichet/.
            outhtml.Append(tmp.HtmlCommon(Server.MapPath("/Template/" + project + "/Backstage/Affichet/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), "/Backstage"));

            if (RequestSession.GetSessionUser() != null)
            {
                string userid = RequestSession.GetSessionUser().UserId + "";
                tmp.Add("userid", userid);

                #region 课程
                string sqlcoursemiddle = "";
                int csindex = outhtml.ToString().IndexOf("<$cslist");
                if (csindex > 0)//判断是否包含循环列表
                {
                    #region 获得列表循环体
                    // Takes the text between "<$cslist(" (9 characters) and ") cslist$>" as the
                    // block's argument.
                    string cslist = outhtml.ToString().Substring(csindex + 9, outhtml.ToString().IndexOf(") cslist$>") - csindex - 9);
                    string first = "";
                    string middle = "";
                    string clast = "";
                    int count = 0;
                    // Everything after the first comma is the row template, so it may itself
                    // contain commas, e.g. "a,<li>[Name]</li>" gives first "a" and middle
                    // "<li>[Name]</li>". With no comma, middle stays empty and no rows are
                    // produced.
                    if (cslist.Split(',').Length > 1)
                    {
                        first = cslist.Split(',')[0];
                        middle = cslist.Substring(cslist.IndexOf(",") + 1);
                    }
                    else
                    {
                        first = cslist;
                    }

                    #endregion
                    int page = Request["page"] == null ? 1 : Convert.ToInt32(Request["page"]);
                    if (Request.QueryString["keyword"] != "")
                    {
                        sqlcoursemiddle = "and Affichet_Name like '%" + Request.QueryString["keyword"] + "%'";
                    }
                    IList affichets = askvolume.GetAll(" and AskVolume_Start <getdate() AND AskVolume_End >GETDATE() order by CreateTime desc");
                    tmp.Add("count", affichets.Count);
                    if (affichets != null && affichets.Count > 0)
                    {
                        foreach (PRINOVIO_AskVolume aff in affichets)
                        {
                            // Each questionnaire appends one copy of the row template with [ID],
                            // [Name], [SDate] and [EDate] filled in.
                            clast += middle.Replace("[ID]", aff.AskVolume_ID).Replace("[Name]", aff.AskVolume_Name).Replace("[SDate]", aff.AskVolume_Start.ToShortDateString()).Replace("[EDate]", aff.AskVolume_End.ToShortDateString());
                        }
                    }
                    else
                    {
                        // With no open questionnaires, a single row is emitted with every
                        // placeholder replaced by the no-data text.
                        clast = middle.Replace("[ID]", "暂无数据").Replace("[Name]", "暂无数据").Replace("[SDate]", "暂无数据").Replace("[EDate]", "暂无数据");
                    }


                    // The marker is rebuilt from the extracted argument, so it only matches when
                    // the template uses exactly that spacing.
                    outhtml.Replace("<$cslist(" + cslist + ") cslist$>", clast);
                }
                #endregion
            }
            string DistributedUrl = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("DistributedUrl");


            tmp.Add("DistributedUrl", DistributedUrl);
            string str = tmp.TemplateOver(outhtml.ToString());
            Response.Write(str);
            Response.End();
        }    
    }
}
