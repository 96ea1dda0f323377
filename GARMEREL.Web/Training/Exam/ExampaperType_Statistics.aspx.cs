/*
 * Fills a course-type dropdown and writes one table row per course type, with question statistics,
 * into the public string dthtml. On the first load the dropdown gets a placeholder whose value is
 * "0", then one item per course type, and DataBind runs against the current selection. The select
 * button's handler runs DataBind again, so the rows follow the type the user picked.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetData;
using System.Data;

namespace GARMEREL.Web.Training.Exam
{
    //考试模块
    public class ExampaperType_Statistics : System.Web.UI.Page,IRequiresSessionState
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlSelect ZSlist;
        protected System.Web.UI.WebControls.Button selectbutton;

        public string dthtml = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                //课程类型
                DataTable dt = new CalroTra.Dal.ADOTKS_CoursewareType().GetAllTable();
                // DataBind reads this "0" value as no type selected.
                ZSlist.Items.Add(new ListItem("---请选择---", "0"));
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        ZSlist.Items.Add(new ListItem(dr["CoursewareType_CtName"].ToString(), dr["CoursewareType_CtId"].ToString()));
                    }
                }
                DataBind();
            }
        }

        public void  DataBind()
        {
            string currId = ZSlist.Value.ToString();
            DataTable dtab = null;
            // The placeholder value is turned into an empty filter before it reaches the
            // statistics query, in place of a type id.
            if (currId.ToString() == "0")
            {
                dtab = CalroTra.Dal.ADOTKS_Questions.GetStatisticsByCsType("");
            }
            else
            {
                dtab = CalroTra.Dal.ADOTKS_Questions.GetStatisticsByCsType(currId);
            }
            if (dtab != null && dtab.Rows.Count > 0)
            {
                foreach (DataRow dr in dtab.Rows)
                {
                    // Rows are appended to dthtml and never cleared, and each row shows the type
                    // name followed by the yes, no and qcount columns.
                    dthtml += "<tr><td>" + dr["CoursewareType_CtName"] + "</td>";
                    dthtml += "<td>" + dr["yes"] + "</td>";
                    dthtml += "<td>" + dr["no"] + "</td>";
                    dthtml += "<td>" + dr["qcount"] + "</td></tr>";
                }
            }
        }

        protected void select_Click(object sender, EventArgs e)
        {
            DataBind();
        }
    }
}
