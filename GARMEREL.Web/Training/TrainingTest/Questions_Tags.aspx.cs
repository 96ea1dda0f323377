/*
 * Edits the Questions_Tags text for one question or several. The key parameter, a single id or a
 * comma-separated list, is kept in the hidden txtResult_Id. Only a single id pre-fills the text
 * area from the stored question. Save turns the ids into a quoted list and hands it with the text
 * to ADOTKS_Questions.Update, reporting success when rows change.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using RM.Common.DotNetCode;

namespace GARMEREL.Web.Training.TrainingTest
{
    public partial class Questions_Tags : System.Web.UI.Page
    {
        ADOTKS_Questions adoQues = new ADOTKS_Questions();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                if (Request["key"] != null)
                {
                    string Ues_Id = Request["key"];
                    // A list of ids has no single existing value to show, so the text area starts
                    // empty and the saved text applies to all of them.
                    if (!Ues_Id.Contains(","))
                    {
                        IList<PRINOVIO_Questions> ret = adoQues.GetByKey(Ues_Id);
                        if (ret != null && ret.Count > 0)
                        {
                            txtResult_Discription.Value = ret[0].Questions_Tags;
                        }
                    }
                    txtResult_Id.Value = Ues_Id;
                }

            }
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            string key = txtResult_Id.Value;
            // Single quotes are doubled first, then each id is wrapped in quotes. For example, a,b
            // becomes 'a','b' and a single a becomes 'a'.
            key = key.Replace("'", "''");
            if (key.Contains(","))
            {
                key="'"+key.Replace(",", "','")+"'";
            }
            else
            {
                key = "'" + key + "'";
            }
            string Result_Discription = txtResult_Discription.Value;
            // Update returns the number of changed rows; any count above zero counts as success.
            int fallag = adoQues.Update(key, Result_Discription);
            if (fallag > 0)
            {
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG"));
            }
            else
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB"));
            }
        }
    }
}
