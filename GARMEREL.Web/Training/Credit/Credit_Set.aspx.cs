/*
 * Edits credit settings stored as named parameters through ADOTKS_Param. The settings are
 * Credit_Startdate, Credit_Enddate and Credit_AddType. Credit_AddType's value lists the chosen add
 * types 1 to 4 as pipe-separated digits, and its remark and Param_Coeffic hold the jsgongshi text
 * and the coefficient. The first load fills the form; Save writes it back and shows a localized
 * success or failure alert.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CalroTra.Dal;
using RM.Common.DotNetBean;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using RM.Common.DotNetJson;
using RM.Common.DotNetUI;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Credit
{
    public partial class Credit_Set : System.Web.UI.Page
    {
        ADOTKS_Param dal = new ADOTKS_Param();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitData();
            }
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            // Stored dates are shown as yyyy-MM-dd; a value that cannot convert throws here.
            Credit_Startdate.Value = Convert.ToDateTime(dal.GetByKey("Credit_Startdate").ParamValue).ToString("yyyy-MM-dd");
            Credit_Enddate.Value = Convert.ToDateTime(dal.GetByKey("Credit_Enddate").ParamValue).ToString("yyyy-MM-dd");
            string typevalue = dal.GetByKey("Credit_AddType").ParamValue;
            // Each checkbox is ticked if its digit occurs in the value, e.g. "1|3|" ticks boxes 1
            // and 3.
            if (typevalue.Contains('1'))
            {
                Checkbox1.Checked = true;
            }
            if (typevalue.Contains('2'))
            {
                Checkbox2.Checked = true;
            }
            if (typevalue.Contains('3'))
            {
                Checkbox3.Checked = true;
            }
            // The remark and coefficient are loaded into the form only when type 4 is selected.
            if (typevalue.Contains('4'))
            {
                Checkbox4.Checked = true;
                jsgongshi.Value = dal.GetByKey("Credit_AddType").ParamRemark;
                txtParam_Coeffic.Value = dal.GetByKey("Credit_AddType").Param_Coeffic;
            }
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            // Builds the type list from the ticked boxes, e.g. boxes 1 and 4 give "1|4|", and none
            // gives "".
            string type = "";
            if (Checkbox1.Checked)
            {
                type += "1|";
            }
            if (Checkbox2.Checked)
            {
                type += "2|";
            }
            if (Checkbox3.Checked)
            {
                type += "3|";
            }
            if (Checkbox4.Checked)
            {
                type += "4|";
            }
            try
            {
                // Both dates are converted first, so an invalid date throws before any parameter
                // is updated and the failure alert is shown.
                Convert.ToDateTime(Credit_Startdate.Value);
                Convert.ToDateTime(Credit_Enddate.Value);
                dal.Update("Credit_Startdate", Credit_Startdate.Value);
                dal.Update("Credit_Enddate", Credit_Enddate.Value);
                // The jsgongshi text is saved whether or not box 4 is ticked.
                dal.Update("Credit_AddType", type, jsgongshi.Value.Trim());
                var txtParam_Coeffic = this.txtParam_Coeffic.Value; ;
                // An empty coefficient box leaves the stored coefficient unchanged.
                if (!string.IsNullOrEmpty(txtParam_Coeffic))
                {
                    dal.UpdatePC("Credit_AddType", txtParam_Coeffic);
                }
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG"));
            }
            catch
            {
                // Any exception from the conversions or the updates ends here; updates already
                // made before the exception stay in place.
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB"));
            }
        }
    }
}
