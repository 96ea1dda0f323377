namespace GARMEREL.Web.jiabi
{
    public partial class jbExamination
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lblcarno;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbldwmc;

        protected global::System.Web.UI.WebControls.TextBox txtjbNum;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtwzNum;

        protected global::System.Web.UI.HtmlControls.HtmlInputText txtbzNum;
    }
}
