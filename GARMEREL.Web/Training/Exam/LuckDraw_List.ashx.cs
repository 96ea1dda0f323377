/*
 * Returns draw results for a score range as JSON. The handler reads `nums`, `StartScore` and
 * `EndScore` from the query string and turns both scores into plain decimal literals. It joins
 * them into a "between X and Y" fragment and passes that fragment, with `nums`, to `GetLuckDraw`.
 * The returned table is written out as JSON named "LuckDraw_List".
 */
using GARMEREL.Busines;
using RM.Common.DotNetJson;
using System.Data;
using System.Globalization;
using System.Web;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Exam
{
    public class LuckDraw_List : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            ADOTKS_Result ado = new ADOTKS_Result();

            // Each of these three lines dereferences the query value directly, so if the parameter
            // is absent the request fails with a NullReferenceException.
            string nums = context.Request.QueryString["nums"].ToString();
            string StartScore = context.Request.QueryString["StartScore"].ToString();
            string EndScore = context.Request.QueryString["EndScore"].ToString();
          

            // Each bound passes through `ToSqlNumber`, so the fragment always holds two numeric
            // literals. For example, "60" and "90.5" give "between 60 and 90.5 ".
            string where = "between " + ToSqlNumber(StartScore) + " and " + ToSqlNumber(EndScore) + " ";

            DataTable dt = ado.GetLuckDraw(where,nums); 
            context.Response.Write(RM.Common.DotNetJson.JsonHelper.DataTableToJson(dt, "LuckDraw_List"));
        }

        /// <summary>
        /// Parses with the invariant culture and prints the result the same way, so the decimal
        /// point is always "." whatever the server culture is. If parsing fails, `number` stays 0:
        /// "abc" becomes "0", and "1,234.5" becomes "1234.5".
        /// </summary>
        private static string ToSqlNumber(string value)
        {
            decimal number;
            decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out number);
            return number.ToString(CultureInfo.InvariantCulture);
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
