/*
 * Serves three lookups on custom groups, chosen by "action". "getcgname" returns an HTML list of
 * up to 10 groups whose name contains the typed text and whose Remark1 has a fixed value.
 * "getcours" returns JSON for up to 1000 courseware items linked to a group through
 * PRINOVIO_CustomDetail, and "getcginfo" returns JSON with one group's fields. Empty results write
 * -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using CalroTra.Dal;
using RM.Common.DotNetData;
using CalroTra.Models;
using System.Collections;
using RM.Common.DotNetConfig;
namespace GARMEREL.Web.Training.CustomGroup
{
    /// <summary>
    /// 自定义分组
    /// </summary>
    public class GetCustomGroup : IHttpHandler
    {
        /// <summary>
        /// 自定义分组管理接口
        /// </summary>
        private readonly ADOTKS_CustomGroup adoPrinovioType = new ADOTKS_CustomGroup();
        /// <summary>
        /// 课件管理接口
        /// </summary>
        private readonly ADOTKS_Courseware adocour = new ADOTKS_Courseware();
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            if (context.Request["action"] != null)
            {
                if (context.Request["action"] == "getcgname")
                {
                    string key = "";
                    // A missing or blank cgname leaves key empty, so the pattern '%%' matches
                    // every name and the result is up to 10 groups with that Remark1.
                    if (context.Request["cgname"] != null&& context.Request["cgname"].ToString().Trim()!="")
                    {
                        key = HttpUtility.UrlDecode(context.Request["cgname"]);
                    }
                    // Single quotes are doubled before the text goes inside the SQL literal; for
                    // it's, the pattern becomes '%it''s%'.
                    string sqlwhere = " and CGName like '%" + key.Replace("'", "''") + "%' and Remark1='职位' ";
                    IList<PRINOVIO_CustomGroup> li = adoPrinovioType.GetAll(10, sqlwhere);
                    if (li != null && li.Count > 0)
                    {
                        StringBuilder strhtml = new StringBuilder();
                        strhtml.Append("<ul>");
                        foreach (PRINOVIO_CustomGroup cgro in li)
                        {
                            // Each item carries the group id in its data attribute, the
                            // HTML-encoded name, and Remark1 in a span. The fourth format argument
                            // is always empty, so choiseExam receives '' as its third argument.
                            strhtml.AppendFormat("<li><a href=\"javascript:void(0)\" class=\"promptLink\" onclick=\"choiseExam(this,arguments[0],'{3}')\"  data=\"{0}\">{1}<span>{2}</span></a></li>", cgro.CGID, HttpUtility.HtmlEncode(cgro.CGName), cgro.Remark1, "");
                        }
                        strhtml.Append("</ul>");
                        context.Response.Write(strhtml.ToString());
                    }
                    else
                    {
                        context.Response.Write(-1);
                    }
                }
                else if (context.Request["action"] == "getcours")
                {
                    string gid = context.Request["gid"].ToString();
                    // The gid is quote-doubled as well; the subquery selects courseware whose
                    // Courseware_CsID is mapped to that group in PRINOVIO_CustomDetail.
                    string sqlwhere = " and Courseware_CsID in (select csid from PRINOVIO_CustomDetail where cgid='" + gid.Replace("'", "''") + "')";
                    IList<PRINOVIO_Courseware> li = adocour.GetAllNewId(1000, sqlwhere);
                    if (li != null && li.Count > 0)
                    {
                        System.Web.Script.Serialization.JavaScriptSerializer jsSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                        context.Response.Write(jsSerializer.Serialize(li));
                    }
                    else
                    {
                        context.Response.Write(-1);
                    }

                }
                else if (context.Request["action"] == "getcginfo")
                {
                    string gid = context.Request["gid"].ToString();
                    PRINOVIO_CustomGroup cg = adoPrinovioType.GetByKey(gid);
                    if (cg != null)
                    {
                        System.Web.Script.Serialization.JavaScriptSerializer jsSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                        // Every string field is replaced by an empty string when it is null, so
                        // the JSON never holds null for them; sort is written as stored.
                        var cginfo = new
                        {
                            name = cg.CGName == null ? "" : cg.CGName,
                            FCGID = cg.CGFID == null ? "" : cg.CGFID,
                            img = cg.CGImg == null ? "" : cg.CGImg,
                            descr = cg.CGDescr == null ? "" : cg.CGDescr,
                            remark = cg.Remark1 == null ? "" : cg.Remark1,
                            sort = cg.CustomGroup_Sort,
                            org = cg.CustomGroup_Organize == null ? "" : cg.CustomGroup_Organize,
                            file = cg.CustomGroup_FileResource == null ? "" : cg.CustomGroup_FileResource
                        };
                        context.Response.Write(jsSerializer.Serialize(cginfo));
                    }
                    else
                    {
                        // Writes the string "-1" where the other branches write the integer -1;
                        // both give the same body text.
                        context.Response.Write("-1");
                    }
                }
            }
            // Ends the response on every path, including a missing action, which leaves the body
            // empty.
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
