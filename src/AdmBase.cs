/*
 * Page base class that sends any user outside the administrators role to ../deny.aspx during Init.
 */
using DNHelper;
using System.Web;
using System.Web.UI;

public class AdmBase:Page
{
    public void Page_Init()
    {
        if (!UserHelper.IsInRole("administrators"))
        {
            Response.Redirect("../deny.aspx");
        }
    }
}
