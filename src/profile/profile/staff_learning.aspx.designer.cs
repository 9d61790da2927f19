namespace profile.profile
{
    public partial class staff_learning
    {
        protected global::System.Web.UI.WebControls.TextBox txt_displayname;

        protected global::System.Web.UI.WebControls.TextBox txt_dept;

        protected global::System.Web.UI.WebControls.TextBox txt_coursename;

        protected global::System.Web.UI.WebControls.TextBox txt_from;

        protected global::System.Web.UI.WebControls.TextBox txt_to;

        protected global::System.Web.UI.WebControls.Button btn_search;

        protected global::System.Web.UI.WebControls.GridView GridView1;

        protected global::System.Web.UI.WebControls.SqlDataSource sds_data;
    }
}
