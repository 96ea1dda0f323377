namespace GARMEREL.Web.Training.Certificate
{
    public partial class CertificateForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Certificate_Name;
        protected global::System.Web.UI.HtmlControls.HtmlSelect Certificate_TypeId;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Certificate_Orgran;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Certificate_Level;
        protected global::System.Web.UI.HtmlControls.HtmlImage Img_Menu_Img;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Certificate_Icon;
        protected global::System.Web.UI.HtmlControls.HtmlImage converImg;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Certificate_Bg;
        protected global::System.Web.UI.HtmlControls.HtmlSelect Model;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Certificate_Number;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea Certificate_Templent;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea Certificate_Remark;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Certificate_StartDate;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Certificate_EndDate;
        protected global::System.Web.UI.WebControls.LinkButton Save;
        protected global::System.Web.UI.HtmlControls.HtmlInputFile uploadImg;
    }
}
