namespace GARMEREL.Web.Training.ResourceLibrary
{
    public partial class ResourceLibraryEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlInputText Resource_Name;

        protected global::System.Web.UI.HtmlControls.HtmlInputText Resource_FileSize;

        protected global::System.Web.UI.HtmlControls.HtmlInputText Resource_FilePostfix;

        protected global::System.Web.UI.HtmlControls.HtmlSelect Resource_TypeID;

        protected global::System.Web.UI.HtmlControls.HtmlSelect Resource_Code;

        protected global::System.Web.UI.HtmlControls.HtmlInputText Resource_UseCount;

        protected global::System.Web.UI.HtmlControls.HtmlInputText Resource_DownCount;

        protected global::System.Web.UI.HtmlControls.HtmlSelect Resource_IsShow;

        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
