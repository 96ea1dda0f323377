using System;
using System.Collections.Generic;
using System.Web;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Mall
{
    /// <summary>
    /// Pairs a count with a list; this handler fills PageSize with the total record count, not a
    /// page size.
    /// </summary>
    public struct CoursePage<TCount, TList>
    {
        //记录总数
        public TCount PageSize;
        //课件列表（JSON）
        public TList CourseList;
        public CoursePage(TCount _PageSize, TList _CourseList)
        {
            PageSize = _PageSize;
            CourseList = _CourseList;
        }
    }

    /// <summary>
    /// 课件集合
    /// </summary>
    public class GetPRINOVIO_Courseware : System.Web.IHttpHandler
    {

        #region IHttpHandler 成员

        public void ProcessRequest(HttpContext context)
        {

            string PageIndex = context.Request["PageIndex"];
            string PageSize = context.Request["PageSize"];
            string Order = context.Request["Order"];
            string Desc = context.Request["Desc"];
            string where = context.Request["sqlwhere"];
            // A where clause that fails the IsPlainWhere check ends the request with status 400
            // and no body.
            if (!RM.Common.DotNetData.StringStatic.IsPlainWhere(where))
            {
                context.Response.StatusCode = 400;
                return;
            }
            int recordCount = 0;
            ADOTKS_Courseware adocourse = new ADOTKS_Courseware();
            // Convert.ToInt32 turns a missing PageIndex or PageSize into 0 and throws on
            // non-numeric text; the total comes back through recordCount.
            IList<PRINOVIO_Courseware> list = adocourse.GetUserCSList(
                Convert.ToInt32(PageIndex), Convert.ToInt32(PageSize),
                where, out  recordCount, Order, Desc);

            if (list != null)
            {
                System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();
                // The list is serialized first, so CourseList travels as a JSON string inside the
                // outer object and the client must parse it twice.
                CoursePage<int, string> res = new CoursePage<int, string>(recordCount, js.Serialize(list));
               
                context.Response.Write(js.Serialize(res));
            }
            else
            {
                // A null list yields the bare text 1 instead of a JSON page.
                context.Response.Write(1);
            }
            context.Response.End();

        }

        public bool IsReusable
        {
            // Returning false makes ASP.NET create a new handler for each request.
            get { return false; }
        }

        #endregion
    }
}
