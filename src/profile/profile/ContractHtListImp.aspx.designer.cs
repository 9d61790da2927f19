namespace profile.profile
{

    public partial class contract_list_import
    {
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
    }
}
