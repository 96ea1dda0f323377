/*
 * Answers a request for one page of live-telecast records as JSON. ProcessRequest reads the
 * keywords, type, state, date and page index from the request and builds an extra SQL condition
 * fragment. It then asks ADOTKS_LiveTelecast for ten rows, filtered by the session user's ID. The
 * outcome goes to WriteResult as an error code, page number and page count, and WriteResult
 * serializes them and ends the response. The context field carries the HttpContext from
 * ProcessRequest to WriteResult, so WriteResult can run only after ProcessRequest has set it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;
using CalroTra.Dal;
using CalroTra.Models;


namespace GARMEREL.Web.LiveTelecast
{
    /// <summary>
    /// 加载直播列表数据
    /// </summary>
    public class LoadTelecastData : IHttpHandler, IRequiresSessionState
    {
        private HttpContext context;
        public void ProcessRequest(HttpContext context)
        {
            this.context = context;

            #region 参数定义
            //关键字、参数类型、参数值、当前页码
            string kw = context.Request["keywords"];
            string lt = context.Request["lt"];
            string state = context.Request["state"];
            // A missing curIndex converts to 0, which is raised to 1 below; non-numeric text
            // throws FormatException.
            int currIndex = Convert.ToInt32(context.Request["curIndex"]);

            string infoTime = string.Empty;
            DateTime tryParseDate = DateTime.Now;
            // A missing or unparsable ld leaves infoTime empty; a parsed value keeps only its date
            // part, as yyyy-MM-dd.
            if (DateTime.TryParse(context.Request["ld"], out tryParseDate))
                infoTime = tryParseDate.Date.ToString("yyyy-MM-dd");

            int sumRecord = 0;
            System.Text.StringBuilder sbWhere = new StringBuilder();
            // Single quotes are stripped because the value is placed inside a quoted literal in
            // the condition fragment.
            if (!string.IsNullOrEmpty(lt))
                sbWhere.AppendFormat(" AND LiveTelecast_InType='{0}' ", lt.Replace("'", ""));
            // Only "1" or "0" add a state condition; any other value adds none.
            if (state == "1" || state == "0")
                sbWhere.AppendFormat(" AND LiveTelecast_State='{0}'", state);
            if (currIndex < 1)
                currIndex = 1;
            #endregion
            IList<PRINOVIO_LiveTelecast> list = new ADOTKS_LiveTelecast().GetUserAuthorityList(
                (kw ?? "").Trim(),//关键字
                infoTime,//发布时间
                sbWhere.ToString(),//类型、状态
                RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString(),//用户ID
                "", currIndex, ref sumRecord, 10);//角色 页码 总记录数
            // A minimum of 1 keeps the page count at least 1.
            if (sumRecord < 1)
                sumRecord = 1;//sum默认值为1
            // Error code 1 means the query returned null, 2 means an empty page, and 0 means rows
            // were found.
            if (list == null) { WriteResult(1, currIndex, sumRecord); return; }
            if (list.Count < 1) { WriteResult(2, currIndex, sumRecord); return; }
            // The page count is the ceiling of sumRecord over the page size of 10: 25 records give
            // 2 + 1 = 3 pages, and 20 give exactly 2.
            WriteResult(0, currIndex, sumRecord % 10 == 0 ? sumRecord / 10 : sumRecord / 10 + 1, list as List<PRINOVIO_LiveTelecast>);
        }
        /// <summary>
        /// 表示其他Hander对象是否可复用
        /// </summary>
        public bool IsReusable
        {
            get
            {
                // False means each request gets a new handler, which matters because the context
                // is held in an instance field.
                return false;
            }
        }

        /// <summary>
        /// 向页面输出JSON结果
        /// </summary>
        public void WriteResult(int errorCode, int currPage = 1, int sumPage = 1, List<PRINOVIO_LiveTelecast> list = null)
        {
            System.Web.Script.Serialization.JavaScriptSerializer jss = new System.Web.Script.Serialization.JavaScriptSerializer();
            context.Response.ContentType = "application/json";
            // The list property is left out of the JSON when there are no rows.
            if (list == null || list.Count < 1)
                context.Response.Write(jss.Serialize(new { errorcode = errorCode, currpage = currPage, sumpage = sumPage }));
            else
                context.Response.Write(jss.Serialize(new { errorcode = errorCode, currpage = currPage, sumpage = sumPage, list = list }));
            // Ending the response here stops the request, so nothing else is appended after the
            // JSON.
            context.Response.End();
        }
    }
}
