namespace GARMEREL.Web.Training.LiveTelecast
{
    public partial class LiveTelecastFrom
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText LiveTelecast_Name;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden LiveTelecast_Teacher;
        protected global::System.Web.UI.HtmlControls.HtmlSelect LiveTelecast_TeacherId;
        protected global::System.Web.UI.HtmlControls.HtmlInputText LiveTelecast_MaxCount;
        protected global::System.Web.UI.HtmlControls.HtmlSelect LiveTelecast_IsOpen;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden LiveTelecast_AssTeacher;
        protected global::System.Web.UI.HtmlControls.HtmlSelect LiveTelecast_AssTeacherid;
        protected global::System.Web.UI.HtmlControls.HtmlImage converImg;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden LiveTelecast_CoverName;
        protected global::System.Web.UI.HtmlControls.HtmlSelect LiveTelecast_InType;
        protected global::System.Web.UI.HtmlControls.HtmlInputText LiveTelecast_StartDate;
        protected global::System.Web.UI.HtmlControls.HtmlSelect LiveTelecast_Modle;
        protected global::System.Web.UI.HtmlControls.HtmlSelect LiveTelecast_RedUrl;
        protected global::System.Web.UI.HtmlControls.HtmlInputText LiveTelecast_pwd;
        protected global::System.Web.UI.HtmlControls.HtmlSelect LiveTelecast_CollectFees;
        protected global::System.Web.UI.HtmlControls.HtmlInputText LiveTelecast_Price;
        protected global::System.Web.UI.HtmlControls.HtmlSelect LiveTelecast_IsShow;
        protected global::System.Web.UI.HtmlControls.HtmlSelect IsVideo;
        protected global::System.Web.UI.HtmlControls.HtmlInputText LiveTelecast_Discription;
        protected global::System.Web.UI.WebControls.LinkButton Save;
        protected global::System.Web.UI.HtmlControls.HtmlInputFile uploadImg;
    }
}
