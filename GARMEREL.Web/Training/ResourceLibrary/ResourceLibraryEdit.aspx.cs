/*
 * Edits one PRINOVIO_ResourceLibrary row. On first load it fills the type dropdown and, when a key
 * is given, copies the row's columns into the page controls through ControlBindHelper. Saving
 * reads the controls back into a hashtable, adds the selected type's display text, and calls
 * Submit_AddOrEdit, then alerts a localized success or failure message.
 */
using GARMEREL.Busines;
using RM.Common.DotNetConfig;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.ResourceLibrary
{
    public partial class ResourceLibraryEdit : System.Web.UI.Page
    {
        private string str_key = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing key becomes "", so the later Split calls never see null.
            str_key = Request["key"] ?? "";
            if (!IsPostBack)
            {
                // The dropdown is filled before Bind so the loaded Resource_TypeID value has an
                // item it can match.
                InitParentId();
                if (!string.IsNullOrEmpty(str_key) && (!IsPostBack))
                    this.Bind();
            }
        }

        private void InitParentId()
        {
            ADOTKS_CoursewareType adectype = new ADOTKS_CoursewareType();      
            IList<PRINOVIO_CoursewareType> col = adectype.GetAll();
            if (col != null && col.Count > 0)
            {
                foreach (PRINOVIO_CoursewareType model in col)
                {
                    Resource_TypeID.Items.Add(new ListItem(model.CoursewareType_CtName, model.CoursewareType_CtId));
                }
            }

        }
        public void Bind()
        {
            // Only the part before the first backtick is used as Resource_ID: "42`x" reads row 42.
            System.Collections.Hashtable ht = GARMEREL.Busines.DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_ResourceLibrary", "Resource_ID", str_key.Split('`')[0]);
            if (ht != null && ht.Count > 0)
            {
                RM.Common.DotNetUI.ControlBindHelper.SetWebControls(this.Page, ht);
            }
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            System.Collections.Hashtable htWebControl = new System.Collections.Hashtable();
            htWebControl = RM.Common.DotNetUI.ControlBindHelper.GetWebControls(this.Page);
            //分类名称随分类一起保存 (列表显示分类名称)
            htWebControl["Resource_TypeName"] = Resource_TypeID.Items[Resource_TypeID.SelectedIndex].Text;
            // Same backtick rule as Bind, so the save targets the row that was loaded.
            bool isSubmit = GARMEREL.Busines.DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_ResourceLibrary", "Resource_ID", str_key.Split('`')[0], htWebControl);
            if (isSubmit)
            {
                RM.Common.DotNetUI.ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG",""));
            }
            else
            {
                RM.Common.DotNetUI.ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("SB", ""));
            }
        }
    }
}
