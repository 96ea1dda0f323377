/*
 * Renders the chat history for one WeiXin user into pageHtml as list items for the page markup.
 * Page_Load reads AppId and AppSecret from the AccessToken node of WeiXinConfig.xml, requests an
 * access token through CommonApi.GetToken into token, and then calls PageDataBind with the key
 * request value. A message sent to the key with no sender appears on the right as the account's
 * own. A message sent by the key with no recipient appears on the left with the user's picture and
 * name. Other messages are skipped.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using GARMEREL.Busines.IDAO;
using CalroTra.Models;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using System.Xml;
using System.Text;
using GARMEREL.Busines.DAL;
using CalroTra.Dal;
using GARMEREL.Busines;
using Senparc.Weixin.MP.CommonAPIs;
using Senparc.Weixin.MP.Entities;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Web.UI.HtmlControls;

using RM.Common.DotNetBean;

namespace GARMEREL.Web.WeiXin
{
    public class HistoryData : App_Code.PageBase
    {
        protected HtmlForm form1;
        public StringBuilder pageHtml = new StringBuilder();
        public string token = string.Empty;
        public string toUser = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            XmlNode weixinNode = XMLHelper.GetXmlRowData(Server.MapPath("~/WeiXin/WeiXinConfig.xml"), "/WeixinConfig/AccessToken");
            if (weixinNode != null)
            {
                string appId = weixinNode.Attributes["AppId"] == null ? string.Empty : weixinNode.Attributes["AppId"].Value;
                string appSecret = weixinNode.Attributes["AppSecret"] == null ? string.Empty : weixinNode.Attributes["AppSecret"].Value;

                // Without both credentials nothing is rendered, not even the empty-list item.
                if (string.IsNullOrEmpty(appId) || string.IsNullOrEmpty(appSecret)) return;
                //获取token
                try
                {
                    AccessTokenResult accessToken = CommonApi.GetToken(appId, appSecret);
                    token = accessToken.access_token;
                }
                catch (Exception)
                {

                }
                //加载历史聊天记录
                PageDataBind(Request["key"]);
            }
        }

        /// <summary>
        /// 加载历史聊天记录
        /// </summary>
        private void PageDataBind(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                pageHtml.Append("<li class='notData'>" + LanguageHelper.GetKey("Null") + "</li>");
                return;
            }

            System.Collections.IList dataList = ADOTKS_WeiXinInfo.GetDetailDaatByOpenId(key);
            if (dataList == null || dataList.Count < 1)
            {
                pageHtml.Append("<li class='notData'>" + LanguageHelper.GetKey("Null") + "</li>");
                return;
            }

            // toUser stays empty unless the key has at least one message.
            toUser = key;
            foreach (PRINOVIO_WeiXinInfo item in dataList)
            {
                //发送人判断 , 发送人启用设置发送后，接收人为空
                if (item.WeiXinInfo_ToUserId == key && (string.IsNullOrEmpty(item.WeiXinInfo_UserId)))
                {
                    // The date format comes from the DateTime language entry.
                    pageHtml.AppendFormat("<li class='if_Right'><div class='if_Context if_MeContext'><div>{0}</div><div class='contextDate'>{1}</div></div><div class='if_Name' title='" + LanguageHelper.GetKey("HistoryData_yonghu") + "'><img src='/WeiXin/Images/defaultIconTwo.png' alt='' onerror='nofind(this)' /><p>" + LanguageHelper.GetKey("Me") + "</p></div></li>", ContextParseHtml(item.WeiXinInfo_Context, item.WeiXinInfo_Type), item.WeiXinInfo_Date.ToString(LanguageHelper.GetKey("DateTime")));
                }
                else if (item.WeiXinInfo_UserId == key && (string.IsNullOrEmpty(item.WeiXinInfo_ToUserId)))
                {
                    // The picture and name come from the linked PRINOVIO_WeiXinUser, falling back
                    // to a default image and the generic user label. Both are encoded for HTML.
                    pageHtml.AppendFormat("<li class='if_Left'><div class='if_Name' title='" + LanguageHelper.GetKey("HistoryData_yonghu") + "'><img src='{2}' alt='' onerror='nofind(this)' /><p>{3}</p></div><div class='if_Context'><div>{0}</div><div class='contextDate'>{1}</div></div></li>"
                    , ContextParseHtml(item.WeiXinInfo_Context, item.WeiXinInfo_Type),
                    item.WeiXinInfo_Date.ToString(LanguageHelper.GetKey("DateTime")),
                    HttpUtility.HtmlAttributeEncode(item.PRINOVIO_WeiXinUser == null ? "/WeiXin/Images/defualtUserImg.gif" : item.PRINOVIO_WeiXinUser.WeiXinUser_UserImg),
                    HttpUtility.HtmlEncode(item.PRINOVIO_WeiXinUser == null ? LanguageHelper.GetKey("HistoryData_yonghu") : item.PRINOVIO_WeiXinUser.WeiXinUser_Name));
                }
            }
        }

        /// <summary>
        /// 聊天记录的html处理
        /// </summary>
        /// <param name="context">数据信息</param>
        /// <param name="contextType">数据类型</param>
        /// <returns>处理后的html</returns>
        private string ContextParseHtml(string context, int contextType)
        {
            // Type 1 shows a link labelled with the Null language entry, type 2 shows an image
            // link, and any other type shows the encoded text.
            switch (contextType)
            {
                case 1:
                    return string.Format("<a href='javascript:;'>" + LanguageHelper.GetKey("Null") + "</a>", context);
                case 2:
                    string url = (context ?? "").Trim();
                    // Only http or https addresses are kept, compared case-insensitively. Anything
                    // else, including an empty value, becomes # so the link and image point
                    // nowhere.
                    if (!url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) url = "#";
                    return string.Format("<a href='{0}' target='_blank'><img src='{0}'/></a>", HttpUtility.HtmlAttributeEncode(url));
                default:
                    return HttpUtility.HtmlEncode(context);
            }
        }
    }
}
