namespace GARMEREL.Web.Training.TrainingTest
{
    public partial class ExaminationPaper_List
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlSelect;
        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
