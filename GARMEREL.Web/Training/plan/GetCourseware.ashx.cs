/*
 * Returns, as text, HTML table rows for a courseware picker: up to 12 courseware per page followed
 * by a pager row. Each row has a checkbox that passes the courseware's id, name, type name and
 * credit to setcs. The request's page, key, sort and sorttype values choose the page, the
 * courseware type filter and the ordering. The signed-in user's role narrows which courseware may
 * be listed.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Collections;
using System.Data.SqlClient;
using CalroTra.Dal;

using CalroTra.Models;
using RM.Common.DotNetBean;
using System.Collections.Generic;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
/// <summary>
/// 加载 课件 data 根据课件类型id加载对应课件数据
/// </summary>
namespace GARMEREL.Web.Training.plan
{
    /// <summary>
    /// GetCourseware 的摘要说明
    /// </summary>
    public class GetCourseware : IHttpHandler, IRequiresSessionState
    {
        //实例化课件信息数据层db

        ADOTKS_Courseware csdal = new ADOTKS_Courseware();
        public void ProcessRequest(HttpContext context)
        {
            //声明一个ilist接口
            IList list = null;

            context.Response.ContentType = "text/plain";

            //初始化页面下标
            int indexPage = context.Request["page"] == null ? 1 : Convert.ToInt32(context.Request["page"]);
            // A missing page means 1, and anything below 1 is raised to 1, so the previous button
            // on page 1, which sends 0, stays on the first page. Non-numeric text makes
            // Convert.ToInt32 throw.
            if (indexPage < 1)
            {

                indexPage = 1;
            }

            //总记录数
            int PageCount = 0;
            //查询参数
            string str = context.Request.QueryString["key"];
            string order = context.Request.QueryString["sort"];
            string desc = context.Request.QueryString["sorttype"];

            // where2 stays empty for anonymous users and for roles other than 2 and 4, who then
            // see all courseware.
            string where2 = "";
            if (RequestSession.GetSessionUser() != null)
            {
                // Role 2 sees only courseware it teaches; role 4 sees courseware taught by anyone
                // in its own organisations or granted to it in PRINOVIO_UserRightCE with status 0.
                if (RequestSession.GetSessionUser().RoleType.ToString() == "2")
                {
                    where2 = " AND PRINOVIO_Courseware.Courseware_CsTeacherId IN ('" + RequestSession.GetSessionUser().UserId.ToString() + "')";
                }
                else if (RequestSession.GetSessionUser().RoleType.ToString() == "4")
                {
                    where2 = " AND (PRINOVIO_Courseware.Courseware_CsTeacherId IN ( select user_id from Base_StaffOrganize where Organization_ID in( select Organization_ID from Base_StaffOrganize where User_ID='" + RequestSession.GetSessionUser().UserId + "' )) or Courseware_CsID IN( select CEId from PRINOVIO_UserRightCE where  User_ID='" + RequestSession.GetSessionUser().UserId + "' and status=0))";
                }
            }
            if (str != null && str != "")
            {
                // Quotes are doubled before the type id goes into the SQL text. The condition
                // matches the type itself or any type whose parent is that type, one level down,
                // with the role filter applied on both sides.
                string sqlStr = str.Replace("'", "''");
                // A non-empty sort uses the overload that takes the sort column and direction;
                // otherwise the default overload is asked for descending order.
                if (!string.IsNullOrEmpty(order))
                {

                    list = csdal.GetAllNewId("and ((Courseware_CtId='" + sqlStr + "' " + where2 + ") or (Courseware_CtId in(select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_ParentId='" + sqlStr + "' ))" + where2 + ")", order, desc, indexPage, 12, ref PageCount);

                }
                else
                {
                    //查询课件信息的集合
                    list = csdal.GetAllNewId("and ((Courseware_CtId='" + sqlStr + "' " + where2 + ") or (Courseware_CtId in(select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_ParentId='" + sqlStr + "' ))" + where2 + ")", indexPage, 12, ref PageCount, "", "desc");

                }
            }
            else
            {
                //根据排序条件的不同查询出不同的课件信息集合
                if (!string.IsNullOrEmpty(order))
                {
                    list = csdal.GetAllNewId(where2, order, desc, indexPage, 12, ref PageCount);


                }
                else
                {
                    //查询课件信息的集合
                    list = csdal.GetAllNewId(where2, indexPage, 12, ref PageCount, "", "desc");

                }
            }
            // A null list produces an empty response body.
            if (list != null)
            {
                StringBuilder sb = new StringBuilder();
                foreach (PRINOVIO_Courseware CsInfo in list)
                {
                    sb.Append("<tr><td ><input type=\"checkbox\" onclick=\"setcs(this,'" + CsInfo.Courseware_CsID + "','" + CsInfo.Courseware_CsName + "','" + CsInfo.CoursewareType_CtName + "','" + CsInfo.Courseware_Xuefen + "');\" /></td><td><div  class=\"td1\">" + CsInfo.Courseware_CsName + "</div></td><td class=\"td2\">" + CsInfo.Courseware_SortNo + "</td></tr>");
                }

                //分页文本
                int page = 0;
                // PageCount holds the total record count, rounded up to pages of 12: 24 records
                // give 2 pages, 25 give 3.
                if (PageCount % 12 == 0)
                {
                    page = PageCount / 12;
                }

                else
                {
                    page = PageCount / 12;
                    page++;
                }
                // The key is JavaScript-encoded and then attribute-encoded so it can sit inside
                // the single-quoted onclick argument; the two buttons send the current page minus
                // and plus one.
                sb.Append("<tr ><td style=\"border:0px;\"></td><td style=\"border:0px;\"><div class=\"Page\"><input type=\"button\" class=\"button\" value=\"<- " + LanguageHelper.GetKey("Page_UpPage") + " \" onclick=\"CowTabPage('" + (indexPage - 1) + "','" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(str)) + "')\"/> <input type=\"button\" class=\"button\"  value=\" " + LanguageHelper.GetKey("Page_DownPage") + " ->\" onclick=\"CowTabPage('" + (indexPage + 1) + "','" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(str)) + "')\"/><span class=\"yeshu\">" + LanguageHelper.GetKey("ChapterList_di") + indexPage + LanguageHelper.GetKey("Mall_Page") + "," + LanguageHelper.GetKey("Learn_gong") + page + LanguageHelper.GetKey("Mall_Page") + "</span></div></td>");
                context.Response.Write(sb);

            }
            else
            {
                context.Response.Write("");
            }
        }


        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
