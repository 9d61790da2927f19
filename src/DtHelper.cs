/*
 * Formats a date value as yyyy-MM-dd and shows -- for empty, unparsable or year-1900 values.
 */
#region

using System;

#endregion

public class DtHelper
{
    public static string FormatDt(object dt)
    {
        if (dt.ToString() == "")
        {
            return "--";
        }
        try
        {
            DateTime thisDt = DateTime.Parse(dt.ToString());
            // Year 1900 counts as no date, e.g. 1900-01-01 gives --.
            if (thisDt.Year == 1900)
                return "--";
            return thisDt.ToString("yyyy-MM-dd");
        }
        catch
        {
            return "--";
        }
    }
}
