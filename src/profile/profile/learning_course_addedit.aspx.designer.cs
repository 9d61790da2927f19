namespace profile.profile
{
    public partial class learning_course_addedit
    {
        protected global::System.Web.UI.WebControls.Panel pnl_part1;
        protected global::System.Web.UI.WebControls.DropDownList ddl_faceto;
        protected global::System.Web.UI.WebControls.DropDownList ddl_coursetype;
        protected global::System.Web.UI.WebControls.DropDownList ddl_types;
        protected global::System.Web.UI.WebControls.TextBox coursename;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.TextBox courseno;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox dt_coursedate;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rf_date;
        protected global::System.Web.UI.WebControls.TextBox during;
        protected global::System.Web.UI.WebControls.TextBox organize;
        protected global::System.Web.UI.WebControls.TextBox place;
        protected global::System.Web.UI.WebControls.TextBox teacher;
        protected global::System.Web.UI.WebControls.TextBox number;
        protected global::System.Web.UI.WebControls.TextBox fee;
        protected global::System.Web.UI.WebControls.DropDownList freq;
        protected global::System.Web.UI.WebControls.TextBox purpose;
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
        protected global::System.Web.UI.WebControls.Button btn_upload;
        protected global::System.Web.UI.WebControls.GridView gv_docs;
        protected global::System.Web.UI.WebControls.HiddenField hf_guid;
        protected global::System.Web.UI.WebControls.Button btn_add;
        protected global::System.Web.UI.WebControls.Button btn_update;
        protected global::System.Web.UI.WebControls.Button btn_del;
    }
}
