/*
 * Fills list controls with year and month choices for reports.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;



public partial class ReportingHelper
{
    /// <summary>
    /// This appends eleven years, from ten years before the current year through the current year.
    /// For a current year Y, the items are Y-10 … Y. Existing items are not cleared.
    /// </summary>
    public static void InitYear2(ListControl ddl_year)
    {
        int thisYear = DateTime.Now.Year;

        for (int i = thisYear-10; i <= thisYear; i++)
        {
            ddl_year.Items.Add(i.ToString());
        }
    }

    public static void InitMonth2(ListControl ddl_month)
    {

        // The months are added as the text "1" to "12", with no leading zero.
        for (int i = 1; i <= 12; i++)
        {
            ddl_month.Items.Add(i.ToString());
        }
    }
}
