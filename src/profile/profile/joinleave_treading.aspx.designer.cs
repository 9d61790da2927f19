namespace profile.profile
{
    public partial class joinleave_treading
    {
        protected global::System.Web.UI.WebControls.TextBox txt_workcity;
        protected global::System.Web.UI.WebControls.TextBox txt_year;
        protected global::System.Web.UI.WebControls.RadioButtonList rbl_years;
    }
}
