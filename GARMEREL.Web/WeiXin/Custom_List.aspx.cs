/*
 * Shows a paged list of received Weixin messages as an HTML table in pageHtml, and fetches an
 * access token into token for the page. On every load SetToken reads AppId and AppSecret from
 * WeiXinConfig.xml and asks Senparc's CommonApi for a token. pageHandler events then rebuild the
 * table for the current page. Each row is rendered from one of two templates depending on whether
 * the message is under 24 hours old, and the message body is turned into HTML according to its
 * type.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;

using RM.Common.DotNetUI;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using GARMEREL.Busines.DAL;
using System.Collections.Generic;
using RM.Common.DotNetConfig;
using CalroTra.Models;
using CalroTra.Dal;
using Senparc.Weixin.MP.Entities;
namespace GARMEREL.Web.WeiXin
{
    public class Custom_List : GARMEREL.Web.App_Code.PageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected GARMEREL.Web.UserControl.PageControl PageControl1;

        public StringBuilder pageHtml = new StringBuilder();
        /// <summary>
        /// Stays empty if the AccessToken node is missing, if either credential is empty, or if
        /// GetToken throws.
        /// </summary>
        public string token = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            this.SetToken();
            PageControl1.pageHandler += PageControl1_pageHandler;
        }
        /// <summary>
        /// 设置Token
        /// </summary>
        private void SetToken()
        {
            XmlNode xmlNode = XMLHelper.GetXmlRowData(Server.MapPath("~/WeiXin/WeiXinConfig.xml"), "/WeixinConfig/AccessToken");
            if (xmlNode != null)
            {
                String appId = xmlNode.Attributes["AppId"] == null ? string.Empty : xmlNode.Attributes["AppId"].Value;
                String appSecret = xmlNode.Attributes["AppSecret"] == null ? string.Empty : xmlNode.Attributes["AppSecret"].Value;
                if (string.IsNullOrEmpty(appId) || string.IsNullOrEmpty(appSecret)) return;
                try
                {
                    AccessTokenResult accessToken = Senparc.Weixin.MP.CommonAPIs.CommonApi.GetToken(appId, appSecret);
                    token = accessToken.access_token;
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// 分页数据绑定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();
        }
        /// <summary>
        /// 生成Table
        /// </summary>
        private void DataBindGrid()
        {
            int total = 0;
            // GetInfoList fills total with the record count across all pages; it reaches the pager
            // only when rows came back.
            IList infoList = ADOTKS_WeiXinInfo.GetInfoList(PageControl1.PageIndex, PageControl1.PageSize, ref total);
            if (infoList != null && infoList.Count > 0)
            {
                pageHtml.Append(" <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"grid\"><thead><tr><td>" + LanguageHelper.GetKey("HistoryData_yhbs") + "</td><td>" + LanguageHelper.GetKey("Custom_List_xiaox") + "</td><td>" + LanguageHelper.GetKey("ExamStatisticsList_datetime") + "</td><td>" + LanguageHelper.GetKey("HistoryData_sfyhf") + "</td><td>" + LanguageHelper.GetKey("HistoryData_sfkyhf") + "</td><td>" + LanguageHelper.GetKey("CorrectExam_xgcz") + "</td></tr></thead><tbody>");
                foreach (PRINOVIO_WeiXinInfo info in infoList)
                {
                    TimeSpan timespan = DateTime.Now - info.WeiXinInfo_Date;
                    // Messages under 24 hours old use the first template. Older ones use the
                    // second, which adds a row title, a highlighted F in the fifth column and
                    // HistoryData_ckjl text on both links; a message from 30 hours ago takes that
                    // branch.
                    if (timespan.TotalHours < 24)
                    {
                        string html = "<tr><td>{0}</td><td>{1}</td><td>{2}</td><td  class='isAnswerState'>{4}</td><td>" + LanguageHelper.GetKey("S") + "</td><td><a href='javascript:;' data='{5}' class='getHistory'>" + LanguageHelper.GetKey("S") + "</a>&nbsp;|&nbsp;<a href='javascript:;' class='toAnswer' data='{3}'>" + LanguageHelper.GetKey("Custom_List_huifu") + "</a></td></tr>";
                        // Placeholders: {0} sender name (the user id when there is no user
                        // record), {1} body HTML, {2} date, {3} message id on the reply link, {4}
                        // answered state, {5} user id on the history link. A nonzero
                        // WeiXinInfo_IsAnswer shows S, and zero shows a highlighted F.
                        pageHtml.AppendFormat(html, System.Web.HttpUtility.HtmlEncode(info.PRINOVIO_WeiXinUser == null ? info.WeiXinInfo_UserId : info.PRINOVIO_WeiXinUser.WeiXinUser_Name), ContextConvertHtml(info.WeiXinInfo_Context, info.WeiXinInfo_Type), info.WeiXinInfo_Date, info.WeiXinInfo_Id, info.WeiXinInfo_IsAnswer != 0 ? "" + LanguageHelper.GetKey("S") + "" : "<span style='color:#04b700;font-weight:bold;'>" + LanguageHelper.GetKey("F") + "</span>", info.WeiXinInfo_UserId);

                    }
                    else
                    {
                        string html = "<tr title='" + LanguageHelper.GetKey("S") + LanguageHelper.GetKey("HistoryData_cxfs") + "'><td>{0}</td><td>{1}</td><td>{2}</td><td  class='isAnswerState'>{4}</td><td><span style='color:#04b600;font-weight:bold;'>" + LanguageHelper.GetKey("F") + "</span></td><td><a href='javascript:;' data='{5}' class='getHistory'>" + LanguageHelper.GetKey("HistoryData_ckjl") + "</a>&nbsp;|&nbsp;<a href='javascript:;' class='toAnswer' data='{3}'>" + LanguageHelper.GetKey("HistoryData_ckjl") + "</a></td></tr>";
                        pageHtml.AppendFormat(html, System.Web.HttpUtility.HtmlEncode(info.PRINOVIO_WeiXinUser == null ? info.WeiXinInfo_UserId : info.PRINOVIO_WeiXinUser.WeiXinUser_Name), ContextConvertHtml(info.WeiXinInfo_Context, info.WeiXinInfo_Type), info.WeiXinInfo_Date, info.WeiXinInfo_Id, info.WeiXinInfo_IsAnswer != 0 ? "" + LanguageHelper.GetKey("S") + "" : "" + LanguageHelper.GetKey("F") + "", info.WeiXinInfo_UserId);
                    }
                }
                pageHtml.Append("</tbody></table>");
            }
            else
            {
                // With no rows, a single-cell table with the Null text is written and the record
                // count is reset to 0.
                pageHtml.Append("<table id=\"table1\" class=\"grid\"><tr><td colspan='4' style='color:red;text-align:center'>"+LanguageHelper.GetKey("Null")+"</td></tr></table>");
                PageControl1.RecordCount = 0;
                return;
            }

            PageControl1.RecordCount = Convert.ToInt32(total);
        }
        /// <summary>
        /// Type 1 builds a link whose text comes from HistoryData_yyxxzbtgsj, and the encoded
        /// content appears only if that text has a {0} placeholder. Type 2 keeps only http or https
        /// addresses and replaces anything else with "#". Other types show encoded text cut before
        /// encoding, so an entity such as &amp;amp; is never split. For example, a 60-character
        /// message shows its first 50 characters plus "...".
        /// </summary>
        private string ContextConvertHtml(string context, int type)
        {
            switch (type)
            { 
                case 1:
                    return string.Format("<a href='javascript:;'>"+LanguageHelper.GetKey("HistoryData_yyxxzbtgsj")+"</a>", System.Web.HttpUtility.HtmlEncode(context));
                case 2:
                    string url = (context ?? "").Trim();
                    if (!url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) url = "#";
                    return string.Format("<a href='{0}' target='_blank'>"+LanguageHelper.GetKey("HistoryData_tpxx")+"</a>", System.Web.HttpUtility.HtmlAttributeEncode(url));
                default:
                    return System.Web.HttpUtility.HtmlEncode((context ?? "").Length > 50 ? context.Substring(0, 50) + "..." : context);
            }
            
        }
    }
}
