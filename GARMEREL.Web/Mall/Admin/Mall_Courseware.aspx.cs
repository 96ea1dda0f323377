/*
 * Lists courseware records on an admin page, filtered by name or teacher from the query string.
 * Binding happens only in pager_PageChanged, which Page_Load hooks to PageControl1. DataBindGrid
 * asks WinForms for one page of HTML, stores it in wintable, and passes the total record count
 * back to the pager.
 */
using GARMEREL.Busines;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetConfig;


using RM.Common.DotNetCode;

using RM.Common.DotNetBean;
using GARMEREL.Busines.DAL;

namespace GARMEREL.Web.Mall.Admin
{
    public partial class Mall_Courseware : System.Web.UI.Page
    { 
        public string windowsname = "MallCW";//页面名称

        public string wintable = "";//生成的内容


        protected void Page_Load(object sender, EventArgs e)
        {
            // Page_Load binds no data itself; the list is filled only when PageControl1 raises
            // pageHandler.
            PageControl1.pageHandler += new EventHandler(pager_PageChanged);

            
           
        }
       
        private void DataBindGrid(string sql)
        {
            int count = 0;
            string strwithlastwinname = "";
            string select = "";
            WinForms wins = new WinForms();

            wintable = wins.GetListHTML(windowsname, sql, PageControl1.PageIndex, PageControl1.PageSize, out strwithlastwinname, out select, out count, false);//调用物理分页
            PageControl1.RecordCount = Convert.ToInt32(count);
         
        }
        protected void pager_PageChanged(object sender, EventArgs e)
        {
            string option = Request["like"];  //搜索选项

            // Single quotes are doubled so the keyword stays inside the LIKE literal, e.g. O'Neil
            // becomes O''Neil.
            string letter = (Request["getby"] ?? "").Replace("'", "''");  //搜索关键字


            string sqlnolineMiddle = "";//搜索中间字段

            // Option 1 filters by name and option 2 by teacher; any other or missing value leaves
            // the filter empty, so every row is listed.
            if (option == "1")
            {
                sqlnolineMiddle = sqlnolineMiddle + "and Courseware_CsName like '%" + letter + "%'";
            }
            else if (option == "2")
            {
                sqlnolineMiddle = sqlnolineMiddle + "and Courseware_CsTeacher like '%" + letter + "%'";
            }
            
            DataBindGrid(sqlnolineMiddle);

        }

        
    }
}
