/*
 * Admin form for creating or editing a product bundle row in Base_AppendProduct and the detail
 * rows that link it to courses, chapters, live sessions and user groups. On first load it fills
 * the unit, recommendation and type dropdowns and renders the courseware-type tree as table rows.
 * For an existing key it turns the stored detail rows into client script in liststr and binds the
 * record to the controls. Save_Click optionally stores a cover image, replaces all detail rows
 * from the posted selections and saves the record, then snapshots the product page as static HTML
 * and saves again with its URL.
 */
using GARMEREL.Busines;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;
using GARMEREL.Web.App_Code;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using CalroTra.Dal;
using CalroTra.Models;
using System.Drawing.Imaging;
using RM.Common.DotNetBean;
using System.IO;

namespace GARMEREL.Web.Mall.AppendShop
{
    public partial class AppendProductForm : PageBase
    {

        /// <summary>
        /// Table rows for the courseware-type tree, filled by GetTreeTable on the first request and
        /// left empty on postbacks.
        /// </summary>
        public StringBuilder TableTree_CoursewareType = new StringBuilder();//课件类型
        /// <summary>
        /// Used only by GetTreeTable; InitParentId reads the same table through adoPrinovioType.
        /// </summary>
        ADOTKS_CoursewareType bll = new ADOTKS_CoursewareType();//教学类型
        /// <summary>
        /// Reads, deletes and inserts the bundle's detail rows.
        /// </summary>
        private ADOBase_AppendProductDetail adoapd = new ADOBase_AppendProductDetail();
        /// <summary>
        /// Client script calls that re-create the saved selections in the browser, built by
        /// GetBindList.
        /// </summary>
        public StringBuilder liststr = new StringBuilder();

        public string TypeId = "";
        /// <summary>
        /// Photo path of the loaded record; set only when an existing record is found.
        /// </summary>
        public string src = "";
        /// <summary>
        /// Specialty of the loaded record, which BindAppenProduct_Specialty compares against to
        /// preselect an option.
        /// </summary>
        public string dis = "";

        /// <summary>
        /// Record id from the key request value; when it is empty, Save_Click generates a new one.
        /// </summary>
        private string _key;
        CalroTra.Dal.ADOTKS_CoursewareType adoPrinovioType = new ADOTKS_CoursewareType();
        /// <summary>
        /// 页面加载，主键key
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Read on every request, postbacks included, so Save_Click knows whether it is
            // editing.
            _key = Request["key"];
            if (!IsPostBack)//加载页面时，后台事件无效。
            {
                // Unit options use the text returned by LanguageHelper.GetKey as both label and
                // value, so the stored unit is that text.
                AppendProduct_Unit.Items.Add(new ListItem(LanguageHelper.GetKey("Courseware_UY"), LanguageHelper.GetKey("Courseware_UY")));
                AppendProduct_Unit.Items.Add(new ListItem( LanguageHelper.GetKey("Courseware_UYT"), LanguageHelper.GetKey("Courseware_UYT")));
                AppendProduct_Unit.Items.Add(new ListItem( LanguageHelper.GetKey("Courseware_UYY"), LanguageHelper.GetKey("Courseware_UYY")));
                AppendProduct_Unit.Items.Add(new ListItem( LanguageHelper.GetKey("Courseware_UYN"), LanguageHelper.GetKey("Courseware_UYN")));

                // Recommendation values are 0, 2 and 1 in display order; only the value is stored.
                AppendProduct_Recommended.Items.Add(new ListItem( LanguageHelper.GetKey("Courseware_bxs"), "0"));
                AppendProduct_Recommended.Items.Add(new ListItem( LanguageHelper.GetKey("Courseware_wxtj"), "2"));
                AppendProduct_Recommended.Items.Add(new ListItem( LanguageHelper.GetKey("Courseware_xs"), "1"));


                // The tree table is built first, and InitData comes after the dropdown items so
                // the record can select among them.
                GetTreeTable();
                InitData();
            }
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitData()
        {
            // Type options must exist before GetBindList sets AppendProduct_Type.Value, or the
            // stored type could not be selected.
            InitParentId();

            GetBindList();
        }

        /// <summary>
        /// 读取课程实体
        /// </summary>
        public void GetBindList()
        {
            if (!string.IsNullOrEmpty(_key))
            {
                // All detail rows stored under this bundle id; each becomes one client call below.
                IList appendproduct = adoapd.GetAllByAppendProduct_ID(_key);
                if (appendproduct != null)
                {
                    liststr.Append("$(\"#cslist\").show();");

                    // Each detail type calls its own client function with the related id and the
                    // JavaScript-encoded name. The three group types pass the id and the type
                    // joined by '|', e.g. Getusers2Input('D1|type','Sales'). Types not listed here
                    // add nothing.
                    foreach (CalroTra.Dal.Base_AppendProductDetail model in appendproduct)
                    {
                        switch (model.AppendProductDetail_Type)
                        {
                            case "课程"://课程
                                liststr.Append("addNew('" + model.AppendProductDetail_OtherID + "','" + HttpUtility.JavaScriptStringEncode(model.AppendProductDetail_OtherName) + "');");
                                break;
                            case "试卷"://试卷
                                liststr.Append("SelectedExam('" + model.AppendProductDetail_OtherID + "','" + HttpUtility.JavaScriptStringEncode(model.AppendProductDetail_OtherName) + "');");
                                break;
                            case "商品"://商品
                                liststr.Append("SelectShop('" + model.AppendProductDetail_OtherID + "','" + HttpUtility.JavaScriptStringEncode(model.AppendProductDetail_OtherName) + "');");
                                break;
                            case "章节"://章节
                                liststr.Append("addChapList('" + model.AppendProductDetail_OtherID + "','" + HttpUtility.JavaScriptStringEncode(model.AppendProductDetail_OtherName) + "');");
                                break;
                            case  "所属部门"://所属部门
                                liststr.Append("Getusers2Input('" + HttpUtility.JavaScriptStringEncode(model.AppendProductDetail_OtherID + "|"+model.AppendProductDetail_Type) + "','" + HttpUtility.JavaScriptStringEncode(model.AppendProductDetail_OtherName) + "');");
                                break;
                            case  "用户工作组"://用户工作组
                                liststr.Append("Getusers2Input('" + HttpUtility.JavaScriptStringEncode(model.AppendProductDetail_OtherID + "|" + model.AppendProductDetail_Type) + "','" + HttpUtility.JavaScriptStringEncode(model.AppendProductDetail_OtherName) + "');");
                                break;
                            case  "所属角色"://所属角色
                                liststr.Append("Getusers2Input('" + HttpUtility.JavaScriptStringEncode(model.AppendProductDetail_OtherID + "|" + model.AppendProductDetail_Type) + "','" + HttpUtility.JavaScriptStringEncode(model.AppendProductDetail_OtherName) + "');");
                                break;
                            case "直播"://直播
                                liststr.Append("addLive('" + model.AppendProductDetail_OtherID + "','" + HttpUtility.JavaScriptStringEncode(model.AppendProductDetail_OtherName) + "');");
                                break;
                        }
                    }
                }

                //课件

                Hashtable htm = DataFactory.SqlDataBase().GetHashtableById("Base_AppendProduct", "AppendProduct_ID", _key);
                if (htm.Count > 0 && htm != null)
                {
                    // After SetWebControls fills the controls from the row, type, price and unit
                    // are set again explicitly from the upper-case keys.
                    ControlBindHelper.SetWebControls((Control)this.Page, htm);
                    string cost = string.Format("{0}", htm["APPENDPRODUCT_PRICE"]);
                    src = string.Format("{0}", htm["APPENDPRODUCT_PHOTO"]);
                    dis = string.Format("{0}", htm["AppendProduct_Specialty"]);
                    AppendProduct_Type.Value = string.Format("{0}", htm["APPENDPRODUCT_TYPE"]);
                    // Everything from the last dot is dropped, e.g. a stored price of 128.00 shows
                    // as 128.
                    AppendProduct_Price.Value = cost.Substring(0, cost.LastIndexOf('.'));
                    AppendProduct_Unit.Value=string.Format("{0}", htm["APPENDPRODUCT_UNIT"]);
                    AppendProduct_Type.Value = string.Format("{0}", htm["APPENDPRODUCT_TYPE"]);
                }
            }
        }

        /// <summary>
        /// 所属专业区
        /// </summary>
        public void BindAppenProduct_Specialty()
        {
            //专业类型

            string TypeList = ConfigHelper.GetAppSettings("ErCsType");
            // Options come from the ErCsType app setting split on '|', e.g. "A|B|C" gives three
            // options.
            string[] arrType = TypeList.Split('|');
            if (arrType != null)
            {
                for (int i = 0; i < arrType.Length; i++)
                {
                    // The option equal to dis is selected, e.g. dis "B" in "A|B|C" selects index
                    // 1.
                    if (dis == arrType[i])
                    {
                        AppendProduct_Specialty.Items.Add(new ListItem(arrType[i], arrType[i]));
                        AppendProduct_Specialty.SelectedIndex = i;
                    }
                    else
                    {

                        AppendProduct_Specialty.Items.Add(new ListItem(arrType[i], arrType[i]));
                    }

                }
            }
            else
            {
                AppendProduct_Specialty.Items.Add(new ListItem( LanguageHelper.GetKey("Nodata")));
            }
        }

        /// <summary>
        /// 按钮点击-新建或编辑数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Save_Click(object sender, EventArgs e)
        {
            string code = "";
            // A new record gets a GUID here; this code is both the record id and the name of its
            // resource folder.
            if (string.IsNullOrEmpty(_key))
            {
                code = CommonHelper.GetGuid;
            }
            else
            {
                code =_key;
            }

            string extensionName = "";
            string ImgName = "";
            Hashtable _keyValue = new Hashtable();
            // Posted control values are keyed by control name, which is why picW and picHi are
            // removed before saving.
            _keyValue = ControlBindHelper.GetWebControls((Control)this.Page);


            // Image handling runs only when a file was chosen; otherwise AppendProduct_Photo is
            // not set in the values saved.
            if (FileUpload1.PostedFile.FileName != "")
            {
                RM.Common.DotNetImage.ImgOperate img = new RM.Common.DotNetImage.ImgOperate();
                string Valreuslt = img.Verifyimg(FileUpload1);
                // Any result other than "ok" is shown as the error, and the save stops before any
                // database change.
                if (Valreuslt == "ok")
                {
                    string name = FileUpload1.PostedFile.FileName;
                    int lastsr = name.LastIndexOf(".");
                    extensionName = name.Substring(lastsr).ToString();
                    // The saved file name is built from the parts of the current time plus the
                    // original extension.
                    ImgName = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + DateTime.Now.Millisecond.ToString();

                    string destDir = Server.MapPath("/Resources/" + code + "/Video/");
                    // A missing folder is created. An existing folder first loses every file whose
                    // path contains ".jpg", which removes the previous cover before the new one is
                    // written.
                    if (!Directory.Exists(destDir))//判断productn文件夹是否存在。
                    {
                        try
                        {
                            Directory.CreateDirectory(destDir); //创建文件夹
                        }
                        catch (Exception)
                        {
                            // If the folder cannot be created, an error is shown and the whole
                            // save is aborted.
                            ShowMsgHelper.Alert_Error( LanguageHelper.GetKey("UserInfo_Form_cjsb"));
                            return;
                        }
                    }
                    else
                    {
                        string[] files = RM.Common.DotNetFile.DirFileHelper.GetFileNames(destDir);
                        foreach (string file in files)//遍历文件。
                        {
                            if (file.Contains(".jpg"))
                            {
                                File.Delete(file);
                            }

                        }
                    }
                    destDir = destDir + ImgName + extensionName;//赋值文件路径+文件名称+文件后缀名。
                    FileUpload1.PostedFile.SaveAs(destDir);//保存文件到指定的文件夹。

                    string outFile2 = Server.MapPath("/Resources/" + code + "/Video/fengmian.jpg");
                    // A 400 by 300 "Cut" thumbnail named fengmian.jpg is made from the upload, and
                    // that fixed path is what the record stores as its photo.
                    RM.Common.DotNetImage.ImgOperate.MakeThumbnail(destDir, outFile2, 400, 300, "Cut");
                }
                else
                {
                    ShowMsgHelper.Alert_Error(Valreuslt);
                    return;
                }
                _keyValue["AppendProduct_Photo"] = "/Resources/" + code + "/Video/fengmian.jpg";
            }

            #region 删除课件包关联的课件
            // All detail rows for this id are removed first, so the posted selections fully
            // replace what was stored; for a new id there is nothing to delete.
            adoapd.DeleteAppendProduct_ID(code);

            #region 添加课件包关联的课件
            //课程
            if ((Request.Form["checkbox_cs"] ?? "").Length > 0)//判断提交的数据是否为空。
            {
                string cs = Request.Form["checkbox_cs"].ToString();
                string[] countrys = cs.Split(',');//提交的数据为多个数据时，转换为字符窜数组。
                for (int i = 0; i < countrys.Length; i++)
                {
                    string s = countrys[i];
                    string[] s1 = s.Split('|');
                    string names = Request.Form["checkbox_name_" + s1[0]].ToString();
                    string[] name1 = names.Split(',');
                    CalroTra.Dal.Base_AppendProductDetail adomatels = new Base_AppendProductDetail();
                    adomatels.AppendProduct_ID = code;//外键编号。
                    adomatels.AppendProductDetail_ID = CommonHelper.GetGuid;//课程包详情ID
                    adomatels.AppendProductDetail_OtherID = countrys[i].Split('|')[1];//课件详情编号。
                    adomatels.AppendProductDetail_OtherName = Request.Form["checkbox_name_" + s1[0]];//课件详情名称。
                    // Every detail row gets a fresh GUID and Deletemark 1, as the main record does
                    // below.
                    adomatels.AppendProductDetail_Type = "课程";//课件详情类型

                    adomatels.Deletemark = 1;//是否删除
                    adoapd.Add(adomatels);
                }
            }
            //章节

            if ((Request.Form["checkbox_chap"] ?? "").Length > 0)//判断提交的数据是否为空。
            {
                string cs = Request.Form["checkbox_chap"].ToString();
                string[] countrys = cs.Split(',');//提交的数据为多个数据时，转换为字符窜数组。
                for (int i = 0; i < countrys.Length; i++)
                {
                    string s = countrys[i];
                    string[] s1 = s.Split('|');
                    string names = Request.Form["checkbox_name_chap_" + s1[0]].ToString();
                    string[] name1 = names.Split(',');
                    CalroTra.Dal.Base_AppendProductDetail adomatels = new Base_AppendProductDetail();
                    adomatels.AppendProduct_ID = code;//外键编号。
                    adomatels.AppendProductDetail_ID = CommonHelper.GetGuid;//课程包详情ID
                    adomatels.AppendProductDetail_OtherID = countrys[i].Split('|')[1];//章节详情编号。
                    adomatels.AppendProductDetail_OtherName = Request.Form["checkbox_name_chap_" + s1[0]];//课件详情名称。
                    adomatels.AppendProductDetail_Type = "章节";//章节详情类型
                    adomatels.Deletemark = 1;//是否删除

                    adoapd.Add(adomatels);
                }
            }
            //直播

            if ((Request.Form["checkbox_le"] ?? "").Length > 0)//判断提交的数据是否为空。
            {
                string cs = Request.Form["checkbox_le"].ToString();
                string[] countrys = cs.Split(',');//提交的数据为多个数据时，转换为字符窜数组。
                for (int i = 0; i < countrys.Length; i++)
                {
                    string s = countrys[i];
                    string[] s1 = s.Split('|');
                    string names = Request.Form["checkbox_name_le_" + s1[0]].ToString();
                    string[] name1 = names.Split(',');
                    CalroTra.Dal.Base_AppendProductDetail adomatels = new Base_AppendProductDetail();
                    adomatels.AppendProduct_ID = code;//外键编号。
                    adomatels.AppendProductDetail_ID = CommonHelper.GetGuid;//课程包详情ID
                    adomatels.AppendProductDetail_OtherID = countrys[i].Split('|')[1];//直播详情编号。
                    adomatels.AppendProductDetail_OtherName = Request.Form["checkbox_name_le_" + s1[0]];//课件详情名称。
                    adomatels.AppendProductDetail_Type = "直播";//直播详情类型
                    adomatels.Deletemark = 1;//是否删除

                    adoapd.Add(adomatels);
                }
            }

            try
            {
                // Entries in users are "id|type|name", e.g. "D1|type|Sales" gives OtherID D1, that
                // type and the name Sales. A missing field, or an entry with fewer than three
                // parts, throws into the empty catch and ends this step silently; rows added
                // before the throw remain.
                if ((Request.Form["users"].ToString().Split(',').Length) > 0)//判断提交的数据是否为空。
                {
                    string statistics = Request.Form["users"].ToString();
                    String[] user1 = statistics.Split(',');
                    for (int i = 0; i < user1.Length; i++)
                    {
                        Base_AppendProductDetail adomatels = new Base_AppendProductDetail();
                        adomatels.AppendProduct_ID = code;//外键编号。
                        adomatels.AppendProductDetail_ID = CommonHelper.GetGuid;//课程包详情ID
                        adomatels.AppendProductDetail_OtherID = user1[i].Split('|')[0];//课件详情编号。
                        adomatels.AppendProductDetail_OtherName = user1[i].Split('|')[2];//课件详情名称。
                        adomatels.AppendProductDetail_Type = user1[i].Split('|')[1];//课件详情类型
                        adomatels.Deletemark = 1;//是否删除

                        adoapd.Add(adomatels);
                    }

                }
            }
            catch
            {

            }
            #endregion
            
            #endregion

           
            // Only new records get the id, the creation time and the three counters set to 0.
            if (string.IsNullOrEmpty(_key))
            {
                _keyValue["AppendProduct_ID"] = code;
                _keyValue["AppendProduct_CreateDate"] = DateTime.Now;
                _keyValue["AppendProduct_GlanceCount"] = 0;
                _keyValue["AppendProduct_GoodCount"] = 0;
                _keyValue["AppendProduct_BuyCount"] = 0;
            }

            // Concatenating with "" turns a missing description into an empty string.
            _keyValue["AppendProduct_Discription"] = "" + _keyValue["AppendProduct_Discription"];
            _keyValue["AppendProduct_UPDate"] = DateTime.Now;
            _keyValue["Deletemark"] = 1;
            // TypeName is the selected option's text, so a nested type is stored with its leading
            // dashes from GetTreeNode, e.g. "--Name".
            _keyValue["TypeName"] = AppendProduct_Type.Items[AppendProduct_Type.SelectedIndex].Text;

            _keyValue.Remove("picW");
            _keyValue.Remove("picHi");
            // For a new record, _key is still empty here and the id travels in _keyValue.
            bool result = DataFactory.SqlDataBase().Submit_AddOrEdit("Base_AppendProduct", "AppendProduct_ID", _key, _keyValue);

            if (result)
            {

                //根据课件包生成的静态化页面路径 

                string filepath2 = "/Resources/htm/courseware";

                string webpath2;

                //先根据是否已存在文件夹

                webpath2 = System.Web.HttpContext.Current.Server.MapPath((string)filepath2);

                // The product page is requested over HTTP from the same host, and the HTML it
                // returns becomes the static file /Resources/htm/courseware/{id}.html.
                string urlhtm2 = "http://" + Request.ServerVariables["HTTP_HOST"] + "/Mall/Mall_ProductInfo.aspx?id=" + _keyValue["AppendProduct_ID"];  //静态页面

                string strhtm2 = openHtml(urlhtm2);

                // If the fetch returns nothing, no static file is written and no second save
                // happens, but success is still reported.
                if (!string.IsNullOrEmpty(strhtm2))
                {

                    try
                    {
                        //先判断文件夹中是否存在

                        if (RM.Common.DotNetFile.DirFileHelper.IsExistDirectory(webpath2))//判断指定文件夹是否存在
                        {

                            // An existing file is deleted and recreated so it holds the latest
                            // page.
                            if (!RM.Common.DotNetFile.DirFileHelper.IsExistFile(webpath2 + "\\" + _keyValue["AppendProduct_ID"] + ".html"))//判断文件是否存在
                            {

                                //创建静态化文件

                                RM.Common.DotNetFile.DirFileHelper.CreateFile("Resources\\htm\\courseware\\" + _keyValue["AppendProduct_ID"] + ".html", strhtm2);

                            }
                            else
                            {

                                //先更新文件信息

                                RM.Common.DotNetFile.DirFileHelper.DeleteFile(webpath2 + "\\" + _keyValue["AppendProduct_ID"] + ".html");

                                RM.Common.DotNetFile.DirFileHelper.CreateFile("Resources\\htm\\courseware\\" + _keyValue["AppendProduct_ID"] + ".html", strhtm2);

                            }

                            _keyValue["AppendProduct_Url"] = "/Resources/htm/courseware/" + _keyValue["AppendProduct_ID"] + ".html"; ;

                        }

                        else
                        {

                            //先创建静态化页面文件夹

                            RM.Common.DotNetFile.DirFileHelper.CreateDirectory(webpath2);//创建

                            // The folder was just created, so this check normally finds no file
                            // and the page is written.
                            if (!RM.Common.DotNetFile.DirFileHelper.IsExistFile(webpath2 + "\\" + _keyValue["AppendProduct_ID"] + ".html"))
                            {
                                RM.Common.DotNetFile.DirFileHelper.CreateFile("Resources\\htm\\courseware\\" + _keyValue["AppendProduct_ID"] + ".html", strhtm2);

                            }

                            _keyValue["AppendProduct_Url"] = "/Resources/htm/courseware/" + _keyValue["AppendProduct_ID"] + ".html"; ;
                        }
                    }
                    catch (Exception)
                    {
                        // A file error aborts with a message; the record itself was already saved
                        // above, without its URL.
                        ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Mall_jtshibai"));
                        return;
                    }
                    // Setting _key to the id makes this second submit target the record just
                    // saved, now with AppendProduct_Url added.
                    _key = code;
                    DataFactory.SqlDataBase().Submit_AddOrEdit("Base_AppendProduct", "AppendProduct_ID", _key, _keyValue);

                }
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG"));
            }
            else
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB"));
            }
        }

      

        /// <summary>
        /// Set标签专用方法。初始化课程类型。
        /// </summary>
        public void InitParentId()
        {
            // Roots are rows with CoursewareType_ParentId '0'. Each root is followed by its whole
            // subtree via GetTreeNode, so the dropdown lists types depth first.
            DataTable dt = adoPrinovioType.GetAllTable();//这个类TKS_CoursewareType的原有方法。
            if (DataTableHelper.IsExistRows(dt))
            {
                DataView dv = new DataView(dt);
                dv.RowFilter = "CoursewareType_ParentId = '0'";//所有父节点。
                foreach (DataRowView row in dv)
                {
                    AppendProduct_Type.Items.Add(new ListItem(row["CoursewareType_CtName"].ToString(), row["CoursewareType_CtId"].ToString()));
                    GetTreeNode(row["CoursewareType_CtId"].ToString(), dt, "");
                }
            }
            else
            {
                // An empty table leaves a single no-data option.
                AppendProduct_Type.Items.Add(new ListItem(LanguageHelper.GetKey("Nodata")));
            }
        }

        /// <summary>
        /// 递归下拉字符串方法。
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="dtNode"></param>
        /// <param name="abc"></param>
        public void GetTreeNode(string parentID, DataTable dtNode, string abc)
        {
            // Each level adds one dash to the prefix: a root's children get "-", their children
            // get "--", and recursion stops at a type with no children.
            DataView dvChild = new DataView(dtNode);
            dvChild.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";
            if (dvChild.Count > 0)
            {
                foreach (DataRowView rowChild in dvChild)
                {
                    AppendProduct_Type.Items.Add(new ListItem((abc + "-") + rowChild["CoursewareType_CtName"], rowChild["CoursewareType_CtId"].ToString()));
                    GetTreeNode(rowChild["CoursewareType_CtId"].ToString(), dtNode, abc + "-");
                }
            }
        }

        //访问页面，生成课程静态带URL
        public string openHtml(string url)
        {
            string info = "";

            // Returns whatever GetWebHtml gives for the URL; Save_Click treats an empty result as
            // a failed snapshot.
            info = RM.Common.DotNetUI.WebHtmlHelper.GetWebHtml(url);

            return info;
        }
        #region 生成树的方法
        private void GetTreeTable()
        {
            DataTable dt = bll.GetAllTable();//list是所有节点的集合。
            DataView dvNode = new DataView(dt);
            dvNode.RowFilter = " CoursewareType_ParentId = '0'";

            // Root rows get the ids node-0, node-1 and so on, in the DataView's order.
            int trid = 0;
            foreach (DataRowView rowNode in dvNode)
            {
                string en = "node-" + trid.ToString();
                //一级节点的table拼接
                TableTree_CoursewareType.Append("<tr  ondblclick='OnChapSelect(this)' id='" + en + "'>");
                TableTree_CoursewareType.Append("<td style='padding-left:20px;'><span class=\"folder\">" + rowNode["CoursewareType_CtName"].ToString() + "</span></td>");
                TableTree_CoursewareType.Append("<td style='display:none'>" + rowNode["CoursewareType_CtId"].ToString() + "</td>");
                TableTree_CoursewareType.AppendFormat("<td  style=\"padding-left:20px;\">{0}</td>", rowNode["kemu"].ToString());
                TableTree_CoursewareType.Append("</tr>");
                // Each root row is followed at once by the rows of its descendants, so the table
                // is in tree order.
                TableTree_CoursewareType.Append(GetTableTreeNode(rowNode["CoursewareType_CtId"].ToString(), dt, en));

                trid++;
            }
        }

        /// <summary>
        /// 生成菜单树功能
        /// </summary>
        /// <param name="parentID">父节点</param>
        /// <param name="dtMenu">菜单表</param>
        /// <param name="parentTRID">父行ID，用于展开子项</param>
        /// <returns>整个树的字符串</returns>
        public string GetTableTreeNode(string parentID, DataTable dtMenu, string parentTRID)
        {
            StringBuilder stb = new StringBuilder();
            DataView dvRoot = new DataView(dtMenu);
            dvRoot.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";

            int trId = 1;
            foreach (DataRowView rowRoot in dvRoot)
            {
                // Child ids extend the parent's id: the first child of node-1 is node-1-1 with
                // class child-of-node-1, and its own first child is node-1-1-1.
                string childRowID = parentTRID + "-" + trId.ToString();


                stb.Append("<tr id='" + childRowID + "' ondblclick='OnChapSelect(this)'  class='child-of-" + parentTRID + "'>");
                stb.Append("<td style='padding-left:20px;'><span class=\"folder\">" + rowRoot["CoursewareType_CtName"].ToString() + "</span></td>");
                // Hidden cell carrying the type id; the visible cells are the name and the kemu
                // column.
                stb.Append("<td style='display:none'>" + rowRoot["CoursewareType_CtId"].ToString() + "</td>");
                stb.AppendFormat("<td  style=\"padding-left:20px;\">{0}</td>", rowRoot["kemu"].ToString());
                stb.Append("</tr>");

                //递归模型
                stb.Append(GetTableTreeNode(rowRoot["CoursewareType_CtId"].ToString(), dtMenu, childRowID));
                trId++;
            }

            return stb.ToString();
        }
        #endregion
    }
}
