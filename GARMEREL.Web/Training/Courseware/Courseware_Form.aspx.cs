/*
 * Backs the page that creates or edits one courseware record. On first load it fills the pattern,
 * state, permission-type and category selects and builds an HTML category tree. When a
 * CoursewareKey is in the request, it also loads the stored row, its detail files, its attachments
 * and its download permissions into the controls and into HTML and script strings. Those strings
 * emit repeated inputs with fixed names, and Save_Click reads them back as comma-joined parallel
 * lists. Save_Click writes the courseware row, an optional cover thumbnail, detail and attachment
 * rows, plan credits for new records and download permissions, then removes related Redis entries.
 */
using GARMEREL.Busines;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetFile;
using RM.Common.DotNetImage;
using RM.Common.DotNetBean;
using RM.Common.DotNetRedis;
using RM.Common.DotNetUI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Courseware
{
    
    /// <summary>
    /// Implements IRequiresSessionState, so ASP.NET loads session state for each request; the code
    /// reads the signed-in user through RequestSession.GetSessionUser for teacher defaults,
    /// attachment owners and cache keys.
    /// </summary>
    public class Courseware_Form : GARMEREL.Web.App_Code.PageBase, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// List items built by GetVideoInfo for stored detail rows whose postfix is not ".jpg".
        /// Each row has inputs named fileChapters, filename, fileSort, filenid, filepath and
        /// fileTrySess, which Save_Click reads back.
        /// </summary>
        public string ziyuan = "";
        /// <summary>
        /// Preview button markup, set only when the courseware has at least one stored detail row.
        /// </summary>
        public string anniu = "";
        /// <summary>
        /// Attachment list items built by GetShares, with Sharename, Sharerid, ShareSort and
        /// Sharepath inputs per row.
        /// </summary>
        public string fujian = "";
        /// <summary>
        /// Script text with one Getusers2Input call per stored download permission, built by
        /// GetUserClass.
        /// </summary>
        public string getuserlist = "";
        /// <summary>
        /// Id of the courseware being edited, read from the request on every load; null or empty
        /// means a new record. Save_Click overwrites it with the saved id, so later code checks
        /// Request["CoursewareKey"] to tell whether the record was new.
        /// </summary>
        public string CoursewareKey;
        /// <summary>
        /// Redis hash access, used after a save to remove entries whose keys include this
        /// courseware id.
        /// </summary>
        HashOperator adoredis = new HashOperator();
        ADOTKS_CoursewareType adoPrinovioType = new ADOTKS_CoursewareType();
        ADOTKS_CoursewareDetail Detaildal = new ADOTKS_CoursewareDetail();
        /// <summary>
        /// Nested ul/li markup of the category tree built by InitInfo. Each node's id sits in a
        /// hidden span after its HTML-encoded name.
        /// </summary>
        public StringBuilder strHtml = new StringBuilder();

        /// <summary>
        /// Server controls declared for the page markup, matched to it by field name; their values
        /// reach the Hashtables through ControlBindHelper.
        /// </summary>
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected FileUpload FileUpload1;
        protected HtmlInputText Courseware_CsName;
        protected HtmlSelect Courseware_Pattern;
        protected HtmlSelect Courseware_CtId;
        protected HtmlInputText Courseware_SumDate;
        protected HtmlInputText Courseware_Xuefen;
        protected HtmlSelect Courseware_State;
        protected HtmlInputText Courseware_SortNo;
        protected HtmlInputText Courseware_CsTeacher;
        protected HtmlInputHidden Courseware_CsTeacherId;
        protected HtmlTextArea Courseware_CsDiscription;
        protected HtmlSelect dd_type;
        protected LinkButton Save;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Read before the postback check so that Save_Click, which runs on a postback, also
            // sees the key.
            CoursewareKey = Request["CoursewareKey"];

            if (!this.Page.IsPostBack)
            {
                // Option values are fixed strings stored as the pattern, while the shown text
                // comes from language keys. InitParentId later appends one option per learning
                // model after these three.
                Courseware_Pattern.Items.Add(new ListItem(LanguageHelper.GetKey("Courseware_BigModel"), "大屏模式"));
                Courseware_Pattern.Items.Add(new ListItem(LanguageHelper.GetKey("Courseware_FileModel"), "文档模式"));
                Courseware_Pattern.Items.Add(new ListItem(LanguageHelper.GetKey("Courseware_SPinModel"), "三分屏模式"));

                // State option values "1" and "0" are what the courseware row stores for this
                // field.
                Courseware_State.Items.Add(new ListItem(LanguageHelper.GetKey("Courseware_Plan"), "1"));
                Courseware_State.Items.Add(new ListItem(LanguageHelper.GetKey("Courseware_Open"), "0"));

                // Permission type values 0, 1 and 2. GetUserClass may preselect one, and
                // Save_Click stores the chosen value as DD_Type on every permission row.
                dd_type.Items.Add(new ListItem(LanguageHelper.GetKey("Courseware_wendang"), "0"));
                dd_type.Items.Add(new ListItem(LanguageHelper.GetKey("Courseware_Form_sp"), "1"));
                dd_type.Items.Add(new ListItem(LanguageHelper.GetKey("Courseware_spwd"), "2"));
                // The selects are filled before InitialData binds stored values, so the values it
                // sets on them have options to match.
                InitParentId();
                InitInfo();
                // The remaining loaders run only in edit mode, because they all query by
                // CoursewareKey.
                if (!string.IsNullOrEmpty(CoursewareKey))
                {
                    InitialData();
                    GetVideoInfo();
                    GetShares();
                    GetUserClass();
                }
                // Stores the session user object in the application cache under its user id
                // string. This happens on every first load of the page.
                HttpContext.Current.Cache.Insert(RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString(), RM.Common.DotNetBean.RequestSession.GetSessionUser());
            }
        }


        /// <summary>
        /// 初始化父类ID
        /// </summary>
        public void InitParentId()
        {
            // Fills the category select depth-first. Each root row (parent '0') is added, and
            // GetTreeNode then adds all its descendants before the next root, so the list reads as
            // an indented tree. A root's own option has no prefix.
            DataTable dt = adoPrinovioType.GetAllTable();

            if (DataTableHelper.IsExistRows(dt))
            {
                DataView dataView = new DataView(dt);
                dataView.RowFilter = "CoursewareType_ParentId = '0'";
                foreach (DataRowView drv in dataView)
                {
                    Courseware_CtId.Items.Add(new ListItem(drv["CoursewareType_CtName"].ToString(), drv["CoursewareType_CtId"].ToString()));
                    GetTreeNode(drv["CoursewareType_CtId"].ToString(), dt, "　");
                }
            }
            else
            {
                // With no category rows, the select gets one placeholder whose value equals its
                // localized text.
                Courseware_CtId.Items.Add(new ListItem(  LanguageHelper.GetKey("Null")));
            }
            // Each learning model adds one more pattern option, using its name as both text and
            // value.
            IList list=  new ADOTKS_LearningModel().GetAll();
            foreach (var item in list)
            {
                PRINOVIO_LearningModel modelitem = (PRINOVIO_LearningModel)item;
                Courseware_Pattern.Items.Add(new ListItem(modelitem.Learning_Name, modelitem.Learning_Name));
            }
            
        }

        /// <summary>
        /// 得到父子菜单
        /// </summary>
        public void GetTreeNode(string parentID, DataTable dtNode, string abc)
        {
            // Adds the children of parentID as options and recurses into each child before moving
            // to the next sibling. The prefix grows by one dash per level. With the full-width
            // space that InitParentId passes as abc, a child of a root shows as abc+"—"+name and
            // its own child as abc+"——"+name.
            DataView dv = new DataView(dtNode);
            dv.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";
            if (dv.Count > 0)
            {
                // Both branches add the same options. The edit branch additionally sets the
                // select's value.
                if (string.IsNullOrEmpty(CoursewareKey))
                {
                    foreach (DataRowView obj in dv)
                    {
                        Courseware_CtId.Items.Add(new ListItem(abc + "—" + obj["CoursewareType_CtName"], obj["CoursewareType_CtId"].ToString()));
                        GetTreeNode(obj["CoursewareType_CtId"].ToString(), dtNode, abc + "—");
                    }
                }
                else
                {
                     
                    foreach (DataRowView obj in dv)
                    {
                        // When a child row's id equals CoursewareKey, the select's value becomes
                        // that child's parent id. A later match replaces an earlier one.
                        if (obj["CoursewareType_CtId"].ToString() == CoursewareKey.ToString()) Courseware_CtId.Value = parentID;
                        Courseware_CtId.Items.Add(new ListItem(abc + "—" + obj["CoursewareType_CtName"], obj["CoursewareType_CtId"].ToString()));
                        GetTreeNode(obj["CoursewareType_CtId"].ToString(), dtNode, abc + "—");
                    }
                }
            }
        }

        /// <summary>
        /// 初始化目录节点
        /// </summary>
        public void InitInfo()
        {

            // Builds strHtml in this order: a header item with an empty hidden span, then one li
            // per root row, each followed by the nested ul that GetTreeNode returns for it. A
            // table with no rows produces a single red placeholder item instead.
            DataTable dt = adoPrinovioType.GetAllTable();
            if (DataTableHelper.IsExistRows(dt))
            {
                DataView dataView = new DataView(dt);
                dataView.RowFilter = "CoursewareType_ParentId = '0'";
                // The header item's hidden span is empty, which sets it apart from real nodes
                // whose spans carry an id.
                strHtml.Append("<li><div class=\"\" style=\"cursor: pointer;\">" +LanguageHelper.GetKey("ExamPaper_zsd") + "<span style=\"display:none\"></span></div></li>");
                foreach (DataRowView drv in dataView)
                {
                    strHtml.Append("<li>");
                    strHtml.Append("<div>" + HttpUtility.HtmlEncode(drv["CoursewareType_CtName"].ToString()));
                    strHtml.Append("<span style='display:none'>" + drv["CoursewareType_CtId"].ToString() + "</span></div>");
                    strHtml.Append(GetTreeNode(drv["CoursewareType_CtId"].ToString(), dt));
                    strHtml.Append("</li>");
                }
            }
            else
            {
                strHtml.Append("<li>");
                strHtml.Append("<div><span style='color:red;'>" + LanguageHelper.GetKey("Null") + "</span></div>");
                strHtml.Append("</li>");
            }

        }


        /// <summary>
        /// 得到父子菜单
        /// </summary>
        public string GetTreeNode(string parentID, DataTable dtNode)
        {
            // Returns the children of parentID as one ul of li nodes, each followed by its own
            // recursive subtree. It returns an empty string when there are no children, so leaf
            // nodes get no empty ul. Names are HTML-encoded, but ids are written as they are.
            StringBuilder sb = new StringBuilder();

            DataView dv = new DataView(dtNode);
            dv.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";
            if (dv.Count > 0)
            {
                sb.Append("<ul>");
                foreach (DataRowView obj in dv)
                {
                    sb.Append("<li>");
                    sb.Append("<div>" + HttpUtility.HtmlEncode(obj["CoursewareType_CtName"].ToString()));
                    sb.Append("<span style='display:none'>" + obj["CoursewareType_CtId"].ToString() + "</span></div>");
                    sb.Append(GetTreeNode(obj["CoursewareType_CtId"].ToString(), dtNode));
                    sb.Append("</li>");
                }
                sb.Append("</ul>");
            }
            return sb.ToString();
        }
        #region 初始化数据
        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitialData()
        {
            // Loads the courseware row by Courseware_CsID as a Hashtable.
            // ControlBindHelper.SetWebControls then fills the page controls from it.
            Hashtable ht = GARMEREL.Busines.DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_Courseware", "Courseware_CsID", CoursewareKey);
            if (ht != null && ht.Count > 0)
            {
                ControlBindHelper.SetWebControls(this.Page, ht);
                if (RequestSession.GetSessionUser() != null)
                {
                    // If either the stored teacher name or the teacher id is empty, both are
                    // replaced with the signed-in user's name and id.
                    if (string.IsNullOrEmpty(ht["COURSEWARE_CSTEACHER"].ToString()) || string.IsNullOrEmpty(ht["COURSEWARE_CSTEACHERID"].ToString()))
                    {
                        //这里做个bug处理，当老师是空的时候就赋值
                        Courseware_CsTeacher.Value = RequestSession.GetSessionUser().UserName.ToString();
                        Courseware_CsTeacherId.Value = RequestSession.GetSessionUser().UserId.ToString();
                    }
                }
            }
            else
            {
                // When no row is found, the teacher fields still default to the signed-in user.
                Courseware_CsTeacher.Value = RequestSession.GetSessionUser().UserName.ToString();
                Courseware_CsTeacherId.Value =RequestSession.GetSessionUser().UserId.ToString();
            }
 
        }
        #endregion
        #region 获取课件明细
        private void GetVideoInfo()
        {
            // Renders the stored detail rows as editable list items. Rows whose postfix is exactly
            // ".jpg" are skipped, and i counts only rendered rows, so the ids run list_0, list_1
            // and so on without gaps.
            IList list = Detaildal.GetCSDetail(CoursewareKey);
            if (list.Count > 0)
            {
                int i = 0;
                foreach (PRINOVIO_CoursewareDetail item in list)
                {
                    if (item.CoursewareDetail_FilePostfix != ".jpg")
                    {
                        var select1 = ""; var select2 = "";
                        // The first option is preselected only when TrySess equals the fixed value
                        // compared here. Any other value, including null, preselects the second
                        // option.
                        if (item.CoursewareDetail_TrySess == "允许")
                        {
                            select1 = "selected=\"selected\"";
                        }
                        else
                        {
                            select2 = "selected=\"selected\"";
                        }
                        // Every input name here repeats once per row. Save_Click receives each
                        // name as one comma-joined form value and splits it back into arrays by
                        // position, so row k of every list belongs to the same detail.
                        ziyuan += "<li id='list_" + i.ToString() + "'>" +
                                    "<input type=\"text\" name=\"fileChapters\" value=\"" + HttpUtility.HtmlAttributeEncode(item.CoursewareDetail_Chapters) + "\" />" +
                                    "<input type=\"text\" name=\"filename\" value=\"" + HttpUtility.HtmlAttributeEncode(houzhui(item.CoursewareDetail_Name)) + "\" />" +
                                    "<input type=\"text\" name=\"fileSort\" value=\"" + item.CoursewareDetail_Sort + "\" />" +
                                    "<input type=\"hidden\" name=\"filenid\" value=\"" + item.CoursewareDetai_LibId + "\" />"
                                    + "<input type=\"text\" name=\"filepath\" value=\"" + HttpUtility.HtmlAttributeEncode(item.CoursewareDetail_FileResource) +
                                          "\"  style=\"width: 300px\" /><select name=\"fileTrySess\" value=\"" + item.CoursewareDetail_TrySess + "\"><option " + select1 + " value=\"" + LanguageHelper.GetKey("Courseware_yunx") + "\">" + LanguageHelper.GetKey("Courseware_shikan") + "</option><option " + select2 + " value=\"" + LanguageHelper.GetKey("Courseware_buyunx") + "\">" + LanguageHelper.GetKey("Courseware_baom") + "</option></select><input type='button' value='×' onclick='moviedelete(this)'/></li>";
                        i++;
                    }
                }
                // Set whenever any detail row exists, even if every row was a skipped ".jpg".
                anniu = "<a class=\"l-btn\" href=\"javascript:void(0)\" onclick=\"browse();\"><span class=\"l-btn-left\"><img src=\"/Themes/Images/16/television_add.png\" alt=\"\" />" + LanguageHelper.GetKey("Preview") + "</span></a>";
            }
            else
            {
                // No stored details: ziyuan holds only a red localized message and anniu stays
                // empty.
                ziyuan = "<li style='color:red'>" + LanguageHelper.GetKey("Courseware_kjywzbdrh") + "</li>";
            }
        }
        private void GetShares()
        {
            // Uses the same repeated-name scheme as GetVideoInfo. The hidden Sharerid keeps the
            // library id, and ShareSort keeps the sort number for each row.
            IList list = new ADOTKS_Shares().GetCSshares(CoursewareKey);
            if (list.Count > 0)
            {
                foreach (PRINOVIO_Shares item in list)
                {
                    fujian += "<li ><input type=\"text\" name=\"Sharename\" value=\"" + HttpUtility.HtmlAttributeEncode(item.Shares_FileName) + "\"  style=\"width:300px;\"/>"
                           + "<input type=\"hidden\" name=\"Sharerid\" value=\"" + item.Shares_LibId + "\"  style=\"width: 300px\" /><input type=\"text\" name=\"ShareSort\" value=\"" + item.Shares_Sort + "\"  style=\"width: 80px\" />"
                             + "<input type=\"text\" name=\"Sharepath\" value=\"" + HttpUtility.HtmlAttributeEncode(item.Shares_FilePath) + "\"  style=\"width: 300px\" /><input type='button' value='×' onclick='moviedelete(this)' title='" + LanguageHelper.GetKey("Delete") + "' /></li>";
                }
            }
            else
            {
                // No stored attachments: fujian holds only the red localized message.
                fujian = "<li style='color:red'>" + LanguageHelper.GetKey("Courseware_kjywzbdrh") + "</li>";
            }
        }

        /// <summary>
        /// 获取课件下载权限
        /// </summary>
        private void GetUserClass()
        {
            // Single quotes in the key are doubled before it is placed in the condition text. Each
            // row becomes a Getusers2Input call whose first argument is ClassID|Class, with both
            // arguments JavaScript-string-encoded.
            IList list = new ADOTKS_DownloadDermission().GetAll(" and DD_CSID='" + CoursewareKey.Replace("'", "''") + "'");
            int i = 0;

            foreach (PRINOVIO_DownloadDermission item in list)
            {
                getuserlist += "Getusers2Input('" + HttpUtility.JavaScriptStringEncode(item.DD_ClassID + "|" + item.DD_Class) + "','" + HttpUtility.JavaScriptStringEncode(item.DD_ClassName) + "');";
                // i stays 0 here, so every row sets dd_type, and the last row's DD_Type is the one
                // left selected.
                if (i == 0)
                {
                    dd_type.Value = item.DD_Type.ToString();
                }
            }
        }
        #endregion
        /// <summary>
        /// Returns the name unchanged; GetVideoInfo passes detail names through it before encoding.
        /// </summary>
        private string houzhui(string name)
        {
            return name;
        }
        #region 保存按钮
        /// <summary>
        /// 保存按钮
        /// </summary>
        protected void Save_Click(object sender, EventArgs e)
        {
            // Collects every bound control value into a Hashtable, then checks that
            // Courseware_SumDate and Courseware_CsName are set before writing anything. After a
            // successful courseware write, the related data is synced in a fixed order: plan and
            // schedule names, plan credits for new records, detail files, attachments, Redis
            // entries, the BackstageCS folder and download permissions.
            Hashtable htCourseware = new Hashtable();
            htCourseware = ControlBindHelper.GetWebControls(this.Page);
            //附件对象
             #region 课件图片上传
                    
                    string ckfilename = Request.Form["filename"] ?? "";
                    // Each of these values (and ckfilename above) holds every same-named input
                    // joined with commas. Most fall back to "" when absent, but ShareLibid,
                    // ShareSort and ckfileSort stay null. They are split only after the matching
                    // name and path lists are found non-empty.
                    string ckfilenid = Request.Form["filenid"] ?? "";
                    string ckfilepath = Request.Form["filepath"] ?? "";
                    string ShareName = Request.Form["Sharename"] ?? "";
                    string ShareFilePath = Request.Form["Sharepath"] ?? "";
                    string ShareLibid = Request.Form["Sharerid"];
                    string ShareSort = Request.Form["ShareSort"];
                    string ckfileTrySess = Request.Form["fileTrySess"] ?? "";
                    string ckfileChapters = Request.Form["fileChapters"] ?? "";
                    string ckfileSort = Request.Form["fileSort"];
             #endregion
           
            #region 文件上传保存
            // Stores the category name as the text after the last ASCII space in the selected
            // option's text, or the whole text when it has no ASCII space. For example, "Fire
            // Safety" gives "Safety".
            string s = Courseware_CtId.Items[Courseware_CtId.SelectedIndex].Text;
            int i = s.LastIndexOf(" ");
            if (i >= 0)
            {
                htCourseware["CoursewareType_CtName"] = s.Substring(i + 1);
            }
            else
            {
                htCourseware["CoursewareType_CtName"] = Courseware_CtId.Items[Courseware_CtId.SelectedIndex].Text;
            }
            // string.Concat turns a missing or null value into "", so an absent key counts as
            // empty. Either field being empty stops the save with an error alert.
            if (string.Concat(htCourseware["Courseware_SumDate"]).Length == 0 || string.Concat(htCourseware["Courseware_CsName"]).Length == 0)
            {

                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB"));
            }
            else
            {
                #region 新增
                //新增课件
                if (string.IsNullOrEmpty(CoursewareKey))
                {
                    // A new record gets a fresh GUID and an upload time. An edit keeps its key and
                    // its existing upload time, since that key is not set here.
                    htCourseware["Courseware_CsID"] = CommonHelper.GetGuid;
                    htCourseware["Courseware_CsUploadDate"] = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    htCourseware["Courseware_CsID"] = CoursewareKey;
                }
                // An empty teacher name makes both teacher fields fall back to the signed-in user.
                if (string.IsNullOrEmpty(string.Concat(htCourseware["Courseware_CsTeacher"])))
                {
                    htCourseware["Courseware_CsTeacherId"] = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId;
                    htCourseware["Courseware_CsTeacher"] = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserName;
                }
                //上传缩略图
                if (FileUpload1.PostedFile.FileName != "" && !string.Concat(htCourseware["Courseware_CsID"]).Contains(".."))
                {
                    // Any exception in this block is swallowed, so a failed cover save does not
                    // stop the record save. Only a Verifyimg rejection or a folder-creation
                    // failure returns early, and both skip all database writes.
                    try
                    {
                        ImgOperate img = new ImgOperate();
                        // Verifyimg returns "ok" for an accepted upload. Any other string is shown
                        // to the user as the error.
                        string resultimg = img.Verifyimg(FileUpload1);
                        if (resultimg == "ok")
                        {
                            #region 判断文件夹是否已经存在
                            // The saved copy keeps the uploaded extension, taken from the last dot
                            // of the client file name.
                            var fileSoltname = FileUpload1.PostedFile.FileName;
                            //截取文件后线后的名字
                            var wenjinname = fileSoltname.LastIndexOf(".");
                            //获取文件后的类型，文件格式
                            var gshname = fileSoltname.Substring(wenjinname).ToString();
                            //自定义文件名生成规则为年月日时分秒毫秒
                            var daytime = new string[] { System.DateTime.Now.Year.ToString(), System.DateTime.Now.Month.ToString(), System.DateTime.Now.Day.ToString(), System.DateTime.Now.Hour.ToString(), System.DateTime.Now.Minute.ToString(), System.DateTime.Now.Second.ToString(), System.DateTime.Now.Millisecond.ToString() };
                            // The file name is the current year, month, day, hour, minute, second
                            // and millisecond joined without padding or separators.
                            var filename = string.Concat(daytime); 
                            // Covers live under /Resources/{courseware id}/Video/, so each
                            // courseware has its own folder.
                            var FilePathToDocName = Server.MapPath("/Resources/" + htCourseware["Courseware_CsID"] + "/Video/");
                            if (!Directory.Exists(FilePathToDocName))
                            {
                                try
                                {
                                    Directory.CreateDirectory(FilePathToDocName);
                                }
                                catch (Exception)
                                {
                                    ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("upload_fileNot"));
                                    return;
                                }

                            }
                            else
                            {
                                // When the folder already exists, every file whose path contains
                                // ".jpg" is deleted first. This removes the previous fengmian.jpg
                                // and any earlier upload with that extension.
                                string[] oldfile = DirFileHelper.GetFileNames(FilePathToDocName);
                                foreach (string zz in oldfile)
                                {
                                    if (zz.Contains(".jpg"))
                                    {
                                        File.Delete(zz);
                                    }
                                }

                            }
                            //加上生成的文件名
                            FilePathToDocName += filename+gshname;
                            // The original upload is saved first. MakeThumbnail then writes a
                            // 400x300 "Cut" thumbnail beside it, always named fengmian.jpg.
                            FileUpload1.PostedFile.SaveAs(FilePathToDocName);
                            string returnfilepath = Server.MapPath("/Resources/" + htCourseware["Courseware_CsID"] + "/Video/fengmian.jpg");
                            //生成缩略图，裁剪为400x300
                            ImgOperate.MakeThumbnail(FilePathToDocName, returnfilepath, 400, 300, "Cut",0);
                            #endregion
                            
                        }
                        else
                        {
                            ShowMsgHelper.Alert_Error(resultimg);
                            return;
                        }
                    }
                    catch
                    {
                    }
                }
                #endregion
                //清除多余参数
                htCourseware.Remove("dd_type");
                //拼音简拼
                htCourseware["Courseware_CsPySimple"] = new PinyinHelper().mkPinyinString(htCourseware["Courseware_CsName"].ToString());
                htCourseware["Courseware_CsLastUpdateDate"] = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // The key passed here is still the request's CoursewareKey, which is empty for a
                // new record. The Hashtable already carries the id to write.
                if (DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_Courseware", "Courseware_CsID", CoursewareKey, htCourseware))

                {
                    // From here on, CoursewareKey holds the saved id in both modes, so every later
                    // lookup, delete and cache key uses it.
                    CoursewareKey = htCourseware["Courseware_CsID"].ToString();
                    #region 课件学分名称同步
                    Hashtable htCS = new Hashtable();
                    htCS["Courseware_CsName"] = htCourseware["Courseware_CsName"];
                    // Only the courseware name is copied into these two tables, on rows keyed by
                    // the same Courseware_CsID.
                    DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_TrainingPlanCS", "Courseware_CsID", CoursewareKey, htCS);
                    DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_Schedule", "Courseware_CsID", CoursewareKey, htCS);
                    #endregion
                    // Writes the full courseware row again, this time with CoursewareKey set to
                    // the saved id.
                    DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_Courseware", "Courseware_CsID", CoursewareKey, htCourseware);
                    #region 根据设置是否设置学分
                    // Loads the setting row by a fixed key. The credit block runs only when that
                    // row exists, Set_IsOpen is 0 and the request had no CoursewareKey; the
                    // request is checked because the field was overwritten above. In that case the
                    // courseware joins every training plan linked to its selected category.
                    PRINOVIO_LearnToSet modelset = new ADOTKS_LearnToSet().GetByKey("fsdff5577-b7a4-e2cb-e06e-fb49779e25fe");
                    if (modelset != null)
                    {
                        if (modelset.Set_IsOpen == 0 && string.IsNullOrEmpty(Request["CoursewareKey"]))
                        {
                                //你的培训计划设置
                                IList listCSType = new ADOTKS_TrainingPlanCSType().GetAll(" and CSTypeID='" + (Courseware_CtId.Value ?? "").Replace("'", "''") + "'");
                                if (listCSType != null)
                                {
                                    ADOTKS_TrainingPlanCS adoPlanCS = new ADOTKS_TrainingPlanCS();
                                    foreach (PRINOVIO_TrainingPlanCSType itemCStype in listCSType)
                                    {
                                        PRINOVIO_TrainingPlanCS modelPlanCS = new PRINOVIO_TrainingPlanCS();
                                        modelPlanCS.Courseware_CsID = string.Concat(htCourseware["Courseware_CsID"]);
                                        modelPlanCS.Courseware_CsName = string.Concat(htCourseware["Courseware_CsName"]);
                                        modelPlanCS.PCScredit = Convert.ToDouble(htCourseware["Courseware_Xuefen"]);
                                        modelPlanCS.PCStype = 1;
                                        modelPlanCS.PlanID = itemCStype.PlanID;
                                        modelPlanCS.PCSID = CommonHelper.GetGuid;
                                        adoPlanCS.Add(modelPlanCS);
                                    }
                                }
                        }
                    }
                   
                    #endregion

                    // Writes the courseware row a third time with the same key and values.
                    DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_Courseware", "Courseware_CsID", CoursewareKey, htCourseware);

                    #region  明细表

                    ADOTKS_CoursewareDetail ccd = new ADOTKS_CoursewareDetail();
                    // Detail rows are synced by matching file path. A posted row whose filepath
                    // equals a stored row's FileResource updates that stored row and keeps its
                    // CdId. Any other posted row is added with a new GUID, and stored rows that no
                    // posted path matched are deleted afterwards. With no posted names or no
                    // posted paths, all details of the courseware are removed.
                    if (ckfilename != "" && ckfilepath != "")
                    {
                        IList ccList = null;
                        string selectKeys = "";
                        if (!string.IsNullOrEmpty(CoursewareKey))
                        {
                            ccList = Detaildal.GetCSDetail(CoursewareKey);
                        }
                        // All six arrays are read with the same index i. The k-th name therefore
                        // pairs with the k-th id, path, chapter, trial setting and sort number.
                        string[] ckfilenidarray = ckfilenid.Split(',');
                        string[] ckfilenamearray = ckfilename.Split(',');
                        string[] ckfilepatharray = ckfilepath.Split(',');
                        string[] ckfileChaptersarray = ckfileChapters.Split(',');
                        string[] ckfileTrySessarray = ckfileTrySess.Split(',');
                        string[] ckfileSortarray = ckfileSort.Split(',');
                        for (i = 0; i < ckfilenamearray.Length; i++)
                        {
                            // A blank name skips its row, but that row still uses up its index in
                            // every array.
                            if (ckfilenamearray[i] != "")
                            {

                                PRINOVIO_CoursewareDetail ckdetail = new PRINOVIO_CoursewareDetail();
                                if (ccList == null)
                                {
                                    ckdetail.CoursewareDetail_Chapters = ckfileChaptersarray[i];
                                    ckdetail.CoursewareDetail_TrySess = ckfileTrySessarray[i];
                                    ckdetail.CoursewareDetail_CdId = CommonHelper.GetGuid;
                                    ckdetail.CoursewareDetai_LibId = ckfilenidarray[i];
                                    ckdetail.CoursewareDetail_Name = ckfilenamearray[i];
                                    ckdetail.CoursewareDetail_FileResource = ckfilepatharray[i];
                                    ckdetail.CoursewareDetail_CsId = CoursewareKey;
                                    ckdetail.CoursewareDetail_CreateDate = DateTime.Parse(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                                    // The postfix is derived from the path by houzhuiming, so a
                                    // query string after the file name is not included in it.
                                    ckdetail.CoursewareDetail_FilePostfix = houzhuiming(ckfilepatharray[i]);
                                    ckdetail.CoursewareDetail_Sort = Convert.ToInt32(ckfileSortarray[i]);
                                    //1为不删除
                                    ckdetail.DeleteMark = "1";
                                    ccd.Add(ckdetail);
                                }
                                else
                                {
                                    ckdetail.CoursewareDetai_LibId = ckfilenidarray[i];
                                    ckdetail.CoursewareDetail_Chapters = ckfileChaptersarray[i];
                                    ckdetail.CoursewareDetail_TrySess = ckfileTrySessarray[i];
                                    ckdetail.CoursewareDetail_Name = ckfilenamearray[i];
                                    ckdetail.CoursewareDetail_FileResource = ckfilepatharray[i];
                                    ckdetail.CoursewareDetail_CsId = CoursewareKey;
                                    ckdetail.CoursewareDetail_CreateDate = DateTime.Parse(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                                    ckdetail.CoursewareDetail_FilePostfix = houzhuiming(ckfilepatharray[i]);
                                    ckdetail.CoursewareDetail_Sort = Convert.ToInt32(ckfileSortarray[i]);
                                    //1为不删除
                                    ckdetail.DeleteMark = "1";
                                    string ckinDbKey = "";
                                    //进行循环查询
                                    foreach (var item in ccList)
                                    {
                                        PRINOVIO_CoursewareDetail detailmodel = (PRINOVIO_CoursewareDetail)item;
                                        if (detailmodel.CoursewareDetail_FileResource == ckdetail.CoursewareDetail_FileResource)
                                        {

                                            ckinDbKey = detailmodel.CoursewareDetail_CdId;
                                            //提取出保存在数据库i中的明细ID用于在下面拿掉
                                            selectKeys = selectKeys + detailmodel.CoursewareDetail_CdId + "|";
                                            break;

                                        }
                                    }
                                    if (ckinDbKey != "")
                                    {
                                        ckdetail.CoursewareDetail_CdId = ckinDbKey;
                                        ccd.Update(ckdetail);
                                    }
                                    else
                                    {
                                        ckdetail.CoursewareDetail_CdId = CommonHelper.GetGuid;
                                        ccd.Add(ckdetail);
                                    }
                                }

                            }
                        }
                        //这里把明细表没有选中的文件删除，这么做的目的是让课件和图片资源可以对应
                        string[] newckarray = selectKeys.Split('|');
                        foreach (var item in ccList)
                        {
                            PRINOVIO_CoursewareDetail updetailmodel = (PRINOVIO_CoursewareDetail)item;

                            if (!newckarray.Contains(updetailmodel.CoursewareDetail_CdId))
                            {
                                ccd.Delete(updetailmodel.CoursewareDetail_CdId);
                            }
                        }
                    }
                    else
                    {
                        ccd.DelCSDetail(CoursewareKey);
                    }
                    // Removes the Redis entry whose key is the detail-list name followed by this
                    // courseware id.
                    adoredis.Remove("ADOTKS_CoursewareDetailGetCSDetail" + CoursewareKey);

                    #region 附件明细表
                    // Attachments follow the detail scheme: stored rows are matched on
                    // Shares_FilePath, matches are updated, the rest are added, and unmatched
                    // stored rows are deleted. Empty posted lists delete every attachment of the
                    // courseware.
                    if (ShareName != "" && ShareFilePath != "")
                    {
                        IList ShareCsList = null;
                        string ShareCsKeys = "";
                        if (!string.IsNullOrEmpty(CoursewareKey))
                        {
                            ShareCsList = new ADOTKS_Shares().GetCSshares(CoursewareKey);
                        }
                         
                        string[] ShareFilesNameArray = ShareName.Split(',');
                        string[] ShareFilesPathArray = ShareFilePath.Split(',');

                        // Shareid and Sharesort are indexed with the name array's i, so the posted
                        // Sharerid and ShareSort lists are read in step with Sharename.
                        string[] Shareid = ShareLibid.Split(',');
                        string[] Sharesort = ShareSort.Split(',');
                        for (i = 0; i < ShareFilesNameArray.Length; i++)
                        {
                            if (ShareFilesNameArray[i] != "")
                            {

                                PRINOVIO_Shares modelShares = new PRINOVIO_Shares();
                                if (ShareCsList == null)
                                {
                                    modelShares.Shares_SaId = CommonHelper.GetGuid;
                                    //1为不删除
                                    modelShares.DeleteMark = 1;
                                    modelShares.Shares_Sort = Convert.ToInt32(Sharesort[i]);
                                    modelShares.Shares_LibId = Shareid[i];
                                    // New attachments record the signed-in user as member, a file
                                    // size of 0 and the current time as both last and share date.
                                    modelShares.Shares_SaMemberId = RequestSession.GetSessionUser().UserId.ToString();
                                    modelShares.Shares_SaLastDatetime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                    modelShares.Shares_SaDownloadCount = modelShares.Shares_Sort = 0;
                                    modelShares.Shares_SaShareDate = DateTime.Parse(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                                    modelShares.Shares_SaCsId = CoursewareKey;
                                    modelShares.Shares_FileName = ShareFilesNameArray[i];
                                    // The postfix is everything from the last dot of the path; for
                                    // example, "/doc/a.pdf" gives ".pdf".
                                    modelShares.Shares_FilePostfix = ShareFilesPathArray[i].Substring(ShareFilesPathArray[i].LastIndexOf('.'));
                                    modelShares.Shares_FilePath = ShareFilesPathArray[i];
                                    modelShares.Shares_FileSize = 0;
                                    new ADOTKS_Shares().Add(modelShares);
                                }
                                else
                                {
                                    //1为不删除
                                    modelShares.DeleteMark = 1;
                                 
                                    modelShares.Shares_SaMemberId = RequestSession.GetSessionUser().UserId.ToString();
                                    modelShares.Shares_Sort = Convert.ToInt32(Sharesort[i]);
                                    modelShares.Shares_LibId = Shareid[i];
                                    modelShares.Shares_SaLastDatetime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                    modelShares.Shares_SaDownloadCount = 0;
                                    modelShares.Shares_SaShareDate = DateTime.Parse(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                                    modelShares.Shares_SaCsId = CoursewareKey;
                                    modelShares.Shares_FileName = ShareFilesNameArray[i];
                                    modelShares.Shares_FilePostfix = ShareFilesPathArray[i].Substring(ShareFilesPathArray[i].LastIndexOf('.'));
                                    modelShares.Shares_FilePath = ShareFilesPathArray[i];
                                    modelShares.Shares_FileSize =0;
                                    string ckinDbKey = "";
                                    //进行循环查询
                                    foreach (var item in ShareCsList)
                                    {
                                        PRINOVIO_Shares sharemodel = (PRINOVIO_Shares)item;
                                        if (sharemodel.Shares_FilePath == modelShares.Shares_FilePath)
                                        {

                                            ckinDbKey = sharemodel.Shares_SaId;
                                            //提取出保存在数据库i中的明细ID用于在下面拿掉
                                            ShareCsKeys = ShareCsKeys + sharemodel.Shares_SaId + "|";
                                            break;

                                        }
                                    }
                                    if (ckinDbKey != "")
                                    {
                                        modelShares.Shares_SaId = ckinDbKey;
                                        new ADOTKS_Shares().Update(modelShares);
                                    }
                                    else
                                    {
                                        modelShares.Shares_SaId = CommonHelper.GetGuid;
                                        new ADOTKS_Shares().Add(modelShares);
                                    }
                                }

                            }
                        }
                        //这里把明细表没有选中的文件删除，这么做的目的是让课件和图片资源可以对应
                        string[] updatearray = ShareCsKeys.Split('|');
                        foreach (var item in ShareCsList)
                        {
                            PRINOVIO_Shares updetailmodel = (PRINOVIO_Shares)item;

                            if (!updatearray.Contains(updetailmodel.Shares_SaId))
                            {
                                new ADOTKS_Shares().Delete(updetailmodel.Shares_SaId);
                            }
                        }
                    }
                    else
                    {
                        new ADOTKS_Shares().DeleteByCsId(CoursewareKey);
                    }
                    // Removes the Redis entry whose key is the attachment-list name followed by
                    // this courseware id.
                    adoredis.Remove("ADOTKS_SharesGetCSshares" + CoursewareKey);
                    #endregion

                    #endregion
                    #region  清理课件多余文件
                    // Runs after every successful save, whether the record was added or edited.
                    Clear();
                    #endregion
                    #region 下载权限
                    ADOTKS_DownloadDermission ccdd = new ADOTKS_DownloadDermission();
                    try
                    {

                        // A missing users field makes ToString throw, and the catch then deletes
                        // every permission of the courseware. Split always yields at least one
                        // element, so when the field exists the old permissions are cleared and
                        // re-added from it.
                        if (Request.Form["users"].ToString().Split(',').Length > 0)
                        {
                            string[] array = Request.Form["users"].ToString().Split(',');
                            //清除
                            ccdd.Delete(CoursewareKey);

                            for (i = 0; i < array.Length; i++)
                            {
                                PRINOVIO_DownloadDermission dn = new PRINOVIO_DownloadDermission();
                                dn.DD_ID = CommonHelper.GetGuid;
                                dn.DD_CSID = CoursewareKey;
                                dn.DD_Type = Convert.ToInt32(dd_type.Value);
                                dn.Deletemark = 1;
                                // Each entry is "ClassID|Class|ClassName", the order GetUserClass
                                // sends: "c1|dept|Sales" gives ClassID c1, Class dept and
                                // ClassName Sales. An entry with fewer than three parts, such as
                                // the single "" from an empty field, throws and lands in the
                                // catch.
                                dn.DD_Class = array[i].Split('|')[1];
                                dn.DD_ClassID = array[i].Split('|')[0];
                                dn.DD_ClassName = array[i].Split('|')[2];
                                dn.DD_AttachmentID = "";
                                ccdd.Add(dn);
                            }
                        }
                    }
                    catch
                    {
                        // Any failure while adding permissions, including one after some rows were
                        // added, clears all of the courseware's permissions.
                        ccdd.Delete(CoursewareKey);
                    }
                    string memberid = RequestSession.GetSessionUser().UserId.ToString();
                    if (!string.IsNullOrEmpty(memberid))
                    {
                        // Only the signed-in user's entry, with its fixed DD_Type condition
                        // appended, is removed. The prefix-wide Delekey runs only when the user id
                        // string is empty.
                        adoredis.Remove("GetUserDown" + CoursewareKey + memberid + " and ( DD_Type=0 or DD_Type=2 )");
                    }
                    else
                    {
                        adoredis.Delekey("GetUserDown" + CoursewareKey);
                    }
                    #endregion
                    // A success alert is shown only after every step above has run. A failed first
                    // courseware write shows the failure alert instead and skips all syncing.
                    ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG"));
                }
                else
                {
                    ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("SB"));
                }
            }

            #endregion
        }
        #endregion
        #region 清理课件多余文件夹
        public void Clear()
        {
            // Passes the mapped /Resources/htm/BackstageCS/ folder to
            // DirFileHelper.ClearDirectory; Save_Click calls this after each successful save.
            DirFileHelper.ClearDirectory(Server.MapPath("/Resources/htm/BackstageCS/"));
        }

        #endregion
        #region 处理课件回显
        public string houzhuiming(string url)
        {
            string houzhui = "";
            // A query string is removed first. For "/v/a.mp4?t=1", the '?' is at 8, the backward
            // search from there finds '.' at 4, and the result is ".mp4". A '?' at position 0 is
            // handled as if there were none.
            if (url.IndexOf("?") > 0)
            {
                int dot = url.LastIndexOf(".", url.IndexOf("?"));
                houzhui = dot >= 0 ? url.Substring(dot, url.IndexOf("?") - dot) : "";
            }
            else
            {
                // Without a query, everything from the last dot is returned, and a path with no
                // dot gives "".
                int dot = url.LastIndexOf(".");
                houzhui = dot >= 0 ? url.Substring(dot) : "";
            }
            return houzhui;
        }
        #endregion


        public string openHtml(string url)
        {
            // Passes the URL to WebHtmlHelper.GetWebHtml and returns its string result unchanged.
            return WebHtmlHelper.GetWebHtml(url);
        }
    }
}
