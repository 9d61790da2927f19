/*
 * Searches course attendance: it joins course details to their attendees and to the attendees'
 * profiles. It filters by course, person name and date range, and shows the result in a paged
 * ListView. Bind rebuilds the query on each search and on each page change.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Data;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;

namespace profile.profile
{
    public partial class learning_detail_search : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {

                Bind();
            }
        }
        public void Bind()
        {

            string sql = @"
SELECT   hr_courses_detail.id, staffid,
courseno,coursename,during,teacher,datetime  , hr_profiles.dept,  username, displayname
  FROM  hr_courses_detail
  inner join hr_learning_users  on hr_courses_detail.id=hr_learning_users.lid
  inner join   hr_profiles on hr_learning_users.uid=hr_profiles.staffid
";
            SqlCommand cmd = new SqlCommand();

            // No WHERE clause comes before these conditions, so each "and" extends the ON clause
            // of the last inner join, which filters rows in the same way. Concatenating coursename
            // and courseno lets one search term match text in either column.
            if (txt_coursename.Text != "")
            {

                sql = sql + " and coursename+courseno like @coursename ";
                cmd.Parameters.AddWithValue("@coursename", "%" + txt_coursename.Text.Trim() + "%");
            }

            if (txt_name.Text != "")
            {

                sql = sql + " and  displayname like @displayname ";
                cmd.Parameters.AddWithValue("@displayname", "%" + txt_name.Text.Trim() + "%");
            }

            // The dates are passed as the typed text, leaving the conversion to SQL Server. A bare
            // date used as the upper bound converts to midnight, so rows later that day are
            // excluded.
            if (txt_from.Text != "")
            {

                sql = sql + " and  datetime>=@from ";
                cmd.Parameters.AddWithValue("@from", txt_from.Text);
            }


            if (txt_to.Text != "")
            {

                sql = sql + " and  datetime<=@to";
                cmd.Parameters.AddWithValue("@to", txt_to.Text);
            }
            sql += " order by datetime desc  ";
            cmd.CommandText = sql;

            DataSet ds = new DataSet();
            using (SqlConnection con = new SqlConnection(Helper.GetCon()))
            {
                cmd.Connection = con;
                new SqlDataAdapter(cmd).Fill(ds);
            }
            lv_lists.DataSource = ds;


            lv_lists.DataBind();

        }
        protected void btn_search_Click(object sender, EventArgs e)
        {
            Bind();
        }

        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            // The new page window is set on the pager before rebinding, so the freshly bound data
            // is shown from the new start row.
            DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            Bind();
        }
    }
}
