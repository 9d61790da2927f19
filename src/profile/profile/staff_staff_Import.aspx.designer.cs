namespace profile.profile
{
    public partial class staff_staff_Import
    {
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;

        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
