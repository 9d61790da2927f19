namespace profile.profile
{

    public partial class learning_detail_edit
    {
        protected global::System.Web.UI.WebControls.TextBox datetime;
        protected global::System.Web.UI.WebControls.TextBox during;
        protected global::System.Web.UI.WebControls.TextBox place;
        protected global::System.Web.UI.WebControls.TextBox teacher;
        protected global::System.Web.UI.WebControls.Button edit;
        protected global::System.Web.UI.WebControls.Button del;
    }
}
