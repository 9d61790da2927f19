namespace profile.profile
{

    public partial class contract_list
    {
        protected global::System.Web.UI.WebControls.TextBox txt_contractno;
        protected global::System.Web.UI.WebControls.TextBox txt_username;
        protected global::System.Web.UI.WebControls.TextBox txt_contractname;
        protected global::System.Web.UI.WebControls.TextBox txt_expireto;
        protected global::System.Web.UI.WebControls.TextBox txt_expireto2;
        protected global::System.Web.UI.WebControls.DropDownList ddl_state;
        protected global::System.Web.UI.WebControls.ListView lv_lists;
        protected global::System.Web.UI.WebControls.DataPager DataPager1;
    }
}
