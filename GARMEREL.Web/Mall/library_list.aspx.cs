/*
 * Renders a paged resource-library listing through an HTML template. Page_Load loads the template
 * file named after the requested page, and PRINOVIO5 registers the matching resources, their total
 * count and the page number as template variables. The finished markup is then written and the
 * response ended. PRINOVIO5 builds a SQL filter from the optional typeid, keyword and fix request
 * values.
 */
using System;
using RM.DataBase;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetJson;
using CalroTra.Dal;
using RM.Common.DotNetConfig;
using System.Text;
namespace GARMEREL.Web.Mall
{
    public class library_list : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Templates templates = new Templates();
            var Template = ConfigHelper.GetAppSettings("Template");//当前模板路径
            StringBuilder htmls = new StringBuilder();
            // The template name comes from the last URL segment. For example,
            // /Mall/library_list.aspx gives library_list.aspx, which becomes library_list.htm
            // under /Template/<Template>/. Replace changes every "aspx" in the segment, not only
            // the extension.
            htmls.Append(templates.HtmlCommon(Server.MapPath("/Template/" + Template + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));
            PRINOVIO5(templates, htmls);
            var code = templates.TemplateOver(htmls.ToString());
            Response.Write(code);
            Response.End();
        }
        public void PRINOVIO5(Templates html, StringBuilder htmls)
        {
            int fnum = 6;
            // Without a page value, page 1 is shown. Convert.ToInt32 throws a FormatException on a
            // non-numeric value.
            int p = Request.QueryString["page"] != null ? Convert.ToInt32(Request.QueryString["page"].ToString()) : 1;

            // Only resources with Resource_IsShow '0' are listed. Each later condition is appended
            // with "and", and quotes in user values are doubled.
            string filter = " and Resource_IsShow ='0'";
            string typeid = Request["typeid"];
            if (!string.IsNullOrEmpty(typeid))
            {
                filter += " and Resource_TypeID ='" + typeid.Replace("'", "''") + "'";
            }
            string keyword = Request["keyword"];
            if (!string.IsNullOrEmpty(keyword))
            {
                filter += " and Resource_Name like '%" + keyword.Replace("'", "''") + "%'";
            }
            string fix = Request["fix"];
            if (!string.IsNullOrEmpty(fix))
            {
                if (fix == "more")
                {
                    // The literal value "more" reverses the test: postfixes containing "more" are
                    // excluded rather than matched.
                    filter += " and Resource_FilePostfix not like '%" + fix + "%'";
                }
                else
                {
                    filter += " and Resource_FilePostfix like '%" + fix.Replace("'", "''") + "%'";
                }

            }
            string order = Request["order"];
            // The sort column is accepted only if it consists of letters, digits, underscores,
            // spaces and commas. Anything else, or no value, sorts by Resource_Date.
            if (string.IsNullOrEmpty(order) || !System.Text.RegularExpressions.Regex.IsMatch(order, @"^[A-Za-z0-9_ ,]+$"))
            {
                order = "Resource_Date";
            }
            int count = 0;
            // fnum sets six rows per page. count is filled through ref with the total number of
            // matching rows, which the template receives for paging.
            var reslist = new ADOTKS_ResourceLibrary().GetListByPage(filter, p, fnum,ref count, order);
            html.Add("reslist", reslist);
            html.Add("count", count);
            html.Add("page", p);

        }
    }
}
