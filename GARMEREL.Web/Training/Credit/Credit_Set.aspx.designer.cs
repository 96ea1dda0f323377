namespace GARMEREL.Web.Training.Credit
{
    public partial class Credit_Set
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Credit_Startdate;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Credit_Enddate;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox Checkbox1;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox Checkbox2;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox Checkbox3;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox Checkbox4;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtParam_Coeffic;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea jsgongshi;
        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
