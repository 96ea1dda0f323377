/*
 * Lists approved results (Result_IsThrough = 1) in a paged repeater, optionally filtered by
 * recipient name, and also answers an AJAX batch action. With action=del, Page_Load turns the
 * comma-separated key list into a quoted SQL list, passes it to Update2 and writes back the
 * result. Otherwise Page_Load attaches the pager event, and the grid is bound only through
 * pager_PageChanged or btn_query_Click.
 */
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Web.UI.WebControls;
using System.Text;
using CalroTra.Dal;
using CalroTra.Models;


namespace GARMEREL.Web.jiabi
{
    public class jbResult2 : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HtmlInputText txtuName;
        protected Button btn_query;
        protected Repeater rp_Item;
        protected GARMEREL.Web.UserControl.PageControl PageControl1;

        #region //InitNavigate/Page_LoadPage_LaodTemplateTab
        /// <summary>
        /// One data-access instance per page object, shared by the AJAX action and DataBindGrid.
        /// </summary>
        ADOJb_Result adoresult = new ADOJb_Result();
         
        protected void Page_Load(object sender, EventArgs e)
        {
            #region AJAX操作处理

             if (!string.IsNullOrEmpty(Request.QueryString["action"]))
             {
                 string action = Request.QueryString["action"];
                 if (action == "del")
                 {
                     #region 积币管理审批批量删除操作

                     string DelItem = Request.QueryString["key"];
                     string Keys = "";
                     // Each key has its quotes doubled and is wrapped in quotes, so the key value
                     // a,b becomes 'a','b'.
                     string[] spString = DelItem.Split(',');
                     for (int i = 0; i < spString.Length; i++)
                     {
                         string DKey = spString[i].Replace("'", "''");
                         if (Keys == "")
                         {
                             Keys = "'" + DKey + "'";
                         }
                         else
                         {
                             Keys += ",'" + DKey + "'";
                         }
                     }

                     int Msg = adoresult.Update2(Keys);
                     // The number returned by Update2 is the whole response body; End stops the
                     // page from rendering.
                     Response.Write(Msg);
                     Response.End();
                     #endregion

                 }
                }
             else
             {
              // Event subscriptions do not survive between requests, so the handler is attached on
              // every non-AJAX request.
              PageControl1.pageHandler += new EventHandler(pager_PageChanged);
             }
            #endregion
        }

        #endregion
        #region //绑定列表
        protected void pager_PageChanged(object sender, EventArgs e)
        {
            DataBindGrid();
        }
        #endregion

        #region //瞬时列数据绑定
        protected void rp_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
          }
        #endregion

        #region //数据绑定
        private void DataBindGrid()
        {
            #region 数据处理

            int totalCount = 0;
            StringBuilder strWhere = new StringBuilder();
            IList<SqlParam> paras = new List<SqlParam>();



            // An empty name adds no filter; quotes are doubled before the text goes into the LIKE
            // pattern.
            if (txtuName.Value != null && txtuName.Value != "")
            {
                strWhere.Append(" and Result_ToUserName like '%" + txtuName.Value.Replace("'", "''") + "%'");
            }
           


            strWhere.Append(" and Result_IsThrough=1 ");

            // paras stays empty because every condition is already in strWhere; totalCount
            // receives the full match count for the pager.
            DataTable dt = adoresult.GetCurrencyPage2(strWhere, paras, PageControl1.PageIndex, PageControl1.PageSize, ref totalCount);

            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // A single quote is appended to each row's User_Account before binding.
                    dr["User_Account"] = dr["User_Account"] + "'";
                }
            }



            ControlBindHelper.BindRepeaterList(dt, rp_Item);
            // Passes the total number of matching rows to the pager.
            PageControl1.RecordCount = Convert.ToInt32(totalCount);
            #endregion

        }
        #endregion

        protected void btn_query_Click(object sender, EventArgs e)
        {
            DataBindGrid();
        }
        

    }
}
