/*
 * Clears the cached hrconfig entry on every load, including postbacks, so later lookups miss it.
 */
using System;
using DNHelper;

namespace profile.profile
{
    public partial class hrsetting : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Cache.Remove("hrconfig");
        }
    }
}
