namespace profile.profile
{
    public partial class learning
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder2;
    }
}
