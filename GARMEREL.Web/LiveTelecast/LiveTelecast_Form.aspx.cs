/*
 * Backs the form that creates or edits a live-broadcast record, picked by the "key" request value.
 * On the first request it fills the category, stream-address and teacher drop-downs. For an
 * existing record it then copies the stored row into the controls and builds a script that
 * restores the saved user groups. On save it checks the start time and cover name, and rewrites
 * the group rows when the broadcast is not open (IsOpen other than "1"). It then gathers the
 * controls into a hashtable, adds audit and derived fields, and submits the PRINOVIO_LiveTelecast
 * row.
 */
using System;
using System.Collections;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;
using CalroTra.Dal;
using CalroTra.Models;
namespace GARMEREL.Web.LiveTelecast
{
    public class LiveTelecast_Form : GARMEREL.Web.App_Code.PageBase
    {
        protected HtmlForm form1;
        protected HtmlInputText LiveTelecast_Name;
        protected HtmlInputHidden LiveTelecast_Teacher;
        protected HtmlSelect LiveTelecast_TeacherId;
        protected HtmlInputText LiveTelecast_MaxCount;
        protected HtmlSelect LiveTelecast_IsOpen;
        protected HtmlImage converImg;
        protected HtmlInputHidden LiveTelecast_CoverName;
        protected HtmlSelect LiveTelecast_InType;
        protected HtmlInputText LiveTelecast_StartDate;
        protected HtmlSelect LiveTelecast_Modle;
        protected HtmlSelect LiveTelecast_RedUrl;
        protected HtmlSelect IsVideo;
        protected HtmlInputText LiveTelecast_Discription;
        protected LinkButton Save;
        protected HtmlInputFile uploadImg;

        /// <summary>
        /// Id of the broadcast being edited, read from the request on every load including
        /// postbacks. Null or empty means a new record, and Save_Click relies on that to generate a
        /// fresh GUID and set the creation fields.
        /// </summary>
        private string key;
        private ADOBase_UserInfo adouserinfo = new ADOBase_UserInfo();
        /// <summary>
        /// JavaScript statements written into the page by InitData, one Getusers2Input call per
        /// saved user group; it stays empty for new records and on postback.
        /// </summary>
        public string getuserlist = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            key = Request["key"];
            // The lists are filled only on the first request; on postback their items come back
            // from view state, and adding them again would append a second copy of every option.
            if (!Page.IsPostBack)
            {
                InitReferencePoint();
                // InitData runs after the lists are filled, because SetWebControls can only select
                // values that already exist as options.
                if (!string.IsNullOrEmpty(key))
                    InitData();
            }
        }
        /// <summary>
        /// 绑定分类、地址与讲师
        /// </summary>
        public void InitReferencePoint()
        {
            ADOTKS_CoursewareType adotype = new ADOTKS_CoursewareType();
            // The first category option carries an empty value.
            LiveTelecast_InType.Items.Add(new ListItem(LanguageHelper.GetKey("Learn_wufenlei"), ""));
            DataTable dt = adotype.GetAllTable();
            if (DataTableHelper.IsExistRows(dt))
            {
                DataView dv = new DataView(dt);
                // Only top-level categories (parent id '0') are listed directly, each followed at
                // once by its direct children through GetTreeNode. For example, A is followed by
                // A's children, then B by B's children.
                dv.RowFilter = "CoursewareType_ParentId = '0'";
                foreach (DataRowView drv in dv)
                {
                    LiveTelecast_InType.Items.Add(new ListItem(drv["CoursewareType_CtName"].ToString(), drv["CoursewareType_CtId"].ToString()));
                    GetTreeNode(drv["CoursewareType_CtId"].ToString(), dt);
                }
            }
            else
            {
                // With no category rows, a single option with value "0" is added instead.
                LiveTelecast_InType.Items.Add(new ListItem(LanguageHelper.GetKey("Null"), "0"));
            }
            // Exactly one stream address is offered, read from the RmtpURL app setting and used as
            // both text and value.
            string redUrl = ConfigHelper.GetAppSettings("RmtpURL");
            LiveTelecast_RedUrl.Items.Add(new ListItem(redUrl, redUrl));
            // Pre-filling the cover name means the empty-cover check in Save_Click fails only if
            // the client clears this value.
            LiveTelecast_CoverName.Value = "TestImg.jpg";
            // Teachers are users whose User_RoleType is 2; each becomes an option whose value is
            // the user id.
            IList teacherList = adouserinfo.GetAll(" and User_RoleType=2 ");
            if (teacherList != null && teacherList.Count > 0)
            {
                foreach (Base_UserInfo user in teacherList)
                {
                    LiveTelecast_TeacherId.Items.Add(new ListItem(user.User_Name, user.User_ID));
                }
            }
        }
        /// <summary>
        /// 绑定子分类
        /// </summary>
        public void GetTreeNode(string parentID, DataTable dtNode)
        {
            DataView dv = new DataView(dtNode);
            // Only direct children of parentID are added, so grandchildren never appear. Each
            // child is indented with an ideographic space and "- ", which Save_Click removes again
            // when storing the type name.
            dv.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";
            if (dv.Count > 0)
            {
                foreach (DataRowView drv in dv)
                    LiveTelecast_InType.Items.Add(new ListItem("\u3000- " + drv["CoursewareType_CtName"], drv["CoursewareType_CtId"].ToString()));
            }
        }
        /// <summary>
        /// 加载直播信息
        /// </summary>
        private void InitData()
        {
            Hashtable ht = DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_LiveTelecast", "LiveTelecast_Id", key);
            if (ht.Count > 0 && ht != null)
            {
                ControlBindHelper.SetWebControls(this.Page, ht);
                if (ht["LIVETELECAST_COVERNAME"] != null)
                    converImg.Attributes["src"] = string.Format("/LiveTelecast/UserImg/{0}", ht["LIVETELECAST_COVERNAME"]);
            }
            // Loads the group rows stored for this broadcast; single quotes in the id are doubled
            // before being placed in the condition.
            IList groupList = ADOTKS_LiveUserGoroup.GetAll(" AND LiveUserGoroup_TelecastId='" + key.Replace("'", "''") + "'");
            foreach (PRINOVIO_LiveUserGoroup group in groupList)
            {
                // Each call gets "ClassId|UserClass" and the class name, both
                // JavaScript-string-encoded so stored quotes cannot end the literal. Save_Click
                // reads entries back as ClassId|UserClass|ClassName.
                getuserlist += "Getusers2Input('" + System.Web.HttpUtility.JavaScriptStringEncode(group.LiveUserGoroup_ClassId + "|" + group.LiveUserGoroup_UserClass) + "','" + System.Web.HttpUtility.JavaScriptStringEncode(group.LiveUserGoroup_ClassName) + "');";
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        protected void Save_Click(object sender, EventArgs e)
        {
            // The start time is compared with the server's local clock, and nothing is saved when
            // it lies in the past.
            if (Convert.ToDateTime(LiveTelecast_StartDate.Value) < DateTime.Now)
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("LiveTelecast_Form_sj"));
            }
            else if (string.IsNullOrEmpty(LiveTelecast_CoverName.Value))
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("LiveTelecast_Form_cfm"));
            }
            else
            {
                string liveId = string.Empty;
                string groupNames = string.Empty;
                // A new broadcast gets its GUID here, before the group rows are written, so the
                // group rows and the main row share one id.
                if (string.IsNullOrEmpty(key))
                    liveId = CommonHelper.GetGuid;
                else
                    liveId = key;
                // users is a comma-separated list of ClassId|UserClass|ClassName entries. For
                // example, "7|2|Class A,9|2|Class B" creates two group rows and sets groupNames to
                // "Class A|Class B".
                string users = Request.Form["users"] ?? "";
                // When the broadcast is open or users is empty, existing group rows are left
                // untouched and the group name falls back to the LiveTelecast_List_qb text.
                // Otherwise, an edited broadcast's old rows are deleted first.
                if (users.Length > 0 && LiveTelecast_IsOpen.Value != "1")
                {
                    string[] userArr = users.Split(',');
                    string[] names = new string[userArr.Length];
                    if (!string.IsNullOrEmpty(key))
                        ADOTKS_LiveUserGoroup.DeleteByLiveId(key);
                    for (int n = 0; n < userArr.Length; n++)
                    {
                        PRINOVIO_LiveUserGoroup group = new PRINOVIO_LiveUserGoroup();
                        group.LiveUserGoroup_TelecastId = liveId;
                        group.LiveUserGoroup_Id = CommonHelper.GetGuid;
                        group.LiveUserGoroup_UserClass = userArr[n].Split('|')[1];
                        group.LiveUserGoroup_ClassId = userArr[n].Split('|')[0];
                        group.LiveUserGoroup_ClassName = userArr[n].Split('|')[2];
                        group.DeleteMark = 1;
                        names[n] = group.LiveUserGoroup_ClassName;
                        ADOTKS_LiveUserGoroup.Add(group);
                    }
                    groupNames = string.Join("|", names);
                }
                // Collects the posted values keyed by control id; the assignments below override
                // or add to them.
                Hashtable ht = ControlBindHelper.GetWebControls(this.Page);
                // Only a new record gets state 0, the creation time and user, and DeleteMark 1; an
                // edit keeps those columns out of the hashtable.
                if (string.IsNullOrEmpty(key))
                {
                    ht["LiveTelecast_State"] = 0;
                    ht["LiveTelecast_CreateDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    ht["LiveTelecast_CreateUserId"] = RequestSession.GetSessionUser().UserId;
                    ht["LiveTelecast_CreateUserName"] = RequestSession.GetSessionUser().UserName;
                    ht["DeleteMark"] = 1;
                }
                ht["LiveTelecast_Id"] = liveId;
                ht["LiveTelecast_TypeName"] = LiveTelecast_InType.Items[LiveTelecast_InType.SelectedIndex].Text.Replace("-", "").Trim();
                ht["LiveTelecast_Modality"] = 0;
                ht["LiveTelecast_UpdateDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                ht["LiveTelecast_UpdateUserId"] = RequestSession.GetSessionUser().UserId;
                ht["LiveTelecast_UpdateUserName"] = RequestSession.GetSessionUser().UserName;
                ht["LiveTelecast_UserGroupName"] = string.IsNullOrEmpty(groupNames) ? LanguageHelper.GetKey("LiveTelecast_List_qb") : groupNames;
                ht["LiveTelecast_Modle"] = LiveTelecast_Modle.Value;
                ht["LiveTelecast_RedUrl"] = LiveTelecast_RedUrl.Value;
                ht["IsVideo"] = IsVideo.Value;
                // key is passed as it came in, so it is empty for a new record while
                // LiveTelecast_Id in the hashtable holds the new GUID.
                if (DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_LiveTelecast", "LiveTelecast_Id", key, ht))
                {
                    ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG"));
                }
                else
                {
                    ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("SB"));
                }
            }
        }
    }
}
