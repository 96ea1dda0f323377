// 替身 (plain stand-in): 代替 Senparc.Weixin.MP SDK 的 Senparc.Weixin.MP.CommonAPIs.CommonApi (access_token 与自定义菜单)。
// 请求由本机的微信服务器替身 StandIn.WeixinServer 处理, 出错时像 SDK 一样抛 ErrorJsonResultException。
using System.Collections.Generic;
using System.Text;
using Senparc.Weixin.MP.Entities;
using Senparc.Weixin.MP.Entities.Menu;
using Senparc.Weixin.MP.StandIn;

namespace Senparc.Weixin.MP.CommonAPIs
{
    public static class CommonApi
    {
        public static AccessTokenResult GetToken(string appid, string secret, string grant_type = "client_credential")
        {
            return WeixinServer.GetToken(appid, secret, grant_type);
        }

        /// <summary>取当前菜单; 公众号没有菜单时返回 null</summary>
        public static GetMenuResult GetMenu(string accessToken)
        {
            List<MenuFull_RootButton> menu = WeixinServer.Use(state => WeixinServer.Account(state, accessToken).menu);
            if (menu == null) return null;
            GetMenuResultFull full = new GetMenuResultFull { menu = new MenuFull_ButtonGroup { button = menu } };
            return GetMenuFromJsonResult(full);
        }

        public static WxJsonResult DeleteMenu(string accessToken)
        {
            return WeixinServer.Use(state =>
            {
                WeixinServer.Account(state, accessToken).menu = null;
                return WeixinServer.Ok();
            });
        }

        /// <summary>发布菜单: 1~3 个一级按钮, 每个最多 5 个二级按钮; click 要 key, view 要 http(s) 网址</summary>
        public static WxJsonResult CreateMenu(string accessToken, ButtonGroup buttonData)
        {
            List<MenuFull_RootButton> menu = new List<MenuFull_RootButton>();
            if (buttonData == null || buttonData.button == null || buttonData.button.Count < 1 || buttonData.button.Count > 3)
                throw WeixinServer.Error(ReturnCode.不合法的按钮个数);
            foreach (BaseButton b in buttonData.button)
            {
                CheckName(b.name, 16);
                SubButton sub = b as SubButton;
                if (sub == null)
                {
                    menu.Add(ToFull((SingleButton)b));
                    continue;
                }
                if (sub.sub_button == null || sub.sub_button.Count < 1 || sub.sub_button.Count > 5)
                    throw WeixinServer.Error(ReturnCode.不合法的子菜单按钮个数);
                MenuFull_RootButton root = new MenuFull_RootButton { name = sub.name, sub_button = new List<MenuFull_RootButton>() };
                foreach (SingleButton s in sub.sub_button)
                {
                    CheckName(s.name, 60);
                    root.sub_button.Add(ToFull(s));
                }
                menu.Add(root);
            }
            return WeixinServer.Use(state =>
            {
                WeixinServer.Account(state, accessToken).menu = menu;
                return WeixinServer.Ok();
            });
        }

        /// <summary>完整格式 → ButtonGroup: 没有名字的按钮 (表单的空位) 不要; 有二级按钮的成为 SubButton</summary>
        public static GetMenuResult GetMenuFromJsonResult(GetMenuResultFull resultFull)
        {
            ButtonGroup group = new ButtonGroup();
            if (resultFull != null && resultFull.menu != null && resultFull.menu.button != null)
            {
                foreach (MenuFull_RootButton rb in resultFull.menu.button)
                {
                    if (string.IsNullOrEmpty(rb.name)) continue;
                    List<MenuFull_RootButton> subs = rb.sub_button == null ? new List<MenuFull_RootButton>() : rb.sub_button.FindAll(s => !string.IsNullOrEmpty(s.name));
                    if (subs.Count == 0)
                    {
                        group.button.Add(ToButton(rb));
                        continue;
                    }
                    SubButton sub = new SubButton { name = rb.name };
                    foreach (MenuFull_RootButton s in subs) sub.sub_button.Add(ToButton(s));
                    group.button.Add(sub);
                }
            }
            return new GetMenuResult { errcode = ReturnCode.请求成功, errmsg = "ok", menu = group };
        }

        private static SingleButton ToButton(MenuFull_RootButton b)
        {
            if (b.type == "view") return new SingleViewButton { name = b.name, url = b.url };
            return new SingleClickButton { name = b.name, key = b.key, type = b.type };
        }

        private static MenuFull_RootButton ToFull(SingleButton b)
        {
            SingleViewButton view = b as SingleViewButton;
            SingleClickButton click = b as SingleClickButton;
            if (view != null)
            {
                if (string.IsNullOrEmpty(view.url) || view.url.Length > 1024 || !(view.url.StartsWith("http://") || view.url.StartsWith("https://")))
                    throw WeixinServer.Error(ReturnCode.不合法的按钮URL长度);
                return new MenuFull_RootButton { type = "view", name = view.name, url = view.url };
            }
            // Only click and view buttons get past this check. WeChat's menu API also accepts
            // other types, such as scancode_push or location_select, which this stub rejects with
            // 不合法的菜单类型.
            if (click == null || click.type != "click") throw WeixinServer.Error(ReturnCode.不合法的菜单类型);
            if (string.IsNullOrEmpty(click.key) || Encoding.UTF8.GetByteCount(click.key) > 128)
                throw WeixinServer.Error(ReturnCode.不合法的按钮KEY长度);
            return new MenuFull_RootButton { type = "click", name = click.name, key = click.key };
        }

        private static void CheckName(string name, int maxBytes)
        {
            if (string.IsNullOrEmpty(name) || Encoding.UTF8.GetByteCount(name) > maxBytes)
                throw WeixinServer.Error(ReturnCode.不合法的按钮名字长度);
        }
    }
}
