namespace GARMEREL.Web.Training.DataStatistics
{
    public partial class DataList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList ExamPlanKey;
        protected global::System.Web.UI.WebControls.DropDownList ClassInfo;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Uname;
        protected global::System.Web.UI.HtmlControls.HtmlSelect Province;
        protected global::System.Web.UI.HtmlControls.HtmlSelect City;
        protected global::System.Web.UI.HtmlControls.HtmlSelect Area;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtProvince;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtCity;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtArea;
        protected global::System.Web.UI.WebControls.Button Unnamed1;
        protected global::System.Web.UI.WebControls.Button daochu;
        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
