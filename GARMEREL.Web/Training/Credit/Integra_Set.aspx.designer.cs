namespace GARMEREL.Web.Training.Credit
{
    public partial class Integra_Set
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Credit_Startdate;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Credit_Enddate;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox Checkbox3;
        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
