/*
 * Refreshes the stored WeChat follower table. It reads AppId and AppSecret from
 * WeiXin/WeiXinConfig.xml and obtains an access token through Senparc's CommonApi. It then loads
 * the known openids and fetches each follower's profile, keeping only subscribed users whose
 * lookup succeeded. Existing PRINOVIO_WeiXinUser rows for the kept openids are deleted and the
 * fresh rows are bulk-imported, with 1 or 0 written for the import result. Configuration problems
 * and empty lists end the response with a localized message instead.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using RM.DataBase.DataBase.SqlServer;
using GARMEREL.Busines;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;
using RM.DataBase;
using RM.DataBase.Base.Factory;
using Senparc.Weixin.MP;
using Senparc.Weixin.MP.AdvancedAPIs;
using Senparc.Weixin.MP.CommonAPIs;
using Senparc.Weixin.MP.Entities;
using Senparc.Weixin.MP.Helpers;
using System.Web.UI;
using System.Data;
using CalroTra.Dal;
using CalroTra.Models;
using System.Web;
using System.Web.SessionState;

namespace GARMEREL.Web.WeiXin
{
    /// <summary>
    /// CreateWeiXinUserInfo 的摘要说明
    /// </summary>
    public class CreateWeiXinUserInfo : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            string strAccessTocken = string.Empty;
            context.Response.ContentType = "text/plain";
            //获取AccessToken
            string path = HttpContext.Current.Request.PhysicalApplicationPath + "/WeiXin/WeiXinConfig.xml";
            XmlNode mediaNode = XMLHelper.GetXmlRowData(path, "/WeixinConfig/AccessToken");
            // If the AccessToken node is missing, nothing is written and the response is empty.
            if (mediaNode != null)
            {
                string AppId = mediaNode.Attributes["AppId"] == null ? string.Empty : mediaNode.Attributes["AppId"].Value;
                string AppSecret = mediaNode.Attributes["AppSecret"] == null ? string.Empty : mediaNode.Attributes["AppSecret"].Value;
                // Both attributes are required; if either is missing or empty, the response ends
                // with a localized message.
                if (string.IsNullOrEmpty(AppId) || string.IsNullOrEmpty(AppSecret))
                {
                    context.Response.Write(LanguageHelper.GetKey("AutoInfomation_List_hqappidsbqcscxpz"));
                    context.Response.End();
                }
                else
                {
                    // A failed token request is caught and leaves strAccessTocken empty, and the
                    // profile loop below still runs with that empty value.
                    try
                    {
                        AccessTokenResult result = CommonApi.GetToken(AppId, AppSecret);
                        strAccessTocken = result.access_token;
                    }
                    catch (Exception e1)
                    {
                
                    }

                    //读取用户openid集合
                    List<string> userList = ADOTKS_WeiXinInfo.GetUserOpenIdArray();
                    // A null or empty openid list ends the response with a message, before any
                    // profile call.
                    if (userList == null || userList.Count < 1)
                    {
                        context.Response.Write(LanguageHelper.GetKey("AutoInfomation_List_sjkzmyhyhjhgdxx"));
                        context.Response.End();
                    }
                    else
                    {
                        DataTable dt = new DataTable();
                        dt.TableName = "PRINOVIO_WeiXinUser";
                        dt.Columns.Add("WeiXinUser_Id", typeof(string));
                        dt.Columns.Add("WeiXinUser_Name", typeof(string));
                        dt.Columns.Add("WeiXinUser_Province", typeof(string));
                        dt.Columns.Add("WeiXinUser_City", typeof(string));
                        dt.Columns.Add("WeiXinUser_Gender", typeof(int));
                        dt.Columns.Add("DeleteMark", typeof(int));
                        dt.Columns.Add("WeiXinUser_UserImg", typeof(string));
                        dt.Columns.Add("WeiXinUser_Subscribe_time", typeof(DateTime));
                        dt.Columns.Add("WeiXinUser_Language", typeof(string));
                        dt.Columns.Add("WeiXinUser_Country", typeof(string));
                        // Collects openids that get no row: unsubscribed users and failed lookups.
                        // They are removed from userList after the loop.
                        List<string> opernidlist = new List<string>();
                        //获取每一个用户信息
                        for (int i = 0; i < userList.Count; i++)
                        {
                            UserInfoJson info = null;
                            DataRow dr;
                            try
                            {
                                info = User.Info(strAccessTocken, userList[i]);
                                // A subscribe value of 0 means the user no longer follows; that
                                // openid joins the removal list and no row is built.
                                if (info.subscribe == 0)
                                {
                                    opernidlist.Add(userList[i]);
                                    continue;
                                }
                                dr = dt.NewRow();
                                dr["WeiXinUser_Id"] = info.openid;
                                dr["WeiXinUser_Name"] = info.nickname;
                                dr["WeiXinUser_Province"] = info.province;
                                dr["WeiXinUser_City"] = info.city;
                                dr["WeiXinUser_Gender"] = info.sex;
                                // Every imported row is written with DeleteMark 1.
                                dr["DeleteMark"] = 1;
                                dr["WeiXinUser_UserImg"] = info.headimgurl;
                                // subscribe_time arrives as a number from the API and is converted
                                // to a DateTime by DateTimeHelper.GetDateTimeFromXml.
                                dr["WeiXinUser_Subscribe_time"] = DateTimeHelper.GetDateTimeFromXml(info.subscribe_time);
                                dr["WeiXinUser_Language"] = info.language;
                                dr["WeiXinUser_Country"] = info.country;
                                // Adding the row is the last step in the try, so a failure
                                // anywhere above it leaves no partial row in dt.
                                dt.Rows.Add(dr);
                            }
                            catch (ErrorJsonResultException ex)
                            {
                                // An API error result, or any other exception below, puts the
                                // openid on the removal list, so it is neither deleted nor
                                // re-imported.
                                opernidlist.Add(userList[i]);
                                continue;
                            }
                            catch (Exception ex)
                            {
                                opernidlist.Add(userList[i]);
                            }
                        }

                        if (opernidlist.Count >= 0)
                        {
                            // After this removal, userList holds the openids that received a row
                            // in dt, and these drive the delete below.
                            foreach (string str in opernidlist)
                            {
                                userList.Remove(str);
                            }
                        }
                        // If every lookup was skipped, a message is written and the method returns
                        // before the database is touched.
                        if (userList.Count < 1)
                        {
                            context.Response.Write(LanguageHelper.GetKey("AutoInfomation_List_mycwxhqdsjknszhqxpzbzq"));
                            context.Response.End();
                            return;
                        }
                        IDbHelper pdaIdb = new SqlServerHelper("");
                        // Existing rows for the kept openids are deleted before the import, so
                        // each ends with only its freshly fetched row. Rows of skipped openids are
                        // left as they were.
                        pdaIdb.BatchDeleteData("PRINOVIO_WeiXinUser", "WeiXinUser_Id", userList.ToArray());
                        // The bulk import's boolean result is written to the client as 1 or 0.
                        int result = pdaIdb.SqlBulkCopyImport(dt) == true ? 1 : 0;

                        context.Response.Write(result);
                        context.Response.End();
                    }
                }
            }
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
