namespace GARMEREL.Web.Training.Learn
{
    public partial class Interacts_List
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlSelect Courseware_select;

        protected global::System.Web.UI.WebControls.Button Button1;

        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;

        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
