/*
 * Lists competition users one page at a time, building an HTML table into the public TableHtml
 * string. Page_Load only subscribes to PageControl1's pageHandler event. The grid is built in
 * DataBindGrid when that control raises the event. The session user's role narrows the rows, and
 * each row then gets an organization list and extra registration-property columns. Internal
 * columns are removed before rendering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARMEREL.Busines.DAL;
using GARMEREL.Web.App_Code;
using CalroTra.Dal;
using RM.Common.DotNetConfig;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using System.Data;

namespace GARMEREL.Web.Training.ExamCompet
{
    public partial class User_List : PageBase, System.Web.SessionState.IRequiresSessionState
    {
        public string TableTitle = "PRINOVIO_CompetUserList";

        public string TableHtml = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {

            // Subscribed on every request, including postbacks, because the control's event is the
            // only path into DataBindGrid.
            PageControl1.pageHandler += new System.EventHandler(this.PageControl1_pageHandler);
        }

        protected void PageControl1_pageHandler(object sender, System.EventArgs e)
        {
            DataBindGrid();
        }
        private void DataBindGrid()
        {
            StringBuilder where = new StringBuilder();
            where.Append("");
           
            // RoleType is compared as text. Role 3 is limited to its own user id. Roles 2 and 4
            // see every user sharing any of their organizations, and other roles or no session
            // user get no filter.
            if (RequestSession.GetSessionUser() != null)
            {
                //兼职教师
                if (RequestSession.GetSessionUser().RoleType + "" == "3")
                {
                    where.Append(" AND PRINOVIO_Compet_UserList.User_ID IN ('" + (RequestSession.GetSessionUser().UserId + "").Replace("'", "''")+"')");
                }
                //主管
                else if (RequestSession.GetSessionUser().RoleType + "" == "4" || RequestSession.GetSessionUser().RoleType + "" == "2")
                {
                    where.Append(" AND PRINOVIO_Compet_UserList.User_ID IN (select user_id from Base_StaffOrganize where Organization_ID in( select Organization_ID from Base_StaffOrganize where User_ID='" + (RequestSession.GetSessionUser().UserId + "").Replace("'", "''") + "' ))");
                }
            }

            int pagecount = 0;
            string filedOrder = string.Empty;
            string strOrder = string.Empty;
            WinForms wfobj = new WinForms();
            // The number returned through pagecount is passed to PageControl1.RecordCount at the
            // end.
            DataTable dt = new CalroTra.Dal.ADOTKS_ExamCompet().GetStuList(where, PageControl1.PageSize, PageControl1.PageIndex, ref pagecount);

            string userid = "";
            if(dt!=null && dt.Rows.Count>0)
            {
                dt.Columns.Add(LanguageHelper.GetKey("Organization"), typeof(string));
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Builds a quoted list such as 'u1','u2',. The trailing comma is cut off when
                    // the list is placed in the IN clause below.
                    userid += "'" + dt.Rows[i]["User_ID"].ToString().Replace("'", "''")+"',";
                    dt.Rows[i][LanguageHelper.GetKey("Organization")] = GetOrg(new Mall_DAL(), dt.Rows[i]["User_ID"].ToString());
                }

                StringBuilder sb = new StringBuilder();
                // Fetches registration property values for the listed users, ordered by mr_order,
                // so the extra columns are added in that order.
                sb.Append("select bb.Mr_Name,Property_Control_ID,PropertyInstance_Value,PropertyInstance_Key from Member_Register bb left join Base_AppendPropertyInstance aa on aa.Property_Control_ID =bb.Mr_Code where  DeleteMark=1 and PropertyInstance_Key in (" + userid.Substring(0, userid.Length - 1) + ") order by mr_order asc");
                DataTable dtappenddata = DataFactory.SqlDataBase().GetDataTableBySQL(sb, "", "", 300
                    );
                if(dtappenddata != null)
                {
                    //添加字段
                    for (int i = 0; i < dtappenddata.Rows.Count; i++)
                    {
                        // Each distinct Mr_Name becomes one column. Its value is copied into every
                        // row whose User_ID equals the property's PropertyInstance_Key.
                        if (!dt.Columns.Contains(dtappenddata.Rows[i]["Mr_Name"].ToString()))
                        {
                            dt.Columns.Add(dtappenddata.Rows[i]["Mr_Name"].ToString(), typeof(string));
                        }
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            if (dt.Rows[j]["User_ID"].ToString() == dtappenddata.Rows[i]["PropertyInstance_Key"].ToString())
                            {
                                dt.Rows[j][dtappenddata.Rows[i]["Mr_Name"].ToString()] = dtappenddata.Rows[i]["PropertyInstance_Value"].ToString();
                            }
                        }
                    }
                }
                   
            }
            // These columns come from GetStuList. User_ID is removed only after it has been used
            // for the matching above.
            dt.Columns.Remove("rowNum");
            dt.Columns.Remove("User_ID");
            dt.Columns.Remove("CU_datetime");
            // Renders the table with CUID as the key column.
            TableHtml = new WinForms().DataTableToHTML(dt, "CUID", "PRINOVIO_Compet_UserList", false, "");
            PageControl1.RecordCount = Convert.ToInt32(pagecount);
        }
        /// <summary>
        /// Joins a user's organization names with commas, so rows A, B and C give "A,B,C". A null
        /// table gives an empty string.
        /// </summary>
        private string GetOrg(Mall_DAL dal, string userid)
        {
            DataTable org = dal.GetUserInfoOrg(userid);
            string result = "";
            if (org != null)
            {
                int i = 0;
                foreach (DataRow dr in org.Rows)
                {
                    i++;
                    if (org.Rows.Count != i)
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
