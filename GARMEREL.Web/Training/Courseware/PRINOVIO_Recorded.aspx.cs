/*
 * Lists records from the "PRINOVIO_Recorded2" list definition, filtered by a comma-separated
 * livetelecast_id key, and renders them as HTML through WinForms.GetListHTML each time the pager
 * raises its event. The key comes from the request, or from session when the request has none, so
 * later page turns keep the last filter.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;

namespace GARMEREL.Web.Training.Courseware
{
public class PRINOVIO_Recorded : GARMEREL.Web.App_Code.PageBase, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected GARMEREL.Web.UserControl.PageControl PageControl1;
    public string TableTitle = "PRINOVIO_Recorded2";
    public string TableHtml = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
    }

    protected void PageControl1_pageHandler(object sender, EventArgs e)
    {
        DataBindGrid(Request["ctKey"]);
    }

    private void DataBindGrid(string ctKey)
    {
        // A key without any quote is wrapped whole, so abc,def becomes 'abc,def'; a key that
        // already contains a quote is left as it is.
        if (ctKey != null && !ctKey.Contains("'"))
            ctKey = "'" + ctKey + "'";
        if (!string.IsNullOrEmpty(ctKey))
        {
            // The literal 'null' (from ctKey=null) clears the stored filter, so every row is
            // listed.
            if (ctKey != "'null'")
                Session["PRINOVIO_Courseware_TypeId"] = ctKey;
            else
            {
                ctKey = null;
                Session["PRINOVIO_Courseware_TypeId"] = ctKey;
            }
        }
        else
        {
            if (Session["PRINOVIO_Courseware_TypeId"] != null)
                ctKey = Session["PRINOVIO_Courseware_TypeId"].ToString();
        }
        int totalCount = 0;
        string table = string.Empty;
        string order = string.Empty;
        StringBuilder sbWhere = new StringBuilder(" 1=1 ");
        GARMEREL.Busines.DAL.WinForms windbll = new GARMEREL.Busines.DAL.WinForms();
        if (!string.IsNullOrEmpty(ctKey))
        {
            string[] ids = ctKey.Split(',');
            for (int k = 0; k < ids.Length; k++)
                ids[k] = "'" + ids[k].Trim().Trim('\'').Replace("'", "''") + "'";
            sbWhere.AppendFormat(" AND livetelecast_id IN ({0}) ", string.Join(",", ids));
        }
        TableHtml = windbll.GetListHTML(TableTitle, sbWhere.ToString(), PageControl1.PageIndex, PageControl1.PageSize, out table, out order, out totalCount, true);
        // The total count lets the pager work out how many pages to offer.
        this.PageControl1.RecordCount = Convert.ToInt32(totalCount);
    }

}
}
