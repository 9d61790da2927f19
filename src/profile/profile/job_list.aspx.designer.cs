namespace profile.profile
{
    public partial class job_list
    {
        protected System.Web.UI.WebControls.TreeView tv_dept;
        protected System.Web.UI.WebControls.TextBox txt_username;
        protected System.Web.UI.WebControls.DropDownList ddl_hopetitle;
        protected System.Web.UI.WebControls.DropDownList ddl_workyear;
        protected System.Web.UI.WebControls.DropDownList ddl_jianlistatus;
        protected System.Web.UI.WebControls.CheckBox cb_iszz;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Label lbl_total;
        protected System.Web.UI.WebControls.Button btnDel;
        protected System.Web.UI.WebControls.ListView lv_lists;
        protected System.Web.UI.WebControls.DataPager DataPager1;
    }
}
