/*
 * Edits whether a paper's result is shown and the text shown with it. On the first load with an
 * ExamKey, the IsShow select and the textarea are filled from the stored paper. Save_Click writes
 * both back through UpdateIsShowResult and reports success when more than zero is returned.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RM.Common.DotNetConfig;
using CalroTra.Dal;
using CalroTra.Models;
using GARMEREL.Web.App_Code;
using RM.Common.DotNetUI;


namespace GARMEREL.Web.Training.TrainingTest
{
    public partial class ExaminationPaper_StrategyForm : PageBase
    {
        private string key = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // The key is read on every request, postbacks included, so Save_Click still has it.
            key = Request["ExamKey"];
            if (!string.IsNullOrEmpty(key))
                if (!IsPostBack)
                    InitialPageData();
        }

        public void InitialPageData()
        {
            var model = new ADOTKS_ExaminationPaper().GetByKey(key);
            if (model != null)
            {
                this.IsShow.Value = model.Examination_IsResult;//值为0或1
                Textarea1.Value = model.Examination_ShowContent;
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        protected void Save_Click(object sender, EventArgs e)
        {
            // Convert.ToInt32 throws if the selected value is not numeric.
            var isShow = Convert.ToInt32(IsShow.Value);
            string strategyContent = string.Empty;
            // Content is saved only when isShow is 1. Any other value stores an empty string,
            // which clears earlier content.
            if (isShow == 1)
            {
                strategyContent = Textarea1.Value;
            }
            var result = new ADOTKS_ExaminationPaper().UpdateIsShowResult(key, isShow, strategyContent);
            if (result > 0)
            {
                ShowMsgHelper.AlertMsg("操作成功！");
            }
            else
            {
                ShowMsgHelper.AlertMsg("操作失败！");
            }
        }
    }
}
