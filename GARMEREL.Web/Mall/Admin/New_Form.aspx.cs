/*
 * Admin form that adds or edits a row in Mall_News. On the first request it fills the N_type
 * dropdown with the category tree, depth first and indented, and preselects "fid" if given. When
 * "Key" is present it also loads that news row into the controls. Save_Click checks the required
 * fields and stores an uploaded cover image under /Resources/News/Img/ with a timestamp name. It
 * then inserts through Mall_DAL.Add_News when there is no key, or updates the keyed row through
 * Submit_AddOrEdit.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RM.Common.DotNetUI;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using GARMEREL.Busines;
using GARMEREL.Web.App_Code;
using RM.Common.DotNetCode;
using CalroTra.Models;
using CalroTra.Dal;
using System.IO;
using System.Drawing.Imaging;

using RM.Common.DotNetImage;

namespace GARMEREL.Web.Mall.Admin
{
    /// <summary>
    /// New_Form
    /// 表单(Editable)文件
    /// </summary>
    public partial class New_Form : System.Web.UI.Page
    {
        /// <summary>
        /// 是否允许操作,默认false不可以操作
        /// </summary>
        public bool ftrue = false;

        /// <summary>
        /// Cover image path for the page, set by InitialPageData to the stored path or to a
        /// placeholder.
        /// </summary>
        public String img_url = "";

        /// <summary>
        /// An empty value means the form adds a new record, and a value means it edits the record
        /// with that N_ID.
        /// </summary>
        private string DataId;
        

        #region 页面加载方法
        /// <summary>
        /// 页面加载方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            DataId = Request["Key"];
            // Runs only on the first request, so a postback does not add the category options to
            // the dropdown a second time.
            if (!IsPostBack)
            {
                InitParentId();
                //初始化页面数据
                if (!string.IsNullOrEmpty(DataId) && !IsPostBack)
                    InitialPageData();
            }
        }

        /// <summary>
        /// 绑定菜单
        /// </summary>
        private void InitParentId()
        {
            // Convert.ToInt32 turns a missing query value into 0, so a request without "fid"
            // leaves the dropdown selection unchanged.
            int id = Convert.ToInt32(Request.QueryString["Key"]);
            int fid = Convert.ToInt32(Request.QueryString["fid"]);
            DataTable dt = new Mall_DAL().GetNewType().Tables[0];
            if (DataTableHelper.IsExistRows(dt))
            {
                DataView dv = new DataView(dt);
                // Top-level categories have T_FID '0'. Each one is added and followed at once by
                // its subtree, which puts the options in depth-first order.
                dv.RowFilter = "T_FID = '0'";
                foreach (DataRowView dr in dv)
                {
                    N_type.Items.Add(new ListItem(dr["T_TypeName"].ToString(), dr["T_ID"].ToString()));
                    GetTreeNode(dr["T_ID"].ToString(), dt, "　");
                }
            }

            //如果传入父ID值,替换掉父ID
            if (fid != 0)
            {
                N_type.Value = fid.ToString();                
            }
        }
       /// <summary>
       /// 遍历生成下拉列表
       /// </summary>
       /// <param name="parentID"></param>
       /// <param name="dtNode"></param>
       /// <param name="abc"></param>
        public void GetTreeNode(string parentID, DataTable dtNode, string abc)
        {
            DataView dv = new DataView(dtNode);
            // Adds the children of parentID with the prefix abc and recurses with one more
            // full-width space. A second-level category gets one space and a third-level one gets
            // two. The recursion stops when the filter finds no rows.
            dv.RowFilter = "T_FID = '" + parentID + "'";
            if (dv.Count > 0)
            {
                foreach (DataRowView dr in dv)
                {
                    N_type.Items.Add(new ListItem(abc + dr["T_TypeName"].ToString(), dr["T_ID"].ToString()));
                    GetTreeNode(dr["T_ID"].ToString(), dtNode, abc + "　");
                }
            }
        }

        #endregion

        #region 初始化页面数据
        private void InitialPageData()
        {

            // Loads the row whose N_ID equals DataId and binds its values onto the page's
            // controls.
            Hashtable ht = DataFactory.SqlDataBase().GetHashtableById("Mall_News", "N_ID", DataId);
            if (ht.Count > 0 && ht != null)
            {

                ControlBindHelper.SetWebControls(this.Page, ht);
                // A row with no stored image shows the noimg.gif placeholder.
                if (ht["N_img"] != "" && ht["N_img"] != null)
                {
                    img_url = ht["N_img"].ToString();
                }
                else
                {
                    img_url = "/Resources/News/Img/noimg.gif";
                }
            }
        }
        #endregion

        #region 保存数据
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Save_Click(object sender, EventArgs e)
        {
            Hashtable dataEntity = new Hashtable();
            // Collects the posted control values; the code below reads keys such as N_title,
            // N_type and mate from this table.
            dataEntity = ControlBindHelper.GetWebControls(this.Page);
            if (string.IsNullOrEmpty(N_title.Value) || string.IsNullOrEmpty(N_cantent.Value) || string.IsNullOrEmpty(N_type.Value))
            {
                ShowMsgHelper.Alert_Error("不允许存在空项！");
            }
            else
            {
                if (FileUpload1.PostedFile.FileName != "")
                {
                    string TrueFileName = "";
                    string Savepath = "";
                    ImgOperate iot = new ImgOperate();
                    // Verifyimg returns "ok" for an accepted image; any other return value is
                    // shown to the user as the error and nothing is saved.
                    string verifyimg = iot.Verifyimg(FileUpload1);
                    if (verifyimg == "ok")
                    {
                       

                        String fileName = FileUpload1.PostedFile.FileName;
                        // Keeps the extension with its dot, so "photo.jpg" gives ".jpg".
                        int pos = fileName.LastIndexOf(".");
                        TrueFileName = fileName.Substring(pos).ToString();
                        // The base name joins year, month, day, hour, minute, second and
                        // millisecond as unpadded digits.
                        Savepath = System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString() + System.DateTime.Now.Day.ToString() + System.DateTime.Now.Hour.ToString() + System.DateTime.Now.Minute.ToString() + System.DateTime.Now.Second.ToString() + System.DateTime.Now.Millisecond.ToString();

                        String configPath = Server.MapPath("/Resources/News/Img/");
                        // If the folder cannot be created, the save stops with an alert before any
                        // database write.
                        if (!Directory.Exists(configPath))
                        {
                            try
                            {
                                Directory.CreateDirectory(configPath);

                            }
                            catch (Exception)
                            {
                                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("UserInfo_Form_cjsb"));
                                return;
                            }
                        }
                        configPath = configPath + Savepath + TrueFileName;
                        FileUpload1.PostedFile.SaveAs(configPath);

                        string fengmian = Server.MapPath("/Resources/News/Img/fengmian.jpg");
                    }
                    else
                    {
                        ShowMsgHelper.Alert_Error(verifyimg);
                        return;
                    }

                    // Only the site-relative path goes to the database, not the physical path from
                    // MapPath.
                    dataEntity["N_img"] = "/Resources/News/Img/" + Savepath + TrueFileName;//相对路径存入数据库
                }
                else
                {
                    // With no upload, a new record gets the nofeng.png default. An edit removes
                    // the key, so no N_img value is sent with the update.
                    if (string.IsNullOrEmpty(DataId))
                        dataEntity["N_img"] = "/Resources/News/Img/nofeng.png";//相对路径存入数据库
                    else
                        dataEntity.Remove("N_img");
                }
                if (string.IsNullOrEmpty(DataId))
                {
                    // The numeric fields go through Convert.ToInt16 and Convert.ToInt32, so
                    // non-numeric input throws here instead of returning false.
                    bool OK = new Mall_DAL().Add_News(dataEntity["N_title"].ToString(),
                                                       dataEntity["N_cantent"].ToString(),
                                                       dataEntity["N_Author"].ToString(),
                                                       dataEntity["N_Source"].ToString(),
                                                       Convert.ToInt16(dataEntity["N_type"]),
                                                       dataEntity["mate"].ToString(),
                                                       Convert.ToInt32(dataEntity["N_Recommend"].ToString()),
                                                       Convert.ToInt32(dataEntity["N_Number"].ToString()),
                                                       dataEntity["N_img"].ToString());
                    if (OK == true)
                    {
                        ShowMsgHelper.AlertMsg("增加成功！");
                    }
                    else
                    {
                        ShowMsgHelper.Alert_Error("增加失败！");

                    }

                }
                else
                {
                    // Edits go through Submit_AddOrEdit on Mall_News keyed by N_ID = DataId, using
                    // every field collected from the form.
                    bool isOk = DataFactory.SqlDataBase().Submit_AddOrEdit("Mall_News", "N_ID", DataId, dataEntity);
                    if (isOk)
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
        #endregion
    }
}
