namespace profile.profile
{
    public partial class job_jl_insert
    {
        protected global::System.Web.UI.WebControls.TextBox txt_opname;
        protected global::System.Web.UI.WebControls.DropDownList ddl_jlsource;
        protected global::System.Web.UI.WebControls.FileUpload fu1;
        protected global::System.Web.UI.WebControls.TextBox txt_filename1;
        protected global::System.Web.UI.WebControls.FileUpload fu2;
        protected global::System.Web.UI.WebControls.TextBox txt_filename2;
    }
}
