/*
 * Renders the exam entry page for a signed-in learner by filling markers in the page's HTML
 * template. <$url $> becomes the template folder path. <$courtype $> becomes one link per depth-3
 * course type found from the learner's info rows, each calling courtype with the type id and 1.
 * <$customexam $> becomes one link per PRINOVIO_CustomExam row with deletemark=1, each calling
 * customexam with the exam id and 2. The result goes through TemplateOver, is written out, and the
 * response ends.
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

namespace GARMEREL.Web.T1
{
    public partial class online_examination : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            Templates temp = new Templates();
            string template = ConfigHelper.GetAppSettings("Template");
            StringBuilder sb = new StringBuilder();
            sb.Append(temp.HtmlCommon(Server.MapPath("/Template/" + template + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm"))));
            sb.Replace("<$url $>", "/Template/" + template);
             // Without a session user nothing is written here and the response is not ended, so
             // normal page rendering goes on.
             if (RequestSession.GetSessionUser() != null)
            {
                DataTable dt = studentinfo(RequestSession.GetSessionUser().UserId.ToString());
                string strCoursewareType = "";
                foreach (DataRow drow in dt.Rows)
                {
                    // The two candidate names per row are hyphen-joined field triples with single
                    // quotes doubled, e.g. A, B and C give 'A-B-C'. Parents must have deletemark=1
                    // and be named after self_c2 or per_job.
                    IList<PRINOVIO_CoursewareType> IType = new ADOTKS_CoursewareType().GetAll(3, "and CoursewareType_CtName in('" + (drow["per_feptletelanleee"] + "-" + drow["per_recordcode"] + "-" + drow["self_c1"]).Replace("'", "''") + "','" +
                   (drow["Per_Receivedcard"] + "-" + drow["self_c4"] + "-" + drow["per_phone1"]).Replace("'", "''") + "') and CoursewareType_ParentId in (select CoursewareType_CtId from PRINOVIO_CoursewareType where deletemark=1 and CoursewareType_CtName in('" + drow["self_c2"].ToString().Replace("'", "''") + "','" + drow["per_job"].ToString().Replace("'", "''") + "')   )");
                    if (IType != null && IType.Count > 0)
                    {
                        foreach (PRINOVIO_CoursewareType type in IType)
                        {
                            // Links from all info rows build up in one string, so a type matched
                            // by two rows appears twice.
                            strCoursewareType += " <a href=\"javascript:courtype('" + type.CoursewareType_CtId + "',1)\">" + type.CoursewareType_CtName + "</a> ";
                        }
                    }
                }
                sb.Replace("<$courtype $>", strCoursewareType);
                string strCustomExams = "";
                // Reads every column of each row with deletemark=1, but only CustomExam_ID and
                // CustomName are used.
                DataSet ds = DataFactory.SqlDataBase().GetDataSetBySQL(new StringBuilder(" select * from PRINOVIO_CustomExam where deletemark=1 "));
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        strCustomExams += " <a href=\"javascript:customexam('" + dr["CustomExam_ID"].ToString() + "',2)\">" + dr["CustomName"].ToString() + "</a> ";
                    }
                }
                sb.Replace("<$customexam $>", strCustomExams);
                Response.Write(temp.TemplateOver(sb.ToString()));
                Response.End();
            }
        }
        public DataTable studentinfo(string stuid)
        {
            DataTable stuinfo = studentInfo.GetStuInfo(stuid);
            return stuinfo;
        }
    }
}
