/*
 * Serves a template-rendered page for the logged-in user and caches the finished HTML per URL and
 * user. Anonymous visitors are sent to the site root. On a cache miss it loads the template named
 * after the requested page and reads the student's info rows. For each row it queries the matching
 * courseware types and hands them to the template engine under "type", then renders, caches and
 * writes the result. On a cache hit it writes the stored HTML, and both paths end the response.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using RM.Common.DotNetUI;
using RM.Common.DotNetConfig;
using CalroTra.Dal;
using RM.Common.DotNetCode;
using RM.Common.DotNetBean;
using CalroTra.Models;
using T1Dal;
namespace GARMEREL.Web.Mall
{
    public class DataCenter : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string url = Request.Url.ToString();
            if (RequestSession.GetSessionUser() == null)
            {
                Response.Redirect("/");
                return;
            }
            // The key joins the full URL, including its query string, with the user ID, for
            // example ".../DataCenter.aspx?x=1|42", so different users never read each other's
            // cached page.
            url += "|" + RequestSession.GetSessionUser().UserId.ToString();
            if (CacheHelper.GetCache(url)==null )
            {
                Templates html = new Templates();//模板处理类
                string model = ConfigHelper.GetAppSettings("Template");
                StringBuilder temp = new StringBuilder();
                // The template file is the last URL segment with "aspx" replaced by "htm", e.g.
                // DataCenter.aspx becomes /Template/{Template setting}/DataCenter.htm.
                temp.Append(html.HtmlCommon(Server.MapPath("/Template/" + model + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm"))));
                string memId = RequestSession.GetSessionUser().UserId.ToString();
                DataTable stuinfo = studentinfo(memId);
                ADOTKS_CoursewareType adocourse = new ADOTKS_CoursewareType();
                // Every info row is added under the same key "type"; how a repeated key is handled
                // depends on Templates.Add.
                foreach (DataRow dr in stuinfo.Rows)
                {
                    // Two candidate names are matched, each three row values joined by "-".
                    // Results are limited to types whose parent is a deletemark=1 type named by
                    // self_c2 or per_job. Every value passes through EscapeSql before it is
                    // embedded.
                    IList<PRINOVIO_CoursewareType> typeList = (IList<PRINOVIO_CoursewareType>)adocourse.GetAll(3, "and CoursewareType_CtName in('" + EscapeSql(dr["per_feptletelanleee"]) + "-" + EscapeSql(dr["per_recordcode"]) + "-" + EscapeSql(dr["self_c1"]) + "','" + EscapeSql(dr["Per_Receivedcard"]) + "-" + EscapeSql(dr["self_c4"]) + "-" + EscapeSql(dr["per_phone1"]) + "') and CoursewareType_ParentId in (select CoursewareType_CtId from PRINOVIO_CoursewareType where deletemark=1 and CoursewareType_CtName in('" + EscapeSql(dr["self_c2"]) + "','" + EscapeSql(dr["per_job"]) + "')   )");
                    html.Add("type", typeList);
                }
                string html2 = html.TemplateOver(temp.ToString());
                CacheHelper.Insert(url, html2);
                Response.Write(html2);
                Response.End();
            }
            else
            {
                Response.Write(CacheHelper.GetCache(url));
                Response.End();
            }
        }



        /// <summary>
        /// 獲取学员详情
        /// </summary>
        /// <param name="stuid">会员ID</param>
        /// <returns></returns>
        public DataTable studentinfo(string stuid)
        {

            DataTable dt = studentInfo.GetStuInfo(stuid);
            return dt;
        }

        /// <summary>
        /// Convert.ToString turns null or DBNull into an empty string, and each single quote is
        /// doubled, e.g. O'Neil becomes O''Neil.
        /// </summary>
        private static string EscapeSql(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

    }
}
