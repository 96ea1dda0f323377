namespace GARMEREL.Web.Training.Courseware
{
    public partial class Courseware_Script_Zhishi
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
