namespace profile.profile
{
    public partial class Reportng_Data
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
