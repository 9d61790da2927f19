namespace profile.profile
{
    public partial class add_image
    {
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;

        protected global::System.Web.UI.WebControls.TextBox txt_note;

        protected global::System.Web.UI.WebControls.Button btn_upload;
    }
}
