// 替身 (plain stand-in): 代替微信公众平台服务器 (api.weixin.qq.com)。Senparc.Weixin.MP 替身的各个 API 都落到这里:
// 公众号 (appid/secret)、access_token、自定义菜单、关注用户、客服消息, 存在一个 JSON 文件里
// (appSettings "WeixinStoreFile", 默认 ~/App_Data/WeixinServer.json)。
// 公众号: appSettings "WeixinAppId" 有值时只认这个 appid; 否则 appid 第一次取 token 时登记 (secret 以后必须一致)。
// 时间都按 UTC 存。关注用户写在文件的 followers 里, 客服消息只能发给已关注的用户。
using System;
using System.Collections.Generic;
using System.Configuration;
using Stubs;
using Senparc.Weixin.MP.Entities;
using Senparc.Weixin.MP.Entities.Menu;

namespace Senparc.Weixin.MP.StandIn
{
    public class WeixinAccount
    {
        public string appid;
        public string secret;
        /// <summary>已发布的菜单 (完整格式); null 表示没有菜单</summary>
        public List<MenuFull_RootButton> menu;
    }

    public class WeixinToken
    {
        public string access_token;
        public string appid;
        public DateTime expires;
    }

    public class WeixinFollower
    {
        public string openid;
        public int subscribe = 1;
        public string nickname;
        public int sex;
        public string language = "zh_CN";
        public string city;
        public string province;
        public string country;
        public string headimgurl;
        public long subscribe_time;
    }

    public class WeixinMessage
    {
        public string appid;
        public string touser;
        public string msgtype;
        public string content;
        public DateTime time;
    }

    public class WeixinState
    {
        public List<WeixinAccount> accounts = new List<WeixinAccount>();
        public List<WeixinToken> tokens = new List<WeixinToken>();
        public List<WeixinFollower> followers = new List<WeixinFollower>();
        public List<WeixinMessage> messages = new List<WeixinMessage>();
    }

    /// <summary>本机的微信服务器替身</summary>
    public static class WeixinServer
    {
        private static readonly object sync = new object();
        private static string storeFile;

        /// <summary>存储文件 (可由测试直接指定)</summary>
        public static string StoreFile
        {
            get
            {
                if (storeFile == null)
                {
                    storeFile = StandInFile.FromSetting("WeixinStoreFile", "~/App_Data/WeixinServer.json");
                }
                return storeFile;
            }
            set { storeFile = value; }
        }

        /// <summary>读出状态, 交给 work 修改, 再写回</summary>
        internal static T Use<T>(Func<WeixinState, T> work)
        {
            return StandInFile.Use<WeixinState, T>(sync, StoreFile, state =>
            {
                T result = work(state);
                state.tokens.RemoveAll(t => t.expires < DateTime.UtcNow);
                return result;
            });
        }

        internal static ErrorJsonResultException Error(ReturnCode code)
        {
            WxJsonResult r = new WxJsonResult { errcode = code, errmsg = code.ToString() };
            return new ErrorJsonResultException("微信请求发生错误！错误代码：" + (int)code + "，说明：" + r.errmsg, r);
        }

        internal static WxJsonResult Ok()
        {
            return new WxJsonResult { errcode = ReturnCode.请求成功, errmsg = "ok" };
        }

        /// <summary>按 access_token 找公众号; 无效或过期时抛出</summary>
        internal static WeixinAccount Account(WeixinState state, string accessToken)
        {
            if (string.IsNullOrEmpty(accessToken)) throw Error(ReturnCode.缺少access_token参数);
            WeixinToken token = state.tokens.Find(t => t.access_token == accessToken);
            if (token == null) throw Error(ReturnCode.获取access_token时AppSecret错误或者access_token无效);
            if (token.expires < DateTime.UtcNow) throw Error(ReturnCode.access_token超时);
            WeixinAccount account = state.accounts.Find(a => a.appid == token.appid);
            if (account == null) throw Error(ReturnCode.不合法的access_token);
            return account;
        }

        internal static WeixinFollower Follower(WeixinState state, string openId)
        {
            WeixinFollower f = string.IsNullOrEmpty(openId) ? null : state.followers.Find(x => x.openid == openId);
            if (f == null) throw Error(ReturnCode.不合法的OpenID);
            return f;
        }

        /// <summary>access_token: 同一公众号还有 10 分钟以上有效期的沿用, 否则发新的 (7200 秒)</summary>
        internal static AccessTokenResult GetToken(string appId, string secret, string grantType)
        {
            if (grantType != "client_credential") throw Error(ReturnCode.不合法的凭证类型);
            if (string.IsNullOrEmpty(appId)) throw Error(ReturnCode.缺少appid参数);
            if (string.IsNullOrEmpty(secret)) throw Error(ReturnCode.缺少secret参数);
            return Use(state =>
            {
                WeixinAccount account = state.accounts.Find(a => a.appid == appId);
                // An unknown appid is registered here with whatever secret comes first, while the
                // real WeChat server rejects any appid it did not issue.
                if (account == null)
                {
                    string onlyAppId = ConfigurationManager.AppSettings["WeixinAppId"];
                    if (!string.IsNullOrEmpty(onlyAppId) && onlyAppId != appId) throw Error(ReturnCode.不合法的AppID);
                    account = new WeixinAccount { appid = appId, secret = secret };
                    state.accounts.Add(account);
                }
                if (account.secret != secret) throw Error(ReturnCode.获取access_token时AppSecret错误或者access_token无效);
                WeixinToken token = state.tokens.Find(t => t.appid == appId && t.expires > DateTime.UtcNow.AddMinutes(10));
                if (token == null)
                {
                    token = new WeixinToken { appid = appId, access_token = Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N"), expires = DateTime.UtcNow.AddSeconds(7200) };
                    state.tokens.Add(token);
                }
                return new AccessTokenResult { errcode = ReturnCode.请求成功, errmsg = "ok", access_token = token.access_token, expires_in = (int)(token.expires - DateTime.UtcNow).TotalSeconds };
            });
        }
    }
}
