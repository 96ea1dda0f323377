/*
 * Returns as JSON the answer details stored under the questionnaire record given by "Left_id". It
 * writes 1 when that id is missing or the query returns null, then ends the response.
 */
using System.Collections.Generic;
using System.Web;
using System.Collections;
using RM.Common.DotNetBean;



using System.Web.Script.Serialization;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.QuesNaire
{
    public class GetUserQuestionnaire : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            string left_id = context.Request["Left_id"];
            if (!string.IsNullOrEmpty(left_id))
            {
                IList<PRINOVIO_QueNaiDetail> list = new ADOTKS_QueNaiDetail().GetAllByUserIdAndLeftId(left_id);
                // An empty but non-null list is still serialized, giving [].
                if (list != null)
                {
                    JavaScriptSerializer json = new JavaScriptSerializer();
                    context.Response.Write(json.Serialize(list));
                }
                else
                {
                    context.Response.Write(1);
                }

            }
            else
            {
                context.Response.Write(1);
            }
            // Both branches reach this call, so no other output follows the JSON or the 1.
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
