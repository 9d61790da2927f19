namespace profile.profile
{
    public partial class job_sendmailly
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox txt_to;
        protected System.Web.UI.WebControls.TextBox txt_subject;
        protected helpdesk.helpdesk.HtmlEdit HtmlEdit1;
        protected System.Web.UI.WebControls.Button btn_send;
    }
}
