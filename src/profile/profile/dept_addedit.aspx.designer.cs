namespace profile.profile
{
    public partial class dept_addedit
    {
        protected System.Web.UI.WebControls.TextBox txt_deptname;
        protected System.Web.UI.WebControls.DropDownList ddl_parentname;
        protected System.Web.UI.WebControls.TextBox txt_orderid;
        protected System.Web.UI.WebControls.Button add;
        protected System.Web.UI.WebControls.Button edit;
        protected System.Web.UI.WebControls.Button del;
    }
}
