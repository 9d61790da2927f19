namespace profile.profile
{

    public partial class staff_contract_addedit
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.Panel pnl_part1;
        protected global::System.Web.UI.WebControls.DropDownList ddl_contracttype;
        protected global::System.Web.UI.WebControls.TextBox contractname;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.TextBox staffid;
        protected global::System.Web.UI.WebControls.TextBox staffcode;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox displayname;
        protected global::System.Web.UI.WebControls.TextBox contractno;
        protected global::System.Web.UI.WebControls.TextBox opusername;
        protected global::System.Web.UI.WebControls.TextBox dt_begintime;
        protected global::System.Web.UI.WebControls.TextBox dt_endtime;
        protected global::System.Web.UI.WebControls.TextBox dt_shiyongstart;
        protected global::System.Web.UI.WebControls.TextBox dt_shiyongend;
        protected global::System.Web.UI.WebControls.RadioButtonList rbl_isxq;
        protected global::System.Web.UI.WebControls.TextBox dt_zzstart;
        protected global::System.Web.UI.WebControls.TextBox dt_orderdate;
        protected global::System.Web.UI.WebControls.RadioButtonList rbl_contractstatus;
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
        protected global::System.Web.UI.WebControls.Button btn_upload;
        protected global::System.Web.UI.WebControls.GridView gv_docs;
        protected global::System.Web.UI.WebControls.HiddenField hf_guid;
        protected global::System.Web.UI.WebControls.CheckBox cb_autoupdate;
        protected global::System.Web.UI.WebControls.CheckBox cb_updateshiyong;
        protected global::System.Web.UI.WebControls.CheckBox cb_updatezz;
        protected global::System.Web.UI.WebControls.Button add;
        protected global::System.Web.UI.WebControls.Button update;
        protected global::System.Web.UI.WebControls.Button del;
    }
}
