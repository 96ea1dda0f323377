/*
 * Returns one page of iDISK courseware-share records as JSON. The search, date and Prantid request
 * values are built into a SQL WHERE fragment. Without Prantid, the fragment instead comes from the
 * session user's student rows. The fragment, paging values and order field go to
 * ADOTKS_Shares.GetSharesListInfo. Its table is serialized by ToJson and wrapped with the page
 * count in bl, and a null or empty result writes "1".
 */
using System;
using System.Web;
using System.Data;
using System.Web.SessionState;
using CalroTra.Dal;
using System.Web.Script.Serialization;
using System.Collections.Generic;
using RM.Common.DotNetCode;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using T1Dal;

namespace GARMEREL.Web.Mall
{
    public class GetDataCenter :IHttpHandler,IRequiresSessionState
    {

        
        public void ProcessRequest(HttpContext context)
        {
            //iDISK课件首页展示
            string strPageIndex = context.Request["PageIndex"];
            string pagesize = context.Request["PageSize"];
            string ordefile = context.Request["orderfile"];
            int _pageCount = 0;
            string strprantid = context.Request["Prantid"];
            // Every later clause is appended to this base filter, so each fragment must start with
            // "and".
            string _strWhere = " and Courseware_State=0 ";
            string strSearch = context.Request["search"];
            
            if (!string.IsNullOrEmpty(strSearch))//搜索
            {
                // Quotes are doubled before embedding, so the search O'Neil becomes like
                // '%O''Neil%'.
                _strWhere = _strWhere + "and Shares_FileName like '%" + strSearch.Replace("'", "''") + "%'";
            }
            string date = context.Request["date"];
            // A date value that IsPlainWhere rejects ends the request with status 400 before any
            // query runs. An accepted value is appended to the filter unchanged.
            if (!RM.Common.DotNetData.StringStatic.IsPlainWhere(date))
            {
                context.Response.StatusCode = 400;
                return;
            }
            if (!string.IsNullOrEmpty(date))
            {
                _strWhere += date;
            }
            if (!string.IsNullOrEmpty(strprantid))//栏目
            {
                string safePrantid = strprantid.Replace("'", "''");
                // This matches types whose parent is Prantid, or the type itself. SQL AND binds
                // tighter than OR, so deletemark=1 applies only to the CtId comparison.
                _strWhere = _strWhere + " and Courseware_CtId in (select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_ParentId='" + safePrantid + "' or CoursewareType_CtId='" + safePrantid + "' and deletemark=1)";
            }
            else {
                string usercode = RequestSession.GetSessionUser().UserId.ToString();
                DataTable dt = studentinfo(usercode);
                // Each student row adds another AND group, so with two rows both groups must hold,
                // and with no rows nothing is added. Each group matches a type name containing
                // either three columns joined by "-" or three other columns joined the same way.
                foreach (DataRow drow in dt.Rows)
                {
                    _strWhere += "and (CoursewareType_CtName like '%" + drow["per_feptletelanleee"].ToString().Replace("'", "''") + "-" + drow["per_recordcode"].ToString().Replace("'", "''") + "-" + drow["self_c1"].ToString().Replace("'", "''") + "%' or CoursewareType_CtName like '%" + drow["Per_Receivedcard"].ToString().Replace("'", "''") +"-" + drow["self_c4"].ToString().Replace("'", "''") + "-" + drow["per_phone1"].ToString().Replace("'", "''") + "%')";
                }
            }
            ADOTKS_Shares bllCourseware = new ADOTKS_Shares();
            // Convert.ToInt32 throws FormatException for non-numeric PageIndex or PageSize.
            // _pageCount is passed by ref, and its value after the call is sent to the client as
            // count.
            DataTable dtCourseware = bllCourseware.GetSharesListInfo(null, Convert.ToInt32(strPageIndex), Convert.ToInt32(pagesize), ref _pageCount, _strWhere, ordefile);
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            if (dtCourseware != null)
            {

                if (dtCourseware.Rows.Count > 0)
                {
                    string _jsonStr = ToJson(dtCourseware, serializer);
                    // The client receives {"rows":"<JSON text>","count":n}, so rows is a string
                    // that must be parsed a second time.
                    bl<string, int> _item = new bl<string, int>(_jsonStr, _pageCount);
                    context.Response.Write(serializer.Serialize(_item));
                    context.Response.End();
               }
                else
                {
                   context.Response.Write("1");
                  context.Response.End();
                }

              }
            else {
                context.Response.Write("1");
                 context.Response.End();
            }
          }
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
         public DataTable studentinfo(string stuid)
        {
            DataTable stuinfo = studentInfo.GetStuInfo(stuid);
            return stuinfo;
        }
        /// <summary>
        /// Datatable转json
        /// </summary>
        public static string ToJson(DataTable dt, JavaScriptSerializer jss)
        {

            // Each row becomes a dictionary keyed by column name, so the output is an array of
            // objects with one property per column.
            List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
            foreach (DataRow dr in dt.Rows)
            {
                Dictionary<string, object> result = new Dictionary<string, object>();
                foreach (DataColumn dc in dt.Columns)
                {
                    result.Add(dc.ColumnName, dr[dc]);
                }
                list.Add(result);
            }

            return jss.Serialize(list);
        }
        /// <summary>
        /// Pair serialized as the response, where the property names rows and count become the JSON
        /// keys.
        /// </summary>
        public class bl<T1, T2>
        {
            public bl()
            {

            }
            public bl(T1 t1, T2 t2)
            {
                this.rows = t1;
                this.count = t2;
            }
            public T1 rows { get; set; }
            public T2 count { get; set; }

        }
    }
}
