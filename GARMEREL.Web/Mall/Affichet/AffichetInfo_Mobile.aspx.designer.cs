namespace GARMEREL.Web.Mall.Affichet
{
    public partial class AffichetInfo_Mobile
    {
        protected global::GARMEREL.Web.UserControl.mobile_head Head1;

        protected global::GARMEREL.Web.UserControl.mobile_foot Foot1;
    }
}
