// 替身 (plain stand-in): 代替 Senparc.Weixin.MP SDK 的 Senparc.Weixin.MP.Entities 返回实体 (只有站点用到的)。
using System.Collections.Generic;

namespace Senparc.Weixin.MP.Entities
{
    /// <summary>接口的通用返回 {errcode, errmsg}</summary>
    public class WxJsonResult
    {
        public ReturnCode errcode { get; set; }
        public string errmsg { get; set; }
    }

    public class AccessTokenResult : WxJsonResult
    {
        public string access_token { get; set; }
        public int expires_in { get; set; }
    }

    /// <summary>用户基本信息; subscribe=0 时只有 openid</summary>
    public class UserInfoJson : WxJsonResult
    {
        public int subscribe { get; set; }
        public string openid { get; set; }
        public string nickname { get; set; }
        public int sex { get; set; }
        public string language { get; set; }
        public string city { get; set; }
        public string province { get; set; }
        public string country { get; set; }
        public string headimgurl { get; set; }
        /// <summary>关注时间 (Unix 秒)</summary>
        public long subscribe_time { get; set; }
    }

    public class GetMenuResult : WxJsonResult
    {
        public Menu.ButtonGroup menu { get; set; }
    }
}

namespace Senparc.Weixin.MP.Entities.Menu
{
    /// <summary>自定义菜单: 最多 3 个一级按钮</summary>
    public class ButtonGroup
    {
        public List<BaseButton> button { get; set; }

        public ButtonGroup()
        {
            button = new List<BaseButton>();
        }
    }

    public abstract class BaseButton
    {
        public string name { get; set; }
    }

    public abstract class SingleButton : BaseButton
    {
        public string type { get; set; }
    }

    /// <summary>点击推事件 (type=click)</summary>
    public class SingleClickButton : SingleButton
    {
        public string key { get; set; }
        public SingleClickButton() { type = "click"; }
    }

    /// <summary>跳转网址 (type=view)</summary>
    public class SingleViewButton : SingleButton
    {
        public string url { get; set; }
        public SingleViewButton() { type = "view"; }
    }

    /// <summary>带二级菜单的一级按钮 (最多 5 个)</summary>
    public class SubButton : BaseButton
    {
        public List<SingleButton> sub_button { get; set; }

        public SubButton()
        {
            sub_button = new List<SingleButton>();
        }
    }
}
