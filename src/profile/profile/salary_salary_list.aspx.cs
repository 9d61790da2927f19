/*
 * Lists salaries for one month. The data source's Selecting event reads the date from a label
 * inside Rpt1 and fills @year and @month, and a month change rebinds the grid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace profile.profile
{
    public partial class salary_salary_list : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void monthchanged(object sender, EventArgs e)
        {
            this.gv_list.DataBind();
        }

        protected void sds_Selecting(object sender, SqlDataSourceSelectingEventArgs e)
        {
            Label lb = Rpt1.FindControl("lbl_dt") as Label;
            // The label text must parse as a date under the current culture, otherwise the select
            // throws.
            DateTime dt = DateTime.Parse(lb.Text);
            e.Command.Parameters["@year"].Value = dt.Year;
            e.Command.Parameters["@month"].Value = dt.Month;
        }
    }
}
