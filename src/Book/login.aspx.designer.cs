namespace Book
{
    public partial class Login
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.RadioButtonList rbl_type;

        protected global::System.Web.UI.WebControls.TextBox txt_username;

        protected global::System.Web.UI.WebControls.TextBox txt_pwd;

        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
