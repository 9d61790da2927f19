namespace profile.profile
{
    public partial class Pop_Dept
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TreeView tv_dept;
        protected System.Web.UI.HtmlControls.HtmlInputButton btn_set;
        protected System.Web.UI.WebControls.TextBox txt_myid;
    }
}
