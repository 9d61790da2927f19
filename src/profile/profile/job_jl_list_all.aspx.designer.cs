namespace profile.profile
{
    public partial class job_jl_list
    {
        protected global::System.Web.UI.WebControls.TextBox txt_title;
        protected global::System.Web.UI.WebControls.TextBox txt_from;
        protected global::System.Web.UI.WebControls.TextBox txt_to;
        protected global::System.Web.UI.WebControls.ListView ListView1;
    }
}
