/*
 * Answers with a one-character plain-text status code. It returns "1" when looking up a learning
 * model by the Name and Key request values yields a non-null object, "0" when the lookup yields
 * null, and "3" when Name is missing or empty. Key is passed through unchecked and may be null.
 */
using System.Web;
using CalroTra.Dal;


namespace GARMEREL.Web.Training.Learn
{
    /// <summary>
    /// GetLearningModel 的摘要说明
    /// </summary>
    public class GetLearningModel : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            string name = context.Request["Name"];
            string Key = context.Request["Key"];
            if (name != null && name != "")
            {
                // Only whether the result is null matters; its value is never written out.
                object str = new ADOTKS_LearningModel().GetLearningModelByModelName(name, Key);
                if (str != null)
                {
                    context.Response.Write("1");
                    // Response.End ends the response right here, so on this branch the End call at
                    // the bottom is never reached.
                    context.Response.End();
                }
                else
                {
                    context.Response.Write("0");
                }
            }
            else
            {
                context.Response.Write("3");
            }
            context.Response.End();
        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for each request instead of
        /// pooling one.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
