/*
 * Loads hr_config sorted by orderid through Helper.GetCache with key hrconfig; GetHrConfigByType
 * wraps its first table in a DataView filtered on the types column.
 */
using System.Data;

public class Hrconfighelper
{


    public static DataSet GetHrConfig()
    {

        string sql = "   select * from hr_config  order by orderid asc ";
        DataSet ds = Helper.GetCache("hrconfig", sql) as DataSet;
        return ds;
    }

    public static DataView GetHrConfigByType(string types)
    {
        DataTable dt = GetHrConfig().Tables[0];
        return new DataView(dt) { RowFilter = "types='" + types + "'" };
    }
}
