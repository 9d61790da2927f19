namespace profile.profile
{
    public partial class bc
    {
        protected System.Web.UI.WebControls.TextBox txt_name;
        protected System.Web.UI.WebControls.TextBox txt_value1;
        protected System.Web.UI.WebControls.TextBox txt_value2;
        protected System.Web.UI.WebControls.DropDownList ddl_color;
    }
}
