/*
 * Fills the examtype drop-down with every courseware type on the first, non-postback load.
 * Postbacks keep the items through view state.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Models;
using CalroTra.Dal;

namespace GARMEREL.Web.Training.Exam
{
    public class ExamImport_List : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlSelect examtype;
        protected LinkButton Save;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {

                DataList();

            }
        }

        /// <summary>
        /// Adds one item per type, with its trimmed name as text and trimmed id as value. If
        /// building an item throws, for example on a null name, the item is added with empty text
        /// and the same id. A failure of the whole query is swallowed, leaving the list empty or
        /// partly filled.
        /// </summary>
        void DataList()
        {
            try
            {

                List<PRINOVIO_CoursewareType> ilist = acd.GetAll();
                foreach (PRINOVIO_CoursewareType item in ilist)
                {
                    try
                    {
                        examtype.Items.Add(new ListItem(item.CoursewareType_CtName.Trim(), item.CoursewareType_CtId.Trim()));
                    }
                    catch
                    {
                        examtype.Items.Add(new ListItem("", item.CoursewareType_CtId.Trim()));
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Created with the page instance and read only by DataList.
        /// </summary>
        ADOTKS_CoursewareType acd = new ADOTKS_CoursewareType();
    }
}
