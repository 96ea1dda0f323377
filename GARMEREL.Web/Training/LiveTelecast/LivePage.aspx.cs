/*
 * Shows a live broadcast to the teacher or assistant teacher of the broadcast named by liveid, and
 * shows a message in its place to anyone else. Page_Load turns away requests that have no session
 * user. DateLoad then loads the broadcast, marks it open and points the eduppss element at the
 * broadcast URL with the caller's id and name. Each failure path hides eduppss, shows msgshow and
 * sets msg, which the markup reads together with LiveName.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetConfig;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetBean;
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.IDAO;

namespace GARMEREL.Web.Training.LiveTelecast
{
    public partial class LivePage : System.Web.UI.Page, IRequiresSessionState
    {
        ADOTKS_LiveTelecast adolive = new ADOTKS_LiveTelecast();
        PRINOVIO_LiveTelecast livemode = new PRINOVIO_LiveTelecast();
        /// <summary>
        /// Session user's id as text, compared with the broadcast's teacher and assistant ids in
        /// DateLoad.
        /// </summary>
        string userid = "";
        public string LiveName;
        public string msg;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (RequestSession.GetSessionUser() == null)
            {

                // The session is dropped before redirecting; Response.Redirect ends the request,
                // so nothing below runs for a caller without a session user.
                Session.Abandon();
                Session.Clear();
                Response.Redirect("/Index.htm");
            }
            else if (!string.IsNullOrEmpty(Request["liveid"]))
            {
                if (RequestSession.GetSessionUser() != null)
                {
                    userid = RequestSession.GetSessionUser().UserId.ToString();
                    // Without liveid nothing is loaded, and the page renders with LiveName and msg
                    // left null.
                    DateLoad(Request["liveid"]);
                }
            }
        }
        protected void DateLoad(string liveid)
        {
            try
            {
                livemode = adolive.GetByKey(liveid);
                if (livemode != null)
                {
                    LiveName = livemode.LiveTelecast_Name;
                    if ((userid == livemode.LiveTelecast_TeacherId || userid == livemode.LiveTelecast_AssTeacherid))
                    {
                        // Opening the broadcast (state 1) must change at least one row before the
                        // frame is shown; a zero count gives the message that broadcasting could
                        // not start.
                        if (CalroTra.Dal.ADOTKS_LiveTelecast.OpenOrCloseLiveTelecast(livemode.LiveTelecast_Id.ToString(), 1) > 0)
                        {
                            if (userid == livemode.LiveTelecast_AssTeacherid)
                            {
                                // The name is URL-encoded twice, so a space becomes "+" and then
                                // "%2b"; the receiving page has to decode it twice.
                                eduppss.Attributes.Add("src", livemode.LiveTelecast_RedUrl + "?uid=" + livemode.LiveTelecast_AssTeacherid + "&uname=" + System.Web.HttpUtility.UrlEncode(System.Web.HttpUtility.UrlEncode(livemode.LiveTelecast_AssTeacher, System.Text.Encoding.UTF8)));
                            }
                            else
                            {
                                eduppss.Attributes.Add("src", livemode.LiveTelecast_RedUrl + "?uid=" + livemode.LiveTelecast_TeacherId + "&uname=" + System.Web.HttpUtility.UrlEncode(System.Web.HttpUtility.UrlEncode(livemode.LiveTelecast_Teacher, System.Text.Encoding.UTF8)));
                            }
                        }
                        else
                        {
                            eduppss.Visible = false;
                            msgshow.Attributes["style"] = "display:block;";
                            msg = LanguageHelper.GetKey("student_index5") + "开始直播！";
                        }
                    }
                    else
                    {
                        // Users who are neither teacher nor assistant never reach the open call.
                        eduppss.Visible = false;
                        msgshow.Attributes["style"] = "display:block;";
                        msg = LanguageHelper.GetKey("LiveTMsgNBSZBZJ");
                    }
                }
                else
                {
                    eduppss.Visible = false;
                    msgshow.Attributes["style"] = "display:block;";
                    msg = LanguageHelper.GetKey("LiveTMsgZBBCZ");
                }
            }
            catch (Exception)
            {
                // Any exception while loading or opening shows only the generic message.
                eduppss.Visible = false;
                msgshow.Attributes["style"] = "display:block;";
                msg = LanguageHelper.GetKey("student_index5");
            }
        }

    }
}
