/*
 * Edits the description of one result record. First load reads the record by the key parameter
 * into a hidden id field and a text area. Saving sends both back through Update and shows success
 * when at least one row changed.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARMEREL.Busines.DAL;
using CalroTra.Dal;

using RM.Common.DotNetCode;
using RM.Common.DotNetUI;
using RM.Common.DotNetConfig;
using GARMEREL.Busines;
using RM.Common.DotNetData;
using RM.Common.DotNetBean;
using CalroTra.Dal;
using CalroTra.Models;
using System.Web.Services;
using System.Web.Script.Serialization;
using RM.Common.DotNetJson;
using System.Data.SqlClient;

namespace GARMEREL.Web.Training.ExamCompet
{
    public partial class Result_DisFrom : System.Web.UI.Page
    {
        private ADOTKS_Result adoResult = new ADOTKS_Result();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                if (Request["key"] != null)
                {
                    // Without a key, both fields stay empty, and a save then sends an empty id.
                    string key = Request["key"];//用户评语ID
                    PRINOVIO_Result result = adoResult.GetByKey(key);
                    this.txtQuestions_Id.Value = result.Result_Id;
                    this.txtQuestions_Tags.Value = result.Result_Discription;
                }
            }
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            // The id comes from the hidden field filled on first load, so it travels with the form
            // through the postback.
            string Result_Id = this.txtQuestions_Id.Value;
             string Result_Discription  = this.txtQuestions_Tags.Value;
          int qn=  adoResult.Update(Result_Id, Result_Discription);
          // When no row changes, for example with an unknown id, the error message is shown.
          if (qn > 0)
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
