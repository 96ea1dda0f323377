/*
 * HTTP handler that writes an HTML fragment of live-telecast rows, each with a checkbox, followed
 * by a previous/next pager row. It reads an optional key (a type) and a page number. It narrows
 * results by the session user's role and queries one page, newest first. Each checkbox calls setcs
 * with the item's id, name and the key. The pager buttons call CowTabPage with the neighbouring
 * page number and the same key, so the next request to this handler gets both back.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Text;
using CalroTra.Dal;
using System.Collections;
using RM.Common.DotNetConfig;
namespace GARMEREL.Web.Mall.AppendShop
{
    public class GetLive : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            StringBuilder str = new StringBuilder();
            ADOTKS_ExaminationPaper sa = new ADOTKS_ExaminationPaper();
            ADOTKS_LiveTelecast ado = new ADOTKS_LiveTelecast();
            IList list = null;
            string key = context.Request["key"]; // 教育类型
            // A missing page means 1; a non-numeric value makes Convert.ToInt32 throw a
            // FormatException.
            int page = (context.Request["page"] == null) ? 1 : Convert.ToInt32(context.Request["page"]);

            // The previous button emits page - 1, which is 0 on the first page; this clamp turns
            // it back into page 1.
            if (page < 1) page = 1;

            int counts = 0;
            string strwhere = "";
            // Requests with no session user get no creator filter.
            if (RM.Common.DotNetBean.RequestSession.GetSessionUser() != null)
            {
                if (RM.Common.DotNetBean.RequestSession.GetSessionUser().RoleType.ToString() == "2")
                {
                    // RoleType "2" sees only items it created itself.
                    strwhere = strwhere + " AND LiveTelecast_CreateUserId IN ('" + RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString() + "')";
                }
                else if (RM.Common.DotNetBean.RequestSession.GetSessionUser().RoleType.ToString() == "4")
                {
                    // RoleType "4" sees items created by any user who shares an organization with
                    // it in Base_StaffOrganize.
                    strwhere = strwhere + "  AND LiveTelecast_CreateUserId IN ( select user_id from Base_StaffOrganize where Organization_ID in( select Organization_ID from Base_StaffOrganize where User_ID='" + RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId + "' ) )";
                }
            }
            if (key != null && key != "")
            {


                // Matches items whose InType is the key itself or a type whose parent is the key;
                // this branch asks for 10 per page, the other for 12.
                list = ado.GetLiveByKemu("and ((LiveTelecast_InType='" + SqlSafe(key) + "') or (LiveTelecast_InType in (select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_ParentId='" + SqlSafe(key) + "' ))) " + strwhere, 10, page, "LiveTelecast_CreateDate", "DESC", ref counts);

            }
            else
            {
                list = ado.GetLiveByKemu(strwhere, 12, page, "LiveTelecast_CreateDate", "DESC", ref counts);
            }
            if (list != null)
            {

                DataTable dt = new ADOTKS_CoursewareType().GetAllTable2();
                // The key sits in a single-quoted JavaScript argument inside an onclick attribute,
                // so it is JavaScript-encoded first and then HTML-attribute-encoded.
                string keyAttr = HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(key));
                foreach (CalroTra.Models.PRINOVIO_LiveTelecast mos in list)
                {
                    str.Append("<tr><td ><input type=\"checkbox\" onclick=\"setcs(this,'" + mos.LiveTelecast_Id + "','" + mos.LiveTelecast_Name + "','" + keyAttr + "');\" /></td><td>" + mos.LiveTelecast_Name + "</td></tr>");
           
     }
                int pagecount = 0;
                // Rounds counts / 12 up: counts 25 gives 2 with remainder 1, so 3 pages; counts 24
                // gives exactly 2.
                if (counts % 12 == 0)
                {
                    pagecount = counts / 12;

                }
                else
                {
                    pagecount = counts / 12; pagecount++;
                }
                str.Append("<tr ><td style=\"border:0px;\"></td><td style=\"border:0px;\"><div class=\"Page\"><input type=\"button\" class=\"button\" value=\"<- " + LanguageHelper.GetKey("Page_UpPage") + " \" onclick=\"CowTabPage('" + (page - 1) + "','" + keyAttr + "')\"/> <input type=\"button\" class=\"button\"  value=\" " + LanguageHelper.GetKey("Page_DownPage") + " ->\" onclick=\"CowTabPage('" + (page + 1) + "','" + keyAttr + "')\"/><span class=\"yeshu\">" + LanguageHelper.GetKey("ChapterList_di") + "" + (page) + "" + LanguageHelper.GetKey("Mall_Page") + "," + LanguageHelper.GetKey("Learn_gong") + "" + pagecount + "" + LanguageHelper.GetKey("Mall_Page") + "</span></div></td>");

                context.Response.Write(str.ToString());
            }
            else
            {
                context.Response.Write("<center>" + LanguageHelper.GetKey("Nodata") + "</center>");
            }
            // Ends the response, so nothing after the fragment is written.
            context.Response.End();
        }

        private static string SqlSafe(string value)
        {
            // Doubles single quotes so key stays inside its quoted SQL literal; null stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        public bool IsReusable
        {
            get
            {
                // Returning false means ASP.NET does not reuse this instance for another request.
                return false;
            }
        }
    }
}
