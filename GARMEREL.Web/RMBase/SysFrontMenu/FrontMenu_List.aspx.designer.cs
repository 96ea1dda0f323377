namespace GARMEREL.Web.RMBase.SysFrontMenu
{
    public partial class FrontMenu_List
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText ColID;
        protected global::System.Web.UI.HtmlControls.HtmlInputText FonID;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox Res;
        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
