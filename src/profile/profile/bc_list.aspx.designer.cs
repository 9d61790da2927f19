namespace profile.profile
{
    public partial class bc_list
    {
        protected System.Web.UI.WebControls.DropDownList ddl_year;
        protected System.Web.UI.WebControls.DropDownList ddl_dept;
        protected System.Web.UI.WebControls.PlaceHolder ph_month;
        protected System.Web.UI.WebControls.Repeater rpt_color;
        protected System.Web.UI.WebControls.Label lbl_y_m;
        protected System.Web.UI.HtmlControls.HtmlTable tbl_cal;
    }
}
