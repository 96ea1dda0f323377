// 替身 (plain stand-in): 代替 Edupass 直播服务 (appSettings "EdupassLiveURL"), 不是该服务的代码。
// 调用方: Training/LiveTelecast/LiveTelecastFrom.aspx (建直播), WebService/Training/DeleteLive.ashx (删直播),
// Training/LiveTelecast/LivePage.aspx 与 LiveStuPage.aspx (在 iframe 里打开讲师/学员直播间, 地址后加 ?uid=&uname=)。
// 接口 (照调用方): GET <EdupassLiveURL>?action=<EdupassLiveCreateAction>&username=&token=&<EdupassLiveParam 列出的参数>
//   建一个直播间, 回答 JSON {"state":"101","teach_htm","stu_htm","roomId","livekey","luzhi_url"}; 没有直播名称 (title) 时 {"state":"106"};
// GET ?action=<EdupassLiveDeleteAction>&liveid=<livekey>: 删掉该直播间, 回答 {"state":"108"} (操作成功), 没有该直播间时 {"state":"101"};
// 别的 action: {"state":"107"}。没有 Edupass 账号 (username 或 token 为空) 的请求一律拒绝: 403, 调用方的请求出错
// (直播信息页显示它自己的 "没有edu购买" 提示)。账号是买下直播服务时得到的, 程序里没有地方写入 (Redis zhuce_EdupassLiveUserName/
// zhuce_EdupassLiveToKen): 只有测试自己写进去的账号能用; 替身不核对账号的值。
// 直播间页面: /EdupassLive/<roomId>_teacher (讲师), _student (学员), _record (录像): 显示直播名称、开始时间、身份和用户, 没有音视频;
// 不是这里建的直播间 (如 RmtpURL 指向的 /EdupassLive/rtmp_teacher) 只显示身份和用户。
// 直播间存在 appSettings "EdupassLiveFile" (默认 ~/App_Data/EdupassLive.json)。
// Web.config: httpModules 加 EdupassLive.EdupassLiveModule (把 EdupassLiveURL 接管到本站的 /EdupassLive/api),
// httpHandlers 加 path="EdupassLive/*" 的 EdupassLive.EdupassLiveHandler。
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using Stubs;

namespace EdupassLive
{
    /// <summary>启用替身: 把 EdupassLiveURL 接管到本站的 /EdupassLive/api</summary>
    public class EdupassLiveModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
            StandInAddress.Register(ConfigurationManager.AppSettings["EdupassLiveURL"], "/EdupassLive/api");
        }

        public void Dispose() { }
    }

    public class EdupassLiveHandler : IHttpHandler
    {
        private static readonly object sync = new object();

        public bool IsReusable { get { return true; } }

        private static string File
        {
            get { return StandInFile.FromSetting("EdupassLiveFile", "~/App_Data/EdupassLive.json"); }
        }

        public void ProcessRequest(HttpContext context)
        {
            string name = context.Request.Path.Substring(context.Request.Path.LastIndexOf('/') + 1); // api 或 <roomId>_<页>
            if (name == "api")
            {
                if (string.IsNullOrEmpty(context.Request.QueryString["username"]) || string.IsNullOrEmpty(context.Request.QueryString["token"]))
                {
                    context.Response.StatusCode = 403; // 没有 Edupass 账号
                    return;
                }
                context.Response.ContentType = "application/json";
                context.Response.Write(new JavaScriptSerializer().Serialize(Api(context.Request)));
                return;
            }
            int underscore = name.LastIndexOf('_');
            string roomId = underscore > 0 ? name.Substring(0, underscore) : name, page = underscore > 0 ? name.Substring(underscore + 1) : "";
            if (page != "teacher" && page != "student" && page != "record")
            {
                context.Response.StatusCode = 404;
                context.Response.Write("直播间不存在");
                return;
            }
            Dictionary<string, string> room = StandInFile.Use<Dictionary<string, Dictionary<string, string>>, Dictionary<string, string>>(sync, File,
                rooms => rooms.ContainsKey(roomId) ? rooms[roomId] : null);
            context.Response.ContentType = "text/html";
            context.Response.Write(RoomPage(room ?? new Dictionary<string, string> { { "title", roomId } }, page, context.Request["uid"], HttpUtility.UrlDecode(context.Request["uname"] ?? "")));
        }

        /// <summary>建直播间 / 删直播间</summary>
        private static Dictionary<string, object> Api(HttpRequest request)
        {
            string action = request.QueryString["action"];
            if (action == ConfigurationManager.AppSettings["EdupassLiveCreateAction"])
            {
                if (string.IsNullOrEmpty(request.QueryString["title"])) return State("106");
                Dictionary<string, string> room = new Dictionary<string, string>();
                foreach (string name in request.QueryString.AllKeys)
                    if (name != null && name != "action" && name != "token") room[name] = request.QueryString[name];
                room["roomId"] = Guid.NewGuid().ToString("N");
                room["livekey"] = Guid.NewGuid().ToString("N");
                room["created"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                StandInFile.Use<Dictionary<string, Dictionary<string, string>>, bool>(sync, File, rooms => { rooms[room["roomId"]] = room; return true; });
                Dictionary<string, object> answer = State("101");
                string home = "/EdupassLive/" + room["roomId"];
                answer["teach_htm"] = home + "_teacher";
                answer["stu_htm"] = home + "_student";
                answer["roomId"] = room["roomId"];
                answer["livekey"] = room["livekey"];
                answer["luzhi_url"] = home + "_record";
                return answer;
            }
            if (action == ConfigurationManager.AppSettings["EdupassLiveDeleteAction"])
            {
                string liveid = request.QueryString["liveid"];
                bool removed = StandInFile.Use<Dictionary<string, Dictionary<string, string>>, bool>(sync, File, rooms =>
                {
                    foreach (KeyValuePair<string, Dictionary<string, string>> r in rooms)
                        if (r.Value["livekey"] == liveid) return rooms.Remove(r.Key);
                    return false;
                });
                return State(removed ? "108" : "101");
            }
            return State("107");
        }

        private static Dictionary<string, object> State(string state)
        {
            Dictionary<string, object> answer = new Dictionary<string, object>();
            answer["state"] = state;
            return answer;
        }

        private static string RoomPage(Dictionary<string, string> room, string page, string uid, string uname)
        {
            string title = HttpUtility.HtmlEncode(room.ContainsKey("title") ? room["title"] : "");
            StringBuilder html = new StringBuilder();
            html.Append("<!DOCTYPE html><html><head><meta charset=\"utf-8\" /><title>").Append(title).Append(" - 直播间</title></head><body>");
            html.Append("<h3>").Append(title).Append("</h3>");
            html.Append("<p>").Append(page == "teacher" ? "讲师" : page == "student" ? "学员" : "录像").Append(": ")
                .Append(HttpUtility.HtmlEncode(uname)).Append(" (").Append(HttpUtility.HtmlEncode(uid)).Append(")</p>");
            html.Append("<p>开始时间: ").Append(HttpUtility.HtmlEncode(room.ContainsKey("starttime") ? room["starttime"] : ""))
                .Append(" | 最多人数: ").Append(HttpUtility.HtmlEncode(room.ContainsKey("maxcount") ? room["maxcount"] : "")).Append("</p>");
            html.Append(page == "record" ? "<p>暂无录像</p>" : "<p>直播服务替身: 没有音视频</p>");
            html.Append("</body></html>");
            return html.ToString();
        }
    }
}
