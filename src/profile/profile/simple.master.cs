/*
 * Master page code-behind with an empty load handler, so it adds no server-side behaviour.
 */
using System;


namespace profile.profile
{
    public partial class simple : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
