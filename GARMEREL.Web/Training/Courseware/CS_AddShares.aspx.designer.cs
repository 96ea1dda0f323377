namespace GARMEREL.Web.Training.Courseware
{
    public partial class CS_AddShares
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnOK;
    }
}
