/*
 * Code-behind for a contract document list whose only logic is sorting: it records the chosen
 * column and direction in ViewState and switches the header icons.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Data.SqlClient;



using Trirand.Web.Mvc;
using System.Web.UI.WebControls;

namespace profile.profile
{
    public partial class contract_hr_doc : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {



        }




        /// <summary>
        /// Resets all four sortable header buttons to the neutral icon, then marks the button named
        /// "lb_" plus the sort expression. The direction is taken from the event arguments, and the
        /// list is not rebound here.
        /// </summary>
        public void ListView_Sorting(object sender, ListViewSortEventArgs e)
        {

            string sort="";
            this.ViewState["sort"] = sort=e.SortExpression;
            (lv_lists.FindControl("lb_filename") as LinkButton).CssClass = "glyphicon glyphicon-sort";
            (lv_lists.FindControl("lb_size") as LinkButton).CssClass = "glyphicon glyphicon-sort";
            (lv_lists.FindControl("lb_samaccount") as LinkButton).CssClass = "glyphicon glyphicon-sort";
            (lv_lists.FindControl("lb_createdate") as LinkButton).CssClass = "glyphicon glyphicon-sort";
            // For example, a sort expression of "size" finds lb_size; the expression has to match
            // one of the four buttons above.
            LinkButton lb_sort = lv_lists.FindControl("lb_" + sort) as LinkButton;
            if (e.SortDirection == SortDirection.Ascending)
            {

                lb_sort.CssClass = "glyphicon glyphicon-sort-by-attributes";
                this.ViewState["dir"] = "asc";

            }
            else
            {
                lb_sort.CssClass = "glyphicon glyphicon-sort-by-attributes-alt";
                this.ViewState["dir"] = "desc";
            }
        }
    }
}
