namespace GARMEREL.Web.Mall.Affichet
{
    public partial class AffichetList_Mobile
    {
        protected global::GARMEREL.Web.UserControl.mobile_head Head1;

        protected global::GARMEREL.Web.UserControl.mobile_foot Foot1;
    }
}
