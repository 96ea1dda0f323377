/*
 * Returns the interaction records of one live broadcast as JSON, either all of them or ten per
 * page. ProcessRequest reads the "key" and optional "index" request values and hands off to GetAll
 * or GetDataByPage. Every path ends in WriteResult, which reads the context stored in the field.
 * Error code 1 means the key is missing or the index is not numeric. Error code 2 means no records
 * were found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.LiveTelecast
{
    public class GetLiveHistory : IHttpHandler
    {
        private HttpContext context;
        public void ProcessRequest(HttpContext context)
        {
            // The context is kept in a field because WriteResult takes no context parameter and
            // writes to this response.
            this.context = context;
            var dataId = this.context.Request["key"];
            if (string.IsNullOrEmpty(dataId))
            {
                WriteResult(1);
                return;
            }
            var pageIndex = this.context.Request["index"];
            if (string.IsNullOrEmpty(pageIndex))
            {
                GetAll(dataId);
                return;
            }
            // When TryParse fails it sets index to 0, but that path returns before the value is
            // used.
            int index = 1;
            if (!int.TryParse(pageIndex, out index))
            {
                WriteResult(1);
                return;
            }
            GetDataByPage(dataId, index);
        }

        private void GetAll(string dataId)
        {
            var list = ADOTKS_LiveInteract.GetListByLiveId(dataId);
            if (list == null || list.Count < 1)
            {
                WriteResult(2);
                return;
            }
            WriteResult(list: list as List<PRINOVIO_LiveInteract>);
        }

        private void GetDataByPage(string dataId, int pageIndex)
        {
            int sumCount = 0;
            // A negative index falls back to page 1. Zero is passed on to the data layer
            // unchanged.
            if (pageIndex < 0)
                pageIndex = 1;
            var list = ADOTKS_LiveInteract.GetListByPage(dataId, pageIndex, 10, ref sumCount);
            // The "no records" error is sent only when the page is empty and the total is also
            // zero. A page past the end of existing data still returns an empty list with its page
            // count.
            if ((list == null || list.Count < 1) && sumCount == 0)
            {
                WriteResult(2);
                return;
            }
            // Converts the total record count into a page count, rounding up. For example, 25
            // records give 25/10 = 2, plus 1 for the remainder, so 3 pages; 20 records give
            // exactly 2.
            sumCount = sumCount % 10 == 0 ? sumCount / 10 : sumCount / 10 + 1;
            WriteResult(list: list as List<PRINOVIO_LiveInteract>, sumPage: sumCount);
        }

        /// <summary>
        /// The JSON shape depends on list. With no list, only the error code is written. With a
        /// list, data is added, plus page when sumPage is zero or more. GetAll passes no sumPage,
        /// so its output includes page 1.
        /// </summary>
        private void WriteResult(int errorCode = 0, List<PRINOVIO_LiveInteract> list = null, int sumPage = 1)
        {
            context.Response.ContentType = "application/json";
            var js = new JavaScriptSerializer();
            if (list == null)
                context.Response.Write(js.Serialize(new
                {
                    error = errorCode
                }));
            else if (sumPage >= 0)
                context.Response.Write(js.Serialize(new
                {
                    error = errorCode,
                    data = list,
                    page = sumPage
                }));
            else context.Response.Write(js.Serialize(new
            {
                error = errorCode,
                data = list
            }));
        }

        public bool IsReusable
        {
            get
            {
                // A new handler instance is needed for each request because each request stores
                // its own context in the instance field.
                return false;
            }
        }
    }
}
