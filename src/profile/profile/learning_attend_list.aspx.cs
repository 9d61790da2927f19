/*
 * Course attendance list page whose code-behind only handles column sorting, keeping the sort
 * column and direction in view state across postbacks.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.profile
{
    public partial class learning_attend_list : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           
        }

        public void ListView_Sorting(object sender, ListViewSortEventArgs e)
        {
            string sortExpression = "";
            // The sort expression also names the header button, as "lb_" plus the expression.
            ViewState["sort"] = sortExpression = e.SortExpression;

            ((LinkButton)lv_lists.FindControl("lb_coursedate")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_displayname")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_dept")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_title")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_coursename")).CssClass = "glyphicon glyphicon-sort";
            ((LinkButton)lv_lists.FindControl("lb_courseno")).CssClass = "glyphicon glyphicon-sort";

            LinkButton lb = lv_lists.FindControl("lb_" + sortExpression) as LinkButton;
            // A missing direction reads as empty, so the first click on any column sorts ascending
            // and later clicks alternate. The clicked header gets the matching arrow icon while
            // the other five reset to the neutral one.
            if (ViewState["dir"] + "" == "asc")
            {
                lb.CssClass = "glyphicon glyphicon-sort-by-attributes-alt";
                ViewState["dir"] = "desc";
            }
            else
            {
                lb.CssClass = "glyphicon glyphicon-sort-by-attributes";
                ViewState["dir"] = "asc";
            }

          

        }

        public void Bind()
        {
           
        }
    }
}
