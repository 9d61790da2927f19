namespace profile.profile
{
    public partial class job
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder2;
    }
}
