/*
 * Lists finance account records for a set of users picked by request filters. Page_Load wires the
 * pager and binds only when isok=ok, and paging re-binds through the same method. DataBindGrid
 * asks GetALLUserId for a quoted list of matching user IDs and adds account-name and date filters.
 * It then hands the condition to WinForms.GetListHTML, which fills wintable with HTML and reports
 * the total row count for the pager. String inputs are quote-doubled with SqlEscape before being
 * placed in SQL text.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using GARMEREL.Busines.DAL;

using RM.DataBase.DataBase;
using RM.DataBase.DataBase.SqlServer;
using System.Collections.Generic;
using CalroTra.Models;
namespace GARMEREL.Web.Finance
{
    public partial class Finflow_List : GARMEREL.Web.App_Code.PageBase
    {
        /// <summary>
        /// Passed as the list name to GetListHTML.
        /// </summary>
        public string windowsname = "FinUser_Accout";
        /// <summary>
        /// Holds the HTML built by DataBindGrid; it stays empty when isok is not ok, so a plain
        /// visit lists nothing.
        /// </summary>
        public string wintable = "";
        /// <summary>
        /// Raw time value from the query string, kept after binding.
        /// </summary>
        public string time = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // The handler is attached on every request, postbacks included, so each page change
            // re-binds the grid.
            PageControl1.pageHandler += new EventHandler(pager_PageChanged);
            if (Request["isok"] == "ok")
            {
                DataBindGrid();
            }
        }



        /// <summary>
        /// 分页代码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void pager_PageChanged(object sender, EventArgs e)
        {
            DataBindGrid();
        }

        private void DataBindGrid()
        {
            string Condition = "";
            string Employee = this.GetALLUserId(Request);
            if (!string.IsNullOrEmpty(Employee))
            {
                // Employee is a list like 'U1','U2', or '' when the filters matched nobody, which
                // then yields no rows; when no user filter applies it is empty and no Member_ID
                // restriction is added.
                Condition += " and Member_ID in (" + Employee + ")";

                // The page size is set only on this branch, so without a user filter the pager
                // keeps its own size. A missing PageSize setting falls back to 1000, and a
                // non-numeric one makes Convert.ToInt32 throw.
                if (string.IsNullOrEmpty(RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("PageSize")))
                {
                    this.PageControl1.PageSize = 1000;
                }
                else
                {
                    this.PageControl1.PageSize = Convert.ToInt32(RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("PageSize"));
                }
            }

            if (!string.IsNullOrEmpty(Request["Finance_Account_UserName"]))
            {
                Condition += " and UserName ='" + SqlEscape(Request["Finance_Account_UserName"]) + "'";
            }
            if (!string.IsNullOrEmpty(Request["Finance_Account_Date"]))
            {
                // The date is parsed and re-rendered as a short date string in the server's
                // culture; unparsable input makes Convert.ToDateTime throw FormatException.
                Condition += " and Account_Date ='" + Convert.ToDateTime(Request["Finance_Account_Date"]).ToShortDateString() + "'";
            }

            //首页时间的选择
            time = Request.QueryString["time"];
            // time acts as a start date: records dated from it up to today's short date match.
            if (time != null && time!="")
            {
                Condition += " and Account_Date between '" + SqlEscape(time) + "' and '" + DateTime.Now.ToShortDateString() + "' ";
            }          
         
            
            
            int RecordCount = 0;
            string x_table = "";
            string viewHtml = "";
            WinForms wins = new WinForms();
            // RecordCount comes back as the total number of matching rows and is handed to the
            // pager to size its page list.
            wintable = wins.GetListHTML(windowsname, Condition, this.PageControl1.PageIndex, this.PageControl1.PageSize, out x_table, out viewHtml, out RecordCount, false);

            this.PageControl1.RecordCount = Convert.ToInt32(RecordCount);

        }


        /// <summary>
        /// 获得符合条件的全部用户ID
        /// </summary>
        /// <param name="Request"></param>
        /// <returns></returns>
        public string GetALLUserId(HttpRequest Request)
        {
            // Builds a Base_UserInfo query from the user filters and returns the matching User_IDs
            // as a quoted, comma-separated list. It returns an empty string when the query string
            // has no entries or no filter applies. It returns '' when filters applied but matched
            // nobody, so the result can always be dropped into an IN (...) clause.
            System.Text.StringBuilder Condition = new System.Text.StringBuilder();
            System.Text.StringBuilder strSql1 = new System.Text.StringBuilder();
            strSql1.Append("select User_ID from Base_UserInfo where deletemark=1 ");
            string ORGSql = "";
            string ALLZDYSql = "";
            // Filtering needs a non-empty query string; the Request[...] lookups below also read
            // form and cookie values, but are reached only on this branch.
            if (Request.QueryString.Count > 0)
            {

                if (!string.IsNullOrEmpty(Request["User_Code"]))
                {
                    // Each text filter is a contains-match, e.g. User_Name=li adds User_Name like
                    // '%li%'.
                    Condition.Append(" and User_Code like '%" + SqlEscape(Request["User_Code"]) + "%'");
                }
                if (!string.IsNullOrEmpty(Request["User_Name"]))
                {
                    Condition.Append(" and User_Name like '%" + SqlEscape(Request["User_Name"]) + "%'");
                }
                if (!string.IsNullOrEmpty(Request["User_Sex"]))
                {
                    Condition.Append(" and User_Sex like '%" + SqlEscape(Request["User_Sex"]) + "%'");
                }

                if (!string.IsNullOrEmpty(Request["User_Account"]))
                {
                    Condition.Append(" and User_Account like '%" + SqlEscape(Request["User_Account"]) + "%'");
                }
                if (!string.IsNullOrEmpty(Request["Email"]))
                {
                    Condition.Append(" and Email like '%" + SqlEscape(Request["Email"]) + "%'");
                }
                if (!string.IsNullOrEmpty(Request["Title"]))
                {
                    Condition.Append(" and Title like '%" + SqlEscape(Request["Title"]) + "%'");
                }
                if (!string.IsNullOrEmpty(Request["Phone"]))
                {
                    Condition.Append(" and Phone like '%" + SqlEscape(Request["Phone"]) + "%'");
                }
                if (Request["txtProvince"] != null)
                {
                    // The province, city and area dropdowns send placeholder text when nothing is
                    // chosen; that text is skipped so it is never matched as a value.
                    if (Request["txtProvince"] != "选项省")
                    {
                        Condition.Append(" and txtProvince like '%" + SqlEscape(Request["txtProvince"]) + "%'");//省份
                    }
                }
                if (Request["txtCity"] != null)
                {
                    if (Request["txtCity"] != "选项市")
                    {
                        Condition.Append(" and txtCity like '%" + SqlEscape(Request["txtCity"]) + "%'");//市
                    }

                }
                if (Request["txtArea"] != null)
                {
                    if (Request["txtArea"] != "选项区")
                    {
                        Condition.Append(" and txtArea like '%" + SqlEscape(Request["txtArea"]) + "%'");//区
                    }
                }


                //自定义查询条件
                bool flag = false;
                for (int j = 0; j < Request.QueryString.Count; j++)
                {
                    if (Request.QueryString.Keys[j] != null && Request.QueryString.Keys[j].ToString() != "")
                    {
                        // Keys prefixed z_ are custom properties: z_abc with value x adds
                        // Property_Control_ID='abc' and PropertyInstance_Value like '%x%'. Empty
                        // values and values containing the localized please-select text are
                        // ignored.
                        if (Request.QueryString.Keys[j].StartsWith("z_"))//自定义查询入口z_
                        {
                            if (!string.IsNullOrEmpty(Request.QueryString[j].ToString()) && !Request.QueryString[j].ToString().Contains(RM.Common.DotNetConfig.LanguageHelper.GetKey("plaese_sel", "")))
                            {

                                flag = true;
                                ALLZDYSql += " and Property_Control_ID='" + SqlEscape(Request.QueryString.Keys[j].Substring(2)) + "' and PropertyInstance_Value like '%" + SqlEscape(Request.QueryString[j].ToString()) + "%'";
                            }
                        }
                    }
                }

                //组装自定义查询
                if (flag)
                {
                    // All custom pairs are ANDed inside this one subquery, which only looks at
                    // property controls registered in Member_Register with DeleteMark=1 and
                    // Mr_System=0.
                    Condition.Append(" and User_ID in(select PropertyInstance_Key from Base_AppendPropertyInstance where Property_Control_ID in(Select Mr_Code FROM Member_Register where DeleteMark=1 and Mr_System=0) " + ALLZDYSql + ")");
                }

                if (Request["checkbox_value"] != null)//组织
                {
                    string checkbox_value = Request["checkbox_value"];
                    string AllOrg = "";
                    string AllRole = "";
                    string AllUserGroup = "";
                    if (!string.IsNullOrEmpty(checkbox_value))
                    {
                        // Each item has the form id|type, and an item without '|' makes
                        // ItmeValues[1] throw. The type is compared with the localized labels for
                        // department, role and user group, and any other type is ignored.
                        foreach (string strItmes in checkbox_value.Split(','))
                        {
                            string[] ItmeValues = strItmes.Split('|');
                            string strID = SqlEscape(ItmeValues[0]);
                            string strType = ItmeValues[1];


                            if (strType == RM.Common.DotNetConfig.LanguageHelper.GetKey("Role_Form_ssbm", ""))//部门
                            {
                                AllOrg += "'" + strID + "',";
                            }
                            else if (strType == RM.Common.DotNetConfig.LanguageHelper.GetKey("Role_Info_ssjc", ""))//角色
                            {
                                AllRole += "'" + strID + "',";
                            }
                            else if (strType == RM.Common.DotNetConfig.LanguageHelper.GetKey("UserGroup", ""))//用户组
                            {
                                AllUserGroup += "'" + strID + "',";
                            }
                        }
                        //部门
                        if (!string.IsNullOrEmpty(AllOrg))
                        {
                            // The trailing '' closes the list after the last comma, e.g.
                            // 'D1','D2',''; roles and user groups are closed the same way.
                            AllOrg = AllOrg + "''";
                            Condition.Append(" and User_ID in(select User_ID From Base_StaffOrganize where Organization_ID in(" + AllOrg + "))");
                        }
                        //角色
                        if (!string.IsNullOrEmpty(AllRole))
                        {
                            AllRole = AllRole + "''";
                            Condition.Append(" and User_ID in(select User_ID From Base_UserRole where Roles_ID in(" + AllRole + "))");
                        }
                        //用户组
                        if (!string.IsNullOrEmpty(AllUserGroup))
                        {
                            AllUserGroup = AllUserGroup + "''";
                            Condition.Append(" and User_ID in(select User_ID From Base_UserInfoUserGroup where UserGroup_ID in(" + AllUserGroup + "))");
                        }
                    }
                }
                    // With no filters the user query is never run and the empty string is
                    // returned.
                    if (!string.IsNullOrEmpty(Condition.ToString()))
                    {
                        strSql1.Append(Condition);
                        // Runs the assembled select through the SQL Server helper and maps the
                        // rows to Base_UserInfo.
                        RM.DataBase.IDbHelper bit = new SqlServerHelper("");
                        IList<Base_UserInfo> listUserInfo = bit.GetDataListBySQL<Base_UserInfo>(strSql1, "", "", 300);
                        if (listUserInfo != null && listUserInfo.Count > 0)
                        {
                            int j = 0;
                            foreach (Base_UserInfo _Base_UserInfo in listUserInfo)
                            {
                                // The last ID gets no trailing comma, e.g. U1 and U2 become
                                // 'U1','U2'.
                                if (j + 1 == listUserInfo.Count)//最后一个
                                {
                                    ORGSql += "'" + _Base_UserInfo.User_ID + "'";
                                }
                                else
                                {
                                    ORGSql += "'" + _Base_UserInfo.User_ID + "',";
                                }
                                j++;
                            }
                        }
                        else
                        {
                            // '' matches no user, so the finance list then comes back empty rather
                            // than unfiltered.
                            ORGSql = "''";
                        }
                    }

            }
            return ORGSql;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlEscape(string value)
        {
            // Same quote doubling as in the other handler: it's becomes it''s, and null stays
            // null.
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
