namespace profile.profile.ajax_profile
{
    public partial class change_status
    {
        protected global::System.Web.UI.WebControls.RadioButtonList rbl_status;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator requires;

        protected global::System.Web.UI.WebControls.Button save;
    }
}
