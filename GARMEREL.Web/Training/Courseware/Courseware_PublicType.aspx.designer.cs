namespace GARMEREL.Web.Training.Courseware
{
    public partial class Courseware_PublicType
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
