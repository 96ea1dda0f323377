/*
 * Lists the people of one campaign, chosen by the "key" request value. The list is an HTML table
 * that WinForms.GetListHTML builds for the PRINOVIO_CampaignPeopleList table title, paged by
 * PageControl1. The table is built only when the pager raises pageHandler.
 */
using System;
using System.Text;
using GARMEREL.Busines.DAL;
using GARMEREL.Web.App_Code;

namespace GARMEREL.Web.Training.Campaign
{
    public partial class CampaignPeopleList : PageBase
    {
        private string key;
        public string ckey;
        public string TableTitle = "PRINOVIO_CampaignPeopleList";
        public string TableHtml = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The handler is attached on every load, postbacks included, because event wiring is
            // not kept between requests.
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
            key = Request["key"];
            ckey = key;
        }

        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();
        }

        //绑定活动人员列表
        private void DataBindGrid()
        {
            if (!string.IsNullOrEmpty(key))
            {
                // Single quotes in the key are doubled, so a'b becomes 'a''b' inside the filter.
                StringBuilder SqlWhere = new StringBuilder(" AND PRINOVIO_CampaignPeople.Campaign_Id ='" + ckey.Replace("'", "''") + "'");
                int count = 0;
                string listSql = string.Empty;
                string countSql = string.Empty;
                WinForms winForms = new WinForms();
                TableHtml = winForms.GetListHTML(TableTitle, SqlWhere.ToString(), PageControl1.PageIndex, PageControl1.PageSize, out listSql, out countSql, out count, false);
                // The total count sets RecordCount, from which the pager works out its pages.
                PageControl1.RecordCount = Convert.ToInt32(count);
            }
            else
            {
                // Without a key no query runs, and the markup receives a null table.
                TableHtml = null;
            }
        }
    }
}
