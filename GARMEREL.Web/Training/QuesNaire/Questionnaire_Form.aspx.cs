/*
 * Edits a questionnaire, which is stored as a row of PRINOVIO_ExaminationPaper. On the first GET
 * that carries an ExamKey, Page_Load calls InitialData to copy that row into the form controls.
 * Save_Click reads the controls back, adds derived and audit columns plus the questionnaire type,
 * and submits the row as an insert or update under the same key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using CalroTra.Models;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using GARMEREL.Web.App_Code;

namespace GARMEREL.Web.Training.QuesNaire
{
    /// <summary>
    /// 问卷管理表单页
    /// </summary>
    public partial class Questionnaire_Form : PageBase
    {
        /// <summary>
        /// Key of the row being edited. Page_Load refills it from ExamKey on every request,
        /// postbacks included, so Save_Click knows which row to write.
        /// </summary>
        private string Examination_EpId;

        /// <summary>
        /// 页面加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Examination_EpId = Request["ExamKey"];
            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Examination_EpId))
                {
                    InitialData();
                }

            }
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitialData()
        {
            //初始化表单
            Hashtable data = DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_ExaminationPaper", "Examination_EpId", Examination_EpId);
            if (data.Count > 0 && data != null)
            {
                ControlBindHelper.SetWebControls(this.Page, data);

            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        protected void Save_Click(object sender, EventArgs e)
        {
            ADOTKS_Questions adoquestion = new ADOTKS_Questions();

            Hashtable hs = new Hashtable();

            hs = ControlBindHelper.GetWebControls(Page);
            // A blank name stops the save before anything is written.
            if (Convert.ToString(hs["Examination_Name"]).Length == 0)
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB",""));
                return;
            }
            hs.Remove("Courseware_CsName");
            hs["Examination_LastExamDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:dd");
            // The type name and id come from the type returned for the questionnaire flag, not
            // from any form control.
            PRINOVIO_ExaminationType prinovioExaminationtype = new ADOTKS_ExaminationType().GetExamTypeId(true);//获取问卷类型
            hs["Examination_Spell"] = new PinyinHelper().mkPinyinString(hs["Examination_Name"].ToString());
            hs["Examination_TypeName"] = prinovioExaminationtype.ExaminationType_Name;
            hs["Examination_EpTypeId"] = prinovioExaminationtype.ExaminationType_EtId;
            hs["Examination_LastUpdateMember"] = RequestSession.GetSessionUser().UserName;
            // Without an ExamKey, a new GUID becomes the key, so the submit creates a row.
            if (string.IsNullOrEmpty(Examination_EpId)) Examination_EpId = CommonHelper.GetGuid;

            if (DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_ExaminationPaper", "Examination_EpId", Examination_EpId, hs))
            {
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG",""));
            }
            else ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("SB",""));
        }
    }
}
