namespace profile.profile
{
    public partial class learning_detail_userbylid
    {
        protected global::System.Web.UI.WebControls.DropDownList ddl_dept;
    }
}
