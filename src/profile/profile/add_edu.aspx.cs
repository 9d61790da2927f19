/*
 * Lists training courses from hr_courses in a paged ListView, newest first, with an optional
 * keyword filter. Each search or page change re-runs the query because the data is not kept
 * between requests.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DNHelper;

namespace profile.profile
{
    public partial class add_edu : System.Web.UI.Page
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
            // "where 1=1" lets the optional filter below start with "and".
            string sql = @"  select id,coursename, courseno,coursedate,organize,freq from hr_courses  where 1=1 ";
            if (txt_key.Text != "")
            {
                // The keyword is matched anywhere in the course name and course number joined by a
                // space, with single quotes doubled.
                sql += " and coursename+' '+courseno like '%" + txt_key.Text.Replace("'", "''") + "%' ";
            }
            sql += @" order  by id desc ";
            lv_lists.DataSource = DBHelper.Instance.ExeDataSet(sql); lv_lists.DataBind();
        }

        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            // The pager must move to the new start row before rebinding, or the list would show
            // the old page.
            DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            Bind();
        }

        protected void btn_search_Click(object sender, EventArgs e)
        {
            Bind();
        }
    }
}
