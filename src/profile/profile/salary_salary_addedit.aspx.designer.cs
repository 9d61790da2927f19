namespace profile.profile
{

    public partial class salary_salary_addedit
    {
        protected global::System.Web.UI.WebControls.TextBox staffcode;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rf_staffcode;
        protected global::System.Web.UI.WebControls.DropDownList ddl_year;
        protected global::System.Web.UI.WebControls.DropDownList ddl_month;
        protected global::System.Web.UI.WebControls.TextBox basic;
        protected global::System.Web.UI.WebControls.TextBox overtime;
        protected global::System.Web.UI.WebControls.TextBox bonus;
        protected global::System.Web.UI.WebControls.TextBox othersubsidy;
        protected global::System.Web.UI.WebControls.TextBox highsubsidy;
        protected global::System.Web.UI.WebControls.TextBox fullday;
        protected global::System.Web.UI.WebControls.TextBox retire;
        protected global::System.Web.UI.WebControls.TextBox medical;
        protected global::System.Web.UI.WebControls.TextBox unemployeed;
        protected global::System.Web.UI.WebControls.TextBox housing;
        protected global::System.Web.UI.WebControls.TextBox nosalary;
        protected global::System.Web.UI.WebControls.TextBox tax;
        protected global::System.Web.UI.WebControls.TextBox adjust;
        protected global::System.Web.UI.WebControls.TextBox total;
        protected global::System.Web.UI.WebControls.Button btn_add;
        protected global::System.Web.UI.WebControls.Button btn_update;
        protected global::System.Web.UI.WebControls.Button btn_del;
    }
}
