namespace GARMEREL.Web.Training.Tool
{
    public partial class ImportNowData
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText statisticsName;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_ChinesePass;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_ChineseGood;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_ChineseFine;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_ChineseBestFine;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_MathPass;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_MathGood;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_MathFine;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_MathBestFine;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_EnglishPass;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_EnglishGood;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_EnglishFine;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_EnglishBestFine;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_PhysicsPass;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_PhysicsGood;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_PhysicsFine;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_PhysicsBestFine;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_ChemPass;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_ChemGood;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_ChemFine;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_ChemBestFine;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_PoliticsPass;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_PoliticsGood;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_PoliticsFine;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_PoliticsBestFine;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_HistoryPass;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_HistoryGood;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_HistoryFine;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_HistoryBestFine;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_OrganismPass;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_OrganismGood;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_OrganismFine;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_OrganismBestFine;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_GeographyPass;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_GeographyGood;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_GeographyFine;
        protected global::System.Web.UI.HtmlControls.HtmlInputText input_GeographyBestFine;
        protected global::System.Web.UI.WebControls.Button submitBtn;
    }
}
