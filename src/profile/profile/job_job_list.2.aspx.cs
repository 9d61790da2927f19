/*
 * Lists résumé records by category. Page_Load reads an optional catid, and on first load fills the
 * salary filter, binds one category DataSet to both repeaters and turns the cached per-category
 * row counts into a "catid-count$" string in lbl_count. It then sends users without
 * RoleHelper.CanViewJob to default.aspx with a message. ListView_Sorting keeps the chosen sort
 * column and direction in view state and updates the header icons.
 */
using DNHelper.Impl;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.profile
{
    public partial class job_job_list2 : System.Web.UI.Page
    {
        /// <summary>
        /// Stays 0 when the query string has no catid.
        /// </summary>
        public int catid = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["catid"] != null)
                this.catid =int.Parse(Request.QueryString["catid"]);
            if (!Page.IsPostBack)
            {
                ddl_wantsalary.DataSource = Hrconfighelper.GetHrConfigByType("wantsalary");
                ddl_wantsalary.DataTextField = "name";
                ddl_wantsalary.DataBind();

                DataSet catds = JobHelper.GetJlCat();
                rpt_catname.DataSource = catds;
                rpt_catname.DataBind();
                rpt_menu.DataSource = catds;
                rpt_menu.DataBind();

                // Counts hr_jl_database rows per catid; the left join keeps rows whose catid has
                // no category.
                string csql = "  SELECT  catid , count(*) count \r\n" +
                            "  FROM  hr_jl_database left join hr_jl_cat on hr_jl_database.catid=hr_jl_cat.id\r\n" +
                            "  group by catid ";
                // Read through Helper.GetCache under "jl_catcount", the key jl_insert removes on
                // postback.
                DataSet countds = Helper.GetCache("jl_catcount", csql) as DataSet;
                foreach (DataRow dr in countds.Tables[0].Rows)
                {
                    // For category 3 with 5 rows and category 7 with 2, the text becomes
                    // "3-5$7-2$".
                    lbl_count.Text += dr["catid"] + "-" + dr["count"] + "$";
                }

                if (!Page.IsPostBack)
                {
                    if (!RoleHelper.CanViewJob)
                    {
                        Helper.Result(Page, "无权访问", "default.aspx");
                    }
                }
            }
        }
        public void ListView_Sorting(object sender, ListViewSortEventArgs e)
        {
            string sortexpression = "";
            // The expression goes to ViewState["sort"] and the direction, as "asc" or "desc", to
            // ViewState["dir"].
            this.ViewState["sort"] = sortexpression = e.SortExpression;
            ((LinkButton)lv_lists.FindControl("lb_filename")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_wantsalary")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_wantdept")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_wanttitle")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_name")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_adddate")).CssClass = "glyphicon glyphicon-sort";
            // All six header links are first reset to the neutral icon, then the one named "lb_"
            // plus the expression is marked; "adddate" selects lb_adddate.
            LinkButton lb_curr = lv_lists.FindControl("lb_" + sortexpression) as LinkButton;

            if (e.SortDirection == SortDirection.Ascending)
            {
                lb_curr.CssClass = "glyphicon glyphicon-sort-by-attributes";
                this.ViewState["dir"] = "asc";
            }
            else
            {
                lb_curr.CssClass = "glyphicon glyphicon-sort-by-attributes-alt";
                this.ViewState["dir"] = "desc";
            }
        }

        protected void btn_search_Click(object sender, EventArgs e)
        {
        }
    }
}
