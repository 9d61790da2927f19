namespace profile.profile
{
    public partial class print_calendar
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label lbl_dt;
    }
}
