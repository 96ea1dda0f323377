/*
 * Sends a text reply to a WeChat user through the Senparc customer-service message API and stores
 * it. Reads the reply text (aS), access token (tK) and openId (dI), then looks up the latest
 * stored record for that openId. It checks the text and the record's age, sends the message, and
 * on success saves a new record. It writes the numeric code on success, -2 for an expired window,
 * or a localized error message.
 */
using System;
using System.Web;
using Senparc.Weixin.MP;
using Senparc.Weixin.MP.Entities;
using Senparc.Weixin.MP.AdvancedAPIs;
using Senparc.Weixin.MP.Helpers;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.WeiXin
{
    /// <summary>
    /// AnswerInfomationByUser 的摘要说明
    /// </summary>
    public class AnswerInfomationByUser : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";


            string answerContext = context.Request["aS"];
            string accessToken = context.Request["tK"];
            string openId = context.Request["dI"];
            WxJsonResult result = null;
            PRINOVIO_WeiXinInfo prinoVio_WeiXinInfoJ = null;
            // The lookup runs before any validation, so it happens even when the reply text is
            // rejected.
            prinoVio_WeiXinInfoJ = ADOTKS_WeiXinInfo.GetLastDataByOpenId(openId);

            //是否为空
            if (string.IsNullOrEmpty(answerContext) || string.IsNullOrEmpty(answerContext.Trim()))
            {
                context.Response.Write("" + LanguageHelper.GetKey("AnswerInfomation_hfnrbyxwk") + "");
                context.Response.End();
                return;
            }
            //长度大于150
            if ((answerContext.Length > 150) || (answerContext.Trim().Length > 150))
            {
                context.Response.Write("" + LanguageHelper.GetKey("AnswerInfomation_hfnrbyxcg") + "");
                context.Response.End();
                return;
            }
            //如果为空则查不到用户
            if (prinoVio_WeiXinInfoJ == null)
            {
                context.Response.Write("" + LanguageHelper.GetKey("AnswerInfomationByUser_sjkzsjhwxdsjknczbtb") + "");
                context.Response.End();
            }
            else
            {
                // If the last record is more than 23 hours old, -2 is written and nothing is sent.
                // A record from 09:00 yesterday checked at 10:00 today is 25 hours old.
                if ((DateTime.Now - prinoVio_WeiXinInfoJ.WeiXinInfo_Date).TotalHours > 23)
                {
                    context.Response.Write(-2);
                    context.Response.End();
                    return;
                }
            }

            try
            {
                result = Custom.SendText(accessToken, openId, answerContext);
            }
            catch (Senparc.Weixin.MP.ErrorJsonResultException ex)
            {
                // The Senparc error exception carries the API's JSON result, so its errcode
                // reaches the failure branch below.
                result = ex.JsonResult;
            }
            catch (Exception)
            {
            }

            
            // result stays null when SendText threw anything other than ErrorJsonResultException.
            if (result == null)
            {
                context.Response.Write("" + LanguageHelper.GetKey("File_Exam") + "");
            }
            else
            {
                if (result.errcode == ReturnCode.请求成功)
                {
                    // The new record's WeiXinInfo_ToUserId is the WeiXinInfo_UserId of the record
                    // it answers, and it gets a fresh GUID id and the current time.
                    PRINOVIO_WeiXinInfo weixin = new PRINOVIO_WeiXinInfo()
                    {
                        DeleteMark = 1,
                        WeiXinInfo_IsCanAnswer = 1,
                        WeiXinInfo_ToUserId = prinoVio_WeiXinInfoJ.WeiXinInfo_UserId,
                        WeiXinInfo_Id = RM.Common.DotNetCode.CommonHelper.GetGuid,
                        WeiXinInfo_Type = 0,
                        WeiXinInfo_Date = DateTime.Now,
                        WeiXinInfo_Context = answerContext,
                        WeiXinInfo_IsAnswer = 0,
                    };
                    // The id of the answered record is passed along with the new one, and a return
                    // value below 1 means the save did not succeed.
                    int num = ADOTKS_WeiXinInfo.AddDataAndUpdateHistory(weixin, prinoVio_WeiXinInfoJ.WeiXinInfo_Id);
                    if (num < 1)
                    {
                        context.Response.Write(LanguageHelper.GetKey("AnswerInfomation_hfxxcgdsjsslrr"));
                        context.Response.End(); //成功后台数据保存失败则输入
                    }
                    else
                        context.Response.Write(Convert.ToInt32(result.errcode));
                }
                else
                {
                    // Reports both the numeric errcode and its enum member name.
                    context.Response.Write("" + LanguageHelper.GetKey("AnswerInfomation_cwbm") + "：" + (int)result.errcode + "，" + LanguageHelper.GetKey("AnswerInfomation_cwms") + "：" + (result.errcode).ToString() + "。" + LanguageHelper.GetKey("AnswerInfomation_xqqzxkfs") + "");
                }
            }
        }

        public bool IsReusable
        {
            get
            {
                // Returning false makes ASP.NET create a new handler instance for each request.
                return false;
            }
        }
    }
}
