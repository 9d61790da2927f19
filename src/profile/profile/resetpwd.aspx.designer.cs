namespace profile.profile
{
    public partial class resetpwd
    {
        protected global::System.Web.UI.WebControls.TextBox txt_pwd;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
