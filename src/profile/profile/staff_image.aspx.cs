/*
 * On first load, lists a staff member's rows from staff_images in id order and shows the member's
 * name; both are fetched in one batch with the staffid query value bound as @staffid.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.profile
{

    public partial class staff_staff_image : System.Web.UI.Page
    {
        public string staffid = "0";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Taken straight from the query string, so it is null when absent; there is no "0"
            // default here.
            staffid = Request.QueryString["staffid"];
            if (!Page.IsPostBack)
            {
                string sql = " select * from staff_images where   staffid=@staffid order by id asc  ";
                sql += "  select displayname from hr_profiles where staffid=@staffid";
                System.Data.DataSet ds = new System.Data.DataSet();
                using (System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(sql, Helper.GetCon()))
                {
                    da.SelectCommand.Parameters.AddWithValue("@staffid", staffid);
                    da.Fill(ds);
                }

                // Bound to the whole DataSet; the Repeater uses its first table, the image rows.
                rpt_image.DataSource = ds;
                rpt_image.DataBind();

                // Concatenating with "" turns the value into a string, and DBNull into an empty
                // string.
                lbl_name.Text = ds.Tables[1].Rows[0][0] + "";
            }

        }
    }
}
