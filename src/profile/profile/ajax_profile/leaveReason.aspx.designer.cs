namespace profile.profile.ajax_profile
{
    public partial class leaveReason
    {
        protected global::System.Web.UI.WebControls.Repeater rpt_zd;

        protected global::System.Web.UI.WebControls.Repeater rpt_bd;
    }
}
