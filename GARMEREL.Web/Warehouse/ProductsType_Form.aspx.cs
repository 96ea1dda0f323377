/*
 * Add and edit form for a Warehouse_ProductsType category. On first load it fills the PT_FID
 * parent list with active categories and presets the parent from FID. When key is given it then
 * binds that category's columns onto controls with matching IDs. Save collects the controls, maps
 * an empty parent to "0", and submits keyed on PT_ID with key as the match value.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using GARMEREL.Busines;
using RM.Common.DotNetUI;
using RM.Common.DotNetData;
using System.Text;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
using RM.Common.DotNetBean;
using GARMEREL.Web.App_Code;

namespace GARMEREL.Web.Warehouse
{
    public partial class ProductsType_Form : PageBase
    {
        private string _key;
        private string _FID;
        protected void Page_Load(object sender, EventArgs e)
        {
            _key = Request["key"];
            _FID = Request["FID"];
            if (!IsPostBack)
            {
                // The parent options have to be bound first so that the FID preset and the stored
                // parent bound by InitData have an option to select. InitData runs last, so the
                // stored parent wins over FID.
                InitParentId();
                if (!string.IsNullOrEmpty(_FID))
                {
                    PT_FID.Value = _FID;
                }
                if (!string.IsNullOrEmpty(_key))
                {
                    InitData();
                }
            }
        }

        /// <summary>
        /// 初始化类别
        /// </summary>
        private void InitData()
        {
            Hashtable ht = DataFactory.SqlDataBase().GetHashtableById("Warehouse_ProductsType", "PT_ID", _key);
            if (ht.Count > 0 && ht != null)
            {
                ControlBindHelper.SetWebControls(this.Page, ht);
            }
        }

        /// <summary>
        /// 初始化父Id节点
        /// </summary>
        private void InitParentId()
        {
            StringBuilder strSql = new StringBuilder();
            // Rows whose PT_FID is not '0' get a "----" prefix so children stand out in the list,
            // e.g. a child named Cups shows as "----Cups". Root rows appear as plain names.
            strSql.Append("SELECT PT_ID, (case when PT_FID ='0' then '' else '----' end) + PT_Name AS PT_Name ");
            strSql.Append(" FROM Warehouse_ProductsType ");
            strSql.Append(" WHERE DeleteMark = 1 ");
            strSql.Append(" ORDER BY PT_ID ASC");
            DataTable dt = DataFactory.SqlDataBase().GetDataTableBySQL(strSql);
            // When editing, the category being edited is removed from the list so it is not
            // offered as its own parent.
            if (!string.IsNullOrEmpty(_key))
            {
                if (DataTableHelper.IsExistRows(dt))
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (dt.Rows[i]["PT_ID"].ToString() == _key) dt.Rows.RemoveAt(i);
                    }
                }
            }
            // Option text comes from the prefixed PT_Name and the value from PT_ID, with the given
            // caption as the first entry.
            ControlBindHelper.BindHtmlSelect(dt, PT_FID, "PT_Name", "PT_ID", "产品种类 - 父节");
        }

        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Save_Click(object sender, EventArgs e)
        {
            Hashtable hash = new Hashtable();
            hash = ControlBindHelper.GetWebControls(this.Page);
            // Choosing no parent stores "0", the same value InitParentId treats as a root
            // category.
            if (PT_FID.Value == "")
            {
                hash["PT_FID"] = "0";
            }
            bool result = DataFactory.SqlDataBase().Submit_AddOrEdit("Warehouse_ProductsType", "PT_ID", _key, hash);
            if (result)
            {
                ShowMsgHelper.AlertMsg("操作成功！");
            }
            else
            {
                ShowMsgHelper.Alert_Error("操作失败！");
            }
        }
    }
}
