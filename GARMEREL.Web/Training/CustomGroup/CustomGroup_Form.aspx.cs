/*
 * Shows and saves one row of PRINOVIO_CustomGroup: it edits that row when the key query value is
 * present and creates a new row otherwise. On first load, InitParentId fills the parent dropdown,
 * recursing through GetTreeNode to indent child groups. InitData then binds the stored row to the
 * controls and selects its parent. Save_Click collects the control values and may store an
 * uploaded image with a 32x32 thumbnail. It then checks the name, writes the group row and adds
 * one detail row per selected ID. The _key field, set in every Page_Load, steers both the tree
 * building and whether a new CGID is generated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using GARMEREL.Busines;
using CalroTra.Models;
using CalroTra.Dal;
using System.Collections;
using System.Data;
using RM.Common.DotNetImage;
using RM.Common.DotNetUI;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using RM.Common.DotNetConfig;
namespace GARMEREL.Web.Training.CustomGroup
{
    public partial class CustomGroup_Form : GARMEREL.Web.App_Code.PageBase
    {
        
        /// <summary>
        /// Data access for the group table; its full table is the source for the parent dropdown
        /// tree.
        /// </summary>
        private ADOTKS_CustomGroup adoPrinovioType = new ADOTKS_CustomGroup();
        /// <summary>
        /// Adds the detail rows that link a saved group to each selected ID, only after the group
        /// row is written.
        /// </summary>
        private ADOTKS_CustomDetail adoCD = new ADOTKS_CustomDetail();
        /// <summary>
        /// Group ID from the query string, where empty or null means a new group; it is read on
        /// every request so that postback saves also see it.
        /// </summary>
        string _key;
        string _FID;
        protected void Page_Load(object sender, EventArgs e)
        {
            _key = Request["key"];
            if (!IsPostBack)
            {
                // The list is rebuilt only on first load; postbacks keep the items restored from
                // view state.
                ddlCGName.Items.Clear();
                InitParentId();
                if (!string.IsNullOrEmpty(_key))
                {
                    // Runs after the list is filled, so the parent value it sets matches an
                    // existing item.
                    InitData();
                }
                // An mid query value overrides any parent chosen above and preselects that group
                // as the parent.
                if (!string.IsNullOrEmpty(Request["mid"]))
                {
                    ddlCGName.Value = Request["mid"];
                }
            }
        }

        private void InitData()
        {
            Hashtable htData = DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_CustomGroup", "CGID", _key);
            if (htData.Count > 0 && htData != null)
            {
                // Copies each column value into the control whose ID matches the column name.
                ControlBindHelper.SetWebControls(this.Page, htData);
            }
            if (!string.IsNullOrEmpty(_key))
            {
                // Selects the stored parent ID; a top-level group stores "0", which matches the
                // root entry added first.
                ddlCGName.Value = htData["CGFID"].ToString();
            }

        }
        public void InitParentId()
        {
            // The first entry, with value "0", stands for no parent and matches the CGFID of
            // top-level groups.
            ddlCGName.Items.Add(new System.Web.UI.WebControls.ListItem(LanguageHelper.GetKey("Courseware_CourType_Kjfl") + " - " + LanguageHelper.GetKey("Courseware_Script_Form_Parant"), "0"));
            DataTable dtTreeNode = adoPrinovioType.GetAllTable();
            // Role type "1" sees the full tree starting from the roots; any other user sees only
            // groups whose CustomGroup_Organize text contains one of their own IDs, along with
            // those groups' subtrees.
            if (!RequestSession.GetSessionUser().RoleType.ToString().Equals("1"))
            {
                string userid = RequestSession.GetSessionUser().UserId.ToString();
                System.Text.StringBuilder strSql = new System.Text.StringBuilder();
                // Gathers every ID the user belongs to: user groups, roles, organizations and the
                // user's own ID. UNION drops duplicate IDs.
                strSql.Append("select UserGroup_ID from Base_UserInfoUserGroup where user_id =@UserID\r\nunion\r\nselect Roles_ID from Base_UserRole where user_id=@UserID\r\nunion\r\nselect Organization_ID from Base_StaffOrganize where user_id=@UserID\r\nunion \r\nselect @UserID ");
                SqlParam[] sqlparams = new SqlParam[] { new SqlParam("@UserID", userid) };
                DataSet roleds = DataFactory.SqlDataBase().GetDataSetBySQL(strSql, sqlparams);
                if (roleds != null && roleds.Tables.Count > 0)
                {
                    foreach (DataRow dr in roleds.Tables[0].Rows)
                    {
                        DataView dv = new DataView(dtTreeNode);
                        // A LIKE substring match, so a group that contains two of the user's IDs
                        // is added twice, subtree included.
                        dv.RowFilter = " CustomGroup_Organize like '%" + dr[0].ToString() + "%'";
                        if (dv.Count > 0)
                        {
                            foreach (DataRowView drn in dv)
                            {
                                ddlCGName.Items.Add(new System.Web.UI.WebControls.ListItem(drn["CGName"].ToString(), drn["CGID"].ToString()));
                                // Appends the matched group's descendants right after it, so each
                                // branch stays together in the list.
                                GetTreeNode(drn["CGID"].ToString(), dtTreeNode, "");
                            }
                        }
                    }
                }
            }
            else
            {
                if (DataTableHelper.IsExistRows(dtTreeNode))
                {
                    DataView dv = new DataView(dtTreeNode);
                    // Top-level groups carry the parent ID "0".
                    dv.RowFilter = "CGFID = '0'";
                    foreach (DataRowView drn in dv)
                    {
                        ddlCGName.Items.Add(new System.Web.UI.WebControls.ListItem(drn["CGName"].ToString(), drn["CGID"].ToString()));
                        GetTreeNode(drn["CGID"].ToString(), dtTreeNode, "");
                    }
                }
            }

        }
        /// <summary>
        /// Walks the tree depth first. For each row whose CGFID equals parentID, it adds the row
        /// with one more full-width space of indent than its parent, then recurses into that row's
        /// children. Example: root A with child B and grandchild C lists as A, then B with one
        /// space, then C with two spaces. Recursion stops at rows that have no children.
        /// </summary>
        public void GetTreeNode(string parentID, DataTable dtNode, string abc)  //abc返回符号
        {
            DataView dvNode = new DataView(dtNode);
            dvNode.RowFilter = "CGFID = '" + parentID + "'";
            if (dvNode.Count > 0)
            {

                // The two branches differ only in the check on the group being edited.
                if (string.IsNullOrEmpty(_key))
                {
                    foreach (DataRowView drn in dvNode)
                    {
                        ddlCGName.Items.Add(new System.Web.UI.WebControls.ListItem(abc + "　" + drn["CGName"], drn["CGID"].ToString()));

                        this.GetTreeNode(drn["CGID"].ToString(), dtNode, abc + "　");


                    }
                }
                else
                {
                    foreach (DataRowView drn in dvNode)
                    {
                        // While editing, this selects the edited group's parent; InitData later
                        // sets the same value again from the stored row.
                        if (drn["CGID"].ToString() == _key)
                        {
                            ddlCGName.Value = parentID;

                        }
                        ddlCGName.Items.Add(new System.Web.UI.WebControls.ListItem(abc + "　" + drn["CGName"], drn["CGID"].ToString()));

                        this.GetTreeNode(drn["CGID"].ToString(), dtNode, abc + "　");

                    }
                }

            }
        }


        /// <summary>
        /// 新建/修改自定义分组
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Save_Click(object sender, EventArgs e)
        {

            Hashtable htGetData = new Hashtable();
            string user = "";
            // The posted users value is a comma list of "id|label" pairs, and only each id is
            // kept. Example: "u1|Ann,u2|Bob" gives "u1,u2". That string is saved as
            // CustomGroup_Organize, the text the dropdown filter searches.
            if (!string.IsNullOrEmpty(Request.Form["users"] ?? ""))
            {
                string[] users = Request.Form["users"].ToString().Split(',');
                for (int i = 0; i < users.Length; i++)
                {
                    if (i == 0)
                    {
                        user = users[i].Split('|')[0];
                    }
                    else
                    {
                        user = user + "," + users[i].Split('|')[0];
                    }


                }
            }

            // Keys are control IDs, so the dropdown value arrives as ddlCGName and the hidden
            // selection arrives as csids.
            htGetData = ControlBindHelper.GetWebControls(this.Page);
            #region 更换头像
            // An image is processed only when a file was chosen. Verifyimg returns "ok" or a
            // message that is shown to the user before the save stops.
            if (FileUpload1.PostedFile.FileName != "")
            {
                string extname = "";
                string newname = "";
                ImgOperate img = new ImgOperate();
                string a = img.Verifyimg(FileUpload1);

                if (a == "ok")
                {
                    string str_path = FileUpload1.PostedFile.FileName;
                    int i = str_path.LastIndexOf(".");
                    extname = str_path.Substring(i).ToString();
                    // The file name is the current date and time parts joined without padding; the
                    // uploaded file's extension is kept after it.
                    newname = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + DateTime.Now.Millisecond.ToString();

                    // Creates the image folder on demand; if that fails, the save stops with an
                    // error before any database write.
                    string temppath = Server.MapPath("/Resources/Img/");
                    if (!System.IO.Directory.Exists(temppath))
                    {
                        try
                        {
                            System.IO.Directory.CreateDirectory(temppath);
                        }
                        catch (Exception)
                        {
                            ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("UserInfo_Form_cjsb") ?? "");
                            return;
                        }
                    }
                    temppath = temppath + newname + extname;
                    // Keeps the full-size file and writes a 32x32 cropped copy beside it with a
                    // 32x32_ prefix; only the thumbnail's site path goes into CGImg.
                    FileUpload1.PostedFile.SaveAs(temppath);
                    string temppath1 = Server.MapPath("/Resources/Img/32x32_" + newname + extname);
                    ImgOperate.MakeThumbnail(temppath, temppath1, 32, 32, "Cut", 0);
                    htGetData["CGImg"] = "/Resources/Img/32x32_" + newname + extname;

                }
                else
                {
                    ShowMsgHelper.Alert_Error(a);
                    return;
                }
            }
            #endregion
            // Rejects a name containing #, /, ? or & after its first character, before anything is
            // stored.
            if (htGetData["CGName"].ToString().IndexOf("#") > 0 || htGetData["CGName"].ToString().IndexOf("/") > 0 || htGetData["CGName"].ToString().IndexOf("?") > 0 ||htGetData["CGName"].ToString().IndexOf("&") > 0)
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("CertificateType_Category names"));
                return;
            }
            if (string.IsNullOrEmpty(_key))
            {

                // Only a new group gets a generated CGID.
                htGetData["CGID"] = CommonHelper.GetGuid;

            }
            // The dropdown value becomes the parent ID, and its own key is then removed so it is
            // not passed on as a column.
            htGetData["CGFID"] = htGetData["ddlCGName"];
            htGetData["userid"] = "";
            htGetData["CustomGroup_Organize"] =  user;
            htGetData["createDate"] = System.DateTime.Now.ToString();
            htGetData.Remove("ddlCGName");

            // The selected IDs are taken out of the row data, because they are written as detail
            // rows after the group succeeds.
            string cssids = htGetData["csids"].ToString();
            htGetData.Remove("csids");
            bool Submitresult = DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_CustomGroup", "CGID", _key, htGetData);
            if (Submitresult)
            {
                if (cssids != "")
                {
                    // One model instance is reused and only CSID changes before each Add. Example:
                    // csids "a,b" adds two rows for the same user and group, one with CSID a and
                    // one with CSID b.
                    PRINOVIO_CustomDetail cdmodels = new PRINOVIO_CustomDetail();
                    cdmodels.Userid = RequestSession.GetSessionUser().UserId.ToString();
                    cdmodels.CGID = htGetData["CGID"].ToString();
                    foreach (string s in cssids.Split(','))
                    {
                        cdmodels.CSID = s;
                        adoCD.Add(cdmodels);
                    }
                }
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG"));
            }
            else
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB"));
            }
        }

    }
}
