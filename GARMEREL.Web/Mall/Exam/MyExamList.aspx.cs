/*
 * Renders the logged-in user's exam-plan page from an HTML template. For a session user it adds
 * the plans from GetMyExamPlan as examplanlist and, when that list is not null, builds riglist. If
 * no key parameter is given and the "guanxixuanze" setting exists with Set_IsOpen equal to 0, it
 * starts from all plans and keeps those whose assigned organizations, user groups or roles overlap
 * with the user's. In the other cases it uses GetMyExamPlan with the user's Open value, and a key
 * parameter then narrows riglist to the plan with that id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using RM.Common.DotNetCode;
using System.Collections;
using CalroTra.Dal;
using CalroTra.Models;
using System.Text;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using System.Data;
using GARMEREL.Busines.DAL;


namespace GARMEREL.Web.Mall.Exam
{
    public partial class MyExamList : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Templates html = new Templates();
            ADOTKS_ExamPlan tPlan = new ADOTKS_ExamPlan();
            string t = ConfigHelper.GetAppSettings("Template");
            StringBuilder htmls = new StringBuilder();
            // The template path comes from the last URL segment, so MyExamList.aspx loads
            // /Template/{Template setting}/Backstage/Exam/MyExamList.htm.
            htmls.Append(html.HtmlCommon(Server.MapPath("/Template/" + t + "/Backstage/Exam/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), "/Backstage"));
           
            string userid = "";
            if (RequestSession.GetSessionUser() != null)
            {
                userid = RequestSession.GetSessionUser().UserId.ToString();
                html.Add("userid", userid);
                // Everything below, riglist included, needs this call to return a list; a null
                // result leaves the page with only userid and DistributedUrl.
                IList<PRINOVIO_ExamPlan> InnerTeacher = tPlan.GetMyExamPlan(userid,"");
                if (InnerTeacher != null)
                {
                    html.Add("examplanlist", InnerTeacher);

                    IList<PRINOVIO_ExamPlan> useList = null;
                    ADOTKS_LearnToSet lto = new ADOTKS_LearnToSet();
                    PRINOVIO_LearnToSet lt = lto.GetByKey("guanxixuanze");
                    string open = RequestSession.GetSessionUser().Open.ToString();
                    // All plans are loaded up front; only the relation-based filtering branch
                    // keeps this list, and the other branches replace it.
                    useList = tPlan.GetAll();
                    if (string.IsNullOrEmpty(Request["key"]))
                    {
                        if (lt != null)
                        {
                            if (lt.Set_IsOpen == 0)
                            {
                                // The user's organization, group and role ids are each joined into
                                // a pipe-terminated string, e.g. organizations 3 and 12 give
                                // "3|12|", which is split again below with empty entries dropped.
                                DataTable dts = new RM_UserInfo_Dal().InitStaffOrganize(userid);
                                DataTable dtgroup = new RM_UserInfo_Dal().InitUserInfoUserGroup(userid);
                                DataTable dtroles = new RM_UserInfo_Dal().InitUserRole(userid);

                                string orgType = "";
                                string groupType = "";
                                string rolesType = "";
                                if (dts != null && dts.Rows.Count > 0)
                                {
                                    foreach (DataRow row in dts.Rows)
                                    {
                                        orgType += row["Organization_ID"].ToString() + "|";
                                    }
                                }
                                if (dtgroup != null && dtgroup.Rows.Count > 0)
                                {
                                    foreach (DataRow row in dtgroup.Rows)
                                    {
                                        groupType += row["UserGroup_ID"].ToString() + "|";
                                    }
                                }
                                if (dtroles != null && dtroles.Rows.Count > 0)
                                {
                                    foreach (DataRow row in dtroles.Rows)
                                    {
                                        rolesType += row["Roles_ID"].ToString() + "|";
                                    }
                                }
                                if (useList != null && useList.Count > 0)
                                {
                                    // Looping over a ToList copy lets plans be removed from
                                    // useList without breaking the enumeration.
                                    foreach (PRINOVIO_ExamPlan plan in useList.ToList())
                                    {
                                        // Assignment rows are queried separately for each plan,
                                        // keyed by the plan id as a quoted string.
                                        IList<PRINOVIO_ExamPlanUsers> pus = new ADOTKS_ExamPlanUsers().GetAll("  and ExamPlanUsers_PlanId='" + SqlEscape(plan.ExamPlan_Id) + "'");
                                        if (pus != null && pus.Count > 0)
                                        {
                                            bool loop = false;

                                            string pusOrg = "";
                                            string pusGroup = "";
                                            string pusRole = "";
                                            // Assigned class ids are grouped by the three literal
                                            // class labels into pipe-joined strings; rows with any
                                            // other label are ignored.
                                            foreach (PRINOVIO_ExamPlanUsers pu in pus)
                                            {
                                                if (pu.ExamPlanUsers_UserClass == "所属部门")
                                                {
                                                    pusOrg += pu.ExamPlanUsers_ClassId + "|";
                                                }
                                                else if (pu.ExamPlanUsers_UserClass == "用户工作组")
                                                {
                                                    pusGroup += pu.ExamPlanUsers_ClassId + "|";
                                                }
                                                else if (pu.ExamPlanUsers_UserClass == "所属角色")
                                                {
                                                    pusRole += pu.ExamPlanUsers_ClassId + "|";
                                                }
                                            }
                                            // A plan is kept if any of the user's organization,
                                            // group or role ids is found by a string Contains test
                                            // in the matching plan string. For example, user
                                            // organizations "12|" against plan organizations
                                            // "12|5|" find "12" and keep the plan; no hit in all
                                            // three checks removes it.
                                            foreach (string stro in orgType.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                                            {
                                                if (pusOrg.Contains(stro))
                                                {
                                                    loop = true;
                                                    break;
                                                }
                                            }
                                            foreach (string stroup in groupType.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                                            {
                                                if (pusGroup.Contains(stroup))
                                                {
                                                    loop = true;
                                                    break;
                                                }
                                            }
                                            foreach (string stroup in rolesType.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                                            {
                                                if (pusRole.Contains(stroup))
                                                {
                                                    loop = true;
                                                    break;
                                                }
                                            }

                                            if (!loop)
                                            {
                                                useList.Remove(plan);
                                            }
                                        }
                                        else
                                        {
                                            // A plan with no assignment rows is removed, since
                                            // nothing can match it.
                                            useList.Remove(plan);
                                            continue;
                                        }

                                    }
                                }
                            }
                            else
                            {
                                // When the setting is present but not 0, when it is missing, or
                                // when a key is given, the list comes from GetMyExamPlan with the
                                // user's Open value.
                                useList = tPlan.GetMyExamPlan(userid, open);
                            }
                        }
                        else
                        {
                            useList = tPlan.GetMyExamPlan(userid, open);
                        }
                    }
                    else
                    {
                        useList = tPlan.GetMyExamPlan(userid, open);
                    }
                    IList<PRINOVIO_ExamPlan> InnerTeacherss = useList;
                    // The key filter runs only on a non-empty list and compares ExamPlan_Id by
                    // exact string equality, so an unknown key yields an empty riglist.
                    if (!string.IsNullOrEmpty(Request["key"]))
                    {
                        if (useList != null && useList.Count > 0)
                        {
                            InnerTeacherss = InnerTeacherss.Where(p => p.ExamPlan_Id == Request["key"]).ToList();
                        }
                    }
                    html.Add("riglist", InnerTeacherss);
                    
                }
            }
            string url = ConfigHelper.GetAppSettings("DistributedUrl");
            html.Add("DistributedUrl", url);
            Response.Write(html.TemplateOver(htmls.ToString()));
        }

        private static string SqlEscape(string value)
        {
            // Each single quote becomes two, as SQL string literals require; null is returned
            // unchanged.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
