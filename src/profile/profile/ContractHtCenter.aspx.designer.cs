namespace profile.profile
{

    public partial class contract_docs
    {
        protected global::System.Web.UI.WebControls.ListView lv_lists;
    }
}
