namespace GARMEREL.Web.Training.plan
{
    public partial class RaisePlan_Form
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;

        protected global::System.Web.UI.HtmlControls.HtmlInputText RaisePlanName;

        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton ws;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton ms;

        protected global::System.Web.UI.HtmlControls.HtmlInputText RaisePlanStarData;

        protected global::System.Web.UI.HtmlControls.HtmlInputText RaisePlanEndData;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton noplay;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton bmzdkq;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton yapkq;

        protected global::System.Web.UI.HtmlControls.HtmlInputText RaiseUserNum;

        protected global::System.Web.UI.HtmlControls.HtmlTextArea RaisePlanDescribe;
    }
}
