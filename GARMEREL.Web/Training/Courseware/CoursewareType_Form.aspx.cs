/*
 * Add and edit form for courseware types. On the first load it fills the parent dropdown with the
 * whole type tree, indented one dash per level, and preselects the parent passed in FID. When a
 * key is given, it also loads the stored row and its chapter and trial flags. Saving maps the two
 * checkboxes to "1" or "0", rejects names with certain separator characters, gives new rows a GUID
 * id and turns an empty parent into root "0". It then writes PRINOVIO_CoursewareType. After a
 * successful write it removes two cached type-list entries from the hash store.
 */
using System;
using System.Web.UI.WebControls;
using GARMEREL.Busines;
using System.Collections;
using RM.Common.DotNetRedis;
using CalroTra.Dal;
using GARMEREL.Web.App_Code;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;
using System.Data;
using RM.Common.DotNetBean;
namespace GARMEREL.Web.Training.Courseware
{
    public partial class CoursewareType_Form : PageBase
    {
        /// <summary>
        /// An empty _key means a new type. It is read again on postbacks so that Save_Click knows
        /// whether a new id is needed.
        /// </summary>
        private string _key;
        private string _FID;
        private ADOTKS_CoursewareType adoPrinovioType = new ADOTKS_CoursewareType();
        /// <summary>
        /// Within this class, the hash store client is used only to remove cached type lists after
        /// a successful save.
        /// </summary>
        HashOperator adoredis = new HashOperator();
        protected void Page_Load(object sender, EventArgs e)
        {
            _key = Request["key"];
            _FID = Request["FID"];
            if (!IsPostBack)
            {
                // Filling the dropdown first gives the FID and stored values options to match.
                // InitData runs last, so the stored parent replaces the FID preselection.
                this.InitParentId();
                if (!string.IsNullOrEmpty(_FID))
                {
                    CoursewareType_ParentId.Value = _FID;
                }
                if (!string.IsNullOrEmpty(_key))
                {
                    this.InitData();
                }
                else
                {
                }
            }
        }

        private void InitData()
        {
            Hashtable ht = DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_CoursewareType", "CoursewareType_CtId", _key);
            // Only the value "1" checks the box, and any other value leaves it unchecked.
            if (ht["ISCHAPTER"].ToString() == "1" ? true : false)
                this.isChapter.Checked = true;
            else
            {
                this.isChapter.Checked = false;
            }
            if (ht["ISTRIAL"].ToString() == "1" ? true : false)
                this.isTrial.Checked = true;
            else
            {
                this.isTrial.Checked = false;
            }
            if (ht != null && ht.Count > 0)
            {
                // Pushes the stored values onto the page controls whose ids match the column
                // names.
                ControlBindHelper.SetWebControls(this.Page, ht);
            }
        }





        /// <summary>
        /// 初始化上级类别
        /// </summary>
        public void InitParentId()
        {
            // The first option has an empty value, and Save_Click turns an empty selection into
            // root parent "0".
            CoursewareType_ParentId.Items.Add(new ListItem(LanguageHelper.GetKey("Courseware_CourType_Kjfl") + " - " + LanguageHelper.GetKey("Courseware_Script_Form_Parant"), ""));
            DataTable dt = adoPrinovioType.GetAllTable();
            if (RM.Common.DotNetData.DataTableHelper.IsExistRows(dt))
            {
                DataView newdv1 = new DataView(dt);
                newdv1.RowFilter = "CoursewareType_ParentId = '0'";
                foreach (DataRowView row in newdv1)
                {
                    CoursewareType_ParentId.Items.Add(new ListItem(row["CoursewareType_CtName"].ToString(), row["CoursewareType_CtId"].ToString()));
                    // Children start with one full-width space of indent, and every deeper level
                    // adds another dash.
                    this.GetTreeNode(row["CoursewareType_CtId"].ToString(), dt, "　");
                }
            }
            else
            {
                // With no types, a single "Null" option is added, and its value equals its text.
                CoursewareType_ParentId.Items.Add(new ListItem(LanguageHelper.GetKey("Null")));
            }
        }


        /// <summary>
        /// 绑定树
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="dtNode"></param>
        public void GetTreeNode(string parentID, DataTable dtNode, string abc)
        {
            DataView newdv = new DataView(dtNode);
            newdv.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";
            if (newdv.Count > 0)
            {
                if (string.IsNullOrEmpty(_key))
                {
                    foreach (DataRowView row in newdv)
                    {
                        CoursewareType_ParentId.Items.Add(new ListItem(abc + "—" + row["CoursewareType_CtName"], row["CoursewareType_CtId"].ToString()));
                        this.GetTreeNode(row["CoursewareType_CtId"].ToString(), dtNode, abc + "—");
                    }
                }
                else
                {
                    foreach (DataRowView row in newdv)
                    {
                        // While editing, reaching the option whose id equals _key selects that
                        // type's parent in the dropdown.
                        if (row["CoursewareType_CtId"].ToString() == _key.ToString())
                            CoursewareType_ParentId.Value = parentID;
                        CoursewareType_ParentId.Items.Add(new ListItem(abc + "—" + row["CoursewareType_CtName"], row["CoursewareType_CtId"].ToString()));
                        this.GetTreeNode(row["CoursewareType_CtId"].ToString(), dtNode, abc + "—");
                    }
                }
            }
        }


        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        protected void Save_Click(object sender, EventArgs e)
        {
            Hashtable ht = new Hashtable();
            ht = ControlBindHelper.GetWebControls(this.Page);
            // The checkbox states replace whatever the control hashtable held for these keys and
            // are stored as "1" or "0".
            if (isChapter.Checked)
            {
                ht["isChapter"] = "1";
            }
            else
            {
                ht["isChapter"] = "0";
            }
            if (isTrial.Checked)
            {
                ht["isTrial"] = "1";
            }
            else
            {
                ht["isTrial"] = "0";
            }

            // A name containing #, /, ? or & after the first character is refused before any
            // write. The error reuses the certificate-type message key.
            if (ht["CoursewareType_CtName"].ToString().IndexOf("#") > 0 || ht["CoursewareType_CtName"].ToString().IndexOf("/") > 0 || ht["CoursewareType_CtName"].ToString().IndexOf("?") > 0 || ht["CoursewareType_CtName"].ToString().IndexOf("&") > 0)
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("CertificateType_Category names"));
                return;
            }

            if (string.IsNullOrEmpty(_key))
            {
                // Only new rows get a GUID key. An edit keeps the id passed in key.
                ht["CoursewareType_CtId"] = CommonHelper.GetGuid;//主键ID
            }
            if (CoursewareType_ParentId.Value == "")
            {
                // An empty parent selection is stored as "0", the root marker that InitParentId
                // filters on.
                ht["CoursewareType_ParentId"] = "0";
            }
            //操作数据
            bool result = DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_CoursewareType", "CoursewareType_CtId", _key, ht);

            if (result)
            {
                // The cache entries are cleared only when the write succeeded.
                RedisCler();
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG"));
            }
            else
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB"));
            }

        }
        public void RedisCler()
        {
            // Both cache keys are removed after every successful save, whether it added a new type
            // or edited an existing one.
            adoredis.Remove("ADOTKS_CoursewareTypeGetAllTable");
            adoredis.Remove("ADOTKS_CoursewareTypeGetAll");
        }
    }
}
