/*
 * Pre-fills the join date with the date 30 days after today, on the first load only.
 */
using System;


namespace profile.profile
{
    public partial class staff_joinin_new : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                joindate.Text = DateTime.Today.AddDays(30).ToString("yyyy-MM-dd");
 
            }
        }
    }
}
