/*
 * Returns an HTML fragment of pending-item counts for the logged-in teacher. Without a session
 * user it writes "1". Otherwise it loads one row of counts for the user and writes five linked
 * blocks, each pointing to Remind_List with a type number and status=0. Session access is
 * available because the handler implements IRequiresSessionState.
 */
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

namespace GARMEREL.Web.Training.TeacherOperate
{
    public class Teacher_Remind : IHttpHandler, IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            if (RequestSession.GetSessionUser() == null)
            {
                // "1" is the body a caller gets when there is no session user.
                context.Response.Write("1");
                context.Response.End();
            }
            else
            {
                string userid = RequestSession.GetSessionUser().UserId.ToString();
                ADOTKS_Remind adoremind = new ADOTKS_Remind();
                // Only row 0 is read. Columns count1 to count5 each go with the Remind_List link
                // of the same type number, shown in the order 1, 4, 2, 5, 3.
                DataTable dt = adoremind.GetTeacherCount(userid);
                StringBuilder sbhtml = new StringBuilder();
                // A null table leaves the builder empty.
                if (dt != null)
                {
                    sbhtml.Append("<div class=\"cOne fl fontb ri_font\"> <a href=\"/Training/TeacherOperate/Remind_List.aspx?type=1&&status=0\"> <img src=\"/Template/default/images/rig_01.png\" /><span class=\"aLin\"> " + LanguageHelper.GetKey("Remind_dpgsj", "") + "(" + dt.Rows[0]["count1"] + ")</span></a></div>");
                    sbhtml.Append("<div class=\"cTwo fl fontb ri_font\"><a href=\"/Training/TeacherOperate/Remind_List.aspx?type=4&&status=0\">  <img src=\"/Template/default/images/rig_02.png\" /> " + LanguageHelper.GetKey("Remind_dpgzy", "") + "(" + dt.Rows[0]["count4"] + ")</a></div>");
                    sbhtml.Append("<div class=\"cThree fl fontb ri_font\"><a href=\"/Training/TeacherOperate/Remind_List.aspx?type=2&&status=0\"> <img src=\"/Template/default/images/rig_03.png\" />  " + LanguageHelper.GetKey("Remind_dckpj", "") + "(" + dt.Rows[0]["count2"] + ")</a></div>");
                    sbhtml.Append("<div class=\"cFour fl fontb ri_font\"> <a href=\"/Training/TeacherOperate/Remind_List.aspx?type=5&&status=0\"> <img src=\"/Template/default/images/rig_04.png\" />  " + LanguageHelper.GetKey("Remind_dhfly", "") + "(" + dt.Rows[0]["count5"] + ")</a></div>");
                   
                    sbhtml.Append(" <div class=\"cFive fl fontb ri_font\"> <a href=\"/Training/TeacherOperate/Remind_List.aspx?type=3&&status=0\"><img src=\"/Template/default/images/rig_05.png\" />  " + LanguageHelper.GetKey("Remind_dclhd", "") + "(" + dt.Rows[0]["count3"] + ")</a></div>");
             
                    sbhtml.Append("<div class=\"csive fl\"></div>");
                }
                // The builder is empty only when the table was null, in which case the response
                // body is empty.
                if (sbhtml.ToString() != "")
                {
                    context.Response.Write(sbhtml.ToString());
                }
                context.Response.End();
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
