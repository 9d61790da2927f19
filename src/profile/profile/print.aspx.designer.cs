namespace profile.profile
{
    public partial class print
    {
        protected global::System.Web.UI.WebControls.Panel pnl;

        protected global::System.Web.UI.WebControls.Literal lbl_avtor;

        protected global::System.Web.UI.WebControls.Label age;

        protected global::System.Web.UI.WebControls.Label edu;

        protected global::System.Web.UI.WebControls.Label works;

        protected global::System.Web.UI.WebControls.Label tech;

        protected global::System.Web.UI.WebControls.Label promote;

        protected global::System.Web.UI.WebControls.Label jc;

        protected global::System.Web.UI.WebControls.Label other;
    }
}
