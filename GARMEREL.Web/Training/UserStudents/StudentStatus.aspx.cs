/*
 * Lists students' study activity for a date range: study time, credits, last login, login count,
 * roles and organisations. Rows are written as HTML into str, paged by PageControl1. When "status"
 * is 1, the full result set is also exported to a spreadsheet. Mall_DAL.GetUserInfoByStatus
 * receives SQL condition fragments built here from the session user's role, the selected users and
 * the date range. Roles and organisations are fetched with separate calls for each row. Binding
 * runs on load when "isok" is "ok", or when the pager changes page.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using GARMEREL.Web.App_Code;
using GARMEREL.Web.Finance;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.UserStudents
{
    public partial class StudentStatus :PageBase
    {
        Mall_DAL dal=new Mall_DAL();
        public StringBuilder str = new StringBuilder();
        /// <summary>
        /// start and end hold the formatted range bounds; besides filtering, they are also written
        /// into every detail link.
        /// </summary>
        public string start = "";
        public string end = "";

        /// <summary>
        /// Holds the most recently fetched page, or the full export set after the "status" branch
        /// runs.
        /// </summary>
        DataTable dt = new DataTable();

        protected void Page_Load(object sender, EventArgs e)
        {
            PageControl1.pageHandler += pager_PageChanged;
            // Without "isok=ok" the load builds no rows; rows then appear only once the pager
            // fires its event.
            if (Request["isok"] == "ok")
            {
                DataBindGrid();
            }
           
        }

        protected void pager_PageChanged(object sender, EventArgs e)
        {
            DataBindGrid();
        }

        public void DataBindGrid()
        {
            string id = "";
            if (RequestSession.GetSessionUser()!=null)
            {
               string  roletype = RequestSession.GetSessionUser().RoleType.ToString();
                // For role types "2" and "4", results are limited to users of role type 3 who
                // share at least one organisation with the current user.
                if (roletype=="2"||roletype=="4")
                {
                    id += " and User_RoleType='3' and aa.User_ID in (select User_ID from Base_StaffOrganize where  Organization_ID in(select Organization_ID from Base_StaffOrganize where User_ID ='" + RequestSession.GetSessionUser().UserId + "'))";
  
                }

            }
              
            Finflow_List dataBindHelper = new Finflow_List();
            // The returned value is placed inside "IN (...)", so it must be a comma-separated id
            // list. When it is present, the page size comes from the "PageSize" app setting, or is
            // 1000 when that setting is empty.
            string userid = dataBindHelper.GetALLUserId(Request);
            if (!string.IsNullOrEmpty(userid))
            {
                id += " and aa.User_ID in(" + userid + ")";

                if (string.IsNullOrEmpty(ConfigHelper.GetAppSettings("PageSize")))
                {
                    PageControl1.PageSize = 1000;
                }
                else
                {
                    PageControl1.PageSize = Convert.ToInt32(ConfigHelper.GetAppSettings("PageSize"));
                }


            }
            // "1=1" is an always-true condition, so while no start date is given the three time
            // filters leave the query unrestricted.
            string scheduleTime = "1=1";
            string scheduleLastDate = "1=1";
            string scheduleStudyDate = "1=1";

            // end defaults to today. A supplied date is cut to its day and pinned to 23:59:59,
            // producing text in the form "yyyy-MM-dd 23:59:59".
            if (string.IsNullOrEmpty(Request["StudentStatus_End"]))
            {
                end = DateTime.Now.ToString("yyyy-MM-dd") + " 23:59:59";
            }
            else
            {
                end = Convert.ToDateTime(Request["StudentStatus_End"]).ToString("yyyy-MM-dd") + " 23:59:59";
            }


            // The date filters apply only when a start date is given. An end date on its own does
            // not change the query, though it still appears in the links.
            if (!string.IsNullOrEmpty(Request["StudentStatus_Start"]))
            {
                start = Convert.ToDateTime(Request["StudentStatus_Start"]).ToString("yyyy-MM-dd") + " 00:00:00";
               
                scheduleTime = " SYS_LOGINLOG_TIME between '" + start + "' and '" + end + "'";
                scheduleLastDate =  " Schedule_LastDate between '" + start +"' and '"+ end+"'";
                scheduleStudyDate =  " Credit_date between '" + start + "' and '" + end + "'";

            }

            int countnum = 0;

          // countnum comes back holding the total number of matching rows, which later sizes the
          // pager and the export.
          dt= dal.GetUserInfoByStatus(PageControl1.PageIndex, PageControl1.PageSize, ref countnum, scheduleTime, scheduleLastDate,
                scheduleStudyDate, id);

          if (dt != null)
          {
              foreach (DataRow dr in dt.Rows)
              {
                  // The name, credit and login-count cells link to detail pages carrying the user
                  // key and the range. The login-list link passes the account as Base64 of its
                  // UTF-8 bytes.
                  str.Append("<tr><td><a href=\"/Training/UserArchives.aspx?id=" + dr["KEY"] + "&&start=" + start +
                             "&&end=" + end + "\"target=\"_blank\">");
                  str.Append(dr["User_Name"] + " </a></td>");
                  str.Append("<td>" + dr["ScheduleTime"] + "</td>");
                  str.Append("<td><a href=\"/Training/Credit/Credit_User.aspx?key=" + dr["KEY"] + "&&start=" + start +
                             "&&end=" + end + "\" target=\"_blank\">" + dr["credit"] + "</a></td>");
                  str.Append("<td>" + dr["Logintime"] + "</td>");
                  str.Append("<td><a href=\"/RMBase/SysLog/LoginList.aspx?code=" +
                             Convert.ToBase64String(Encoding.UTF8.GetBytes(dr["User_Account"] + "")) + "&&start=" + start +
                             "&&end=" + end + "\" target=\"_blank\">" + dr["logincount"] + "</a></td>");

                  // Role names are joined with commas. The temp counter detects the last row, so
                  // no trailing comma is added; for example, roles A, B and C give "A,B,C".
                  DataTable table = dal.GetUserInfoRole(dr["KEY"] + "");
                string user_Role = "";

                if (table != null)
                {
                    int temp = 0;
                    foreach (DataRow dataRow in table.Rows)
                    {
                        temp++;
                        if (table.Rows.Count != temp)
                        {
                            user_Role += dataRow["Roles_Name"] + ",";
                        }
                        else
                        {
                            user_Role += dataRow["Roles_Name"];
                        }
                    }
                }

                  str.Append("<td>" + user_Role + "</td>");

                  // Organisation names are joined the same way as the roles above, with no
                  // trailing comma.
                  DataTable table2 = dal.GetUserInfoOrg(dr["KEY"] + "");

                  string user_org = "";

                  if (table2 != null)
                  {
                      int temp = 0;
                      foreach (DataRow dataRow in table2.Rows)
                      {
                          temp++;
                          if (table2.Rows.Count != temp)
                          {
                              user_org += dataRow["Organization_Name"] + ",";
                          }
                          else
                          {
                              user_org += dataRow["Organization_Name"];
                          }
                      }
                  }

                  str.Append("<td>" + user_org + "</td></tr>");
              }
          }
          else
          {
              // A null table produces one "no data" row. An empty but non-null table produces no
              // rows at all.
              str.Append("<tr><td colspan=\"5\"><center>" + LanguageHelper.GetKey("Nodata") + "</center></td></tr>"); 
          }
          PageControl1.RecordCount = Convert.ToInt32(countnum);



          // The export re-queries page 1 with a page size equal to the total count, so every
          // matching row arrives in one page. It then rebuilds the same columns under localized
          // headers.
          if (Request["status"] == "1"){
              dt = dal.GetUserInfoByStatus(1, countnum, ref countnum, scheduleTime, scheduleLastDate,
                scheduleStudyDate, id);

              DataTable dtExl = new DataTable();

              dtExl.Columns.Add(LanguageHelper.GetKey("Teacher_Info_username"), typeof(string));
              dtExl.Columns.Add(LanguageHelper.GetKey("Student_learTime"), typeof(string));
              dtExl.Columns.Add(LanguageHelper.GetKey("Student_Credit"), typeof(string));
              dtExl.Columns.Add(LanguageHelper.GetKey("Student_lastlogindata"), typeof(string));
              dtExl.Columns.Add(LanguageHelper.GetKey("Student_loginNum"), typeof(string));
              dtExl.Columns.Add(LanguageHelper.GetKey("Js"), typeof(string));
              dtExl.Columns.Add(LanguageHelper.GetKey("Role_Form_ssbm"), typeof(string));

              // tempdr is a reusable buffer. Rows.Add(ItemArray) copies its values, so each
              // exported row keeps its own data.
              DataRow tempdr = dtExl.NewRow();

              if (dt != null)
              {
                  foreach (DataRow dr in dt.Rows)
                  {
                      tempdr[LanguageHelper.GetKey("Teacher_Info_username")] = dr["User_Name"];
                      tempdr[LanguageHelper.GetKey("Student_learTime")] = dr["ScheduleTime"];
                      tempdr[LanguageHelper.GetKey("Student_Credit")] = dr["credit"];
                      tempdr[LanguageHelper.GetKey("Student_lastlogindata")] = dr["Logintime"];
                      tempdr[LanguageHelper.GetKey("Student_loginNum")] = dr["logincount"];


                      DataTable table = dal.GetUserInfoRole(dr["KEY"] + "");
                      string user_Role = "";

                      if (table != null)
                      {
                          int temp = 0;
                          foreach (DataRow dataRow in table.Rows)
                          {
                              temp++;
                              if (table.Rows.Count != temp)
                              {
                                  user_Role += dataRow["Roles_Name"] + ",";
                              }
                              else
                              {
                                  user_Role += dataRow["Roles_Name"];
                              }
                          }
                      }

                      tempdr[LanguageHelper.GetKey("Js")] = user_Role;

                      DataTable table2 = dal.GetUserInfoOrg(dr["KEY"] + "");

                      string user_org = "";

                      if (table2 != null)
                      {
                          int temp = 0;
                          foreach (DataRow dataRow in table2.Rows)
                          {
                              temp++;
                              if (table2.Rows.Count != temp)
                              {
                                  user_org += dataRow["Organization_Name"] + ",";
                              }
                              else
                              {
                                  user_org += dataRow["Organization_Name"];
                              }
                          }
                      }
                      tempdr[LanguageHelper.GetKey("Role_Form_ssbm")] = user_org;
                      dtExl.Rows.Add(tempdr.ItemArray);
 

                  }
              }

              // The export runs only after every row, with its roles and organisations, has been
              // added.
              ExcelHelper.ExportExcel(dtExl, "StuExl");
          }
        }

        
}
}
