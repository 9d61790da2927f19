using System;
using System.Linq;

public partial class Helper
{
    /// <summary>An id list as "1,2,3": Chinese commas and semicolons become commas, blanks and empty items go.</summary>
    public static string FormatIds(string ids)
    {
        if (ids == null)
        {
            return "";
        }
        return string.Join(",", ids.Replace("，", ",").Replace(";", ",").Replace("；", ",").Split(',').Select(x => x.Trim()).Where(x => x != ""));
    }
}
