namespace GARMEREL.Web.Training.Certificate
{
    public partial class UnderlineUser_Form
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText C_u_code;
        protected global::System.Web.UI.HtmlControls.HtmlInputText C_loginname;
        protected global::System.Web.UI.HtmlControls.HtmlInputText C_name;
        protected global::System.Web.UI.HtmlControls.HtmlInputText C_password;
        protected global::System.Web.UI.HtmlControls.HtmlInputText C_enname;
        protected global::System.Web.UI.HtmlControls.HtmlSelect C_cid;
        protected global::System.Web.UI.HtmlControls.HtmlInputText C_identitycard;
        protected global::System.Web.UI.HtmlControls.HtmlSelect C_sex;
        protected global::System.Web.UI.HtmlControls.HtmlInputText C_birthday;
        protected global::System.Web.UI.HtmlControls.HtmlInputText C_studylevel;
        protected global::System.Web.UI.HtmlControls.HtmlInputText C_u_polity;
        protected global::System.Web.UI.HtmlControls.HtmlInputText C_mobile;
        protected global::System.Web.UI.HtmlControls.HtmlInputText C_phone;
        protected global::System.Web.UI.HtmlControls.HtmlInputText C_email;
        protected global::System.Web.UI.HtmlControls.HtmlInputText C_u_zip;
        protected global::System.Web.UI.HtmlControls.HtmlInputText C_jiontime;
        protected global::System.Web.UI.HtmlControls.HtmlInputText C_c_code;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea C_desc;
        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
