namespace profile.profile
{

    public partial class salary_salary_list
    {
        protected global::Rpt Rpt1;
        protected global::System.Web.UI.WebControls.GridView gv_list;
    }
}
