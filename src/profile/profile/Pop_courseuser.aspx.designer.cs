namespace profile.profile
{

    public partial class Pop_courseuser
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.HiddenField courseno;
        protected global::System.Web.UI.WebControls.HiddenField hf_types;
        protected global::System.Web.UI.WebControls.CheckBox cb_hidecourse;
        protected global::System.Web.UI.WebControls.DropDownList ddl_dept;
        protected global::System.Web.UI.WebControls.TextBox txt_username;
        protected global::System.Web.UI.WebControls.Button Search;
        protected global::Dotnetcms.Controls.xMover BhMover1;
        protected global::System.Web.UI.WebControls.Button Close;
    }
}
