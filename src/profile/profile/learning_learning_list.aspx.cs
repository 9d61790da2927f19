/*
 * Searching and changing either filter drop-down all call the same Bind method, so the list is
 * rebuilt from the current filter values whichever control changed. The item-bound handler does
 * nothing.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Web.UI.WebControls;


namespace profile.profile
{
    public partial class learning_learning_list : System.Web.UI.Page
    {

        protected void lv_lists_ItemDataBound(object sender, ListViewItemEventArgs e)
        {

        }

        protected void btn_search_Click(object sender, EventArgs e)
        {
            Bind();
        }

        protected void ddl_coursetype_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();

        }

        protected void ddl_faceto_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();

        }
    }
}
