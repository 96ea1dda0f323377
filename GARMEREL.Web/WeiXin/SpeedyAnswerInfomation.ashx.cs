/*
 * Sends one text reply, given in the aC request value, as a WeChat customer service message to
 * each user returned by GetIsAnswerDataList, and records each successful send. It gets a fresh
 * access token from the AppId and AppSecret stored on the /WeixinConfig/AccessToken node that
 * SetMenu writes, then loops over the users counting successes and failures. The response is a
 * serialized SuccessFailed pair of those two counts; validation and token failures instead write a
 * language text and end the request.
 */
using Senparc.Weixin.MP.AdvancedAPIs;
using Senparc.Weixin.MP.CommonAPIs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;

namespace GARMEREL.Web.WeiXin
{
    public class SpeedyAnswerInfomation : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            string ok = context.Request["aC"];
            // Blank or whitespace-only text is rejected with the AnswerInfomation_hfnrbyxwk
            // language text.
            if (string.IsNullOrEmpty(ok) || string.IsNullOrEmpty(ok.Trim()))
            {
                context.Response.Write(RM.Common.DotNetConfig.LanguageHelper.GetKey("AnswerInfomation_hfnrbyxwk","") ?? "");
                context.Response.End();
            }
            // The limit applies to the untrimmed text as well: 150 characters pass, while 151 fail
            // even if some of them are spaces.
            if (ok.Length > 150 || ok.Trim().Length > 150)
            {
                context.Response.Write(RM.Common.DotNetConfig.LanguageHelper.GetKey("AnswerInfomation_hfnrbyxcg","") ?? "");
                context.Response.End();
            }
            string access_token = string.Empty;
            JavaScriptSerializer js = new JavaScriptSerializer();
            System.Xml.XmlNode xml = RM.Common.DotNetData.XMLHelper.GetXmlRowData(context.Server.MapPath("~/WeiXin/WeiXinConfig.xml"), "/WeixinConfig/AccessToken");
            if (xml != null)
            {
                string AppId = xml.Attributes["AppId"] == null ? string.Empty : xml.Attributes["AppId"].Value;
                string AppSecret = xml.Attributes["AppSecret"] == null ? string.Empty : xml.Attributes["AppSecret"].Value;
                // With no stored AppId or AppSecret the handler returns with an empty body, unlike
                // the other failures, which write a message.
                if (string.IsNullOrEmpty(AppId) || string.IsNullOrEmpty(AppSecret))
                    return;
                try
                {
                    // Any failure here leaves access_token empty, which the check below turns into
                    // the HistoryData_ywxtokendj text.
                    Senparc.Weixin.MP.Entities.AccessTokenResult at = CommonApi.GetToken(AppId, AppSecret, "client_credential");
                    access_token = at.access_token;
                }
                catch (Exception)
                {
                }
            }
            if (string.IsNullOrEmpty(access_token))
            {
                context.Response.Write(RM.Common.DotNetConfig.LanguageHelper.GetKey("HistoryData_ywxtokendj","") ?? "");
                context.Response.End();
            }
            System.Collections.IList list = CalroTra.Dal.ADOTKS_WeiXinInfo.GetIsAnswerDataList();
            if (list == null || list.Count < 1)
            {
                context.Response.Write(RM.Common.DotNetConfig.LanguageHelper.GetKey("AutoInfomation_List_sjkzmyhyhjhgdxx","") ?? "");
                context.Response.End();
            }
            int sucNum = 0;
            int failedNum = 0;
            foreach (CalroTra.Models.PRINOVIO_WeiXinInfo item in list)
            {
                Senparc.Weixin.MP.Entities.WxJsonResult result = null;
                try
                {
                    // A thrown exception and a non-success errcode both count as failures, and
                    // that user gets no stored record.
                    result = Custom.SendText(access_token, item.WeiXinInfo_UserId, ok);
                }
                catch (Exception)
                {
                    result = null;
                }

                if (result == null || result.errcode != Senparc.Weixin.MP.ReturnCode.请求成功)
                {
                    failedNum++;
                    continue;
                }
                // The stored record is an outgoing reply: type 0, addressed to the user through
                // WeiXinInfo_ToUserId, holding the reply text under a new id.
                CalroTra.Models.PRINOVIO_WeiXinInfo Infomation = new CalroTra.Models.PRINOVIO_WeiXinInfo()
                {
                    DeleteMark = 1,
                    WeiXinInfo_IsCanAnswer = 1,
                    WeiXinInfo_ToUserId = item.WeiXinInfo_UserId,
                    WeiXinInfo_Id = RM.Common.DotNetCode.CommonHelper.GetGuid,
                    WeiXinInfo_Type = 0,
                    WeiXinInfo_Date = DateTime.Now,
                    WeiXinInfo_Context = ok,
                    WeiXinInfo_IsAnswer = 0
                };
                // The original message id is passed along with the new record; a return below 1
                // counts the user as failed even though the text was already sent.
                if (CalroTra.Dal.ADOTKS_WeiXinInfo.AddDataAndUpdateHistory(Infomation, item.WeiXinInfo_Id) < 1)
                    failedNum++;
                else
                    sucNum++;
            }
            context.Response.Write(js.Serialize(new SuccessFailed<int, int>(sucNum, failedNum)));
            context.Response.End();
        }


        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

    }
}
