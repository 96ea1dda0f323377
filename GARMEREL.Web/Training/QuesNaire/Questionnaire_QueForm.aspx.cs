/*
 * Edits or creates one row of PRINOVIO_Questions through form controls whose IDs match its column
 * names. The row id is read from the HashKey request value on every request. A first load
 * therefore fills the controls from that row, and Save_Click writes back to the same row. With no
 * HashKey, Save_Click generates a new GUID as the row id.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using RM.Common.DotNetUI;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using System.Collections;
using RM.Common.DotNetCode;

namespace GARMEREL.Web.Training.QuesNaire
{
    public partial class Questionnaire_QueForm : GARMEREL.Web.App_Code.PageBase
    {
        private string Question_Id;
        protected void Page_Load(object sender, EventArgs e)
        {
            Question_Id = Request["HashKey"];
            if (!Page.IsPostBack)
            { 
                if(!string.IsNullOrEmpty(Question_Id))
                {
                    InitialData();
                }
            }
        }

        private void InitialData()
        {
            Hashtable map = DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_Questions", "Questions_Id", Question_Id);
            
            if (map.Count > 0 && map != null)
            {
                ControlBindHelper.SetWebControls(this.Page, map);
            }
        }
        protected void Save_Click(object sender, EventArgs e)
        {
            Hashtable map = new Hashtable();
            map = ControlBindHelper.GetWebControls(this.Page);
            // Concatenating with an empty string turns a missing title into an empty string, so
            // the length check also covers null.
            if((map["Questions_Title"] + "").Length==0)ShowMsgHelper.Alert_Error("题目标题不允许为空！");
            map["Questions_LastUpdateDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            map["Questions_LastUpdateMember"] = RequestSession.GetSessionUser().UserName;
            // Submit_AddOrEdit keys on Questions_Id, so a fresh GUID here leads to a new row.
            if (string.IsNullOrEmpty(Question_Id)) Question_Id = CommonHelper.GetGuid;

            if (DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_Questions", "Questions_Id", Question_Id, map))
            {
                ShowMsgHelper.AlertMsg("操作成功！");
            }
            else ShowMsgHelper.AlertMsg("操作失败!");
        }
    }
}
