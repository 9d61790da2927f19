namespace profile.profile
{
    public partial class notlearning_userbylid
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.ListView lv_member;
    }
}
