namespace GARMEREL.Web.jiabi
{
    public partial class Options_From
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText option1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText option2;
        protected global::System.Web.UI.HtmlControls.HtmlInputText option3;
        protected global::System.Web.UI.HtmlControls.HtmlInputText option4;
        protected global::System.Web.UI.HtmlControls.HtmlInputText option5;
        protected global::System.Web.UI.HtmlControls.HtmlInputText option6;
        protected global::System.Web.UI.HtmlControls.HtmlInputText option7;
        protected global::System.Web.UI.HtmlControls.HtmlInputText option8;
        protected global::System.Web.UI.HtmlControls.HtmlInputText option9;
        protected global::System.Web.UI.HtmlControls.HtmlInputText option10;
        protected global::System.Web.UI.HtmlControls.HtmlInputText option11;
        protected global::System.Web.UI.HtmlControls.HtmlInputText option12;
        protected global::System.Web.UI.HtmlControls.HtmlInputText option13;
        protected global::System.Web.UI.HtmlControls.HtmlInputText option14;
        protected global::System.Web.UI.HtmlControls.HtmlInputText option15;
        protected global::System.Web.UI.HtmlControls.HtmlInputText option16;
        protected global::System.Web.UI.WebControls.Button btn_Save;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden option_id;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden feat_id;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Questions_QtId;
    }
}
