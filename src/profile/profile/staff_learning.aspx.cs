/*
 * Fills the search form's start-date box on the page's first load only; the other filter boxes,
 * the search button, the results grid and the data source are declared as page controls.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Net.Mail;
using System.DirectoryServices;

namespace profile.profile
{
    public partial class staff_learning : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Skipping postbacks keeps a start date the user typed from being reset on each
            // search.
            if (!Page.IsPostBack)
            {
                // Gives text of the form yyyy-01-01 for the current year, taken from the server
                // clock.
                this.txt_from.Text = DateTime.Now.Year.ToString() + "-01-01";
               
            }

            
        }

     
    }
}
