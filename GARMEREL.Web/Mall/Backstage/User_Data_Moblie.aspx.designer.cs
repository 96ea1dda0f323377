namespace GARMEREL.Web.Mall.Backstage
{
    public partial class User_Data_Moblie
    {
        /// <summary>
        /// form1 控件。
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
