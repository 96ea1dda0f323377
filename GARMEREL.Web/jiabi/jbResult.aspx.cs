/*
 * Lists Jb_Result records whose Result_IsThrough is 0 in a paged repeater, optionally filtered by
 * a partial match on Result_ToUserName, and also serves a del action. A request with action=del
 * passes a comma-separated key list to Update2 as quoted ids and writes back the number it
 * returns. Other requests register the pager handler, so page changes and the query button both
 * rebind the grid through DataBindGrid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using RM.Common.DotNetUI;
using System.Text;
using RM.Common.DotNetCode;

namespace GARMEREL.Web.jiabi
{
    public partial class jbResult : System.Web.UI.Page
    {
        CalroTra.Dal.ADOJb_Result adoresult = new CalroTra.Dal.ADOJb_Result();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["action"]))
            {
                string aciton = Request.QueryString["action"];
                if (aciton == "del")
                {
                    string key = Request.QueryString["key"];
                    string ids = "";
                    // Each id has its single quotes doubled and is wrapped in quotes, so key a,b'c
                    // becomes 'a','b''c'; an empty key yields '' as the only id.
                    string[] idarr = key.Split(',');
                    foreach (string arr in idarr)
                    {
                        if (ids == "")
                        {
                            ids = "'" + arr.Replace("'", "''") + "'";
                        }
                        else
                        {
                            ids = ids + ",'" + arr.Replace("'", "''") + "'";

                        }
                    }
                    int num = adoresult.Update2(ids);
                    Response.Write(num);
                    Response.End();
                }
            }
            else
            {
                // The pager handler is attached only outside the del action, since that action
                // ends the response before any binding.
                PageControl1.pageHandler += new EventHandler(pager_PageChanged);
            }
        }

        protected void pager_PageChanged(object sender, EventArgs e)
        {
            DataBindGrid();
        }
        protected void rp_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {

        }
        private void DataBindGrid()
        {
            int count = 0;
            StringBuilder sbwhere = new StringBuilder();
            IList<SqlParam> paras = new List<SqlParam>();
           if (txtuName.Value != null && txtuName.Value != "")
           {
               sbwhere.Append(" and Result_ToUserName like '%" + txtuName.Value.Replace("'", "''") + "%'");
           }
            // Only rows with Result_IsThrough=0 are listed, with or without the name filter.
            sbwhere.Append(" and Result_IsThrough=0 ");
            DataTable dt = adoresult.GetCurrencyPage2(sbwhere, paras, PageControl1.PageIndex, PageControl1.PageSize, ref count);
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // A single quote is appended to each User_Account before binding, so the
                    // markup receives the altered value.
                    dr["User_Account"] = dr["User_Account"] + "'";
                }
            }
            ControlBindHelper.BindRepeaterList(dt, rp_Item);
            // count is filled through ref by GetCurrencyPage2 and gives the pager the total across
            // all pages, not just this page's rows.
            PageControl1.RecordCount = Convert.ToInt32(count);
        }

        protected void btn_query_Click(object sender, EventArgs e)
        {
            DataBindGrid();
        }
    }
}
