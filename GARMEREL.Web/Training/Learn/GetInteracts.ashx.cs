/*
 * Serves several lookups for a learning page, choosing one by the `action` request value. Each
 * branch uses the `key` or `pid` query value and writes either JSON or a short comma-separated
 * text. Most branches write only when their parameter is present and non-empty; otherwise the
 * response stays empty. The session user is read once before the switch, and the Progress and
 * Zhengdian branches use it. `UserInter` separately builds a per-user interaction filter from a
 * setting cached in Redis.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using RM.Common.DotNetCode;
using RM.Common.DotNetJson;
using CalroTra.Dal;
using CalroTra.Models;
using System.Data;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetRedis;
namespace GARMEREL.Web.Training.Learn
{
    /// <summary>
    /// Implementing `IRequiresSessionState` makes ASP.NET load session state for this handler,
    /// which `RequestSession.GetSessionUser` relies on.
    /// </summary>
    public class GetInteracts : IHttpHandler, IRequiresSessionState
    {
        /// <summary>
        /// These data-access objects are instance fields. Because `IsReusable` is false, each
        /// request gets a fresh handler, so these objects are never shared between requests.
        /// </summary>
        ADOTKS_Interacts dal = new ADOTKS_Interacts();
        ADOTKS_CoursewareDetail Detaildal = new ADOTKS_CoursewareDetail();
        RM.Common.DotNetRedis.HashOperator adoredis = new RM.Common.DotNetRedis.HashOperator();

        public void ProcessRequest(HttpContext context)
        {
            // The `Request` indexer searches query string, form, cookies and server variables in
            // turn, so `action` can also come from a posted form. The other parameters are read
            // only from the query string.
            string action = context.Request["action"];
            string key = context.Request.QueryString["key"];
            string sqlwhere = string.Empty;
            // Read before the switch even for actions that do not need it. Here it is only stored;
            // it is first dereferenced in Progress, inside a try block.
            SessionUser user = RequestSession.GetSessionUser();
            switch (action)
            {
                // When `pid` is present and non-empty it takes precedence over `key`. `pid` goes
                // to `GetInteractsList2` with the still-empty `sqlwhere`.
                case "Interacts":
                    if (context.Request.QueryString["pid"] != null && context.Request.QueryString["pid"].ToString() != "")
                    {
                        IList interactlist = dal.GetInteractsList2(context.Request.QueryString["pid"].ToString(), sqlwhere);
                        context.Response.ContentType = "text/plain";
                        context.Response.Write(RM.Common.DotNetJson.JsonHelper.IListToJson<PRINOVIO_Interacts>(interactlist));
                        // `Response.End` stops request processing at this point, so the `break`
                        // below is not reached on this path.
                        context.Response.End();
                    }
                    else
                    {
                        if (context.Request.QueryString["key"] != null)
                        {
                            if (context.Request.QueryString["key"].ToString() != "")
                            {
                                IList interactlist = dal.GetInteractsList(context.Request.QueryString["key"].ToString());
                                context.Response.ContentType = "text/plain";
                                context.Response.Write(RM.Common.DotNetJson.JsonHelper.IListToJson<PRINOVIO_Interacts>(interactlist));
                                context.Response.End();
                            }
                        }
                    }
                    break;

                case "Chapter":
                    if (context.Request.QueryString["key"] != null)
                    {
                        if (context.Request.QueryString["key"].ToString() != "")
                        {
                            IList interactlist = Detaildal.GetCSDetailEsd(context.Request.QueryString["key"].ToString());
                            context.Response.ContentType = "text/plain";
                            context.Response.Write(RM.Common.DotNetJson.JsonHelper.IListToJson<PRINOVIO_CoursewareDetail>(interactlist));
                            context.Response.End();
                        }
                    }
                    break;

                case "Progress":
                    if (context.Request.QueryString["key"] != null)
                    {
                        if (context.Request.QueryString["key"].ToString() != "")
                        {
                            // A "done,total" style pair. It stays "0,0" if no schedule or
                            // courseware is found or if any step below throws.
                            string GetProgress = "0,0";
                            // The empty catch swallows every exception, including a null session
                            // user at `user.UserId`. The last value assigned to `GetProgress` is
                            // written instead.
                            try
                            {
                                ADOTKS_Schedule schedule = new ADOTKS_Schedule();
                                string userid = user.UserId.ToString();
                                // `key` is the same query value that was checked above.
                                PRINOVIO_Schedule prinovio_sc = schedule.GetByUserID_CSID(userid, key);
                                if (prinovio_sc != null)
                                {
                                    // A stored schedule's `Schedule_Process` string is written
                                    // exactly as saved.
                                    GetProgress = prinovio_sc.Schedule_Process;
                                }
                                else
                                {
                                    PRINOVIO_Courseware prinovio_courseware = new ADOTKS_Courseware().GetByKey(key);
                                    if (prinovio_courseware != null)
                                    {
                                        // With no schedule for this user, progress starts at zero
                                        // against the courseware total. For example,
                                        // `Courseware_SumDate` 120 gives "0,120".
                                        GetProgress = "0," + prinovio_courseware.Courseware_SumDate;
                                    }
                                }

                            }
                            catch
                            {
                            }
                            context.Response.ContentType = "text/plain";
                            context.Response.Write(GetProgress);
                            context.Response.End();
                        }
                    }
                    break;
                case "Zhengdian":
                    try
                    {
                        // A missing or non-numeric `Cime` throws here. The empty catch then leaves
                        // the response without output. `Jishi` gets the parsed value, the context,
                        // a fixed 1 and the session user.
                        int Zdtime = Convert.ToInt32(context.Request.QueryString["Cime"].ToString());
                        Interacts interacts = new Interacts();
                        interacts.Jishi(Zdtime, context, 1, user);
                    }
                    catch (Exception)
                    {
                    }
                    break;
                case "Pingjia":
                    if (context.Request.QueryString["key"] != null)
                    {
                        if (context.Request.QueryString["key"].ToString() != "")
                        {
                            // For a non-null result, the first two columns of row 0 are written as
                            // "a,b". A null result yields the same shape as "0,0".
                            DataTable pinjia = new ADOTKS_Evaluation().GetAllAVG(key);
                            if (pinjia != null)
                            {
                                context.Response.Write(pinjia.Rows[0][0] + "," + pinjia.Rows[0][1]);
                            }
                            else
                            {
                                context.Response.Write("0,0");
                            }
                        }
                    }
                    break;
                case "Jiaoben":
                    if (context.Request.QueryString["pid"] != null)
                    {
                        if (context.Request.QueryString["pid"].ToString() != "")
                        {
                            // Script rows for `pid` are written as JSON named "jiaoben". A null or
                            // empty result is written as the single character "0", so the client
                            // can tell the two cases apart.
                            DataTable csscript = new ADOTKS_CoursewareScript().GetScript(context.Request.QueryString["pid"].ToString());
                            if (csscript != null && csscript.Rows.Count > 0)
                            {
                                context.Response.ContentType = "text/plain";
                                context.Response.Write(RM.Common.DotNetJson.JsonHelper.DataTableToJson(csscript, "jiaoben"));
                                context.Response.End();
                            }
                            else
                            {
                                context.Response.ContentType = "text/plain";
                                context.Response.Write("0");
                                context.Response.End();
                            }
                        }
                    }
                    break;
                case "Office":
                    if (context.Request.QueryString["key"] != null)
                    {
                        if (context.Request.QueryString["key"].ToString() != "")
                        {
                            ADOTKS_Shares dal3 = new ADOTKS_Shares();
                            IList shares = dal3.GetCSshares(context.Request.QueryString["key"].ToString());
                            context.Response.ContentType = "text/plain";
                            context.Response.Write(RM.Common.DotNetJson.JsonHelper.IListToJson<PRINOVIO_Shares>(shares));
                            context.Response.End();
                        }
                    }
                    break;
                case "vide":
                    if (context.Request.QueryString["key"] != null)
                    {
                        if (context.Request.QueryString["key"].ToString() != "")
                        {
                            // Single quotes in `key` are doubled so the value stays inside the
                            // string literal; for example O'Neil becomes O''Neil. The fragment
                            // starts with " and", the same shape `UserInter` produces.
                            sqlwhere += " and Recorded_Id='" + context.Request.QueryString["key"].ToString().Replace("'", "''") + "'";
                            IList ddy = new ADOTKS_Recorded2().GetTAll(sqlwhere);
                            context.Response.ContentType = "text/plain";
                            context.Response.Write(RM.Common.DotNetJson.JsonHelper.IListToJson<PRINOVIO_Recorded>(ddy));
                            context.Response.End();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Reads a `PRINOVIO_LearnToSet` entry from a Redis hash under a fixed name. If the entry
        /// exists and `Set_IsOpen` is 0, the incoming `sqlwhere` is replaced with a filter on this
        /// course and on rows where the user is the answerer or the to-answerer. In every other
        /// case `sqlwhere` is returned unchanged.
        /// </summary>
        public string UserInter(string key, string sqlwhere, RM.Common.DotNetBean.SessionUser user)
        {
            string userid = user.UserId.ToString();

            ADOTKS_LearnToSet adoLS = new ADOTKS_LearnToSet();
            Templates t = new Templates();
            PRINOVIO_LearnToSet item = adoredis.Get<PRINOVIO_LearnToSet>("ADOTKS_LearnToSetGetByKeygelixueyaundongtai", "ADOTKS_LearnToSetGetByKeygelixueyaundongtai");
            if (item != null)
            {
                if (item.Set_IsOpen == 0)
                {
                    // A null `key` stays null, and concatenation treats it as empty, which gives
                    // Interacts_CsId = ''. `userid` comes from the session user's id and is
                    // inserted without quote doubling.
                    sqlwhere = " and Interacts_CsId = '" + (key == null ? key : key.Replace("'", "''")) + "' and (Interacts_AnswerId = '" + userid + "' or Interacts_ToAnswerId='" + userid + "')";
                }
            }
            return sqlwhere;

        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler per request, so the instance fields
        /// above are never shared between requests.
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
