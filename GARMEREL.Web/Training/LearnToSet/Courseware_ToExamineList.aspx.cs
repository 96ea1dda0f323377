/*
 * Lists orders for review in a paged grid whose HTML comes from WinForms.GetListHTML under the
 * window name PRINOVIO_ShenHe and is exposed through wintable. DataBindGrid turns the posted
 * search fields into a SQL condition string made of " and ..." clauses, and the pager's page index
 * and size select the slice. The total count goes back to the pager. The grid is filled only when
 * the request carries isok=ok or the pager raises a page change.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using CalroTra.Models;
using CalroTra.Dal;

namespace GARMEREL.Web.Training.LearnToSet
{
    public class Courseware_ToExamineList : GARMEREL.Web.App_Code.PageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected GARMEREL.Web.UserControl.LoadButton LoadButton1;
        protected GARMEREL.Web.UserControl.PageControl PageControl1;

        public string windowsname = "PRINOVIO_ShenHe";
        public string wintable = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // The page-change handler is attached on every load because event wiring does not
            // carry over between requests.
            PageControl1.pageHandler += new EventHandler(pager_PageChanged);
           
            if (Request["isok"] == "ok")
            {
                DataBindGrid();
            }
        }

        protected void pager_PageChanged(object sender, EventArgs e)
        {
            DataBindGrid();
        }

       
        private void DataBindGrid()
        {
           string searchids= new Web.Finance.Finflow_List().GetALLUserId(Request);
           string strWhere = "";
           // The configured PageSize is applied only when user ids were found; a missing setting
           // gives 1000 rows per page.
           if (!string.IsNullOrEmpty(searchids))
           {
               strWhere += " and user_id in(" + searchids + ")";
               if (string.IsNullOrEmpty(ConfigHelper.GetAppSettings("PageSize")))
               {
                   PageControl1.PageSize = 1000;
               }
               else
               {
                   PageControl1.PageSize = Convert.ToInt32(ConfigHelper.GetAppSettings("PageSize"));
               }
           }
            if (!string.IsNullOrEmpty(Request.Form["ToexamineList_csname"]))
            {
                strWhere += " and Product_Name like'%"+Request.Form["ToexamineList_csname"].Replace("'", "''")+"%'";
            }

            if (!string.IsNullOrEmpty(Request.Form["ToexamineList_Date"]))
            {
                // The posted date is parsed and rewritten in the server's short date format; text
                // that is not a date makes Convert.ToDateTime throw.
                strWhere += " and Order_Date ='" + Convert.ToDateTime(Request.Form["ToexamineList_Date"]).ToShortDateString() + "'";
            }
            
            if (!string.IsNullOrEmpty(Request.Form["ToexamineList_Username"]))
            {
                strWhere += " and User_Name like'%"+Request.Form["ToexamineList_Username"].Replace("'", "''")+"%'";
            }

            if (!string.IsNullOrEmpty(Request.Form["ToexamineList_IsOk"]))
            {
                strWhere += " and  Order_Complete ='"+Request.Form["ToexamineList_IsOk"].Replace("'", "''")+"'";

            }
            else
            {
                // Without an explicit status, both '1' and '0' are shown. For example, a name
                // search for abc alone yields " and Product_Name like'%abc%' and  (Order_Complete
                // ='1' or Order_Complete='0')".
                strWhere += " and  (Order_Complete ='1' or Order_Complete='0')";
            }
            int count = 0;
            string key = "";
            string joinTable = "";
            WinForms dalbll = new WinForms();
            wintable = dalbll.GetListHTML(windowsname, strWhere, PageControl1.PageIndex, PageControl1.PageSize, out key, out joinTable, out count, false);
            PageControl1.RecordCount = Convert.ToInt32(count);

        }
    }
}
