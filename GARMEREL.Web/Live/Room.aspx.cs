/*
 * Shows a live-broadcast room. With no "key" in the request it ends with a notice. Otherwise it
 * loads the broadcast by that key and copies its name, start date, video flag and teacher id into
 * public fields. For broadcasts whose LiveTelecast_IsOpen is 0 it also checks that someone is
 * signed in and, for some roles, that they have access. It then fills item with the viewer's
 * identity: the session user if there is one, or else an anonymous id kept in the "liveRoom"
 * cookie. DefaultData writes the notice page and ends the response, and SetCookie and GetCookie
 * write and read that anonymous identity.
 */
using System;
using System.Web;
using System.Text;
using CalroTra.Models;
using CalroTra.Dal;

using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using RM.Common.DotNetData;
using RM.Common.DotNetCode;
using RM.Common.DotNetJson;
using RM.Common.DotNetBean;


namespace GARMEREL.Web.Live
{
    public partial class Room : System.Web.UI.Page
    {
        /// <summary>
        /// 直播的实体类，一进来就根据Key查询，这样属性中就包含直播的所有信息
        /// </summary>
        public PRINOVIO_LiveTelecast item = new PRINOVIO_LiveTelecast();
        /// <summary>
        /// Starts as "R123" and is replaced by the request key whenever one is given.
        /// </summary>
        public string roomId = "R123";
        public DateTime LiveTelecast_StartDate;
        public string liveName = "复合直播间";
        /// <summary>
        /// Kept as the text "true" or "false" rather than a bool.
        /// </summary>
        public string IsVideo = "false";
        public string LiveTelecast_Name = "";
        public string LiveTelecast_Teacher = "";
        /// <summary>
        /// Stays null unless a broadcast entity is found.
        /// </summary>
        public string LiveTelecast_TeacherId = null;

        /// <summary>
        /// Page_Load事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // With no key there is no room to show, so state 6 ends the response.
            if (string.IsNullOrEmpty(Request["key"]))
            {
                DefaultData(6);
            }
            else
            {
                if (!string.IsNullOrEmpty(Request["key"]))
                {
                    PRINOVIO_LiveTelecast liveEntity = new PRINOVIO_LiveTelecast();
                    roomId = Request["key"];
                    try
                    {
                         // A null result and a thrown exception both end the response with the
                         // same busy notice; the exception is also written to the "Live" log
                         // first.
                         liveEntity = new ADOTKS_LiveTelecast().GetByKey(roomId);    //获取直播实体对象
                        if (liveEntity != null)
                        {
                            // Only an IsVideo of exactly 1 gives "true"; every other value gives
                            // "false".
                            IsVideo = liveEntity.IsVideo == 1 ? "true" : "false";
                            liveName = liveEntity.LiveTelecast_Name;
                            LiveTelecast_Name = liveEntity.LiveTelecast_Name;
                            LiveTelecast_StartDate = liveEntity.LiveTelecast_StartDate;
                            LiveTelecast_TeacherId = liveEntity.LiveTelecast_TeacherId;
                        }
                        else
                        {
                            Response.Write("<center>今天参与直播的同学实在太多了,服务器压力山大！请稍后刷新重试</center>");
                            Response.End();
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper log = new LogHelper("Live");
                        log.WriteLog(ex + "");//如果发生异常，就记录日志，方便服务器管理人员分析异常情况 
                        Response.Write("<center>今天参与直播的同学实在太多了,服务器压力山大！请稍后刷新重试</center>");
                        Response.End();
                    }

                    // A LiveTelecast_IsOpen of 0 means entry is restricted. A viewer with no
                    // session gets state 3. Session users with RoleType "3" or "10" must pass
                    // CheckUserIsAuthority, given the broadcast id, user id and Open flag, or they
                    // get state 5. Other roles enter with no check, and broadcasts with any other
                    // IsOpen value skip all of this.
                    if (liveEntity.LiveTelecast_IsOpen == 0)
                    {
                        if (RequestSession.GetSessionUser() == null)
                        {
                            DefaultData(3);
                            return;
                        }

                        if (RequestSession.GetSessionUser().RoleType.ToString() == "3" || RequestSession.GetSessionUser().RoleType.ToString() == "10")
                        {
                            if (!ADOTKS_LiveTelecast.CheckUserIsAuthority(liveEntity.LiveTelecast_Id, RequestSession.GetSessionUser().UserId + "", RequestSession.GetSessionUser().Open + ""))
                            {
                                DefaultData(5);
                                return;
                            }
                        }
                    }
                }

                // Fills item with the viewer's identity; a signed-in user's id, name and role come
                // from the session.
                if (RequestSession.GetSessionUser() != null)
                {
                    item.LiveTelecast_CreateUserId = RequestSession.GetSessionUser().UserId + "";
                    item.LiveTelecast_CreateUserName = RequestSession.GetSessionUser().UserName + "";
                    item.LiveTelecast_InType = RequestSession.GetSessionUser().RoleType + "";
                    item.DeleteMark = 0;
                }
                else
                {
                    // An anonymous viewer is marked with DeleteMark 1, where a signed-in one gets
                    // 0.
                    item.DeleteMark = 1;
                    string[] userInfo = GetCookie();
                    if (userInfo == null)
                    {
                        // Random.Next(100, 999) excludes its upper bound, so the id runs from 100
                        // to 998.
                        Random rd = new Random();
                        string tempId = string.Format("{0}", rd.Next(100, 999));
                        item.LiveTelecast_CreateUserId = tempId;
                        // The display name is the localized prefix followed by the id, so id 457
                        // gives the prefix plus "457".
                        item.LiveTelecast_CreateUserName = string.Format(LanguageHelper.GetKey("live_Room_an") + "{0}", tempId);//匿名
                        item.LiveTelecast_InType = "3";
                        // Storing the new identity in the cookie means later visits reuse it
                        // through GetCookie instead of drawing a new number.
                        SetCookie(item.LiveTelecast_CreateUserId, item.LiveTelecast_CreateUserName);
                    }
                    else
                    {
                        // A returning anonymous viewer keeps the cookie's id and name; InType is
                        // "3" for anonymous viewers in both branches.
                        item.LiveTelecast_CreateUserId = userInfo[0];
                        item.LiveTelecast_CreateUserName = userInfo[1];
                        item.LiveTelecast_InType = "3";
                    }
                }
            }
        }

        /// <summary>
        /// 当直播未开始或结束或需要登录，或用户不符时需提示相应的信息 
        /// </summary>
        /// <param name="state">0-----还没开始 2------结束了    3-- --没有登录 4-----异常 5----无权限 6----直播暂未开始！ </param>
        private void DefaultData(int state = 6)
        {
            // States 3 and 4 show the same message. A state not listed here, such as 1, writes
            // nothing and lets the page carry on.
            switch (state)
            {
                case 0: 
                    Response.Write("<center>" + LanguageHelper.GetKey("live_Room_wks") + "！</center>");//还没开始
                    Response.End();
                    break;
                case 2:
                    Response.Write("<center>" + LanguageHelper.GetKey("live_Room_end") + "！</center>");//已结束
                    Response.End();
                    break;
                case 3:
                    Response.Write("<center>" + LanguageHelper.GetKey("live_Room_yh") + "！</center>");//用户状态异常
                    Response.End();
                    break;
                case 4:
                    Response.Write("<center>" + LanguageHelper.GetKey("live_Room_yh") + "！</center>");//用户状态异常
                    Response.End();
                    break;
                case 5:
                    Response.Write("<center>" + LanguageHelper.GetKey("live_Room_wq") + "！</center>");//无权限
                    Response.End();
                    break;
                case 6:
                    Response.Write("<center>" + LanguageHelper.GetKey("live_Room_yc") + "！</center>");//直播暂未开始
                    Response.End();
                    break;
            }
        }

        /// <summary>
        /// 保存Cookie
        /// </summary>
        /// <param name="tempId"></param>
        /// <param name="tempName"></param>
        private void SetCookie(string tempId, string tempName)
        {
            // The name is URL-encoded with gb2312 so that non-ASCII text fits in the cookie;
            // GetCookie decodes it with the same encoding. The cookie lasts one month.
            HttpCookie cookie = new HttpCookie("liveRoom");
            cookie["id"] = tempId;
            cookie["name"] = System.Web.HttpUtility.UrlEncode(tempName, System.Text.Encoding.GetEncoding("gb2312"));
            cookie.Expires = DateTime.Now.AddMonths(1);
            Response.Cookies.Add(cookie);
        }

        /// <summary>
        /// 获取Cookie
        /// </summary>
        private string[] GetCookie()
        {
            // Returns null when the viewer has no "liveRoom" cookie, which makes Page_Load create
            // a new anonymous identity.
            HttpCookie cookie = Request.Cookies.Get("liveRoom");

            if (cookie == null) return null;

            // Slot 0 holds the id and slot 1 the decoded name; slot 2 is left null.
            string[] result = new string[3];
            result[0] = cookie["id"];//用户id 
            result[1] = System.Web.HttpUtility.UrlDecode(cookie["name"], System.Text.Encoding.GetEncoding("gb2312"));//昵称 

            return result;
        }
    }
}
