/*
 * Admin page with no logic of its own beyond the administrators-only check inherited from AdmBase.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Vote.Admin
{
    public class About_Intro : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
