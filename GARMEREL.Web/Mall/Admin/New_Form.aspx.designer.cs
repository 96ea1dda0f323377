namespace GARMEREL.Web.Mall.Admin
{
    public partial class New_Form
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText N_title;
        protected global::System.Web.UI.HtmlControls.HtmlSelect N_type;
        protected global::System.Web.UI.HtmlControls.HtmlInputText N_Author;
        protected global::System.Web.UI.HtmlControls.HtmlInputText N_Source;
        protected global::System.Web.UI.HtmlControls.HtmlSelect N_Recommend;
        protected global::System.Web.UI.HtmlControls.HtmlInputText N_Number;
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText mate;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea N_cantent;
        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
