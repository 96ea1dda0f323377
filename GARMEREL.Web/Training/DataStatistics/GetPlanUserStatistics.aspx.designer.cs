namespace GARMEREL.Web.Training.DataStatistics
{
    public partial class GetPlanUserStatistics
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlSelect Planlist;
        protected global::System.Web.UI.HtmlControls.HtmlInputText start;
        protected global::System.Web.UI.HtmlControls.HtmlInputText end;
        protected global::System.Web.UI.WebControls.DropDownList Province;
        protected global::System.Web.UI.HtmlControls.HtmlSelect City;
        protected global::System.Web.UI.HtmlControls.HtmlSelect Area;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtProvince;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtCity;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtArea;
        protected global::System.Web.UI.WebControls.Button planbutton;
        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
