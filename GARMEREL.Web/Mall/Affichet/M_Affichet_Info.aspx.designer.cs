namespace GARMEREL.Web.Mall.Affichet
{
    public partial class M_Affichet_Info
    {
        protected global::GARMEREL.Web.UserControl.mobile_head Head1;

        protected global::GARMEREL.Web.UserControl.mobile_foot Foot;
    }
}
