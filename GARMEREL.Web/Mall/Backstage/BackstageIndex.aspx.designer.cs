namespace GARMEREL.Web.Mall.Backstage
{
    public partial class BackstageIndex
    {
        /// <summary>
        /// form1 控件。
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
