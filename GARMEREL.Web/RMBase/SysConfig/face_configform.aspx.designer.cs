namespace GARMEREL.Web.RMBase.SysConfig
{
    public partial class face_configform
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.RadioButtonList cblisVali;
        protected global::System.Web.UI.WebControls.RadioButtonList cblFace_camType;
        protected global::System.Web.UI.WebControls.RadioButtonList cblFace_valiType;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtFace_Num;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtFace_Time;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtFace_Like;
        protected global::System.Web.UI.WebControls.RadioButtonList cblisVali2;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtFace_Like2;
        protected global::System.Web.UI.WebControls.RadioButtonList cblisvide;
        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
