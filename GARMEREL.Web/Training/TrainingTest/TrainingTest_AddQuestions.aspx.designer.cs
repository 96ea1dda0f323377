namespace GARMEREL.Web.Training.TrainingTest
{
    public partial class TrainingTest_AddQuestions
    {
        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;
    }
}
