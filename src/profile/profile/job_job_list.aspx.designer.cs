namespace profile.profile
{
    public partial class job_job_list
    {
        protected global::System.Web.UI.WebControls.TreeView tv_dept;
        protected global::System.Web.UI.WebControls.TextBox txt_username;
        protected global::System.Web.UI.WebControls.DropDownList ddl_hopetitle;
        protected global::System.Web.UI.WebControls.DropDownList ddl_workyear;
        protected global::System.Web.UI.WebControls.DropDownList ddl_jianlistatus;
        protected global::System.Web.UI.WebControls.CheckBox cb_iszz;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.ListView lv_lists;
    }
}
