namespace GARMEREL.Web.Mall.AppendShop
{
    public partial class AppendProductForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlInputText AppendProduct_Name;

        protected global::System.Web.UI.HtmlControls.HtmlInputText AppendProduct_ClassCount;

        protected global::System.Web.UI.HtmlControls.HtmlSelect AppendProduct_Type;

        protected global::System.Web.UI.HtmlControls.HtmlSelect AppendProduct_Specialty;

        protected global::System.Web.UI.HtmlControls.HtmlInputText AppendProduct_Price;

        protected global::System.Web.UI.HtmlControls.HtmlSelect AppendProduct_Unit;

        protected global::System.Web.UI.HtmlControls.HtmlSelect AppendProduct_Recommended;

        protected global::System.Web.UI.HtmlControls.HtmlInputText Base_AppendProduct_OldPrice;

        protected global::System.Web.UI.HtmlControls.HtmlInputText Base_AppendProduct_CustomGroup;

        protected global::System.Web.UI.HtmlControls.HtmlInputText AppendProduct_TeacherName;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden AppendProduct_TeacherID;

        protected global::System.Web.UI.HtmlControls.HtmlSelect AppendProduct_Dispatching;

        protected global::System.Web.UI.HtmlControls.HtmlInputText MoiveUrl;

        protected global::System.Web.UI.HtmlControls.HtmlInputText mate;

        protected global::System.Web.UI.HtmlControls.HtmlTextArea AppendProduct_Discription;

        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden picW;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden picHi;

        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
