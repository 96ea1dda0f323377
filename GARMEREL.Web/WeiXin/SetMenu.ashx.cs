/*
 * Administers a WeChat official account menu through the Senparc.Weixin library, choosing the
 * operation by the posted dotype field. GetToken checks an app id and secret by requesting an
 * access token, saves both with the current time into WeiXin/WeiXinConfig.xml and returns the
 * token text; GetMenu, DeleteMenu and CreateMenu take that token back in the posted token field.
 * GetMenu returns the menu as JSON, while DeleteMenu and CreateMenu answer with a serialized
 * StateMsg whose flag is true only when the platform's errmsg is "ok". A missing, empty or unknown
 * dotype produces an empty response.
 */
using Senparc.Weixin.MP.CommonAPIs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Script.Serialization;

namespace GARMEREL.Web.WeiXin
{
    public class SetMenu : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            if (context.Request.Form["dotype"] != null && context.Request.Form["dotype"].ToString() != "")
            {
                if (context.Request.Form["dotype"].ToString() == "GetToken")
                {
                    
                    // Both fields are read with ToString outside the try blocks, so a request
                    // missing either one fails before any token call is made.
                    string AppId = context.Request.Form["appId"].ToString();
                    string AppSecret = context.Request.Form["appSecret"].ToString();
                    try
                    {
                        Senparc.Weixin.MP.Entities.AccessTokenResult token = null;
                        try
                        {
                            // A null token and an ErrorJsonResultException from the platform both
                            // answer -1 and stop the request; any other exception is caught here
                            // and processing goes on to save the settings.
                            token = CommonApi.GetToken(AppId, AppSecret, "client_credential");
                            if (token == null)
                            {
                                context.Response.Write(-1);
                                context.Response.End();
                                return;
                            }
                        }
                        catch (Senparc.Weixin.MP.ErrorJsonResultException)
                        {
                            context.Response.Write(-1);
                            context.Response.End();
                            return;
                        }
                        catch (Exception)
                        {
                        }

                        //修改存储的appid和appsecret
                        Hashtable xmlItem = new Hashtable();
                        // These values go to the /WeixinConfig/AccessToken node, the same node
                        // SpeedyAnswerInfomation reads its AppId and AppSecret from, so a
                        // successful GetToken sets the account used for replies.
                        xmlItem.Add("AppId", AppId);
                        xmlItem.Add("AppSecret", AppSecret);
                        xmlItem.Add("date", DateTime.Now);
                        RM.Common.DotNetData.XMLHelper.UpdateXmlNode(context.Server.MapPath("~/WeiXin/WeiXinConfig.xml"), "/WeixinConfig/AccessToken", xmlItem);

                        context.Response.Write(token.access_token);
                    }
                    catch (Exception)
                    {
                        context.Response.Write(RM.Common.DotNetConfig.LanguageHelper.GetKey("HistoryData_zxgcfscw","") ?? "");
                    }
                }
                else if (context.Request.Form["dotype"].ToString() == "GetMenu")
                {
                    string access_token = context.Request.Form["token"].ToString();
                    Senparc.Weixin.MP.Entities.GetMenuResult list = CommonApi.GetMenu(access_token);
                    JavaScriptSerializer js = new JavaScriptSerializer();
                    context.Response.ContentType = "json";
                    // A null menu is not an error status: the client gets a MsgResult carrying the
                    // HistoryData_meunnull language text.
                    if (list == null)
                    {
                        context.Response.Write(js.Serialize(new MsgResult<string>(RM.Common.DotNetConfig.LanguageHelper.GetKey("HistoryData_meunnull","") ?? "")));
                        return;
                    }
                    context.Response.Write(js.Serialize(list));
                }
                else if (context.Request.Form["dotype"].ToString() == "DeleteMenu")
                {
                    try
                    {
                        string access_token = context.Request.Form["token"].ToString();
                        Senparc.Weixin.MP.Entities.WxJsonResult result = CommonApi.DeleteMenu(access_token);
                        // The platform's errmsg is returned with the flag so the caller can show
                        // its text; any exception, including one from a missing token field, is
                        // reported the same way with flag false and the exception message.
                        StateMsg<bool, string> s = new StateMsg<bool, string>(result.errmsg == "ok", result.errmsg);
                        JavaScriptSerializer js = new JavaScriptSerializer();
                        context.Response.ContentType = "json";
                        context.Response.Write(js.Serialize(s));
                    }
                    catch (Exception ex)
                    {
                        StateMsg<bool, string> s = new StateMsg<bool, string>(false, ex.Message);
                        JavaScriptSerializer js = new JavaScriptSerializer();
                        context.Response.ContentType = "json";
                        context.Response.Write(js.Serialize(s));
                    }
                }
                else if (context.Request.Form["dotype"].ToString() == "CreateMenu")
                {
                    try
                    {
                        string access_token = context.Request.Form["token"].ToString();
                        Senparc.Weixin.MP.GetMenuResultFull result = new Senparc.Weixin.MP.GetMenuResultFull();
                        Senparc.Weixin.MP.MenuFull_ButtonGroup menu = new Senparc.Weixin.MP.MenuFull_ButtonGroup();
                        menu.button = new List<Senparc.Weixin.MP.MenuFull_RootButton>();
                        // Exactly four root buttons are added, indexed 0 to 3, whether or not the
                        // form filled them; their fields come from names such as
                        // menu.button[2].name.
                        for (int i = 0; i < 4; i++)
                        {
                            Senparc.Weixin.MP.MenuFull_RootButton rb = new Senparc.Weixin.MP.MenuFull_RootButton();
                            rb.key = context.Request.Form["menu.button[" + i + "].key"];
                            rb.type = context.Request.Form["menu.button[" + i + "].type"];
                            // The form value "internet" is mapped to the platform type "view";
                            // every other type passes through unchanged.
                            if (rb.type == "internet")
                                rb.type = "view";
                            rb.name = context.Request.Form["menu.button[" + i + "].name"];
                            rb.url = context.Request.Form["menu.button[" + i + "].url"];
                            List<Senparc.Weixin.MP.MenuFull_RootButton> subbtn = new List<Senparc.Weixin.MP.MenuFull_RootButton>();
                            // Up to five sub-buttons per root are read, from names such as
                            // menu.button[1].sub_button[4].url.
                            for (int j = 0; j < 5; j++)
                            {
                                Senparc.Weixin.MP.MenuFull_RootButton subrb = new Senparc.Weixin.MP.MenuFull_RootButton();
                                subrb.key = context.Request.Form["menu.button[" + i + "].sub_button[" + j + "].key"];
                                subrb.type = context.Request.Form["menu.button[" + i + "].sub_button[" + j + "].type"];
                                if (subrb.type == "internet")
                                    subrb.type = "view";
                                subrb.name = context.Request.Form["menu.button[" + i + "].sub_button[" + j + "].name"];
                                subrb.url = context.Request.Form["menu.button[" + i + "].sub_button[" + j + "].url"];
                                // A sub-button is dropped only when its posted name is exactly the
                                // empty string; a name field absent from the form reads as null
                                // and is kept.
                                if (subrb.name != "")
                                {
                                    subbtn.Add(subrb);
                                }
                            }
                            rb.sub_button = subbtn;
                            menu.button.Add(rb);
                        }
                        result.menu = menu;
                        // GetMenuFromJsonResult converts the full-menu form into the button group
                        // that CreateMenu accepts, bridging the posted form shape and the
                        // platform's menu model.
                        Senparc.Weixin.MP.Entities.Menu.ButtonGroup gn = CommonApi.GetMenuFromJsonResult(result).menu;
                        Senparc.Weixin.MP.Entities.WxJsonResult result2 = CommonApi.CreateMenu(access_token, gn);
                        StateMsg<bool, string> s = new StateMsg<bool, string>(result2.errmsg == "ok", result2.errmsg);
                        JavaScriptSerializer js = new JavaScriptSerializer();
                        context.Response.ContentType = "json";
                        context.Response.Write(js.Serialize(s));
                    }
                    catch (Exception ex)
                    {
                        StateMsg<bool, string> s = new StateMsg<bool, string>(false, ex.Message);
                        JavaScriptSerializer js = new JavaScriptSerializer();
                        context.Response.ContentType = "json";
                        context.Response.Write(js.Serialize(s));
                    }
                }//create menu
            }
        }


        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for each request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

    }
}
