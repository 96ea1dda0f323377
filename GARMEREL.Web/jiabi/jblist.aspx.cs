/*
 * Lists Jb_info records in a repeater with paging and an exact filter on info_num, and also serves
 * a delete call. A request with action "deljb" deletes the record whose id is in "key" and writes
 * the affected row count as the whole response. Any other non-empty action ends the response with
 * no output. Without an action, both the page control's pageHandler and the query button rebuild
 * the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;


using System.Data;
using RM.Common.DotNetJson;
using GARMEREL.Busines;
using CalroTra.Dal;
using CalroTra.Models;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RM.Common.DotNetUI;
using RM.Common.DotNetCode;
namespace GARMEREL.Web.jiabi
{
    public class jblist : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected HtmlInputText txtjbnum;
        protected Button btn_query;
        protected Repeater rp_Item;
        protected GARMEREL.Web.UserControl.PageControl PageControl1;

        ADOJb_info adoinfo = new ADOJb_info();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request["action"] != null && Request["action"].ToString() != "")
            {
                if (Request["action"].ToString() == "deljb")
                {
                    string id = Request["key"];
                    int rowCount = adoinfo.Delete(id);
                    Response.Write(rowCount);
                }
                // Response.End stops the page here, so no page markup follows the count.
                Response.End();
            }
            else
            {
                PageControl1.pageHandler += new EventHandler(pager_PageChanged);//绑定一个委托事件
            }

        }

        /// <summary> 
        /// 分页处理
        /// </summary>
        protected void pager_PageChanged(object sender, EventArgs e)
        {
            DataBindGrid();
        }
        protected void rp_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {

            
        }
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void DataBindGrid()
        {
            //读取用户数据
            int totalCount = 0;
            StringBuilder where = new StringBuilder();
            IList<SqlParam> dbparam = new List<SqlParam>();
            // The number is passed as the @info_num parameter and matched exactly; an empty box
            // lists every record.
            if (txtjbnum.Value != null && txtjbnum.Value != "")
            {
                where.Append(" and info_num = @info_num");
                dbparam.Add(new SqlParam("@info_num", txtjbnum.Value));
            }


            // totalCount is filled through ref with the count across all pages and then handed to
            // the pager for its page links.
            DataTable dt = adoinfo.GetCurrencyPage(where, dbparam, PageControl1.PageIndex, PageControl1.PageSize, ref totalCount);

            ControlBindHelper.BindRepeaterList(dt, rp_Item);
            PageControl1.RecordCount = Convert.ToInt32(totalCount);
        }

        protected void btn_query_Click(object sender, EventArgs e)
        {
            DataBindGrid();
        }
    }
}
