/*
 * Renders an information page from the configured template named after this page, filling its
 * placeholders from the Mall_Other row whose id is in the query string. The result and two
 * data-access objects are then passed to TemplateOver.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetConfig;
using System.Text;
namespace GARMEREL.Web.Mall
{
    public class index_info : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Templates t = new Templates();
            string tem = ConfigHelper.GetAppSettings("Template");
            StringBuilder sb = new StringBuilder();
            sb.Append(t.HtmlCommon(Server.MapPath("/Template/" + tem + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));
            if (!IsPostBack)
            {
                ADOMall_Other othe = new ADOMall_Other();
                if (Request.QueryString["id"] != null)
                {
                    // A non-numeric id throws FormatException; an id of 0 or no id leaves the
                    // <$...$> placeholders untouched for TemplateOver.
                    int id = Convert.ToInt32(Request.QueryString["id"]);
                    StringBuilder fdsb = new StringBuilder();
                    StringBuilder tab = new StringBuilder();
                    if (id != 0)
                    {
                        Mall_Other ot = othe.GetByKey(id);
                        if (ot != null)
                        {
                            sb.Replace("<$O_type$>", "<a href=\"/Mall/index_info.aspx?id=" + id + "\">" + ot.O_type + "</a>");
                            sb.Replace("<$Mate$>", ot.Mate);
                            sb.Replace("<$O_content$>", ot.O_content);
                            sb.Replace("<$titName$>", ot.O_type);
                        }
                        else
                        {
                            sb.Replace("<$O_type$>", "");
                            sb.Replace("<$Mate$>", "");
                            sb.Replace("<$O_content$>", "");
                            sb.Replace("<$titName$>", "");
                        }
                    }

                }
            }
            // The data-access objects are registered under their type names before rendering.
            t.Add("ADOTKS_CustomGroup", new ADOTKS_CustomGroup());
            t.Add("ADOMall_Other", new ADOMall_Other());
            string str = t.TemplateOver(sb.ToString());
            Response.Write(str);
            // Response.End stops the page here so no page markup follows the written template.
            Response.End();
        }
    }
}
