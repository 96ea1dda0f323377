/*
 * Shows a live-broadcast room to the logged-in user. It either points the eduppss frame at the
 * broadcast's RedUrl2 with the user's id and name, or hides the frame and shows a message.
 * Page_Load redirects to /Index.htm when there is no session user, and otherwise loads a broadcast
 * only when a liveid is given. Access is allowed when CheckUserIsAuthority passes or the
 * broadcast's IsOpen is 1. A missing broadcast, a refused user and any exception each show a
 * different language-resource message.
 */
using System;

namespace GARMEREL.Web.Training.LiveTelecast
{
public class LiveStuPage : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl eduppss;
    protected System.Web.UI.HtmlControls.HtmlGenericControl msgshow;
    CalroTra.Dal.ADOTKS_LiveTelecast adolive = new CalroTra.Dal.ADOTKS_LiveTelecast();
    public string LiveName;
    CalroTra.Models.PRINOVIO_LiveTelecast livemode = new CalroTra.Models.PRINOVIO_LiveTelecast();
    string userid = "";
    public string msg;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (RM.Common.DotNetBean.RequestSession.GetSessionUser() == null)
        {
            Session.Abandon();
            Session.Clear();
            Response.Redirect("/Index.htm");

        }
        else
        {
        if (!String.IsNullOrEmpty(Request["liveid"]))
        {
            if (RM.Common.DotNetBean.RequestSession.GetSessionUser() != null)
            {
                userid = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString();
          

                DateLoad(Request["liveid"]);
            }
        }
        }
    }
       protected void DateLoad(string liveid)
    {
        try
        {
            // A null result from GetByKey takes the no-such-broadcast branch below.
            livemode = adolive.GetByKey(liveid);
            if (livemode != null)//有直播
            {


                LiveName = livemode.LiveTelecast_Name;
                if (CalroTra.Dal.ADOTKS_LiveTelecast.CheckUserIsAuthority(livemode.LiveTelecast_Id, userid, RM.Common.DotNetBean.RequestSession.GetSessionUser().Open.ToString()) || livemode.LiveTelecast_IsOpen == 1)//是否是授权用户或者是公开课
                {
                    string uid = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString();
                    string uname = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserName.ToString();
                   
                    // The user name is URL-encoded twice, so "a b" becomes "a+b" and then "a%2bb".
                    // The user id is appended without encoding.
                    eduppss.Attributes.Add("src", livemode.LiveTelecast_RedUrl2 + "?uid=" + RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString() + "&uname=" + System.Web.HttpUtility.UrlEncode(System.Web.HttpUtility.UrlEncode( RM.Common.DotNetBean.RequestSession.GetSessionUser().UserName.ToString(), System.Text.Encoding.GetEncoding("UTF-8"))));
                }
                else//该用户不在授权用户，不允许访问
                {
                    // Hiding the frame and setting msgshow to display:block replaces the room with
                    // the message held in msg.
                    eduppss.Visible = false;
                    msgshow.Attributes["style"] = "display:block;";
                    msg = RM.Common.DotNetConfig.LanguageHelper.GetKey("live_Room_wq","");
                }

            }
            else //没有该直播
            {
                eduppss.Visible = false;
                msgshow.Attributes["style"] = "display:block;";
               msg = RM.Common.DotNetConfig.LanguageHelper.GetKey("LiveTMsgZBBCZ","");
            }
        }
        catch (Exception)
        {
            // Any exception here, including one from GetByKey or the session lookups, hides the
            // room and shows the student_index5 message.
            eduppss.Visible = false;
            msgshow.Attributes["style"] = "display:block;";
            msg = RM.Common.DotNetConfig.LanguageHelper.GetKey("student_index5");
        }
    }
}
}
