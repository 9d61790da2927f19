namespace profile.profile
{

    public partial class staff_staff_file_add
    {
        protected global::System.Web.UI.WebControls.RadioButtonList rbl_types;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rf;
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
        protected global::System.Web.UI.WebControls.TextBox txt_name;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
