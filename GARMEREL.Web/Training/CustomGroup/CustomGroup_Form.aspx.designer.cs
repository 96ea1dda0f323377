namespace GARMEREL.Web.Training.CustomGroup
{
    public partial class CustomGroup_Form
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText CGName;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden csids;
        protected global::System.Web.UI.HtmlControls.HtmlImage Image1;
        protected global::System.Web.UI.HtmlControls.HtmlSelect ddlCGName;
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea CGDescr;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Remark1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText CustomGroup_sort;
        protected global::System.Web.UI.HtmlControls.HtmlInputText CustomGroup_FileResource;
        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
