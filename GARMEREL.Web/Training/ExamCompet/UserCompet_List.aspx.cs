/*
 * Lists exam registrations of type 1 for the session user and also answers two small sub-requests
 * chosen by the type parameter. A full request wires PageControl1's pageHandler, which runs
 * DataBindGrid. DataBindGrid loads SQL templates through WinForms, fills in the role filter and
 * paging values, and builds TableHtml. Each rendered row holds two scripts that call this same
 * page back with type=2 (sign-up count) and type=1 (status or sign-up link). A page of N rows
 * therefore triggers 2N further requests. Requests without a session user are redirected before
 * any of this runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GARMEREL.Busines.DAL;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;

namespace GARMEREL.Web.Training.ExamCompet
{
    public partial class UserCompet_List : System.Web.UI.Page, IRequiresSessionState
    {
        ADOTKS_ExamCompet adoec = new ADOTKS_ExamCompet();
        /// <summary>
        /// Queried by both sub-requests, always with an ExamCompet_Id condition built from the key
        /// parameter.
        /// </summary>
        ADOTKS_Compet_UserList adocu = new ADOTKS_Compet_UserList();

        /// <summary>
        /// Base name of the SQL templates. DataBindGrid may add a language suffix to it and falls
        /// back to this bare name.
        /// </summary>
        public string TableTitle = "PRINOVIO_ExamCompetList";
        /// <summary>
        /// Receives either the full table markup or a centred empty-list message from DataBindGrid.
        /// </summary>
        public string TableHtml = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            //加载分页事件
            if (RequestSession.GetSessionUser() == null)
            {
                // With no session user the session is dropped and the browser is sent to
                // /Index.htm, with the current script URL in the url parameter.
                Session.Abandon();
                Session.Clear();
                Response.Redirect("/Index.htm?url=" + RequestHelper.GetScriptUrl);
            }
            else
            {
                // A type parameter marks a sub-request from a row script. It writes only a text
                // fragment and ends the response, so the pager is never wired for it.
                if (Request["type"] != null)
                {
                    string result = "";
                    if (Request["type"] == "1")
                    {
                        string userId = RequestSession.GetSessionUser().UserId.ToString();
                        string id = Request["key"];
                        // Single quotes in the key are doubled so it stays inside its SQL literal.
                        // The user id comes from the session, not from the request.
                        string sqlwhere = " and ExamCompet_Id='" + (id ?? "").Replace("'", "''") + "' and User_ID='" + userId + "'";
                        IList adocuList = adocu.GetWhere(sqlwhere);
                        // Any matching row means this user is already registered for the
                        // competition, so the status text is written instead of a link.
                        if (adocuList != null && adocuList.Count>0)
                        {
                            result = "已报名";
                        }
                        else
                        {
                            result = "<a href=\"javascript:biaoming('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(id ?? "").Replace("%", "\\u0025")) + "');\" >报名</a>";
                        }
                       
                    }
                    else if (Request["type"] == "2")
                    {
                        string id = Request["key"];
                        string sqlwhere = " and ExamCompet_Id='" + (id ?? "").Replace("'", "''") + "' ";
                        // Counts the registration rows of every user for the competition. This
                        // number fills the row's count cell.
                        result = adocu.GetCount(sqlwhere).ToString();
                    }
                    Response.Write(result);
                    // Ending here keeps the page markup out of the fragment that the row script
                    // loads.
                    Response.End(); 
                }               
                else
                {
                    // The grid is built only when PageControl1 raises pageHandler, never directly
                    // from Page_Load.
                    this.PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
                } 
            }
        }
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();
        }

        private void DataBindGrid()
        {

            StringBuilder sqlstrb = new StringBuilder();
            //考试登记
            sqlstrb.Append("  and ExamCompet_type=1 ");
            // Conditions pile up as SQL fragments that each start with "and". Role "2" sees only
            // competitions it created. Role "4" sees those created by anyone who shares an
            // organization with the user. Other roles get no extra restriction.
            if (RequestSession.GetSessionUser() != null)
            {
                //考试登记员工
                if (RequestSession.GetSessionUser().RoleType.ToString() == "2")
                {
                    sqlstrb.Append("  AND PRINOVIO_ExamCompet.ExamCompet_UserId IN (\'" + RequestSession.GetSessionUser().UserId.ToString() + "')");
                }
                    //考试考核组织者
                else if (RequestSession.GetSessionUser().RoleType.ToString() == "4")
                {
                    sqlstrb.Append(@" AND PRINOVIO_ExamCompet.ExamCompet_UserId IN (select user_id from Base_StaffOrganize where Organization_ID in( select Organization_ID from Base_StaffOrganize where User_ID='" + RequestSession.GetSessionUser().UserId + @"' ))");
                }
            }
            int RecordCount_out = 0;
            string titlekey = string.Empty;
            string strPaixu = string.Empty;
            var tablecs = new WinForms();

            // 判断是否需要自定义翻译
            string windesc = TableTitle;
            string langtype = LanguageHelper.GetIElangage();
            if (langtype != ConfigHelper.GetAppSettings("Language"))
            {
                windesc = TableTitle + "_" + langtype;
            }
            DataTable dtcs = tablecs.GetWindowsSQL(windesc);
            if (dtcs.Rows.Count == 0)
            {
                dtcs = tablecs.GetWindowsSQL(TableTitle);
            }
            //得到列表头部语句
            string listheadsql = string.Empty;
            string listheadrows = string.Empty;
            // Only the first template row is used. The filter is split on '|'. With one part,
            // every "@SqlWhere" is replaced. With parts A|B, "@SqlWhere " takes A and "@SqlWhere1
            // " takes B, and both placeholders must be followed by a space.
            if (dtcs != null && dtcs.Rows.Count > 0)
            {
                int g = 0;
                titlekey = dtcs.Rows[g]["TitleKey"].ToString();
                strPaixu = dtcs.Rows[g]["TitleName"].ToString();
                string[] whersArray = sqlstrb.ToString().Split('|');
                //得到记录数总数
                if (dtcs.Rows[g]["CountSql"] != null && dtcs.Rows[g]["CountSql"].ToString() != "")
                {
                    string sqlcount = dtcs.Rows[g]["CountSql"].ToString();
                    if (whersArray.Length == 1)
                        sqlcount = sqlcount.Replace("@SqlWhere", sqlstrb.ToString());
                    else
                        for (int s = 0; s < whersArray.Length; s++)
                        {
                            sqlcount = sqlcount.Replace("@SqlWhere" + (s == 0 ? "" : s.ToString()) + " ", whersArray[s] + " ");
                        }
                    RecordCount_out = tablecs.GetRowCount(sqlcount);
                }
                else
                {
                    RecordCount_out = 0;
                }
                //列表头部语句
                listheadsql = dtcs.Rows[g]["ContentSql"].ToString();
                if (whersArray.Length == 1)
                    listheadsql = listheadsql.Replace("@SqlWhere", sqlstrb.ToString());
                else
                    for (int s = 0; s < whersArray.Length; s++)
                    {
                        listheadsql = listheadsql.Replace("@SqlWhere" + (s == 0 ? "" : s.ToString()) + " ", whersArray[s] + " ");
                    }
                // Page index and size go into the content SQL as plain numbers.
                listheadsql = listheadsql.Replace("@PageIndex", this.PageControl1.PageIndex.ToString());
                listheadsql = listheadsql.Replace("@PageSize", this.PageControl1.PageSize.ToString());
            }
            DataTable dt = tablecs.GetFromTable(listheadsql);
            if (dt != null && dt.Rows.Count > 0)
            {
                StringBuilder strb = new StringBuilder();
                string nosortbody = "";
                strb.Append("<tbody>");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    strb.Append("<tr>");
                    string KEYID = "";
                    try
                    {
                        KEYID = dt.Rows[i]["KEY"].ToString();
                    }
                    catch { }

                    // Each column other than KEY becomes an HTML-encoded cell. The KEY column
                    // becomes a 1-based row number plus a checkbox that carries the key.
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        if (dt.Columns[j].ColumnName != "KEY")
                        {
                            strb.Append("<td>" + HttpUtility.HtmlEncode(dt.Rows[i][j].ToString()) + "</td>");
                            // Only the first row is checked. A column whose first value fails
                            // Int32.TryParse is recorded as "j|"; for example, columns 1 and 3
                            // give "1|3|". The header later marks those columns data-graph-hidden.
                            if (i == 0)
                            {
                                int outa;
                                if (!Int32.TryParse(dt.Rows[i][j].ToString(), out outa))
                                    nosortbody = nosortbody + j + "|";
                            }
                        }
                        else
                            strb.Append(" <td style=\"width: 35px; text-align: right;\">" + (i + 1).ToString() + "<input type=\"checkbox\" value=\"" + dt.Rows[i][j] + "\" name=\"checkbox\" /></td>");
                    }
                    //已报名人数
                    strb.Append("<td><span id=\"lbl" + dt.Rows[i]["KEY"] + "\"></span><script  type=\"text/javascript\">$(\"#lbl" +
                                dt.Rows[i]["KEY"] + "\").load('/Training/ExamCompet/UserCompet_List.aspx?type=2&key=" + dt.Rows[i]["KEY"] + "');</script></td>");
                    // Each row gets two empty spans filled by jQuery .load. The "lbl"-prefixed
                    // span asks for type=2 and the bare-key span asks for type=1, so the span ids
                    // rely on KEY values being distinct.
                    strb.Append("<td><span id=\"" + dt.Rows[i]["KEY"] + "\"></span><script  type=\"text/javascript\">$(\"#" +
                                dt.Rows[i]["KEY"] + "\").load('/Training/ExamCompet/UserCompet_List.aspx?type=1&key=" + dt.Rows[i]["KEY"] + "');</script></td>");
                    strb.Append("</tr>");
                }
                // The body is closed here, but the opening table and header are built afterwards
                // in htlm and placed in front of it. The header needs the nosortbody list that the
                // row pass produces.
                strb.Append(@"</tbody></table>");
                StringBuilder htlm = new StringBuilder();
                htlm.Append("<div id=\"container\"></div> <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"grid\" id =\"table1\" data-graph-container=\"#container\" data-graph-type=\"column\">");
                htlm.Append("<thead><tr>");
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    if (dt.Columns[j].ColumnName != "KEY")
                    {
                        string isnousb = "";
                        // The trailing '|' leaves an empty last element, which never equals a
                        // column index.
                        string[] bodynosort = nosortbody.Split('|');
                        for (int n = 0; n < bodynosort.Length; n++)
                        {
                            if (j.ToString() == bodynosort[n])
                            {
                                isnousb = "data-graph-hidden=\"1\"";
                            }
                        }
                        htlm.Append("<th title=\"" + dt.Columns[j].ColumnName + "\" " + isnousb + ">" + dt.Columns[j].ColumnName + "</th>");
                    }
                    else
                    {
                        // The KEY column header is a select-all label that calls CheckAllLine and
                        // is kept out of the graph.
                        htlm.Append("<th style=\"width: 35px; text-align: center;\" data-graph-hidden=\"1\"><label id=\"checkAllOff\" onclick=\"CheckAllLine()\" title=\"" + LanguageHelper.GetKey("Quanxuan") + "\"> &nbsp;</label></th>");
                    }
                }
                // These two headers match the two script cells added to every row.
                htlm.Append("<th>" + "已报名人数" + "</th>");
                htlm.Append("<th>" + "报名" + "</th>");
                htlm.Append("</tr></thead>");
                TableHtml = htlm.Append(strb).ToString();
            }
            else
            {
                TableHtml = "<center>" + LanguageHelper.GetKey("Null") + "</center>";
            }

            this.PageControl1.RecordCount = Convert.ToInt32(RecordCount_out);

        }
    }
}
