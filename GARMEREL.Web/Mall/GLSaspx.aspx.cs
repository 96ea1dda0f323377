/*
 * Renders one info page from an HTML template and passes the finished HTML to
 * Mall_Index.CreateHtml under "New" and "GLS" plus the id. Before any rendering, CreateHtml is
 * called with empty content, and a non-empty URL coming back redirects the request instead.
 * Otherwise the template file is loaded and its placeholders are filled from the GetOtherInfo row.
 * Extra values are added to the Templates helper, and TemplateOver merges them into the final
 * HTML. That HTML is saved, written to the response, and Response.End stops the request. All of
 * this runs only on the first GET, never on postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using CalroTra.Dal;

namespace GARMEREL.Web.Mall
{
    public partial class GLSaspx : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string Url = Request.Url.ToString();
                //新闻
                Mall_DAL Ndal = new Mall_DAL();
                //全局模板
                Templates TemplateHelper = new Templates();
                //全局模板名
                string TmPath = ConfigHelper.GetAppSettings("Template");
                StringBuilder SbHtml = new StringBuilder();
                // Convert.ToInt32 turns a missing id into 0, while a non-numeric id throws
                // FormatException.
                int id = Convert.ToInt32(Request.QueryString["id"]);
                string url = Mall_Index.CreateHtml(SbHtml.ToString(), "New", "GLS" + id);
                if (!string.IsNullOrEmpty(url))
                {
                    // Response.Redirect ends the request by default, so nothing below runs after a
                    // redirect.
                    Response.Redirect(url);
                }
                // The template name is the last URL segment with every "aspx" replaced by "htm",
                // and the query string is not part of Segments: "GLSaspx.aspx" becomes
                // "GLShtm.htm", read from /Template/{Template setting}/.
                SbHtml.Append(TemplateHelper.HtmlCommon(Server.MapPath("/Template/" + TmPath + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));
                if (id == 0)
                {
                    // A missing or zero id falls back to record 1.
                    id = 1;   
                }
                if (id != 0)
                {
                    DataSet ds = Ndal.GetOtherInfo(id);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Placeholders must match exactly, including the space before "$>".
                        // Appending "" to the mate column turns DBNull into an empty string.
                        SbHtml = SbHtml.Replace("<$Title $>", ds.Tables[0].Rows[0]["O_type"].ToString());
                        SbHtml = SbHtml.Replace("<$Content $>", ds.Tables[0].Rows[0]["O_content"].ToString());
                        SbHtml = SbHtml.Replace("<$meta $>", ds.Tables[0].Rows[0]["mate"] + "");
                        // When the marker is found, it is removed from the page. Templates then
                        // gets T_ID (the row's N_type), AllType (every type sharing that type's
                        // T_FID, ordered by Sort) and TypeTitle (the parent type itself).
                        int newtypeid = SbHtml.ToString().IndexOf("<$AllType $>");
                        if (newtypeid > 0)
                        {
                            SbHtml = SbHtml.Replace("<$AllType $>", "");
                            TemplateHelper.Add("T_ID", Convert.ToInt32(ds.Tables[0].Rows[0]["N_type"]));
                            // N_type is converted to int before it is joined into the SQL text, so
                            // a number is what lands in the query.
                            string tj = " T_FID=(select T_FID from Mall_NewType where T_ID='" + Convert.ToInt32(ds.Tables[0].Rows[0]["N_type"]) + "' ) order by Sort asc";
                            TemplateHelper.Add("AllType", new ADOMall_NewType().GetAll(tj));
                            TemplateHelper.Add("TypeTitle", new ADOMall_NewType().GetAll(" T_ID =(select T_Fid from Mall_NewType where T_ID='" + Convert.ToInt32(ds.Tables[0].Rows[0]["N_type"]) + "')"));
                        }
                        // "dis" is the tag-stripped content cut to 260 characters: a
                        // 1000-character text gives its first 260, a 120-character text is kept
                        // whole. Empty content sets no "dis" at all.
                        if (ds.Tables[0].Rows[0]["O_content"] + "" != "")
                        {
                            string html = WebHtmlHelper.TrimHtml(ds.Tables[0].Rows[0]["O_content"].ToString());
                            if (html.Length > 260)
                            {
                                TemplateHelper.Add("dis", html.Substring(0, 260));
                            }
                            else
                            {
                                TemplateHelper.Add("dis", html.Substring(0, html.Length));
                            }

                        }                        
                    }
                    else
                    {
                        // With no matching row, the three placeholders get the LanguageHelper text
                        // for key "Null".
                        SbHtml = SbHtml.Replace("<$Title $>", LanguageHelper.GetKey("Null", ""));
                        SbHtml = SbHtml.Replace("<$Content $>", LanguageHelper.GetKey("Null", ""));
                        SbHtml = SbHtml.Replace("<$meta $>", LanguageHelper.GetKey("Null", ""));
                    }
                }

                else
                {
                    SbHtml = SbHtml.Replace("<$Title $>", LanguageHelper.GetKey("Null", ""));
                    SbHtml = SbHtml.Replace("<$Content $>", LanguageHelper.GetKey("Null", ""));
                    SbHtml = SbHtml.Replace("<$meta $>", LanguageHelper.GetKey("Null", ""));
                }
                //切换配置文件
                string AppDistributedUrl = ConfigHelper.GetAppSettings("DistributedUrl");
                // The DistributedUrl app setting is handed to the template as a value.
                TemplateHelper.Add("DistributedUrl", AppDistributedUrl);
 
                // TemplateOver applies every value added through Add to the already-replaced
                // template text.
                string Html = TemplateHelper.TemplateOver(SbHtml.ToString());
                
                // The finished HTML is stored through CreateHtml before it is written out.
                Mall_Index.CreateHtml(Html, "New", "GLS" + id);
                Response.Write(Html);
                Response.End();
            }
           
       

           
        }
    }
}
