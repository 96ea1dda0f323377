/*
 * Builds the signed-in learner's data center page and redirects anonymous visitors to the site
 * root. It loads the page's HTML template and looks up the learner's info rows. For each row it
 * queries depth-3 course types whose names are built from that row's fields and whose parent names
 * match two other fields, then adds the list to the template under "type". TemplateOver produces
 * the final text, which is cached under the request URL and written out. When the cache already
 * holds a "MyDataCenter" entry, that text is written instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RM.Common.DotNetBean;
using RM.Common.DotNetUI;
using CalroTra.Dal;
using CalroTra.Models;
using GARMEREL.Busines;
using RM.Common.DotNetData;
using T1Dal;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;


namespace GARMEREL.Web.Mall
{
    public partial class MyDataCenter : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string url = Request.Url.ToString();
            if (RequestSession.GetSessionUser() == null)
            {
                Response.Redirect("/");
                return;
            }
          
            if (CacheHelper.GetCache("MyDataCenter") == null)
            {

                Templates temp = new Templates();
                string template = ConfigHelper.GetAppSettings("Template");
                ADOTKS_CoursewareType bllct = new ADOTKS_CoursewareType();
                StringBuilder sb = new StringBuilder();
                sb.Append(temp.HtmlCommon(Server.MapPath("/Template/" + template + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm"))));

                string usercode = RequestSession.GetSessionUser().UserId.ToString();

                 DataTable dt = studentinfo(usercode);//学员信息

                 IList<PRINOVIO_CoursewareType> IType;
                foreach (DataRow drow in dt.Rows)
                {
                    // Each candidate name is three fields joined with hyphens, so values A, B and
                    // C form 'A-B-C'. Every value passes through SqlText before it goes into its
                    // quoted literal.
                    IType = bllct.GetAll(3," and CoursewareType_CtName in('" + SqlText(drow["per_feptletelanleee"]) + "-" + SqlText(drow["per_recordcode"]) + "-" + SqlText(drow["self_c1"]) + "','" +
                      SqlText(drow["Per_Receivedcard"]) + "-" + SqlText(drow["self_c4"]) + "-" + SqlText(drow["per_phone1"]) + "') and CoursewareType_ParentId in (select CoursewareType_CtId from PRINOVIO_CoursewareType where deletemark=1 and CoursewareType_CtName in('" + SqlText(drow["self_c2"]) + "','" + SqlText(drow["per_job"]) + "')   )");
                    temp.Add("type", IType);
                }
       
                string str = temp.TemplateOver(sb.ToString());
                CacheHelper.Insert(url,str);
                Response.Write(str);
                Response.End();
            }
            else
            {
                Response.Write(CacheHelper.GetCache("MyDataCenter").ToString());
                Response.End();
            }

        }
        public DataTable studentinfo(string stuid)
        {
            DataTable stuinfo = studentInfo.GetStuInfo(stuid);
            return stuinfo;
        }
        private static string SqlText(object value)
        {
            // Doubles each single quote, so O'Neil becomes O''Neil inside a SQL string literal.
            // Null and DBNull become an empty string through Convert.ToString.
            return Convert.ToString(value).Replace("'", "''");
        }

    }
}
