namespace profile.profile
{
    public partial class mylearning
    {
        protected global::System.Web.UI.WebControls.Repeater rpt_learning;
    }
}
