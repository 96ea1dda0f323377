/*
 * Shows the student list with a search box, an organisation filter and extra registration fields,
 * and also handles an action=shenhe request that approves the students named in keys. DataBindGrid
 * builds a SQL condition fragment in sb and fetches one page through GetStuList. It then adds an
 * organisation column and one column per registration field found in Member_Register, and renders
 * the table into stutable. The pager event and the search button both call DataBindGrid, and the
 * chosen organisation is kept in session between requests.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.IDAO;
using GARMEREL.Busines;
using RM.Common.DotNetCode;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetFile;
using RM.Common.DotNetJson;
using RM.Common.DotNetUI;
using RM.Common.DotNetUI.ExportExcel;
using RM.Common.DotNetUI.NPOIExcel;
namespace GARMEREL.Web.Training.UserStudents
{
    public class UserStudent_List : GARMEREL.Web.App_Code.PageBase, IRequiresSessionState
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HtmlSelect Searchwhere;
        protected HtmlInputText txt_Search;
        protected LinkButton lbtSearch;
        protected GARMEREL.Web.UserControl.LoadButton LoadButton1;
        protected GARMEREL.Web.UserControl.PageControl PageControl1;
        RM_UserInfo_IDAO user_idao = new RM_UserInfo_Dal();
        private string _Organization_ID;
        public string stutable = "";
        protected void Page_Load(object sender, EventArgs e)
        {

            // keys is passed through unchanged, and Response.End stops the page so no list is
            // built.
            if (Request["action"] == "shenhe")//审核通过选中的学员 (keys: 'id','id')
            {
                Response.Write(new ADOBase_UserInfo().UpdShenHe(Request["keys"], 1));
                Response.End();
            }
            _Organization_ID = Request["Organization_ID"];
            PageControl1.pageHandler += new EventHandler(this.pager_PageChanged);
            // Options are added only on the first load because the select keeps its items across
            // postbacks through view state. Each option's value is the column name used in the
            // search clause.
            if (!IsPostBack)
            {
                Searchwhere.Items.Add(new ListItem(LanguageHelper.GetKey("Student_No"), "User_Code"));
                Searchwhere.Items.Add(new ListItem(LanguageHelper.GetKey("User_Accout"), "User_Account"));
                Searchwhere.Items.Add(new ListItem(LanguageHelper.GetKey("Student_name"), "User_Name"));
            }
        }
        protected void pager_PageChanged(Object sender, EventArgs e)
        {
            DataBindGrid();
        }
        private void DataBindGrid()
        {
            /*参数获取*/
            if (!string.IsNullOrEmpty(_Organization_ID))
            {
                if (_Organization_ID != "'null'")
                {
                    Session["U_Organization_ID"] = _Organization_ID;
                }
                else
                {
                    _Organization_ID = null;
                    Session["U_Organization_ID"] = _Organization_ID;
                }
            }
            else
            {
                if (Session["U_Organization_ID"] != null)
                {
                    _Organization_ID = Session["U_Organization_ID"].ToString();
                }
            }
            int total = 0;
            StringBuilder sb = new StringBuilder();
            IList<SqlParam> para = new List<SqlParam>();
            if (RequestSession.GetSessionUser() != null)
            {
                // Role types 2 and 4 see only users with deletemark 1 or 2 who share at least one
                // organisation with the current user.
                if (RequestSession.GetSessionUser().RoleType.ToString() == "2" || RequestSession.GetSessionUser().RoleType.ToString() == "4")//管理员用户(部门管理员)
                {
                    sb.Append(" and ( deletemark=1 or deletemark=2) and user_id in (select User_ID from Base_StaffOrganize where  Organization_ID in(select Organization_ID from Base_StaffOrganize where User_ID ='" + RequestSession.GetSessionUser().UserId.ToString() + "'))");
                }
            }
            if (!string.IsNullOrEmpty(txt_Search.Value))
            {
                // The selected option value names the column to compare. Quotes in the search text
                // are doubled, and the N prefix makes it a Unicode literal.
                sb.Append(" and " + Searchwhere.Value + " like N'%" + txt_Search.Value.Trim().Replace("'", "''") + "%' ");
            }
            if (!string.IsNullOrEmpty(_Organization_ID))
            {
                sb.Append("and user_id in (select User_ID from Base_StaffOrganize where  Organization_ID in(" + GARMEREL.Web.Training.Courseware.CS_List.QuoteIdList(_Organization_ID) + "))");
            }
            Mall_DAL temp = new Mall_DAL();
            DataTable dt1 = new ADOTKS_Courseware().GetStuList(sb, PageControl1.PageSize, PageControl1.PageIndex, ref total);
            if (dt1 != null && dt1.Rows.Count > 0)//如果表格有数据
            {
                // The column is named by its language key, so the header follows the current
                // language. GetOrg fills it for each row.
                dt1.Columns.Add(LanguageHelper.GetKey("Organization"), typeof(string));
                string str1 = "";
                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    // str1 collects quoted keys such as 'a','b', and the trailing comma is cut
                    // before the list goes into the IN clause below. The row check above keeps it
                    // non-empty.
                    str1 += "'"+dt1.Rows[i]["KEY"].ToString()+"',";//获取行的主键ID
                    dt1.Rows[i][LanguageHelper.GetKey("Organization")] = GetOrg(temp, dt1.Rows[i]["KEY"].ToString());
                }
                /*添加系统字段*/
                StringBuilder sb1 = new StringBuilder();
                sb1.Append("select bb.Mr_Name,Property_Control_ID,PropertyInstance_Value,PropertyInstance_Key from Member_Register bb left join Base_AppendPropertyInstance aa on aa.Property_Control_ID =bb.Mr_Code where  DeleteMark=1 and PropertyInstance_Key in (" + str1.Substring(0, str1.Length - 1) + ") order by mr_order asc ");
                DataTable dt2 = GARMEREL.Busines.DataFactory.SqlDataBase().GetDataTableBySQL(sb1, "", "", 300);
                if (dt2 != null && dt2.Rows.Count > 0)
                {
                    // Each property row adds its Mr_Name column once and fills it in the first
                    // student row with the same key. Because rows are sorted by mr_order, columns
                    // are added in that order.
                    for (int j = 0; j < dt2.Rows.Count; j++)
                    {
                        if (!dt1.Columns.Contains(dt2.Rows[j]["Mr_Name"].ToString()))
                        {
                            dt1.Columns.Add(dt2.Rows[j]["Mr_Name"].ToString(),typeof(string));
                        }
                        for (int i = 0; i < dt1.Rows.Count; i++)
                        {
                            if (dt1.Rows[i]["KEY"].ToString() == dt2.Rows[j]["PropertyInstance_Key"].ToString())
                            {
                                dt1.Rows[i][dt2.Rows[j]["Mr_Name"].ToString()] = dt2.Rows[j]["PropertyInstance_Value"].ToString();
                                break;
                            }
                        }
                    }
                }
                //移除不用的列
                if (dt1.Columns.Contains("rowNum"))
                {
                    // rowNum and the school column are dropped so they do not appear in the
                    // rendered table.
                    dt1.Columns.Remove("rowNum");
                }
                if (dt1.Columns.Contains(LanguageHelper.GetKey("USER_szSchool")))
                {
                    dt1.Columns.Remove(LanguageHelper.GetKey("USER_szSchool"));
                }
            }
            if (dt1 != null)
            {
                for (int i = 0; i < dt1.Columns.Count; i++)
                {
                    // CreateDate is renamed to its language text. This also runs when the table
                    // has no rows.
                    if (dt1.Columns[i].ColumnName == "CreateDate")
                    {
                        dt1.Columns[i].ColumnName = LanguageHelper.GetKey("User_CreatDate");
                    }
                }
            }
            stutable = new WinForms().DataTableToHTML(dt1, "User_ID", "Base_UserInfo", false,"");
            PageControl1.RecordCount = Convert.ToInt32(total);
        }

        /// <summary>
        /// Shortens text for display. Text longer than 10 characters keeps its first 9 plus ..., so
        /// a 12-character name shows 9 characters and an ellipsis. Empty text shows the Nodata
        /// entry.
        /// </summary>
        public string Str(string str)
        {
            if (str.Length > 10)
            {
                return str = str.Substring(0, 9) + "...";
            }
            else if (str.Length > 0)
            {
                return str;
            }
            else
            {
                return str = LanguageHelper.GetKey("Nodata");
            }
        }

        protected void lbtSearch_Click(object sender, EventArgs e)
        {
            DataBindGrid();
        }
        //根据userid获取组织机构
        private string GetOrg(Mall_DAL dal, string userid)
        {
            // Joins organisation names with commas; rows A, B and C give A,B,C. A null table or
            // one with no rows gives an empty string.
            DataTable orgTable = dal.GetUserInfoOrg(userid);
            string result = "";
            if (orgTable != null)
            {
                int i = 0;
                foreach (DataRow dr in orgTable.Rows)
                {
                    i++;
                    if (orgTable.Rows.Count != i)
                    {
                        result += dr["Organization_Name"] + ",";

                    }
                    else
                    {
                        result += dr["Organization_Name"];
                    }

                }
            }
            return result;
        }
    }
}
