namespace profile.profile.ajax_profile
{
    public partial class changeDept
    {
        protected global::System.Web.UI.WebControls.DropDownList ddl_dept;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rf_dept;

        protected global::System.Web.UI.WebControls.Panel pnl_batch;

        protected global::System.Web.UI.WebControls.Button btn_save;

        protected global::System.Web.UI.WebControls.Panel pnl_single;

        protected global::System.Web.UI.WebControls.Button btn_single;
    }
}
