// 替身 (plain stand-in): 代替 iboxpay 的 OAuth 授权服务器 (appSettings "IboxUrl"), 不是该服务的代码。
// 调用方: WebService/iboxpay.ashx?code=<授权码> 向 <IboxUrl>/oauth2-server/accessToken.htm POST 表单
// client_id, client_secret, redirect_uri, grant_type=authorization_code, code, 从回答的 JSON 取 access_token。
// 这里: client_id/client_secret 与 Web.config 的 Iboxid/IboxSecret 相同、grant_type 为 authorization_code、授权码没用过时,
// 发一个 access_token ({"access_token":"...","token_type":"bearer"}); 否则回答 400 和 {"error":"invalid_client"} 或 {"error":"invalid_grant"}。
// 发出的令牌记在 appSettings "IboxpayOAuthFile" (默认 ~/App_Data/IboxpayOAuth.json), 一个授权码只能换一次。
// Web.config: httpModules 加 Iboxpay.IboxpayOAuthModule (把 <IboxUrl>/oauth2-server/accessToken.htm 接管到本站的 /IboxpayOAuth/accessToken),
// httpHandlers 加 path="IboxpayOAuth/*" 的 Iboxpay.IboxpayOAuthHandler。
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Web;
using System.Web.Script.Serialization;
using Stubs;

namespace Iboxpay
{
    /// <summary>启用替身: 把 IboxUrl 的令牌地址接管到本站</summary>
    public class IboxpayOAuthModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
            string url = ConfigurationManager.AppSettings["IboxUrl"];
            if (!string.IsNullOrEmpty(url)) StandInAddress.Register(url + "/oauth2-server/accessToken.htm", "/IboxpayOAuth/accessToken");
        }

        public void Dispose() { }
    }

    public class IboxpayOAuthHandler : IHttpHandler
    {
        private static readonly object sync = new object();

        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            HttpRequest request = context.Request;
            Dictionary<string, string> answer = new Dictionary<string, string>();
            string[] grantTypes = request.Form.GetValues("grant_type") ?? new string[0];
            string code = request.Form["code"];
            if (request.HttpMethod != "POST" || request.Form["client_id"] != ConfigurationManager.AppSettings["Iboxid"]
                || request.Form["client_secret"] != ConfigurationManager.AppSettings["IboxSecret"] || string.IsNullOrEmpty(request.Form["client_id"]))
            {
                answer["error"] = "invalid_client";
            }
            else if (Array.IndexOf(grantTypes, "authorization_code") < 0 || string.IsNullOrEmpty(code))
            {
                answer["error"] = "invalid_grant";
            }
            else
            {
                string token = Guid.NewGuid().ToString("N");
                bool issued = StandInFile.Use<Dictionary<string, Dictionary<string, string>>, bool>(sync,
                    StandInFile.FromSetting("IboxpayOAuthFile", "~/App_Data/IboxpayOAuth.json"), codes =>
                    {
                        if (codes.ContainsKey(code)) return false;
                        codes[code] = new Dictionary<string, string> { { "client_id", request.Form["client_id"] }, { "access_token", token }, { "issued", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") } };
                        return true;
                    });
                if (issued)
                {
                    answer["access_token"] = token;
                    answer["token_type"] = "bearer";
                }
                else
                {
                    answer["error"] = "invalid_grant";
                }
            }
            if (answer.ContainsKey("error")) context.Response.StatusCode = 400;
            context.Response.ContentType = "application/json";
            context.Response.Write(new JavaScriptSerializer().Serialize(answer));
        }
    }
}
