/*
 * Lists users' credit records from the "PRINOVIO_CreditUserlist" list definition. Three filters
 * apply: a date window from the Credit_Startdate and Credit_Enddate parameters, an optional
 * organization list from the request, and an optional name or account search. Page_Load fills the
 * search-field dropdown on the first load and subscribes to the pager. The pager event passes no
 * extra clause, while the search button passes its LIKE clause, and both reach DataBindGrid. There
 * the date clause is joined to the other clauses with a "|" before going to GetListHTML.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;


using System.Drawing.Drawing2D;


namespace GARMEREL.Web.Training.Credit
{
public class Credit_List : GARMEREL.Web.App_Code.PageBase
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.HtmlControls.HtmlSelect logname;
    protected System.Web.UI.HtmlControls.HtmlInputText search_Bar;
    protected System.Web.UI.WebControls.LinkButton lbtSearch;
    protected GARMEREL.Web.UserControl.LoadButton LoadButton1;
    protected GARMEREL.Web.UserControl.PageControl PageControl1;
    public string TableTitle = "PRINOVIO_CreditUserlist";
    public string TableHtml = string.Empty;
    CalroTra.Dal.ADOTKS_Param dal = new CalroTra.Dal.ADOTKS_Param();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            // lbtSearch_Click checks these item values: only "Uname" selects a name search, and
            // any other value searches by account.
            logname.Items.Add(new ListItem(RM.Common.DotNetConfig.LanguageHelper.GetKey("User_Name"), "Uname"));
            logname.Items.Add(new ListItem(RM.Common.DotNetConfig.LanguageHelper.GetKey("User_Accout"), "Ulog"));
        }
        PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
    }

    protected void PageControl1_pageHandler(object sender, EventArgs e)
    {
        DataBindGrid("");
    }

    private void DataBindGrid(string sqlwhere3)
    {
        int totalCount = 0;
        string orgId = Request["Organization_ID"];
        string table = string.Empty;
        string order = string.Empty;
        GARMEREL.Busines.DAL.WinForms windbll = new GARMEREL.Busines.DAL.WinForms();
        //判断时间
        DateTime Credit_Startdate = Convert.ToDateTime(dal.GetByKey("Credit_Startdate").ParamValue + " 00:00:00");//学时开始时间
        // The start time is taken at 00:00:00 and the end time at 23:59:59, so the window covers
        // both whole days. Convert.ToDateTime throws if a parameter value is not a parsable date.
        DateTime Credit_Enddate = Convert.ToDateTime(dal.GetByKey("Credit_Enddate").ParamValue + " 23:59:59");//学时结束时间
        DateTime now = DateTime.Now; //现在的时候
        string date = "";
        //小于开始时间
        if (now <= Credit_Startdate)
        {
            // Before the window opens, only credits dated before the start are counted; inside the
            // window, only those strictly between start and end; after it closes, only those after
            // the end.
            date = " AND CREDIT_DATE < '" + Credit_Startdate.ToString("yyyy-MM-dd HH:mm:ss") + "' ";
        }
        //大于开始时间小于结束时间
        else if (now >= Credit_Startdate && now <= Credit_Enddate)
        {
            date = " AND CREDIT_DATE > '" + Credit_Startdate.ToString("yyyy-MM-dd HH:mm:ss") + "' AND CREDIT_DATE < '" + Credit_Enddate.ToString("yyyy-MM-dd HH:mm:ss") + "'";
        }
        //大于结束时间
        else
        {
            date = " AND CREDIT_DATE > '" + Credit_Enddate.ToString("yyyy-MM-dd HH:mm:ss") + "' ";
        }
        string org = "";//组织机构
        if (orgId != "" && orgId != null)
        {
            string[] orgIds = orgId.Split(',');
            for (int k = 0; k < orgIds.Length; k++)
                orgIds[k] = "'" + orgIds[k].Trim().Trim('\'').Replace("'", "''") + "'";
            orgId = string.Join(",", orgIds);
            // Limits rows to users whom Base_StaffOrganize links to any of the given
            // organizations.
            org = " and aa.User_ID in(select User_ID from Base_StaffOrganize where Organization_ID in (" + orgId + ")) ";
        }

        // The result has the date clause, then "|", then the organization and search clauses, for
        // example " AND CREDIT_DATE > '…' | and aa.User_ID in(…)  and User_Name like '%x%'".
        sqlwhere3 = date + "|" + org + sqlwhere3;
        TableHtml = windbll.GetListHTML(TableTitle, sqlwhere3, PageControl1.PageIndex, PageControl1.PageSize, out order, out table, out totalCount, false);
        this.PageControl1.RecordCount = Convert.ToInt32(totalCount);
    }
    protected void lbtSearch_Click(object sender, EventArgs e)
    {
        string logtype = this.logname.Value;
        string content = this.search_Bar.Value;
        if (content != null)
            content = content.Replace("'", "''");
        string sqlstring = "";
        if (logtype != "Uname")
        {
            sqlstring = " and User_Account like '%" + content + "%'";
        }
        else
        {
            sqlstring = " and User_Name like '%" + content + "%'";
        }
        DataBindGrid(sqlstring);
    }
}
}
