/*
 * Builds one user's learning archive. The user named by the "id" request value is read with a
 * single batch of six SQL queries, and the results fill the public string fields the page outputs:
 * name, photo tag, groups, roles, organizations, record tables and a summary line. Optional start
 * and end dates limit the course-schedule and exam-result rows. Without an id, the name field gets
 * a localized message. If the query returns no dataset, it gets a different message.
 */
using System;
using System.Data;
using RM.DataBase;
using GARMEREL.Busines;
using GARMEREL.Busines.IDAO;
using GARMEREL.Busines.DAL;
using System.Text;
using RM.Common.DotNetJson;
using RM.Common.DotNetData;
using RM.Common.DotNetBean;
using RM.Common.DotNetUI;
using RM.Common.DotNetCode;
using System.Data.SqlClient;
using RM.Common.DotNetConfig;
using CalroTra.Dal;
using System.Linq;
using CalroTra.Models;

namespace GARMEREL.Web.Training
{
    public class UserArchives : System.Web.UI.Page
    {
        /// <summary>
        /// These public fields are the page's output values. Each stays empty unless Page_Load
        /// fills it.
        /// </summary>
        public string username = "";
        public string userimg = "";
        public string UserOrganization = "";
        public string UserGroup = "";
        public string UserRoles = "";
        /// <summary>
        /// Accumulates the HTML of two tables: the course schedule first, then the exam results.
        /// </summary>
        public string jilu = "";

        public string id = "";

        public string start = "";
        public string end = "";
        /// <summary>
        /// Summary text built in this order: number of courses, total study minutes, credits
        /// earned, number of exams.
        /// </summary>
        public string huizong = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                StringBuilder htmlStr = new StringBuilder();
                if (Request["id"] == null)
                {
                    username = LanguageHelper.GetKey("Base_WindowsSQLForm_cs");
                }
                else
                {
                    id = Request["id"].ToString();
                    // The id is URL-encoded before it is placed in the photo handler's query
                    // string.
                    userimg = "<img src=\"/Mall/User_Image.ashx?id=" + Server.UrlEncode(id) + "\" width=\"200\" alt=\"" + LanguageHelper.GetKey("User_Photo") + "\" />";
                    string qq = "";
                    string qq1 = "";
                    if (Request["end"] == null || Request["end"] == "")
                    {
                        // Without an end value, the upper bound is the current time to the second.
                        end = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else
                    {
                        // Only the date part of the end value is kept, and it is widened to
                        // 23:59:59 so records from the whole day fall inside the range. An
                        // unparsable value makes Convert.ToDateTime throw.
                        end = Convert.ToDateTime(Request["end"]).ToString("yyyy-MM-dd") + " 23:59:59";
                    }
                    if (Request["start"] != null && Request["start"] != "")
                    {
                        // The date conditions are added only when start is given. The schedule and
                        // exam clauses compare their own date columns against the same start and
                        // end strings.
                        start = Convert.ToDateTime(Request["start"]).ToString("yyyy-MM-dd") + " 00:00:00";
                        qq = " and Schedule_LastDate between '" + start + "' and '" + end + "'";
                        qq1 = "and  Result_CreateDate between '" + start + "' and '" + end + "'";
                    }
                    // The order of the six SELECTs fixes the table indexes read below: 0 user, 1
                    // groups, 2 roles, 3 organizations, 4 schedule, 5 exam results. The localized
                    // column aliases matter, because Compute later refers to the schedule columns
                    // by those same alias texts.
                    htmlStr.Append(@"
select User_Name,user_photo from Base_UserInfo  where user_id =@UserID

select UserGroup_Name from Base_UserGroup where UserGroup_ID in (
select UserGroup_ID from Base_UserInfoUserGroup where user_id =@UserID)

select Roles_Name from Base_Roles where Roles_ID in (
select Roles_ID from Base_UserRole where user_id =@UserID
)

select Organization_Name from Base_Organization where Organization_ID in (
 select Organization_ID from Base_StaffOrganize  where user_id =@UserID
)

select Courseware_CsName as '" + LanguageHelper.GetKey("Plan_learncour") + @"',Schedule_Fen as '" + LanguageHelper.GetKey("Credit_Form_xuefen") + @"',Schedule_Time as '" + LanguageHelper.GetKey("Plan_xueshi") + @"' " +
",CASE WHEN Schedule_Exam = '0' THEN '-' " +
"WHEN Schedule_Exam = '1' THEN '<font color=green>" + LanguageHelper.GetKey("Mylearn-ytg") + @"</font>' ELSE '<font color=red>" + LanguageHelper.GetKey("Mylearn-wtg") + @"</font>' END " +
" as '" + LanguageHelper.GetKey("Mylearn-ks") + "'" +
",Schedule_LastDate as '" + LanguageHelper.GetKey("archive_zhycxxsj") + @"'" +
",'<script>getprogress('+Schedule_Process+')</script>' as '" + LanguageHelper.GetKey("archive_jindu") + @"'" +
" from PRINOVIO_Schedule where user_id = @UserID " + qq + "order by Schedule_LastDate asc " +
@"SELECT [PRINOVIO_ExaminationPaper].[Examination_Name] as '" + LanguageHelper.GetKey("MyExamPlan-sjm") + @"'" +
",[PRINOVIO_ExaminationPaper].[Examination_TypeName] as '" + LanguageHelper.GetKey("MyExamPlan-sjlx") + @"'" +
",[PRINOVIO_Result].[Result_SumScore] as '" + LanguageHelper.GetKey("Report_def") + @"'" +
",[PRINOVIO_Result].[Result_CreateDate] as '" + LanguageHelper.GetKey("MyExamPlan-kssj") + @"'" +
" FROM [PRINOVIO_Result] INNER JOIN [PRINOVIO_ExaminationPaper] ON [PRINOVIO_ExaminationPaper].[Examination_EpId]=[PRINOVIO_Result].[Result_ExamId]" +
" where Result_ResultToMember=@UserID " + qq1 + @"  order by Result_CreateDate asc");
                    // Only the user id travels as a parameter. The date bounds are already
                    // embedded in the SQL text.
                    SqlParam[] param ={ 
                            new SqlParam("@UserID",Request["id"].ToString())
                            };
                    DataSet ds = DataFactory.SqlDataBase().GetDataSetBySQL(htmlStr, param);
                    if (ds != null)
                    {
                        // Any failure here is swallowed, for example an unknown id whose table 0
                        // has no rows. The fields filled before the failure keep their values and
                        // the rest stay empty.
                        try
                        {
                            username = ds.Tables[0].Rows[0][0].ToString();
                            foreach (DataRow ndr in ds.Tables[1].Rows)
                            {
                                // Each name is followed by a comma, so the lists end with one. For
                                // example, groups A and B give "A,B,".
                                UserGroup += ndr[0].ToString() + ",";
                            }
                            foreach (DataRow ndr in ds.Tables[2].Rows)
                            {
                                UserRoles += ndr[0].ToString() + ",";
                            }
                            foreach (DataRow ndr in ds.Tables[3].Rows)
                            {
                                UserOrganization += ndr[0].ToString() + ",";
                            }
                            WinForms forms = new WinForms();
                            // The generated table's default id "table1" is renamed after the
                            // source table, and the helper's built-in empty-table message is
                            // swapped for the localized Nodata text.
                            jilu += forms.DataTableToHTML(ds.Tables[4], "", "PRINOVIO_Schedule", false, "").Replace("table1", "PRINOVIO_Schedule").Replace("未找到任何信息", LanguageHelper.GetKey("Nodata"));
                            huizong = LanguageHelper.GetKey("student_index20") + " <b>" + ds.Tables[4].Rows.Count + "</b> " + LanguageHelper.GetKey("archive_mengkecheng");

                            // Sums the study-time column through its localized alias. With no
                            // schedule rows the sum is DBNull, which becomes 0.
                            object sumMinute = ds.Tables[4].Compute("sum(" + LanguageHelper.GetKey("Plan_xueshi") + ")", "TRUE");
                            int totalMinute = sumMinute == DBNull.Value ? 0 : Convert.ToInt32(sumMinute);
                            // Both branches print the same minute total. They differ only in
                            // whether the Courseware_Minute text sits inside the bold tag. For
                            // example, 90 puts the unit inside the bold, while 45 puts it after.
                            if (totalMinute > 60)
                            {
                                huizong += "，" + LanguageHelper.GetKey("archive_zxxsc") + " <b>" + totalMinute + LanguageHelper.GetKey("Courseware_Minute") + "</b>";
                            }
                            else
                            {
                                huizong += "，" + LanguageHelper.GetKey("archive_zxxsc") + " <b>" + totalMinute + "</b> " + LanguageHelper.GetKey("Courseware_Minute");
                            }
                            // The credit sum is inserted as Compute returns it. With no schedule
                            // rows it is DBNull, which prints as empty text.
                            huizong += "," + LanguageHelper.GetKey("archive_ghdxf") + " <b>" + ds.Tables[4].Compute("sum(" + LanguageHelper.GetKey("Credit_Form_xuefen") + ")", "TRUE") + "</b> " + LanguageHelper.GetKey("ChapterList_fen");
                            jilu += forms.DataTableToHTML(ds.Tables[5], "", "PRINOVIO_Result", false, "").Replace("table1", "PRINOVIO_Result").Replace("未找到任何信息", LanguageHelper.GetKey("Nodata"));
                            // The exam count is the number of result rows in table 5, after the
                            // optional date range is applied.
                            huizong += "," + LanguageHelper.GetKey("archive_gcjks") + " <b>" + ds.Tables[5].Rows.Count + "</b> " + LanguageHelper.GetKey("ChapterIndex_ci");
                        }
                        catch { }
                    }
                    else
                    {
                        username = LanguageHelper.GetKey("archive_selerror");
                    }
                }
            }
        }
    }
}
