namespace profile.profile
{

    public partial class contract_param
    {
        protected global::System.Web.UI.WebControls.TextBox txt_name;
        protected global::System.Web.UI.WebControls.TextBox txt_filename;
        protected global::System.Web.UI.WebControls.TextBox txt_year;
        protected global::System.Web.UI.WebControls.TextBox txt_shiyongmonth;
        protected global::System.Web.UI.WebControls.TextBox txt_orderid;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
