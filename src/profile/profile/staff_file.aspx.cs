/*
 * Lists a staff member's documents that are not flagged deleted, newest first, and shows the
 * member's name; both come from one two-statement batch that shares the @staffid parameter.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

namespace profile.profile
{

    public partial class staff_staff_file : System.Web.UI.Page
    {
        /// <summary>
        /// Defaults to "0" when the query string has no staffid.
        /// </summary>
        public string staffid = "0";

        protected void Page_Load(object sender, EventArgs e)
        {

            if (Request.QueryString["staffid"] != null)
            {
                staffid = Request.QueryString["staffid"];
            }

            string sql = " select doctype, id, samaccount,filename,docname,createdate,guid from  dbo.hr_docs where staffid=@staffid and isdelete=0 order by id desc ;";
            sql += "  select displayname from hr_profiles where staffid=@staffid";

            System.Data.DataSet ds = new System.Data.DataSet();
            using (System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(sql, Helper.GetCon()))
            {
                da.SelectCommand.Parameters.AddWithValue("@staffid", staffid);
                da.Fill(ds);
            }

            rpt_scan.DataSource = ds.Tables[0];
            rpt_scan.DataBind();

            // The name comes from the second table; a staff id with no profile row makes Rows[0]
            // throw.
            lbl_name.Text = ds.Tables[1].Rows[0][0].ToString();
        }
    }
}
