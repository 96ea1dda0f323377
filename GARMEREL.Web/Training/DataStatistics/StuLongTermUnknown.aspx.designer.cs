namespace GARMEREL.Web.Training.DataStatistics
{
    public partial class StuLongTermUnknown
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText day;
        protected global::System.Web.UI.HtmlControls.HtmlInputText name;
        protected global::System.Web.UI.HtmlControls.HtmlSelect orgid;
        protected global::System.Web.UI.HtmlControls.HtmlSelect roleid;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;
        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
