/*
 * Lets a user move selected questions to another courseware type. The first load fills the
 * examtype drop-down with every courseware type. The Save button applies the chosen type to each
 * id in the comma-separated "key" request value and then shows a localized alert. Both methods
 * swallow any exception, so a failure leaves the list empty or partly filled, or shows no message.
 */
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RM.Common.DotNetCode;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Exam
{
    public class UpdateSrort : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected HtmlSelect examtype;
        protected LinkButton Save;

        ADOTKS_CoursewareType acd = new ADOTKS_CoursewareType();
        PRINOVIO_CoursewareType acm = new PRINOVIO_CoursewareType();
        ADOTKS_Questions aqd = new ADOTKS_Questions();
        PRINOVIO_Questions aqm = new PRINOVIO_Questions();
        protected void Page_Load(object sender, EventArgs e)
        {
            // The list is filled only on the first request; a postback such as the Save click does
            // not rebuild it here.
            if (!this.Page.IsPostBack)
            {
                DataList();
            }
        }
        private void DataList()
        {
            try
            {
                
                List<PRINOVIO_CoursewareType> a = acd.GetAll();
                foreach (PRINOVIO_CoursewareType m in a)
                {
                    // Name and id are both trimmed before use; a null name or id throws and ends
                    // the loop through the empty catch below.
                    examtype.Items.Add(new System.Web.UI.WebControls.ListItem(m.CoursewareType_CtName.Trim(), m.CoursewareType_CtId.Trim()));
                }


            }
            catch (Exception)
            {

            }
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(Request["key"]))
                {
                    string[] ids = Request["key"].Split(',');
                 
                    // The type comes from the drop-down's selected value, unlike
                    // GetExamImport_List.Save_Click, which reads it from the request.
                    string type = examtype.Value.Trim();
                    //循环更新排序
                    int jg = 0;
                    for (int i = 0; i < ids.Count(); i++)
                    {
                        //是否执行成功
                        if (aqd.UpdateQuestype(ids[i].ToString(), type) > 0)
                        {
                            jg++;
                        }
                    }

                    // Success is reported when at least one id was updated, even if others were
                    // not.
                    if (jg > 0)
                    {
                        //顺序修改成功
                        ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG", ""));

                    }
                    else
                    {
                        //顺序修改失败
                        ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("SB", ""));
                    }

                }
                else
                {
                    //请选择您要移动的题目
                    ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("nottimu", ""));
                }

            }
            catch (Exception)
            {

            }
        }
    }
}
