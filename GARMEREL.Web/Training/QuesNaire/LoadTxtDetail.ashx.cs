/*
 * Returns one page of text answers for a questionnaire question as HTML list items. The question
 * key and starting index come from the request, and each call reads ten rows. When no rows come
 * back it writes -2 instead.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Data;
using CalroTra.Dal;

namespace GARMEREL.Web.Training.QuesNaire
{
    /// <summary>
    /// LoadTxtDetail 的摘要说明
    /// </summary>
    public class LoadTxtDetail : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            // Convert.ToInt32 turns a missing value into 0.
            int currIndex = Convert.ToInt32(context.Request["currIndex"]);
            int sumCount = Convert.ToInt32(context.Request["sumCount"]);
            string qKey = context.Request["qKey"];
            ADOTKS_QueNaiDetail qnaidal = new ADOTKS_QueNaiDetail();
            DataTable dataTable = qnaidal.GetQnaiTxtByQuestionId(qKey,currIndex,10);
            if (dataTable == null || dataTable.Rows.Count < 1)
            {
                context.Response.Write(-2);
                context.Response.End();

            }
            StringBuilder builder = new StringBuilder();
            foreach (DataRow dataRow in dataTable.Rows)
            {
                // Each item is the user name, a colon, then the HTML-encoded answer text.
                builder.AppendFormat("<li><a>{0}:</a>{1}</li>", dataRow["PRINOVIO_QueNaiDetail_UserName"], HttpUtility.HtmlEncode(Convert.ToString(dataRow["Questions_As"])));
            }
            context.Response.Write(builder);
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
