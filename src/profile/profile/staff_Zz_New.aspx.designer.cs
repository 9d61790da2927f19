namespace profile.profile
{
    public partial class staff_zz_new
    {
        protected global::System.Web.UI.WebControls.TextBox staffcode;

        protected global::System.Web.UI.WebControls.TextBox displayname;

        protected global::System.Web.UI.WebControls.TextBox dept;

        protected global::System.Web.UI.WebControls.TextBox title;

        protected global::System.Web.UI.WebControls.TextBox ozzdate;

        protected global::System.Web.UI.WebControls.TextBox zzdate;

        protected global::System.Web.UI.WebControls.TextBox monthchange;

        protected global::System.Web.UI.WebControls.TextBox zzreason;

        protected global::System.Web.UI.WebControls.CheckBox cb_update;

        protected global::System.Web.UI.WebControls.TextBox txt_filename;

        protected global::System.Web.UI.WebControls.TextBox txt_note;

        protected global::System.Web.UI.WebControls.Button btn_add;

        protected global::System.Web.UI.WebControls.Button btn_update;

        protected global::System.Web.UI.WebControls.Button btn_delete;
    }
}
