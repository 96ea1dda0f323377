/*
 * Edits the settings that Integra_List reads: the start and end days of the period and the
 * Integra_AddType flag string. On first load InitData shows the stored dates as yyyy-MM-dd and
 * ticks Checkbox3 when the flag string contains '3'. Save_Click writes all three values back
 * through ADOTKS_Param and shows a localised success or failure alert.
 */
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;

namespace GARMEREL.Web.Training.Credit
{
    public partial class Integra_Set : System.Web.UI.Page
    {
        ADOTKS_Param dal = new ADOTKS_Param();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitData();  
            }

        }

        private void InitData()
        {
            // Reformatting to yyyy-MM-dd keeps the inputs as date-only text, which Integra_List
            // relies on when it appends a time of day.
            Credit_Startdate.Value = Convert.ToDateTime(dal.GetByKey("Integra_Startdate").ParamValue).ToString("yyyy-MM-dd");
            Credit_Enddate.Value = Convert.ToDateTime(dal.GetByKey("Integra_Enddate").ParamValue).ToString("yyyy-MM-dd");
            string slt_value =  dal.GetByKey("Integra_AddType").ParamValue;
            if (slt_value.Contains('1'))
            {
            }
            if (slt_value.Contains('2'))
            {
            }
            if (slt_value.Contains('3'))
            {
                this.Checkbox3.Checked = true;
            }
            if (slt_value.Contains('4'))
            {
            }
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            string slt_value = "";
            if (this.Checkbox3.Checked)
            {
                // The flag string is "3|" when the box is ticked and empty otherwise.
                slt_value += "3|";
            }
            try
            {
                // These conversions only validate the typed dates: unparsable text jumps to the
                // catch before any Update runs. The raw text, not the parsed value, is what gets
                // stored.
                Convert.ToDateTime(Credit_Startdate.Value);
                Convert.ToDateTime(Credit_Enddate.Value);
                dal.Update(@"Integra_Startdate", Credit_Startdate.Value);
                dal.Update(@"Integra_Enddate", Credit_Enddate.Value);
                dal.Update(@"Integra_AddType",slt_value); 
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG"));
            }
            catch
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB"));
            }
        }
    }
}
