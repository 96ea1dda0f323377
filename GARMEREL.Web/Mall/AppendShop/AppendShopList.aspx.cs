/*
 * Code-behind for a paged shop-ware list, built as checkbox table rows in the public string
 * strlist. Page_Load fills the search-field dropdown, keeps the Key query value and hooks
 * PageControl1's page event. Paging runs PageControl1_pageHandler, which filters by type when Key
 * is present. The search button builds a LIKE condition from the chosen field and text instead.
 * Both paths end in bindList, which fetches one page through ado, newest first, and gives the
 * total to the pager.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GARMEREL.Web.UserControl;
using CalroTra.Dal;
using RM.Common.DotNetConfig;
namespace GARMEREL.Web.Mall.AppendShop
{
    public partial class AppendShopList : GARMEREL.Web.App_Code.PageBase
    {
        /// <summary>
        /// bindList only ever appends to this, so it holds the rows of every bindList call made on
        /// this page instance.
        /// </summary>
        public string strlist = "";

        /// <summary>
        /// Holds the Key query value; when it is non-empty, paging shows only those types.
        /// </summary>
        private string key = "";
        ADOBase_AppendShopWare ado = new ADOBase_AppendShopWare();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Each option's value is a column name that lbtSearch_Click puts into the WHERE text.
            Searchwhere.Items.Add(new ListItem(LanguageHelper.GetKey("Mall_shangpingName", ""), "ShopWare_Name"));
            Searchwhere.Items.Add(new ListItem(LanguageHelper.GetKey("Mall_shangpinType", ""), "ShopWare_Type"));
            key = Request["Key"];
            // A page object lives for one request, so the pager event is wired again on every
            // load.
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);

        }
        /// <summary>
        /// 翻页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            string srtwhere = "";
            if (key != null && key != "")
            {
                // The result of QuoteIdList is placed as-is inside the IN (...) list.
                srtwhere = "and ShopWare_Type in (" + GARMEREL.Web.Training.Courseware.CS_List.QuoteIdList(key) + ")";
            }
            bindList("ShopWare_CreateDate", "desc", srtwhere);
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="orderstr">排序字段</param>
        /// <param name="ordertype">排序方式</param>
        /// <param name="sqlwhere">条件</param>
        public void bindList(string orderstr, string ordertype, string sqlwhere)
        {
            int count = 0;// 记录条数
            // count comes back through ref and is passed on to PageControl1.RecordCount below.
            DataTable dt = ado.GetAllPage(sqlwhere, orderstr, ordertype, PageControl1.PageIndex, PageControl1.PageSize, ref count);

            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    strlist = strlist + "<tr><td><input type=\"checkbox\" name=\"checkbox\" value=" + dr["KEY"] + "></td>";
                    strlist = strlist + "<td>" + HttpUtility.HtmlEncode(dr["ShopWare_Name"].ToString()) + "</td>";
                    strlist = strlist + "<td>" + dr["ShopWare_Type"] + "</td>";
                    strlist = strlist + "<td>" + dr["ShopWare_Price"] + "</td>";
                    strlist = strlist + "<td>" + dr["ShopWare_Unit"] + "</td>";
                    strlist = strlist + "<td>" + dr["ShopWare_CreateDate"] + "</td></tr>";
                }
            }
            else 
            {
                // Only a null table shows this message row; a table with no rows adds nothing to
                // strlist.
                strlist = strlist + "<tr><td colspan='6' style='color:red;text-align:center'>" + LanguageHelper.GetKey("Null") + "</td></tr>";
            }
            PageControl1.RecordCount = Convert.ToInt32(count);
        }

        protected void lbtSearch_Click(object sender, EventArgs e)
        {
            string field = Searchwhere.Value;
            string keyv = txt_Search.Value;
            string strwhere = "";
            // Searchwhere's value comes from the client; an empty value, or one with anything but
            // letters, digits or underscores, falls back to ShopWare_Name, because the field goes
            // into the SQL unquoted.
            if (!IsSafeColumn(field))
            {
                field = "ShopWare_Name";
            }
            if (field == "ShopWare_Type")
            {
                // ShopWare_Type holds a type id, so the keyword is matched against the type's name
                // looked up in PRINOVIO_CoursewareType.
                strwhere = "and (select CoursewareType_CtName from  PRINOVIO_CoursewareType where CoursewareType_CtId=ShopWare_Type) like '%" + SqlSafe(keyv) + "%'";
            }
            else
            {
                strwhere = "and " + field + " like '%" + SqlSafe(keyv) + "%'";
            }
            bindList("ShopWare_CreateDate", "desc", strwhere);

        }

        private static string SqlSafe(string value)
        {
            // Doubles single quotes so the value stays inside its quoted SQL literal, e.g. O'Neil
            // becomes O''Neil; null stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        private static bool IsSafeColumn(string value)
        {
            // Accepts only a non-empty string of letters, digits and underscores, e.g.
            // ShopWare_Name passes and "Name desc" fails on the space.
            if (string.IsNullOrEmpty(value)) return false;
            foreach (char c in value)
            {
                if (!char.IsLetterOrDigit(c) && c != '_') return false;
            }
            return true;
        }
    }
}
