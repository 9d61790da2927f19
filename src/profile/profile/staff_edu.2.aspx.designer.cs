namespace profile.profile
{

    public partial class staff_staff_edu2
    {
        protected global::System.Web.UI.WebControls.Label lbl_name;
        protected global::System.Web.UI.WebControls.Repeater rpt_learning;
    }
}
