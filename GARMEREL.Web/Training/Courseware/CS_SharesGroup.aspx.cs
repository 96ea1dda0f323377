/*
 * Lists courseware share records in a paged grid and limits the rows by the signed-in user's role.
 * The paging control raises pageHandler, and the handler builds a SQL filter. WinForms.GetListHTML
 * then returns one page of the CS_SharesGroup layout as HTML together with the total record count,
 * which is passed back to the pager.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using GARMEREL.Busines;
using System.Web.Script.Serialization;
using RM.Common.DotNetCode;
using RM.Common.DotNetEncrypt;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;
using RM.Common.DotNetBean;
using Senparc.Weixin.MP.CommonAPIs;

namespace GARMEREL.Web.Training.Courseware
{
    public partial class CS_SharesGroup : GARMEREL.Web.App_Code.PageBase
    {
        public string TableTitle = "CS_SharesGroup";
        public string TableHtml = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The handler is attached on every request. The grid is built only when the pager
            // raises the event, never directly in Page_Load.
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);


        }
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();

        }
        private void DataBindGrid()
        {
            int RecordCount = 0;//总记录条数
            string ordFld = string.Empty;//排序的列
            string ordType = string.Empty;//排序模式

            // Starting with " AND 1=1 " lets each role clause be appended with its own leading
            // AND.
            StringBuilder strWhere = new StringBuilder(" AND 1=1 ");
            if (RequestSession.GetSessionUser() != null)
            {
                // Single quotes in the user id are doubled before the id is placed in the SQL
                // text.
                string userId = Convert.ToString(RequestSession.GetSessionUser().UserId).Replace("'", "''");
                if (RequestSession.GetSessionUser().RoleType.ToString() == "2")
                {
                    // Role type 2 sees only shares of courseware whose teacher is this user.
                    strWhere.Append(" AND Shares_SaCsId IN (select Courseware_CsID from PRINOVIO_Courseware where Courseware_CsTeacherId in( " + userId + " ))");
                }
                else if (RequestSession.GetSessionUser().RoleType.ToString() == "4")
                {
                    // Role type 4 sees shares of courseware taught by anyone in this user's
                    // organizations, plus courseware granted to this user in PRINOVIO_UserRightCE
                    // with status 0. Any other role, or a request with no session user, gets no
                    // extra filter.
                    strWhere.Append(" AND (Shares_SaCsId IN (select Courseware_CsID from PRINOVIO_Courseware where Courseware_CsTeacherId in(  select user_id from Base_StaffOrganize where Organization_ID in( select Organization_ID from Base_StaffOrganize where User_ID='" + userId + "' ))) or Shares_SaCsId IN( select CEId from PRINOVIO_UserRightCE where  User_ID='" + userId + "' and status=0))");
                }

            }
            WinForms dal = new WinForms();
            TableHtml = dal.GetListHTML(TableTitle, strWhere.ToString(), PageControl1.PageIndex, PageControl1.PageSize, out ordFld, out ordType, out RecordCount, false);
            // The total count lets the pager work out how many pages there are.
            PageControl1.RecordCount = Convert.ToInt32(RecordCount);
        }
    }
}
