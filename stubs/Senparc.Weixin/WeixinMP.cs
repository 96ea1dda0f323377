// 替身 (plain stand-in): 代替 Senparc.Weixin.MP SDK 的 Senparc.Weixin.MP 命名空间 (返回码, 异常, 页面拼菜单用的 MenuFull_* 类)。
// 只写站点代码调用到的成员; 数据由 StandIn/WeixinServer.cs 里的本机微信服务器替身保存。
using System;
using System.Collections.Generic;
using Senparc.Weixin.MP.Entities;

namespace Senparc.Weixin.MP
{
    /// <summary>微信接口返回码 (名字即说明, 页面用 ToString() 显示)</summary>
    public enum ReturnCode
    {
        /// <summary>
        /// Senparc's ReturnCode has many more members, so a code not listed here shows as its
        /// number when ToString() is called.
        /// </summary>
        系统繁忙 = -1,
        请求成功 = 0,
        获取access_token时AppSecret错误或者access_token无效 = 40001,
        不合法的凭证类型 = 40002,
        不合法的OpenID = 40003,
        不合法的AppID = 40013,
        不合法的access_token = 40014,
        不合法的菜单类型 = 40015,
        不合法的按钮个数 = 40016,
        不合法的按钮名字长度 = 40018,
        不合法的按钮KEY长度 = 40019,
        不合法的按钮URL长度 = 40020,
        不合法的子菜单按钮个数 = 40023,
        缺少access_token参数 = 41001,
        缺少appid参数 = 41002,
        缺少secret参数 = 41004,
        access_token超时 = 42001,
        需要接收者关注 = 43004,
        文本消息内容为空 = 44004,
        菜单不存在 = 46003
    }

    /// <summary>接口返回错误码时抛出</summary>
    public class ErrorJsonResultException : Exception
    {
        public WxJsonResult JsonResult { get; set; }

        public ErrorJsonResultException(string message, WxJsonResult jsonResult)
            : base(message)
        {
            JsonResult = jsonResult;
        }
    }

    /// <summary>菜单的完整格式 (页面表单按这个格式拼, 再由 CommonApi.GetMenuFromJsonResult 转成 ButtonGroup)</summary>
    public class GetMenuResultFull : WxJsonResult
    {
        public MenuFull_ButtonGroup menu { get; set; }
    }

    public class MenuFull_ButtonGroup
    {
        public List<MenuFull_RootButton> button { get; set; }
    }

    public class MenuFull_RootButton
    {
        public string type { get; set; }
        public string key { get; set; }
        public string name { get; set; }
        public string url { get; set; }
        public List<MenuFull_RootButton> sub_button { get; set; }
    }
}
