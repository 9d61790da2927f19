namespace profile.staff
{
    public partial class Update
    {
        protected global::System.Web.UI.WebControls.TextBox mobile;

        protected global::System.Web.UI.WebControls.TextBox address;

        protected global::System.Web.UI.WebControls.TextBox ugtname1;

        protected global::System.Web.UI.WebControls.DropDownList ddl_ugtrelation1;

        protected global::System.Web.UI.WebControls.TextBox ugttel1;

        protected global::System.Web.UI.WebControls.TextBox ugtcompany1;

        protected global::System.Web.UI.WebControls.TextBox ugtname2;

        protected global::System.Web.UI.WebControls.DropDownList ddl_ugtrelation2;

        protected global::System.Web.UI.WebControls.TextBox ugttel2;

        protected global::System.Web.UI.WebControls.TextBox ugtcompany2;

        protected global::System.Web.UI.WebControls.Button btn_update;
    }
}
