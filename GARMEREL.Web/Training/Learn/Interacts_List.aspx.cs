/*
 * Lists course interaction messages as checkbox lines, each top-level message followed by up to 20
 * of its replies. On first load the course dropdown is filled from all courseware. Each bind, run
 * from the pager event or the click handler, builds a SQL filter from the session user's role and
 * the Key query value. It pages rows through ADOTKS_Interacts.GetInteractsWhere and appends markup
 * to Interacts. The selected course id, or "error" when none is chosen, goes to every query, and
 * the first query's total drives the pager.
 */
using GARMEREL.Busines.DAL;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARMEREL.Web.App_Code;
using CalroTra.Dal;
using CalroTra.Models;
using System.Data;

namespace GARMEREL.Web.Training.Learn
{
    public partial class Interacts_List : PageBase
    {
        /// <summary>
        /// HTML built up by bind and getStr; it is only appended to, never cleared.
        /// </summary>
        public string Interacts = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Items are added only on the first load so postbacks don't add them a second
                // time.
                BindCourseware();
            }
            PageControl1.pageHandler += new System.EventHandler(this.PageControl1_pageHandler);
        }

        /// <summary>
        /// 绑定Courseware
        /// </summary>
        public void BindCourseware()
        {
            ADOTKS_Courseware adocs = new ADOTKS_Courseware();
            IList<PRINOVIO_Courseware> lists = adocs.GetAll();
            if (lists != null)
            {
                foreach (PRINOVIO_Courseware model in lists)
                {
                    Courseware_select.Items.Add(new ListItem(model.Courseware_CsName, model.Courseware_CsID));
                }
            }

        }

        /// <summary>
        /// 分页函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            bind();
        }


        //绑定数据
        public void bind()
        {
            string  strWhere = "";
            int totalcount = 0;
            ADOTKS_Interacts adocs = new ADOTKS_Interacts();
            DataTable dt = null;

            // "error" marks that no course is selected; an empty or null dropdown value is treated
            // the same way.
            string csId = "error";
            if (Courseware_select.Value != "error" && Courseware_select.Value != "" && Courseware_select.Value != null)
            {
                csId = Courseware_select.Value;
            }

            // RoleType 2 limits rows to courseware the user teaches. RoleType 4 widens that to
            // courseware taught by anyone in the user's organizations, plus courseware granted in
            // PRINOVIO_UserRightCE with status 0. Other roles, or no session, get no role filter.
            if (RequestSession.GetSessionUser() != null)
            {
                //管理员角色为2的时候
                if (RequestSession.GetSessionUser().RoleType.ToString() == "2")
                {
                    strWhere += " AND Interacts_CsId IN (select Courseware_CsID from PRINOVIO_Courseware where Courseware_CsTeacherId in( '" + RequestSession.GetSessionUser().UserId + "' ))";
                }//部门管理员角色为4的时候
                else if (RequestSession.GetSessionUser().RoleType.ToString() == "4")
                {
                    strWhere += " AND (Interacts_CsId IN (select Courseware_CsID from PRINOVIO_Courseware where Courseware_CsTeacherId in(  select user_id from Base_StaffOrganize where Organization_ID in( select Organization_ID from Base_StaffOrganize where User_ID='" + RequestSession.GetSessionUser().UserId + "' ))) or Interacts_CsId IN( select CEId from PRINOVIO_UserRightCE where  User_ID='" + RequestSession.GetSessionUser().UserId + "' and status=0))";
                }

            }

            // With Key, rows are limited to that courseware and sorted by PlayTime ascending;
            // without it, only rows with no Interacts_ToAnswerId are fetched, newest first.
            if (Request.QueryString["Key"] != null && Request.QueryString["Key"].ToString() != "")
            {
                strWhere += " and Interacts_CsId='" + Request.QueryString["Key"].ToString().Replace("'", "''") + "'";
                dt = adocs.GetInteractsWhere(strWhere, PageControl1.PageSize, PageControl1.PageIndex, "PlayTime", "ASC", ref totalcount, csId);
            }
            else
            {
                strWhere += " and (Interacts_ToAnswerId='' or Interacts_ToAnswerId is null)";
                dt = adocs.GetInteractsWhere(strWhere, PageControl1.PageSize, PageControl1.PageIndex, "Interacts_Datetime", "DESC", ref totalcount, csId);
            }
            if (dt != null && dt.Rows.Count > 0)
            {
                int count = 0;
                // Rows whose Interacts_ToAnswerId is set are skipped here; in the Key branch the
                // page can contain them. Replies are fetched per parent by Interacts_ToItId below.
                DataRow[] drs = dt.Select(" Interacts_ToAnswerId='' or Interacts_ToAnswerId is null ");
                foreach (DataRow dr in drs)
                {
                    string time = "";
                    if (Request.QueryString["Key"] != null && Request.QueryString["Key"].ToString() != "")
                    {
                        // In Key mode the time is the integer PlayTime plus a localized suffix,
                        // such as 75 followed by the suffix. Otherwise "hh" gives a 12-hour clock,
                        // so 14:05 prints as 02:05.
                        time = Convert.ToInt32(dr["PlayTime"]) + LanguageHelper.GetKey("Learn_miao", "");
                    }
                    else
                    {
                        time = Convert.ToDateTime(dr["Interacts_Datetime"]).ToString("yyyy-MM-dd hh:mm:ss");
                    }
                    this.Interacts += "<p class='schart'><input type=\"checkbox\" value=\"" + dr["Interacts_ItId"].ToString() + "\" name=\"checkbox\" />" + HttpUtility.HtmlEncode(dr["Interacts_AnswerName"].ToString()) + "：" + HttpUtility.HtmlEncode(dr["Shares_AnswerContext"].ToString()) + "<span>" + dr["Courseware_CsName"].ToString() + "-" + dr["CoursewareDetail_Name"].ToString() + " " + time + "</span></p>";
                    // Only the first page of 20 replies, newest first, is fetched. Their count
                    // goes into count, so totalcount from the main query is left intact. No role
                    // filter is applied to this query.
                    DataTable dts = adocs.GetInteractsWhere(" and Interacts_ToItId='" + dr["Interacts_ItId"] + "' ", 20, 1, "Interacts_Datetime", "DESC", ref count, csId);
                    if (dts != null && dts.Rows.Count > 0)
                    {
                        this.Interacts += getStr(dts);
                    }
                }
            }
            // The pager counts top-level query rows only, not the replies rendered under them.
            PageControl1.RecordCount = totalcount;
        }

        /// <summary>
        /// Renders reply rows with the tchart class and the addressee name between two localized
        /// texts. It follows the same Key-based time rule as bind, but puts no space before the
        /// time.
        /// </summary>
        public string getStr(DataTable dt)
        {
            string str = "";

            foreach (DataRow dr in dt.Rows)
            {
                string time = "";
                if (Request.QueryString["Key"] != null && Request.QueryString["Key"].ToString() != "")
                {
                    time = Convert.ToInt32(dr["PlayTime"]) + LanguageHelper.GetKey("Learn_miao", "");
                }
                else
                {
                    time = Convert.ToDateTime(dr["Interacts_Datetime"]).ToString("yyyy-MM-dd hh:mm:ss");
                }
                str += "<p class='tchart'><input type=\"checkbox\" value=\"" + dr["Interacts_ItId"].ToString() + "\" name=\"checkbox\" />" + HttpUtility.HtmlEncode(dr["Interacts_AnswerName"].ToString()) + "：<font color='blue'>[" + LanguageHelper.GetKey("Train_dui", "") + HttpUtility.HtmlEncode(dr["Interacts_ToAnswerName"].ToString()) + LanguageHelper.GetKey("Learn_shuo", "") + "]：</font>" + HttpUtility.HtmlEncode(dr["Shares_AnswerContext"].ToString()) + "<span>" + dr["Courseware_CsName"].ToString() + "-" + dr["CoursewareDetail_Name"].ToString() + time + "</span></p>";
            }
            return str;
        }

        /// <summary>
        /// Rebinds using the dropdown's current selection.
        /// </summary>
        protected void Unnamed1_Click(object sender, EventArgs e)
        {
            this.bind();
        }
    }
}
