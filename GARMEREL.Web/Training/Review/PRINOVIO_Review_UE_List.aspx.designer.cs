namespace GARMEREL.Web.Training.Review
{
    public partial class PRINOVIO_Review_UE_List
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.DropDownList PRINOVIO_Reviewlist;

        protected global::System.Web.UI.WebControls.Button daochu;

        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;

        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
