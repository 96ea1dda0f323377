/*
 * Answers an AJAX request for the signed-in user's messages as JSON. ProcessRequest first rejects
 * a request with no session user by writing the text "1". It then cleans the sort field and sort
 * direction taken from the query and takes one of two paths. With action=colle it pages the
 * messages for a given uid through ADOTKS_Messige.GetAll2. With no action it builds SQL condition
 * fragments from the user's ID and returns a page of messages together with reply rows from
 * ADOTKS_Messige_Send.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Web.Routing;

using GARMEREL.Busines.IDAO;
using GARMEREL.Busines.DAL;

using GARMEREL.Busines;

using RM.Common.DotNetUI;
using RM.DataBase;
using RM.Common.DotNetData;
using RM.Common.DotNetCode;
using System.Web.Script.Serialization;
using RM.Common;
using System.Linq.Expressions;
using System.Text.RegularExpressions;


using RM.Common.DotNetConfig;
using RM.Common.DotNetBean;


namespace GARMEREL.Web.Training.UserMessige
{
    /// <summary>
    /// GetMessige 的摘要说明
    /// </summary>
    public class GetMessige : IHttpHandler, IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            //判断当前用户是否为空
            if (RequestSession.GetSessionUser() == null)
            {
                // Response.End aborts the request thread, so an anonymous caller gets only this
                // "1" and none of the code below runs.
                context.Response.Write("1");
                context.Response.End();

            }
            CalroTra.Dal.ADOTKS_Messige AMD = new CalroTra.Dal.ADOTKS_Messige();
            int recordCount = 0;
            //取得用户id
            string userId = RequestSession.GetSessionUser().UserId.ToString();


            //取得排序条件
            string orderfile = context.Request["orderfile"];
            string ordertype = context.Request["ordertype"];
            // Only letters, digits, underscores and dots pass, so "Messige_Date" or
            // "m.Messige_Date" are kept. "Messige_Date desc" fails on the space and becomes
            // "Messige_Date". A missing parameter stays null.
            if (orderfile != null && !Regex.IsMatch(orderfile, @"^[A-Za-z0-9_\.]*$"))
            {
                orderfile = "Messige_Date";
            }
            // Accepts asc or desc in any case with surrounding spaces, and also an empty or blank
            // value. Anything else, such as "descending", becomes "desc".
            if (ordertype != null && !Regex.IsMatch(ordertype, @"^\s*(?i:asc|desc)?\s*$"))
            {
                ordertype = "desc";
            }
            // Convert.ToInt32 turns a missing parameter into 0 but throws FormatException on
            // non-numeric text.
            int PageSize = Convert.ToInt32(context.Request["PageSize"]);
            int PageIndex = Convert.ToInt32(context.Request["PageIndex"]);
            JavaScriptSerializer serializer = new JavaScriptSerializer();

            // An action value other than colle matches no branch, so the response is left empty.
            if (context.Request["action"] != null)
            {

                if (context.Request["action"] == "colle")
                {
                    string uid = context.Request["uid"];
                    if (uid != null)
                    {
                        // Doubling single quotes, e.g. a'b to a''b, is how a quote is written
                        // inside a SQL string literal.
                        uid = uid.Replace("'", "''");
                    }
                    IList<CalroTra.Models.PRINOVIO_Messige> AMDlist = AMD.GetAll2(PageSize, uid, orderfile, ordertype, PageIndex, PageSize, ref recordCount);

                    if (AMDlist != null)
                    {
                        // data holds the list already serialized, so the outer Serialize nests a
                        // JSON string inside JSON and the client must parse data a second time.
                        var paging = new { data = serializer.Serialize(AMDlist) };
                        context.Response.Write(serializer.Serialize(paging));
                        context.Response.End();

                    }
                    else
                    {
                        // This is the same "1" a caller with no session gets, so the client sees
                        // both cases alike.
                        context.Response.Write("1");
                        context.Response.End();
                    }

                }

            }
            else
            {
                //取得serwhere
                string sqlwhere = context.Request["sqlwhere"];
                string selectorg = "";
                string uwhere = "";
                // With sqlwhere=1, the message condition covers every user who shares an
                // organization with the current user, plus one fixed user ID. Any other value
                // limits it to the current user's own messages.
                if (sqlwhere == "1")
                {
                    selectorg = "and Messige_UserID in(select User_ID from Base_StaffOrganize where Organization_ID in(select Organization_ID from Base_StaffOrganize where User_ID='" + userId + "' )) or Messige_UserID ='48f3889c-af8d-401f-ada2-c383031af92d'";
                    // The reply condition is the same text in both branches, and it ends with
                    // order by Send_Date asc so replies come oldest first.
                    uwhere = "  and cc.Messige_UserID in(select User_ID from Base_StaffOrganize where Organization_ID in(select Organization_ID from Base_StaffOrganize where User_ID='" + userId + "' ))  or  send_fid in(select dd.Send_id from PRINOVIO_Messige_Send as dd left join PRINOVIO_Messige as ee on dd.Send_FID =ee.Messige_ID  where ee.deletemark=1 and ee.Messige_UserID in(select User_ID from Base_StaffOrganize where Organization_ID in(select Organization_ID from Base_StaffOrganize where User_ID='" + userId + "' )) ) order by Send_Date asc ";
                }
                else
                {
                    selectorg = " and Messige_UserID='" + userId + "'";
                    uwhere = "   and cc.Messige_UserID in(select User_ID from Base_StaffOrganize where Organization_ID in(select Organization_ID from Base_StaffOrganize where User_ID='" + userId + "' ))  or  send_fid in(select dd.Send_id from PRINOVIO_Messige_Send as dd left join PRINOVIO_Messige as ee on dd.Send_FID =ee.Messige_ID  where ee.deletemark=1 and ee.Messige_UserID in(select User_ID from Base_StaffOrganize where Organization_ID in(select Organization_ID from Base_StaffOrganize where User_ID='" + userId + "' )) ) order by Send_Date asc ";

                }
                IList<CalroTra.Models.PRINOVIO_Messige> AMDlist = AMD.GetAll(PageSize, selectorg, orderfile, ordertype, PageIndex, PageSize, ref recordCount);

                CalroTra.Dal.ADOTKS_Messige_Send AMDsd = new CalroTra.Dal.ADOTKS_Messige_Send();
                IList<CalroTra.Models.PRINOVIO_Messige_Send> AMDsdlist = AMDsd.GetAll(uwhere);


                if (AMDlist != null)
                {
                    // Both data and senddata are serialized strings nested in the outer object, so
                    // each needs its own parse on the client.
                    var paging = new { data = serializer.Serialize(AMDlist), senddata = serializer.Serialize(AMDsdlist) };
                    context.Response.Write(serializer.Serialize(paging));
                    context.Response.End();

                }
                else
                {
                    context.Response.Write("1");
                    context.Response.End();
                }
            }

        }




        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for each request.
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
