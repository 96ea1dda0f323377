/*
 * Returns a fragment for the courseware named by the "Key" request value. The "Code" value selects
 * the fragment: a chapter tree with playable links, the first playable video descriptor, the
 * session user's progress bar, or an about text. Nothing is written when Key or Code is empty or
 * when Code matches none of these. Only the Progress branch reads the session user.
 */
using System.Web;
using System.Web.SessionState;
using System.Data;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetCode;
using RM.Common.DotNetBean;
using System.Collections.Generic;
using System.Linq;
using RM.Common.DotNetConfig;
namespace GARMEREL.Web.Training.Learn
{
    public class Learn_CustomGet : IHttpHandler, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            // Shared by the Chapter and Mvideo branches.
            ADOTKS_CoursewareDetail dal = new ADOTKS_CoursewareDetail();
            RM.Common.DotNetCode.PinyinHelper py = new RM.Common.DotNetCode.PinyinHelper();
            context.Response.ContentType = "text/plain";
            string Key = context.Request["Key"];
            string Code = context.Request["Code"];
            if (Key != null && Key != "" && Code != null && Code != "")
            {
                if (Code == "Chapter")
                {
                    // All detail rows are loaded once; the loop below groups them in memory under
                    // each chapter value taken from column 0 of dt.
                    List<PRINOVIO_CoursewareDetail> list = (List<PRINOVIO_CoursewareDetail>)dal.GetCSDetail(Key);
                    DataTable dt = dal.GetChapters(Key);
                    string result = "<ul class=\"zhangjie\">";
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // A chapter with no matching detail rows renders as its bare name with no
                        // nested list.
                        List<PRINOVIO_CoursewareDetail> list1 = list.Where(p => p.CoursewareDetail_Chapters == dt.Rows[i][0].ToString()).ToList();
                        string water = "";
                        if (list1.Count > 0)
                        {
                            water = "<ul>";
                            foreach (PRINOVIO_CoursewareDetail temp in list1)
                            {
                                if (temp.CoursewareDetail_FileResource.IndexOf("http:") < 0)
                                {
                                    temp.CoursewareDetail_FileResource = "http://" + context.Request.Url.Authority + temp.CoursewareDetail_FileResource;
                                }
                                // Values are JavaScript-encoded first and HTML-attribute-encoded
                                // second. The browser decodes the attribute before parsing the
                                // onclick script, so this order leaves intact string literals.
                                water = water + "<li><a herf=\"#\" " +
                                    "onclick=\"NewstartLearn.VideoTo({f:'" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(temp.CoursewareDetail_FileResource)) + "',c: 0,p:1,b:0,h:3},'" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(temp.CoursewareDetail_CdId)) + "')\">" + HttpUtility.HtmlEncode(temp.CoursewareDetail_Name) + "</a></li>";
                            }
                            water = water + "</ul>";
                        }
                        result = result + "<li>" + HttpUtility.HtmlEncode(dt.Rows[i][0].ToString())  + water + "</li>";
                    }
                    result = result + "</ul>";
                    context.Response.Write(result);
                }
                else if (Code == "Mvideo")
                {
                    List<PRINOVIO_CoursewareDetail> list = (List<PRINOVIO_CoursewareDetail>)dal.GetCSDetail(Key);
                    string fpath = "";
                    string fid = "";
                    if (list != null)
                    {
                        // The loop stops at the first detail row with a non-empty resource. If
                        // there is none, f is '' and the id after "|" is empty.
                        foreach (PRINOVIO_CoursewareDetail temp in list)
                        {
                            if (temp.CoursewareDetail_FileResource != "")
                            {
                                if (temp.CoursewareDetail_FileResource.IndexOf("http:") < 0)
                                {
                                    temp.CoursewareDetail_FileResource = "http://" + context.Request.Url.Authority + temp.CoursewareDetail_FileResource;
                                }
                                fpath = temp.CoursewareDetail_FileResource;
                                fid = temp.CoursewareDetail_CdId;
                                break;
                            }
                        }
                    }
                    // The response is a player descriptor, then "|", then the detail id. The
                    // caller must split on the pipe.
                    context.Response.Write("{ f: '" + fpath + "', c: 0, b: 0, p: 1, e: 0,h:3 }|"+fid);
                   
                }
                else if (Code == "Progress") //加载播放记录信息
                {
                    // If anything below throws, including a missing session user, the catch keeps
                    // these "1"/"1" defaults.
                    string num = "1";
                    string sum = "1";
                    try
                    {
                        ADOTKS_Schedule dals = new ADOTKS_Schedule();
                        string userID = RequestSession.GetSessionUser().UserId.ToString();
                        PRINOVIO_Schedule model = dals.GetByUserID_CSID(userID, Key);
                        if (model != null)
                        {
                            // Schedule_Process is stored as "done,total"; "3,10" gives num "3" and
                            // sum "10". A value without a comma makes Substring throw, so both
                            // values stay "1".
                            num = model.Schedule_Process.Substring(0, model.Schedule_Process.IndexOf(','));
                            sum = model.Schedule_Process.Substring(model.Schedule_Process.IndexOf(',') + 1);
                        }
                        else
                        {
                            // The user has no schedule yet, so progress shows 0 of the
                            // courseware's SumDate. If the courseware is also missing, it stays
                            // "1/1".
                            PRINOVIO_Courseware cs = new ADOTKS_Courseware().GetByKey(Key);
                            if (cs != null)
                            {
                                num = "0";
                                sum = cs.Courseware_SumDate + "";
                            }
                        }
                    }
                    catch
                    {
                    }
                    context.Response.Write("<div class=\"jindu\"><span class=\"jindu_txt\"><span id=\"jindu_num\">" + num + "</span>/<span id=\"jindu_count\">" + sum + "</span></span><span class=\"jindu_tiao\"id=\"jindu_tiao\"></span></div>");
                }
                else if (Code == "About")
                {
                    ADOTKS_Courseware dals = new ADOTKS_Courseware();
                    PRINOVIO_Courseware model = dals.GetByKey(Key);
                    // Labels come from LanguageHelper keys; the courseware fields are
                    // HTML-encoded.
                    context.Response.Write("<div class='About_text'>" + LanguageHelper.GetKey("Learn_kechengname") + "：" + HttpUtility.HtmlEncode(model.Courseware_CsName) + "," + LanguageHelper.GetKey("Learn_jiangshi") + "：" + HttpUtility.HtmlEncode(model.Courseware_CsTeacher) + "<br />" + LanguageHelper.GetKey("Learn_kechenginfo") + "：<p>" + HttpUtility.HtmlEncode(model.Courseware_CsDiscription) + "</p></div>");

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
