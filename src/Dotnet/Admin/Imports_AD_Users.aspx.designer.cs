namespace Dotnet.Admin
{
    public partial class Imports_AD_Users
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Button btn_import;
    }
}
