/*
 * Code-behind for the contract export page; it has no server-side logic.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Data.SqlClient;

using Trirand.Web.Mvc;

namespace profile.profile
{
    public partial class contract_list_export : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
