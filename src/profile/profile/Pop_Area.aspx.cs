/*
 * Code-behind for a page that runs no server code of its own; its load handler is empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;




namespace profile.profile
{
    public partial class Pop_Area : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           
        }
    }
}
