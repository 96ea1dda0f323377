/*
 * Serves dashboard fragments chosen by the status parameter. Status "1" writes personnel and
 * resource counts for the user and organization. Status "2" writes a credit ranking of
 * organizations. Any other value writes a ranking of users within orgid. When nothing is produced
 * it writes "1". setstr formats each ranking row and uses images in place of the first three rank
 * numbers.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using GARMEREL.Busines;
using System.Data;
using System.Text;
using CalroTra.Dal;
using System.Data.SqlClient;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Training.TeachingMent
{
    public class GetTeaching : IHttpHandler, IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {

            StringBuilder strhtml = new StringBuilder();
            ADOBase_UserInfo adousers = new ADOBase_UserInfo();
            // Read and trimmed for every status, although the status "2" branch never uses it. A
            // request without orgid makes Trim throw.
            string orgid = context.Request["orgid"].Trim();//机构ID
            // Requires a logged-in session user, since the result of GetSessionUser is used
            // directly.
            string userid = RequestSession.GetSessionUser().UserId.ToString();

            string status = context.Request["status"];
            if (status == "1")
            {
                DataTable dt = adousers.GetPersonData(userid, orgid);
                // Only row 0 is read, for the columns stucount, teacount, cscount, excount,
                // tpcount and epcount.
                if (dt != null)
                {
                    strhtml.Append(" <span class=\"ince ince1 fl\"></span>    <div>    " + LanguageHelper.GetKey("Teach_student", "") + "：<a href=\"/Training/TeachingMent/Teaching_Personnel.aspx?url=/Training/UserStudents/UserStudent_Index.aspx\" class=\"a1\">" + dt.Rows[0]["stucount"] + LanguageHelper.GetKey("Teach_pop", "") + "</a>&nbsp;&nbsp;" + LanguageHelper.GetKey("Teach_teacher", "") + "：<a href=\"/Training/TeachingMent/Teaching_Personnel.aspx?url=/Training/UserTeachers/UserTeacher_Index.aspx\"  class=\"a1\">" + dt.Rows[0]["teacount"] + LanguageHelper.GetKey("Teach_pop", "") + "</a></div>");
                    strhtml.Append("     <span class=\"ince ince2 fl\"></span>  <div>" + LanguageHelper.GetKey("Teach_kczy", "") + "：<a href=\"/Training/TeachingMent/Teaching_Resource.aspx?url=/Training/Courseware/Courseware_Manager.aspx\" class=\"a1\">" + dt.Rows[0]["cscount"] + "</a></div><span class=\"ince ince3 fl\"></span>");
                    strhtml.Append("<div> " + LanguageHelper.GetKey("Teach_sjzy", "") + "：<a href=\"/Training/TeachingMent/Teaching_Resource.aspx?url=/Training/TrainingTest/ExaminationPaper_Manager.aspx\" class=\"a1\">" + dt.Rows[0]["excount"] + "</a></div><span class=\"ince ince4 fl\"></span>");
                    strhtml.Append(" <div>   " + LanguageHelper.GetKey("Teach_dqxxrw", "") + "：<a href=\"/Training/TeachingMent/Teaching_Resource.aspx?url=/Training/Plan/Plan_List.aspx\" class=\"a1\">" + dt.Rows[0]["tpcount"] + "</a></div> <span class=\"ince ince5 fl\"></span>");
                    strhtml.Append(" <div>  " + LanguageHelper.GetKey("Teach_ksrw", "") + "：<a href=\"/Training/TeachingMent/Teaching_Resource.aspx?url=/Training/ExamPlan/ExamPlan_List.aspx\" class=\"a1\">" + dt.Rows[0]["epcount"] + "</a></div><div class=\"clear\"></div>");
                }
            }
            else if (status == "2")
            {
                // The row limit is passed as the string "10".
                DataTable dt = new ADOTKS_Credit().GetCredidByOrgTop("10");
                if (dt != null)
                {
                    // Numbering starts at 1, so the first three rows get the rank images in
                    // setstr.
                    int i = 1;
                    strhtml.Append("<tr class=\"fontb\"><td> " + LanguageHelper.GetKey("Class_mc", "") + "  </td> <td>     " + LanguageHelper.GetKey("Name", "") + "  </td>  <td>  " + LanguageHelper.GetKey("DataList_zFen", "") + "  </td>  </tr>");
                    foreach (DataRow row in dt.Rows)
                    {
                        setstr(strhtml, i, row["Organization_Name"] + "", row["Credit"] + "");
                        i++;
                    }
                }
            }
            else
            {
                // Reached for any status other than "1" or "2", including a missing status.
                DataTable dt = new ADOTKS_Credit().GetCredidByUserTop("10", orgid);
                if (dt != null)
                {
                    int i = 1;
                    strhtml.Append("<tr class=\"fontb\"><td> " + LanguageHelper.GetKey("Class_mc", "") + "  </td> <td>     " + LanguageHelper.GetKey("Name", "") + "  </td>  <td>  " + LanguageHelper.GetKey("DataList_zFen", "") + "  </td>  </tr>");
                    foreach (DataRow row in dt.Rows)
                    {
                        setstr(strhtml, i, row["User_Name"] + "", row["Credit"] + "");
                        i++;
                    }

                }
            }
            // "1" is the empty-result signal. A ranking table with zero rows still holds its
            // header row, so in that case the header is written, not "1".
            if (strhtml.ToString() == "")
            {
                context.Response.Write("1");
            }
            else
            {
                context.Response.Write(strhtml.ToString());
            }
            context.Response.End();
        }

        /// <summary>
        /// Ranks 1 to 3 show the wang_01 to wang_03 images. Rank 4 and above print the number, so
        /// index 4 gives a font_rank cell with 4. The name is HTML-encoded before it is inserted.
        /// </summary>
        private static void setstr(StringBuilder strhtml, int index, string name, string credit)
        {
            name = HttpUtility.HtmlEncode(name);
            switch (index)
            {
                case 1:
                    strhtml.Append("   <tr><td> <img src=\"/Template/default/Teacher_Image/wang_01.png\" /> </td> <td>  " + name + " </td> <td>  " + credit + LanguageHelper.GetKey("ChapterList_fen", "") + "</td></tr>");
                    break;
                case 2:
                    strhtml.Append("   <tr><td> <img src=\"/Template/default/Teacher_Image/wang_02.png\" /> </td> <td>  " + name + " </td> <td>  " + credit + LanguageHelper.GetKey("ChapterList_fen", "") + "</td></tr>");
                    break;
                case 3:
                    strhtml.Append("   <tr><td> <img src=\"/Template/default/Teacher_Image/wang_03.png\" /> </td> <td>  " + name + " </td> <td>  " + credit + LanguageHelper.GetKey("ChapterList_fen", "") + "</td></tr>");
                    break;
                default:
                    strhtml.Append("   <tr> <td class=\"font_rank\"> " + index + " </td> <td>  " + name + " </td> <td>  " + credit + LanguageHelper.GetKey("ChapterList_fen", "") + "</td></tr>");
                    break;
            }
        }

        /// <summary>
        /// False makes ASP.NET use a new handler instance for each request.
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
