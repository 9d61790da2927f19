namespace profile.profile
{
    public partial class job_job_addedit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Panel pnl_part1;
        protected global::System.Web.UI.WebControls.TextBox username;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.RadioButtonList rbl_sex;
        protected global::System.Web.UI.WebControls.TextBox age;
        protected global::System.Web.UI.WebControls.DropDownList ddl_study;
        protected global::System.Web.UI.WebControls.TextBox mobile;
        protected global::System.Web.UI.WebControls.TextBox email;
        protected global::System.Web.UI.WebControls.TextBox qq;
        protected global::System.Web.UI.WebControls.TextBox height;
        protected global::System.Web.UI.WebControls.TextBox weight;
        protected global::System.Web.UI.WebControls.TextBox nation;
        protected global::System.Web.UI.WebControls.RadioButtonList rbl_marry;
        protected global::System.Web.UI.WebControls.TextBox politics;
        protected global::System.Web.UI.WebControls.TextBox address;
        protected global::System.Web.UI.WebControls.TextBox address2;
        protected global::System.Web.UI.WebControls.TextBox graduate;
        protected global::System.Web.UI.WebControls.TextBox majorin;
        protected global::System.Web.UI.WebControls.TextBox english;
        protected global::System.Web.UI.WebControls.TextBox jsj;
        protected global::System.Web.UI.WebControls.TextBox wantjob;
        protected global::System.Web.UI.WebControls.DropDownList ddl_workyear;
        protected global::System.Web.UI.WebControls.DropDownList ddl_dept;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.DropDownList ddl_hopetitle;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox hopeindustry;
        protected global::System.Web.UI.WebControls.TextBox wantworkplace;
        protected global::System.Web.UI.WebControls.TextBox currentsalary;
        protected global::System.Web.UI.WebControls.TextBox wantsalary;
        protected global::System.Web.UI.WebControls.TextBox canjoinin;
        protected global::System.Web.UI.WebControls.TextBox lastestcompany;
        protected global::System.Web.UI.WebControls.TextBox lastesttitle;
        protected global::System.Web.UI.WebControls.TextBox jianlisource;
        protected global::System.Web.UI.WebControls.TextBox note;
        protected global::System.Web.UI.WebControls.Label lbl_avtor;
        protected global::System.Web.UI.WebControls.TextBox edu;
        protected global::System.Web.UI.WebControls.TextBox workjl;
        protected global::System.Web.UI.WebControls.TextBox jyzs;
        protected global::System.Web.UI.WebControls.TextBox selfcomm;
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
        protected global::System.Web.UI.WebControls.Button btn_upload;
        protected global::System.Web.UI.WebControls.GridView gv_docs;
        protected global::System.Web.UI.WebControls.HiddenField hf_guid;
        protected global::System.Web.UI.WebControls.Button btnadd;
        protected global::System.Web.UI.WebControls.Button btn_update;
        protected global::System.Web.UI.WebControls.Button btn_del;
    }
}
