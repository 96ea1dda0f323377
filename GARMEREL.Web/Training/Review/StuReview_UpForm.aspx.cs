/*
 * Form for a learner to submit an upload against a review. Extra property fields come from the
 * work attribute named by the cid query value. Page_Load resolves that attribute on every request
 * and appends its property inputs to str_OutputHtml. On first load with an id, it also fills the
 * form and the hidden AppendProperty_value. Saving writes the upload record first, then stores the
 * property values separately.
 */
using System;
using System.Collections;
using System.Text;
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.IDAO;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using CalroTra.Dal;

namespace GARMEREL.Web.Training.Review
{
    /// <summary>
    /// 作业管理 - 学生提交作业
    /// </summary>
    public partial class StuReview_UpForm : System.Web.UI.Page
    {
        public CalroTra.Models.PRINOVIO_Review_WA uemodel;
        public StringBuilder str_OutputHtml = new StringBuilder();
        private RM_System_IDAO systemidao = new RM_System_Dal();

        public string _key = "";
        public string id = "";
        public string Property_Function = "";

        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // The id value is the upload's key; an empty id means a new upload.
            _key = Request["id"];

            CalroTra.Dal.ADOTKS_Review_WA abi = new ADOTKS_Review_WA();

            // This lookup runs on postbacks too, so Property_Function is set before InitData reads
            // it. If cid matches no attribute, Property_Function stays empty.
            uemodel = abi.GetByKey(Request.QueryString["cid"]);
            if (uemodel != null)
            {
                Property_Function = uemodel.RWorksAttribute_name;//学生提交作业	
                str_OutputHtml.Append(systemidao.AppendProperty_Html(Property_Function));
            }

            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(_key))
                {
                    InitData();
                }
            }
        }

        /// <summary>
        /// 编辑时 初始化数据
        /// </summary>
        private void InitData()
        {
            Hashtable jobj = DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_Review_Upload", "PRINOVIO_Review_UploadID", _key);
            if (jobj.Count > 0 && jobj != null)
            {
                ControlBindHelper.SetWebControls(Page, jobj);
                AppendProperty_value.Value = systemidao.GetPropertyInstancepk(Property_Function, _key);
            }
        }
        #endregion

        #region 提交
        protected void Save_Click(object sender, EventArgs e)
        {
            string keyValue = Request["id"];
            string retKeyvalue = string.Empty;

            string ids = string.Empty;

            if (string.IsNullOrEmpty(keyValue))
            {
                retKeyvalue = CommonHelper.GetGuid;
            }
            else
            {
                retKeyvalue = keyValue;
            }
            // 获得控件上绑定的值
            Hashtable jobj = ControlBindHelper.GetWebControls(this.Page);

            jobj[("PRINOVIO_Review_UploadID")] = retKeyvalue;
            // The review link is set only when key is present and is not the literal "undefined";
            // otherwise the upload is saved without it.
            if (Request.QueryString["key"] != "" && Request.QueryString["key"] != null && Request.QueryString["key"] != "undefined")
            {
                jobj[("PRINOVIO_Review_ID")] = Request.QueryString["key"];
            }
            jobj[("RWorksAttribute_id")] = Request.QueryString["cid"];
            jobj[("PRINOVIO_Review_UploadDate")] = System.DateTime.Now.ToString();

            jobj[("PRINOVIO_Review_UploadUser")] = RequestSession.GetSessionUser().UserName;
            jobj[("PRINOVIO_Review_UploadUserID")] = RequestSession.GetSessionUser().UserId;

            jobj[("DeleteMark")] = 2;

            // The hidden property value is dropped from the record's columns, because it is saved
            // separately once the record succeeds.
            jobj[("AppendProperty_value")] = null;
            if (DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_Review_Upload", "PRINOVIO_Review_UploadID", keyValue, jobj))
            {
                //新增属性
                bool bl_property = systemidao.Add_AppendPropertyInstance(retKeyvalue, AppendProperty_value.Value.Split(';'));

                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG") + "！");
            }
            else ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB") + "！");
        }
        #endregion
    }
}
