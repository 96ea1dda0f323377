namespace GARMEREL.Web.Training.TrainingTest
{
    public partial class Questions_Tags
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtResult_Id;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtResult_Discription;
        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
