/*
 * Course list with text, drop-down and date filters, column sorting and paging, all routed through
 * Bind, which builds the query from the current filter values and rebinds lv_lists. The sort
 * column and direction live in ViewState so they survive postbacks. The first bind happens in
 * PreRender on the initial request; later binds come from sorting, paging and ReBind.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.OleDb;
using System.Data.SqlClient;
using Dotnetcms.Controls;

namespace profile.profile
{
    public partial class learning_learning_list : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }



        public void ListView_Sorting(object sender, ListViewSortEventArgs e)
        {

            string sort = "";
            // The sort expression is stored as is and later appended to ORDER BY. It must also
            // match an lb_ button id so that the header icon below can be found.
            ViewState["sort"] = sort = e.SortExpression;

            //reset all column css
            ((LinkButton)lv_lists.FindControl("lb_id")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_coursename")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_courseno")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_coursedate")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_faceto")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_coursetype")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_organize")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_freq")).CssClass = "glyphicon glyphicon-sort";

            // Direction toggles on every sort event, whatever the column: unset or desc becomes
            // asc, and asc becomes desc. The clicked header's icon shows the new direction.
            LinkButton btn = (lv_lists.FindControl("lb_" + sort) as LinkButton);
            if (ViewState["dir"] + "" == "asc")
            {
                btn.CssClass = "glyphicon glyphicon-sort-by-attributes-alt";
                ViewState["dir"] = "desc";
            }
            else
            {
                btn.CssClass = "glyphicon glyphicon-sort-by-attributes";
                ViewState["dir"] = "asc";
            }
            Bind();
        }


        protected void Page_PreRender(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                Bind();
            }
        }

        public void Bind()
        {
            string sql = " select id,faceto,coursetype,courseno,coursename,purpose,during,organize,freq,coursedate,place  from hr_courses where 1=1 ";
            if (txt_coursename.Text != "")
            {
                // Name and number are joined with a space so one substring search matches either.
                sql = sql + " and coursename+' '+courseno like '%" + txt_coursename.Text.Replace("'", "''") + "%' ";
            }
            if (ddl_faceto.SelectedItem.Value != "")
            {
                // Audience uses a contains match, while type and frequency below require exact
                // equality.
                sql = sql + " and faceto like '%" + ddl_faceto.Text.Replace("'", "''") + "%' ";
            }
            if (ddl_coursetype.SelectedItem.Value != "")
            {
                sql = sql + " and  coursetype='" + ddl_coursetype.Text.Replace("'", "''") + "' ";
            }
            if (ddl_freq.SelectedItem.Value != "")
            {
                sql = sql + " and freq='" + ddl_freq.Text.Replace("'", "''") + "' ";
            }
            if (txt_from.Text != "")
            {
                sql = sql + " and  coursedate>='" + txt_from.Text.Replace("'", "''") + "' ";
            }
            if (txt_to.Text != "")
            {
                // The end date is moved forward one day and compared with a strict less-than, so
                // sessions on the whole end day are included.
                sql = sql + " and  ( coursedate<'" + DateTime.Parse(txt_to.Text).AddDays(1) + "' )";
            }
            // Without a stored sort, the newest ids come first.
            if (ViewState["sort"] != null)
                sql += " order by  " + ViewState["sort"] + " " + ViewState["dir"];
            else
                sql += " order by id desc ";
            lv_lists.DataSource = DBHelper.Instance.ExeDataSet(sql);
            lv_lists.DataBind();

        }

        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            // The pager receives the new start row and page size before Bind reloads the data for
            // that page.
            DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            Bind();
        }

        protected void lv_lists_ItemCommand(object sender, ListViewCommandEventArgs e)
        {

        }

        /// <summary>
        /// Event handler that reruns Bind with the current filters.
        /// </summary>
        protected void ReBind(object sender, EventArgs e)
        {
            Bind();
        }
    }
}
