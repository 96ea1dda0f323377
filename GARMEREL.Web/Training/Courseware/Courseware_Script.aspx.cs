/*
 * Builds the chapter menu and player settings for the courseware named by CoursewareKey in the
 * query string. Every chapter gets a JavaScript variable fvN holding its file resource, fixed
 * player flags and, when it has script rows, pipe-joined script times (k) and titles (n). It also
 * gets a list item whose click passes the chapter id and that variable to OnButton. csKey, CdTitle
 * and getflashvars are the strings the page emits.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using RM.Common.DotNetData;
using GARMEREL.Web.App_Code;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Training.Courseware
{
    public partial class Courseware_Script : PageBase
    {
        public string csKey = "";
        public string CdTitle = "";
        public string getflashvars = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            string CoursewareKey = Request.QueryString["CoursewareKey"];
            // Only an empty string is excluded here; a missing key (null) still passes the test.
            if (CoursewareKey != "")
            {
                this.csKey = CoursewareKey;
                databindCdTitle(CoursewareKey);
            }

        }
        /// <summary>
        /// 视频节目信息
        /// </summary>
        public void databindCdTitle(string CoursewareKey)
        {
            //从章节表中得到当前课程的章节
            IList<PRINOVIO_CoursewareDetail> listModel = (IList<PRINOVIO_CoursewareDetail>)new ADOTKS_CoursewareDetail().GetCSDetail(CoursewareKey);

            ADOTKS_CoursewareScript adoScript = new ADOTKS_CoursewareScript();
            //如果课程章节脚本列表不为空，则显示
            if (listModel != null && listModel.Count > 0)
            {
                // num ties each list item to its fvN variable, both counted from 0 in chapter
                // order.
                int num = 0;
                //通过章节得到课程的脚本
                string n = ""; string strtitle = "";
                foreach (PRINOVIO_CoursewareDetail model in listModel)
                {
                    //得到课程章节的计时标记

                    System.Data.DataTable dtscript = adoScript.GetScript(model.CoursewareDetail_CdId);//得到某章节的脚本
                    // Reset for every chapter so a chapter without script rows carries no k/n from
                    // the one before.
                    strtitle = "";
                    n = ""; string k2 = "";
                    if (DataTableHelper.IsExistRows(dtscript))
                    {
                        for (int i = 0; i < dtscript.Rows.Count; i++)
                        {
                            // An empty Script_Time becomes 0, and encoded titles are appended.
                            // E.g. rows (12,A), (,B), (40,C) give k2 "12|0|40|" and n "A|B|C|".
                            k2 = k2 + (dtscript.Rows[i]["Script_Time"].ToString() == "" ? "0" : dtscript.Rows[i]["Script_Time"].ToString()) + "|";
                            n = n + HttpUtility.JavaScriptStringEncode(dtscript.Rows[i]["Script_title"].ToString()) + "|";
                        }
                        if (k2 != null && k2.Length > 0 && n != null && n.Length > 0)
                        {
                            // The trailing pipe is cut, so the example gives k: '12|0|40',n:
                            // 'A|B|C',.
                            strtitle = "k: '" + k2.Substring(0, k2.Length - 1) + "',n: '" + n.Substring(0, n.Length - 1) + "',";
                        }
                        else
                        {
                            strtitle = "k: '" + k2 + "',n: '" + n + "',";
                        }
                    }
                    // The file resource is JavaScript-string encoded before going into the
                    // variable literal. c: 0 and b: 0 are fixed.
                    this.getflashvars += "var fv" + num.ToString() + "= {f: '" + HttpUtility.JavaScriptStringEncode(model.CoursewareDetail_FileResource) + "',c: 0,p:1," + strtitle + "b: 0};";
                    //p:1为自动使用ｆｕｌｌ模式，2为　半模式，

                    this.CdTitle += "<li><a href=\"#\" onclick=\"OnButton('" + model.CoursewareDetail_CdId + "',fv" + num.ToString() + ")\">" + HttpUtility.HtmlEncode(model.CoursewareDetail_Name) + "</a></li>";
                    num++;
                }
            }
            else
            {
                // No chapters for this courseware.
                this.CdTitle = "<li>" + LanguageHelper.GetKey("Null") + "</li>";
            }
        }
    }
}
