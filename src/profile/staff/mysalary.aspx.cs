/*
 * Lists the logged-in staff member's salary for the month chosen in the Rpt month picker.
 * monthchanged rebinds the grid, and the data source's Selecting event fills the staff code, year
 * and month parameters from the picker's date label and the current staff id.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.staff
{
    public class mysalary : System.Web.UI.Page
    {
        protected Rpt Rpt1;
        protected GridView gv_list;
        protected SqlDataSource sds;

        public string staffcode = "0";
         
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Hides the picker's salary_export control when the page first loads.
                Rpt1.FindControl("salary_export").Visible= false;
            }
        }

        protected void monthchanged(object sender, EventArgs e)
        {
            this.gv_list.DataBind();
        }

        protected void sds_Selecting(object sender, SqlDataSourceSelectingEventArgs e)
        {
            Label lbl_dt = Rpt1.FindControl("lbl_dt") as Label;
            // lbl_dt holds text like "<year>-3-2", and only its year and month are used.
            DateTime dt = DateTime.Parse(lbl_dt.Text);
            //据此设置日期参数
            string  staffid = ProfileHelper.GetStaffId();
            // int.Parse throws if the stored staff id is not numeric.
            string staffcode = DBHelper.Instance.ExeScalar(" select staffcode from hr_profiles where staffid=" + int.Parse(staffid)).ToString();

            e.Command.Parameters["@staffcode"].Value = staffcode;
            e.Command.Parameters["@year"].Value = dt.Year;
            e.Command.Parameters["@month"].Value = dt.Month;
        }
    }
}
