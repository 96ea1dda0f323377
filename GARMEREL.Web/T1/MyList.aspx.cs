/*
 * Renders the signed-in learner's course list. It loads the page template, then for each info row
 * finds depth-2 course types named from that row whose parent name matches self_c2 or per_job. It
 * replaces the <$Mylist(...) Mylist$> marker with one filled row pattern per course from
 * GetUserCsProcessT1, limited either to those types or to the typeid in the query string. Each row
 * gets a progress script, a learning link chosen by Courseware_Pattern, and an exam link when
 * exams exist. Learner info, types and pager HTML go into template values, and TemplateOver
 * produces the output.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RM.Common.DotNetBean;
using CalroTra.Dal;
using CalroTra.Models;
using GARMEREL.Busines;
using RM.Common.DotNetData;
using T1Dal;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;

namespace GARMEREL.Web.T1
{
    public partial class MyList : System.Web.UI.Page, IRequiresSessionState
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Templates temp = new Templates();
            string template = ConfigHelper.GetAppSettings("Template");
            StringBuilder sb = new StringBuilder();
            sb.Append(temp.HtmlCommon(Server.MapPath("/Template/" + template + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm"))));

            // Anonymous visitors are redirected to the login page.
            if (RequestSession.GetSessionUser() != null)
            {
                ADOTKS_Courseware bllCourseware = new ADOTKS_Courseware();
                ADOTKS_CoursewareType bllct = new ADOTKS_CoursewareType();

                string usercode = RequestSession.GetSessionUser().UserId.ToString();

                DataTable dt = studentinfo(RequestSession.GetSessionUser().UserId.ToString());

                temp.Add("stu", studentinfo(RequestSession.GetSessionUser().UserId.ToString()));
                // This default page size is replaced by the number before the first comma in the
                // marker text.
                string pagesize = "6";
                int page = Request["page"] == null ? 1 : Convert.ToInt32(Request["page"]);
                int total = 0;

                // When typeid is present, it replaces the learner's type list as the course
                // filter.
                string typeid = Request["typeid"];

                foreach (DataRow drow in dt.Rows)
                {
                    IList<PRINOVIO_CoursewareType> IType = bllct.GetAll(2, " and CoursewareType_CtName in('" + (drow["per_feptletelanleee"] + "-" + drow["per_recordcode"] + "-" + drow["self_c1"]).Replace("'", "''") + "','" +
                        (drow["Per_Receivedcard"] + "-" + drow["self_c4"] + "-" + drow["per_phone1"]).Replace("'", "''") + "') and CoursewareType_ParentId in (select CoursewareType_CtId from PRINOVIO_CoursewareType where deletemark=1 and CoursewareType_CtName in('" + drow["self_c2"].ToString().Replace("'", "''") + "','" + drow["per_job"].ToString().Replace("'", "''") + "')   )");

                    temp.Add("type", IType);
                    // The marker is searched on every loop pass. Once the first pass has replaced
                    // it, IndexOf returns -1, so only the first info row fills the list.
                    int startIndex = sb.ToString().IndexOf("<$Mylist");
                    if (startIndex > 0)
                    {
                        string _str = sb.ToString().Substring(startIndex + 9, sb.ToString().IndexOf(") Mylist$>") - startIndex - 9);
                        string _fields = "";
                        string _templates = "";
                        // With no comma, _fields stays empty and no rows are added, but the marker
                        // is still replaced and the pager is still set.
                        if (_str.Split(',').Length > 1)
                        {
                            pagesize = _str.Split(',')[0];
                            _fields = _str.Substring(_str.IndexOf(",") + 1);
                        }

                        string usercstype = "";
                        if (IType != null)
                        {
                            // Builds a quoted, comma-separated id list: ids 5, 7 and 9 give
                            // '5','7','9'. The trailing comma is left off by comparing the running
                            // count with IType.Count.
                            int itemnum = 0;
                            foreach (PRINOVIO_CoursewareType csttype in IType)
                            {
                                itemnum++;
                                if (itemnum == IType.Count)
                                {
                                    usercstype += "'" + csttype.CoursewareType_CtId + "'";
                                }
                                else
                                {
                                    usercstype += "'" + csttype.CoursewareType_CtId + "',";
                                }
                             }


                        }

                        // An empty type list yields " and 1=0", so the query returns no courses
                        // rather than all of them.
                        string strwhere = usercstype == "" ? " and 1=0" : " and Courseware_CtId in (" + usercstype + ")";
                        if (!string.IsNullOrEmpty(typeid))
                        {
                            // The typeid filter replaces the type filter entirely, with single
                            // quotes doubled.
                            strwhere = " and Courseware_CtId='" + typeid.Replace("'", "''") + "'";
                        }

                        // total receives the overall count for the pager; page and pagesize select
                        // which slice comes back.
                        DataTable mylist = bllCourseware.GetUserCsProcessT1(strwhere, usercode, page, Convert.ToInt32(pagesize), out total);
          
                        if (mylist != null && mylist.Rows.Count > 0)
                        {
                            foreach (DataRow Dr in mylist.Rows)
                            {
                                // The exam link appears only when Exacount is above zero.
                                string strqz = Convert.ToInt32(Dr["Exacount"]) <= 0 ? "" : " | <a href='javascript:void(0);' onclick=\"getExamList('" + Dr["Courseware_CsID"] + "')\">" + LanguageHelper.GetKey("Mylearn-ks") + "</a>";//考试
                                string ks = strqz;
                                // Names longer than 15 characters are cut to their first 15 in the
                                // DataRow itself before the pattern is filled.
                                if (Dr["Courseware_CsName"].ToString().Length > 15) Dr["Courseware_CsName"] = Dr["Courseware_CsName"].ToString().Substring(0, 15);
                                string process = "";
                                // With no saved Schedule_Process, the script is
                                // getprogress(0,<Courseware_SumDate>). Otherwise Schedule_Process
                                // is passed alone, so a value of 40 gives getprogress(40).
                                if (Dr["Schedule_Process"].ToString() == "")
                                {
                                    process = "getprogress(0," + Dr["Courseware_SumDate"] + ")";
                                }
                                else
                                {
                                    process = "getprogress(" + Dr["Schedule_Process"] + ")"; 
                                }
                                string str_exa = "";
                                // The pattern text picks the learning page: 三屏分模式 goes to
                                // Learn_Fen, 文档模式 to Learn_FenWen, 三分屏模式 to LearnContent and 大屏模式
                                // to LearnPC. Any other value goes to Learn_Custom, with the
                                // pattern text itself as the link label.
                                if (Dr["Courseware_Pattern"] + "" == "三屏分模式")
                                {
                                    str_exa = " <a href='/Training/Learn/Learn_Fen.aspx?key=" + Dr["Courseware_CsID"] + "' target=\"_blank\">" + LanguageHelper.GetKey("Mall_Info_PeiXunChangLook") + "</a>";//去培训场
                                }
                                else if (Dr["Courseware_Pattern"] + "" == "文档模式")
                                {
                                    str_exa = " <a href='/Training/Learn/Learn_FenWen.aspx?key=" + Dr["Courseware_CsID"] + "'   target=\"_blank\">" + LanguageHelper.GetKey("Mall_Info_PeiXunChangLook") + "</a>";//去培训场
                                }
                                else if (Dr["Courseware_Pattern"] + "" == "三分屏模式")
                                {
                                    str_exa = str_exa + " <a href='/Training/Learn/LearnContent.aspx?key=" + Dr["Courseware_CsID"] + "'  target=\"_blank\">" + LanguageHelper.GetKey("Mall_Info_PeiXunChangLook") + "</a>";//去培训场
                                }
                                else if (Dr["Courseware_Pattern"] + "" == "大屏模式")
                                {
                                    str_exa = str_exa + " <a href='/Training/Learn/LearnPC.aspx?key=" + Dr["Courseware_CsID"] + "'  target=\"_blank\">" + LanguageHelper.GetKey("Mall_Info_PeiXunChangLook") + "</a> ";//去培训场
                                }
                                else
                                {
                                    str_exa = str_exa + " <a href='/Training/Learn/Learn_Custom.aspx?key=" + Dr["Courseware_CsID"] + "'  target=\"_blank\">" + Dr["Courseware_Pattern"] + "</a> ";
                                }

                                if (_fields != "")
                                {
                                    // [SCRIPT] wraps the progress call in a script tag, so it runs
                                    // where the row is placed; the other placeholders take raw row
                                    // values.
                                    _templates += _fields.Replace("[ID]", Dr["Courseware_CsID"] + "")
                                    .Replace("[SCRIPT]", "<script>" + process + "</script>")
                                    .Replace("[NAME]", Dr["Courseware_CsName"] + "")
                                    .Replace("[XUEXI]", str_exa)
                                    .Replace("[USERID]", usercode)
                                    .Replace("[WBKC]", Dr["Courseware_OutSide"] + "")
                                    .Replace("[Kaoshi]",ks)
                                    .Replace("[Count]", Dr["Courseware_CsTeachingCount"] + "")
                                    ;
                                }
                            }
                            // The marker is replaced once after all rows, and the pager markup
                            // goes into the "Page" value.
                            sb.Replace("<$Mylist(" + _str + ") Mylist$>", _templates);
                            PageDown pagedown = new PageDown();
                            temp.Add("Page", pagedown.getfanye(Convert.ToInt32(pagesize), total));
                        }
                        else
                        {
                            // With no courses, the marker becomes a no-data image and "Page" is
                            // set to an empty string.
                            sb.Replace("<$Mylist(" + _str + ") Mylist$>", "<img src='/Template/default/images/nodata.gif' />");
                            temp.Add("Page", ("")); 
                
                        }
                    }
                }
            }
            else
            {
                Response.Redirect("/Mall/Slogin.aspx");
            }

            string html = temp.TemplateOver(sb.ToString());
            Response.Write(html);
            Response.End();
            
        }
        public DataTable studentinfo(string stuid)
        {
            DataTable stuinfo = studentInfo.GetStuInfo(stuid);
            return stuinfo;
        }
    }
}
