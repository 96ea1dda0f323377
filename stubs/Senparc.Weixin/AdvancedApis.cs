// 替身 (plain stand-in): 代替 Senparc.Weixin.MP SDK 的 Senparc.Weixin.MP.AdvancedAPIs (客服消息 Custom, 用户信息 User)。
// 请求由本机的微信服务器替身 StandIn.WeixinServer 处理。
using System;
using Senparc.Weixin.MP.Entities;
using Senparc.Weixin.MP.StandIn;

namespace Senparc.Weixin.MP.AdvancedAPIs
{
    /// <summary>客服消息</summary>
    public static class Custom
    {
        /// <summary>发文本消息给已关注的用户, 服务器记下消息</summary>
        public static WxJsonResult SendText(string accessToken, string openId, string content)
        {
            return WeixinServer.Use(state =>
            {
                WeixinAccount account = WeixinServer.Account(state, accessToken);
                if (string.IsNullOrEmpty(content)) throw WeixinServer.Error(ReturnCode.文本消息内容为空);
                if (WeixinServer.Follower(state, openId).subscribe == 0) throw WeixinServer.Error(ReturnCode.需要接收者关注);
                state.messages.Add(new WeixinMessage { appid = account.appid, touser = openId, msgtype = "text", content = content, time = DateTime.UtcNow });
                return WeixinServer.Ok();
            });
        }
    }

    /// <summary>用户管理</summary>
    public static class User
    {
        /// <summary>用户基本信息; 已取消关注的只有 openid 和 subscribe=0</summary>
        public static UserInfoJson Info(string accessToken, string openId)
        {
            return WeixinServer.Use(state =>
            {
                WeixinServer.Account(state, accessToken);
                WeixinFollower f = WeixinServer.Follower(state, openId);
                if (f.subscribe == 0) return new UserInfoJson { errcode = ReturnCode.请求成功, errmsg = "ok", subscribe = 0, openid = f.openid };
                return new UserInfoJson
                {
                    errcode = ReturnCode.请求成功, errmsg = "ok", subscribe = 1, openid = f.openid, nickname = f.nickname, sex = f.sex,
                    language = f.language, city = f.city, province = f.province, country = f.country, headimgurl = f.headimgurl, subscribe_time = f.subscribe_time
                };
            });
        }
    }
}
