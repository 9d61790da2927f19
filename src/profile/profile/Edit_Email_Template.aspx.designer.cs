namespace profile.profile
{
    public partial class Edit_Email_Template
    {
        protected global::System.Web.UI.WebControls.TextBox txt_code;
        protected global::System.Web.UI.WebControls.Button btn_save;
    }
}
