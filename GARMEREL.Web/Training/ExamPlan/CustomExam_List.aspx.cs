/*
 * Renders the "CustomExam_List" list definition with no filter. It queries again through
 * GetListHTML on each pager event, using the pager's page index and size, and returns the total
 * count to the pager.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Web;

namespace GARMEREL.Web.Training.ExamPlan
{
public class CustomExam_List : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected GARMEREL.Web.UserControl.LoadButton LoadButton1;
    protected GARMEREL.Web.UserControl.PageControl PageControl1;
    public string TableTitle = "CustomExam_List";
    public string TableHtml = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
    }

    protected void PageControl1_pageHandler(object sender, EventArgs e)
    {
        DataBindGrid();
    }

    private void DataBindGrid()
    {
        StringBuilder sbWhere = new StringBuilder();
        // An empty where clause means GetListHTML gets "" and no filtering is added here.
        sbWhere.Append("");
        int totalCount = 0;
        string table = string.Empty;
        string order = string.Empty;
        GARMEREL.Busines.DAL.WinForms windbll = new GARMEREL.Busines.DAL.WinForms();

        TableHtml = windbll.GetListHTML(TableTitle, sbWhere.ToString(), PageControl1.PageIndex, PageControl1.PageSize, out order, out table, out totalCount,false);

        // RecordCount lets the pager work out its page count from the total rows.
        this.PageControl1.RecordCount = Convert.ToInt32(totalCount);
    }
}
}
