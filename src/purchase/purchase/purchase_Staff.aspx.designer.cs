namespace purchase.purchase
{
    public partial class Pop_Staff
    {
        protected global::System.Web.UI.WebControls.Repeater rpt_cat;

        protected global::System.Web.UI.WebControls.Repeater rpt_lists;
    }
}
