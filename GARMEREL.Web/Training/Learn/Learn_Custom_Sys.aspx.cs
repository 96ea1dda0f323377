/*
 * Loads one learning model by the Key query value and exposes Learning_DataJson, encoded for use
 * inside a JavaScript string literal, and Learning_Name as public fields for the markup; without
 * Key both stay empty.
 */
using RM.Common.DotNetConfig;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Learn
{
    public partial class Learn_Custom_Sys : System.Web.UI.Page
    {
        public string json = "";
        public string name = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            ADOTKS_LearningModel ado = new ADOTKS_LearningModel();
            if (Request.QueryString["Key"] != null)
            {
                PRINOVIO_LearningModel model = ado.GetByKey(Request.QueryString["Key"].ToString());
                json = HttpUtility.JavaScriptStringEncode(model.Learning_DataJson);
                name = model.Learning_Name;
            }
        }
    }
}
