/*
 * Returns a JSON array of live telecasts whose start date is later than the current server time,
 * newest created first, for the exam plan pages. A request with status "keyup" filters by the
 * "name" parameter and takes only the first five matches, while any other status returns page
 * PageIndex of twelve rows. When the data layer gives back null, the literal text 2 is written
 * instead of JSON.
 */
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Script.Serialization;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.ExamPlan
{
    public class GetLiveByExamPlan : IHttpHandler
    {
        /// <summary>
        /// 直播信息Json字符串
        /// </summary>
        /// <param name="context"></param>
        public void ProcessRequest(HttpContext context)
        {
            string status = context.Request["status"];
            // A missing PageIndex defaults to 1; a non-numeric value makes Convert.ToInt32 throw a
            // FormatException.
            int PageIndex = context.Request["PageIndex"] == null ? 1 : Convert.ToInt32(context.Request["PageIndex"]);
            // Zero or negative pages are clamped, so PageIndex=0 or -3 becomes page 1.
            if (PageIndex < 1)
            {
                PageIndex = 1;
            }
             int totalCount = 0;
            string strWhere = "";
            IList<PRINOVIO_LiveTelecast> list = null;
            string searchvalue = context.Request["name"];
            // In this branch a missing "name" parameter makes searchvalue null, and Trim throws.
            if (status == "keyup")
            {
                // Doubling each single quote keeps the typed name inside the SQL literal, so
                // O'Neil becomes O''Neil.
                strWhere = " and LiveTelecast_Name like '%" + searchvalue.Trim().Replace("'", "''") + "%' and LiveTelecast_StartDate > '" + DateTime.Now + "'    ";
                // Page size 5 and page 1 are fixed here, so PageIndex is ignored for keyup
                // searches.
                list = new ADOTKS_LiveTelecast().GetLiveByKemu(strWhere, 5, 1, "LiveTelecast_CreateDate", "desc", ref totalCount);
            }
            else
            {
                strWhere = " and LiveTelecast_StartDate > '" + DateTime.Now + "'  ";
                list = new ADOTKS_LiveTelecast().GetLiveByKemu(strWhere, 12, PageIndex, "LiveTelecast_CreateDate", "desc", ref totalCount);
            }
            if (list != null)
            {
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                string jsonString = serializer.Serialize(list);
                context.Response.Write(jsonString);
            }
            else
            {
                context.Response.Write(2);
            }
            // Ends the response so nothing after the written JSON or the 2 is sent.
            context.Response.End();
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
