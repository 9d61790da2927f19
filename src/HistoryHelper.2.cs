#region

using System.Web.UI.WebControls;

#endregion

public class HistoryHelper
{
    public static void ResetEdu(string staffid)
    {
    }

    public static void ResetWorks(string staffid)
    {
    }

    public static void ResetTech(string staffid)
    {
    }

    public static void ResetPromote(string staffid)
    {
    }

    public static void ResetJc(string staffid)
    {
    }

    public static void ResetOther(string staffid)
    {
      
    }

    public static string GetHistory(string staffid, string types)
    {


        return "";
    }
}
