/*
 * Runs the add/edit form for a live broadcast record in PRINOVIO_LiveTelecast. The "key" request
 * value decides the mode: empty means a new record, otherwise an edit. The first load fills the
 * category tree and the teacher lists. For edits it also binds the saved record, builds a script
 * of its user groups, and locks several fields. Save_Click checks the start date and cover, then
 * replaces the user-group rows. For new records only, it asks a configured external live service
 * to create a room and copies the room data from its JSON reply. Finally it adds or updates the
 * record with Submit_AddOrEdit.
 */
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetRedis;
using RM.Common.DotNetUI;
using GARMEREL.Web.App_Code;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.LiveTelecast
{
    public partial class LiveTelecastFrom : PageBase
    {
        /// <summary>
        /// Empty or null for a new broadcast, otherwise the LiveTelecast_Id being edited.
        /// </summary>
        private string key;
        private ADOBase_UserInfo adouserinfo = new ADOBase_UserInfo();
        private HashOperator adoredis = new HashOperator();
        /// <summary>
        /// Script text with one Getusers2Input call per saved user group. It is built only by
        /// InitData, so it stays empty for new records.
        /// </summary>
        public string getuserlist = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Read on every request, postbacks included, so Save_Click also knows whether it is
            // adding or editing.
            key = Request["key"];
            if (!this.Page.IsPostBack)
            {
                // The lists are filled before InitData runs, so they already hold their items when
                // the saved record is bound onto them.
                InitReferencePoint();
                if (!string.IsNullOrEmpty(key)) //编辑操作
                {
                    InitData();                    
                    // Browsers do not submit disabled inputs, so these four fields are not posted
                    // back when an edited record is saved.
                    LiveTelecast_Name.Disabled = true;
                    LiveTelecast_TeacherId.Disabled = true;
                    LiveTelecast_pwd.Disabled = true;
                    this.IsVideo.Disabled = true;
                }
            }
        }

        /// <summary>
        /// 类型和讲师下拉框
        /// </summary>
        public void InitReferencePoint()
        {
            // The first item is the localized no-category entry with an empty value. Each
            // top-level type, with parent '0', is added and then followed by its whole subtree.
            ADOTKS_CoursewareType dal = new ADOTKS_CoursewareType();

            LiveTelecast_InType.Items.Add(new ListItem(LanguageHelper.GetKey("Learn_wufenlei",""), ""));
            DataTable dt = dal.GetAllTable();
            if (DataTableHelper.IsExistRows(dt))
            {
                DataView view = new DataView(dt);
                view.RowFilter = "CoursewareType_ParentId = '0'";
                foreach (DataRowView rowView in view)
                {
                    LiveTelecast_InType.Items.Add(new ListItem(rowView["CoursewareType_CtName"].ToString(), rowView["CoursewareType_CtId"].ToString()));
                    GetTreeNode(rowView["CoursewareType_CtId"].ToString(), dt,"-");
                }
            }
            else
            {
                // With no types at all, the list gets a single localized "Null" entry whose value
                // is "0".
                LiveTelecast_InType.Items.Add(new ListItem(LanguageHelper.GetKey("Null",""), "0"));
            }

                // Sets a default cover so the cover check in Save_Click passes unless the hidden
                // field is changed on the client.
                LiveTelecast_CoverName.Value = "TestImg.jpg";
                

            
             // Users with role type '1' or '2' fill both the teacher and the assistant lists with
             // the same entries, valued by User_ID.
             IList users = adouserinfo.GetAll(" and User_RoleType in('1','2') ");
            if (users != null && users.Count>0)
            {
                foreach (Base_UserInfo u in users)
                {
                    LiveTelecast_TeacherId.Items.Add(new ListItem(u.User_Name, u.User_ID));
                    LiveTelecast_AssTeacherid.Items.Add(new ListItem(u.User_Name, u.User_ID));
                }
            }

        }

        /// <summary>
        /// Adds every child of parentID under its parent, indented by the prefix boo, which gains
        /// one "-" per level. For top type A with child B and grandchild C, the items read "A", "
        /// -B", "  --C".
        /// </summary>
        public void GetTreeNode(string parentID, DataTable dtNode,string boo)
        {
            DataView view = new DataView(dtNode);
            view.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";
            if (view.Count > 0)
            {
                foreach (DataRowView rowView in view)
                {
                    LiveTelecast_InType.Items.Add(new ListItem("  " + boo + rowView["CoursewareType_CtName"], rowView["CoursewareType_CtId"].ToString()));
                    // A row that names itself as its own parent would otherwise recurse without
                    // end.
                    if (parentID != rowView["CoursewareType_CtId"].ToString())
                        GetTreeNode(rowView["CoursewareType_CtId"].ToString(), dtNode, "-" + boo);
                }
            }
        }

        /// <summary>
        /// 编辑时，数据初始化
        /// </summary>
        private void InitData()
        {
            Hashtable ht = DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_LiveTelecast", "LiveTelecast_Id", key);
            if (ht.Count > 0 && ht != null)
            {
                ControlBindHelper.SetWebControls(this.Page, ht); //绑定
          
                // The key is read in upper case, matching the column names as they come back in
                // ht. The image path is built from the /LiveTelecast/UserImg/ folder.
                if (ht["LIVETELECAST_COVERNAME"] != null)
                    converImg.Attributes["src"] = string.Format("/LiveTelecast/UserImg/{0}", ht["LIVETELECAST_COVERNAME"]);
            }
            string where = " AND LiveUserGoroup_TelecastId='" + key.Replace("'", "''") + "'";
            IList list = ADOTKS_LiveUserGoroup.GetAll(where);
            foreach (PRINOVIO_LiveUserGoroup p in list)
            {
                // Writes each group in the "id|class" form, followed by its name; Save_Click
                // parses that layout back from the "users" field. JavaScriptStringEncode keeps
                // quotes inside the single-quoted literals. Group g1 of class 2 named Team gives
                // Getusers2Input('g1|2','Team');.
                getuserlist = getuserlist + "Getusers2Input('" + System.Web.HttpUtility.JavaScriptStringEncode(p.LiveUserGoroup_ClassId + "|" + p.LiveUserGoroup_UserClass) + "','" + System.Web.HttpUtility.JavaScriptStringEncode(p.LiveUserGoroup_ClassName) + "');";
            } 
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Save_Click(object sender, EventArgs e)
        {
            // The start date must be later than the server's current time. Text that is not a date
            // makes Convert.ToDateTime throw.
            if (Convert.ToDateTime(LiveTelecast_StartDate.Value) < DateTime.Now)
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("LiveTelecast_Form_sj", ""));
                return;
            }
            if (string.IsNullOrEmpty(LiveTelecast_CoverName.Value))
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("LiveTelecast_Form_cfm", ""));
                return;
            }

            //定义主键
            string id = string.Empty;
            string groupname = string.Empty;
            // A new record gets a fresh GUID; an edit reuses key. The same id is written into the
            // group rows and the main record.
            if (string.IsNullOrEmpty(key))
                id = CommonHelper.GetGuid;
            else
                id = key;
            string rid = Request.Form["users"];
            if (rid == null)
            {
                rid = "";
            }
            // Group rows are rewritten only when users were posted and IsOpen is not "1".
            // Otherwise existing rows stay untouched and groupname stays empty.
            if (!string.IsNullOrEmpty(rid) && (this.LiveTelecast_IsOpen.Value != "1"))
            {
                //增加用户组信息
                {
                    // Each entry must be "classId|userClass|className", such as "g1|2|Team". An
                    // entry with fewer than three parts throws IndexOutOfRangeException.
                    string[] ids = Request.Form["users"].ToString().Split(',');
                    string[] groupnames = new string[ids.Length];
                    // On edit, the old group rows are deleted first, so the posted set replaces
                    // them instead of being added. These rows are written before the service call
                    // and the main save, so an early return further down leaves them stored.
                    if (!string.IsNullOrEmpty(key))
                        ADOTKS_LiveUserGoroup.DeleteByLiveId(key);
                    for (int i = 0; i < ids.Length; i++)
                    {
                        PRINOVIO_LiveUserGoroup mod = new PRINOVIO_LiveUserGoroup();
                        mod.LiveUserGoroup_TelecastId = id;
                        mod.LiveUserGoroup_Id = CommonHelper.GetGuid;
                        mod.LiveUserGoroup_UserClass = ids[i].Split('|')[1];
                        mod.LiveUserGoroup_ClassId = ids[i].Split('|')[0];
                        mod.LiveUserGoroup_ClassName = ids[i].Split('|')[2];
                        mod.DeleteMark = 1;
                        groupnames[i] = mod.LiveUserGoroup_ClassName;
                        ADOTKS_LiveUserGoroup.Add(mod);
                    }
                    // For example, groups Team and Sales give "Team|Sales", which is saved as
                    // LiveTelecast_UserGroupName.
                    groupname = string.Join("|",groupnames);
                }
            }



            /****自动添加****/
            Hashtable ht = new Hashtable();
            ht = ControlBindHelper.GetWebControls(this.Page); //获取控件值
            // The external room is created only for new records; edits keep the room fields
            // already stored.
            if (string.IsNullOrEmpty(key))
            {


                // The action comes from app settings; the username and token are read through
                // adoredis.
                string zhuceurl = "action=" + ConfigHelper.GetAppSettings("EdupassLiveCreateAction") + "&username=" + adoredis.Get("zhuce_EdupassLiveUserName") + "&token=" + adoredis.Get("zhuce_EdupassLiveToKen");
                // EdupassLiveParam holds ';'-separated "remoteName:fieldName" pairs. Each pair
                // appends "&remoteName=" plus the form value ht[fieldName]. For example,
                // "title:LiveTelecast_Name" adds "&title=" followed by the typed name.
                string[] strArry2 = ConfigHelper.GetAppSettings("EdupassLiveParam").ToString().Split(';');
                if (strArry2 != null)
                {
                    for (int i = 0; i < strArry2.Count(); i++)
                    {
                        zhuceurl += "&" + strArry2[i].ToString().Split(':')[0] + "=" + ht[strArry2[i].ToString().Split(':')[1]];

                    }
                }
                string ress = "";
                try
                {

                    // Any exception from the request shows the #mask and #msgedu elements through
                    // script, and the method returns without saving.
                    ress = Httpclient.HttpGet(ConfigHelper.GetAppSettings("EdupassLiveURL"), zhuceurl);
                }
                catch (Exception)
                {
                    ShowMsgHelper.ShowScript("$(\"#mask\").show();$(\"#msgedu\").show();console.log(\"url 异常或者没有配置 或者没有edu购买\")");
                    return;
                }
                JavaScriptSerializer _JavaScriptSerializer = new JavaScriptSerializer();
                // A reply that is not a JSON object throws here, because this line sits outside
                // both try blocks.
                Dictionary<string, object> userListrsss = _JavaScriptSerializer.Deserialize<Dictionary<string, object>>(ress);
                // Stays true unless the state is "101", so every other state returns before the
                // record is saved.
                bool boo = true;
               
                try
                {

                // A missing "state" key, or a missing field under "101", throws and is caught
                // below, which shows the failure text with "1077".
                switch (userListrsss["state"].ToString())
                {
                    case "101":
                        boo = false;

                        // Copies the room's teacher and student URLs, room id, live key and
                        // recording URL into ht, so they are saved with the record.
                        ht["LiveTelecast_RedUrl"] = userListrsss["teach_htm"];
                        ht["LiveTelecast_RedUrl2"] = userListrsss["stu_htm"];
                        ht["LiveTelecast_eduid"] = userListrsss["roomId"];
                        ht["Livetelecast_eduLiveid"] = userListrsss["livekey"];
                        ht["LiveTelecast_eduLiveluzhipath"] = userListrsss["luzhi_url"];
                        break;
                    case "106":
                        ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("SB","")+"106");
                        break;
                    case "107":
                        ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("SB", "") + "107");
                        break;
                    case "108":
                        ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("SB", "") + "108");
                        break;
                    default:
                        break;
                }
                if (boo)
                {
                    // States "106", "107" and "108" have already shown a failure message with
                    // their code; any other state returns silently.
                    return;//上层直播异常
                }
                }
                catch
                {
                    ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("SB", "") + "1077");
                    return;
                   
                }
            
            }

            // Only new records get these fields: state 0, creation date and creator, and
            // DeleteMark 1.
            if (string.IsNullOrEmpty(key))  //新增
            {   
                ht["LiveTelecast_State"] = 0;
                ht["LiveTelecast_CreateDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                ht["LiveTelecast_CreateUserId"] = RequestSession.GetSessionUser().UserId;
                ht["LiveTelecast_CreateUserName"] = RequestSession.GetSessionUser().UserName;
                ht["DeleteMark"] = 1;
            }
            {
                // Set on both add and edit.
                ht["LiveTelecast_Id"] = id;
                // Removes the tree indentation, so "  --C" is saved as "C". A dash inside a real
                // name is removed as well.
                ht["LiveTelecast_TypeName"] = LiveTelecast_InType.Items[LiveTelecast_InType.SelectedIndex].Text.Replace("-", "").Trim();
                ht["LiveTelecast_Modality"] = 0;
                ht["LiveTelecast_UpdateDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                ht["LiveTelecast_UpdateUserId"] = RequestSession.GetSessionUser().UserId;
                ht["LiveTelecast_UpdateUserName"] = RequestSession.GetSessionUser().UserName;
                // With no group names, the field gets the localized text for key
                // "LiveTelecast_List_qb".
                ht["LiveTelecast_UserGroupName"] = string.IsNullOrEmpty(groupname) ? LanguageHelper.GetKey("LiveTelecast_List_qb","") : groupname;
                ht["LiveTelecast_Modle"] = LiveTelecast_Modle.Value;
                ht["IsVideo"] = this.IsVideo.Value;
            }
            // key (empty for a new record) is passed as the match value, while ht carries the id
            // under LiveTelecast_Id.
            if (DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_LiveTelecast", "LiveTelecast_Id", key, ht))
            {
                 ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG",""));
            }
            else
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("SB", ""));
        }
    }
}
