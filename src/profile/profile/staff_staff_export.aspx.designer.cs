namespace profile.profile
{
    public partial class staff_staff_export
    {
        protected global::System.Web.UI.WebControls.Button Button1;

        protected global::System.Web.UI.WebControls.Button Button2;
    }
}
