namespace profile.profile
{
    public partial class staff_zz
    {
        protected global::System.Web.UI.WebControls.TextBox txt_key;

        protected global::System.Web.UI.WebControls.DropDownList ddl_types;

        protected global::System.Web.UI.WebControls.TextBox txt_from;

        protected global::System.Web.UI.WebControls.TextBox txt_to;

        protected global::System.Web.UI.WebControls.TextBox txt_zzreason;

        protected global::System.Web.UI.WebControls.Button btn_search;

        protected global::System.Web.UI.WebControls.LinkButton lb_export;

        protected global::System.Web.UI.WebControls.Label lbl_total;

        protected global::System.Web.UI.WebControls.ListView lv_lists;

        protected global::System.Web.UI.WebControls.DataPager DataPager1;

        protected global::System.Web.UI.WebControls.SqlDataSource sds;
    }
}
