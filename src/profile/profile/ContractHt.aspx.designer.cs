namespace profile.profile
{

    public partial class contract_hr_doc
    {
        protected global::System.Web.UI.WebControls.ListView lv_lists;
    }
}
