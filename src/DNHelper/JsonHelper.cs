/*
 * Turns a DataTable into JSON text with JavaScriptSerializer, one object per row keyed by column
 * name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.Script.Serialization;

public partial class JsonHelper
{
    /// <summary>The rows as a JSON array of objects keyed by column name; dates as yyyy-MM-dd HH:mm:ss.</summary>
    public static string DateTableToJson(DataTable dt)
    {
        List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
        foreach (DataRow dr in dt.Rows)
        {
            Dictionary<string, object> row = new Dictionary<string, object>();
            foreach (DataColumn dc in dt.Columns)
            {
                object val = dr[dc];
                // DBNull becomes JSON null, and a DateTime becomes text so the serializer does not
                // write its \/Date(...)\/ form.
                row[dc.ColumnName] = val == DBNull.Value ? null : val is DateTime ? ((DateTime)val).ToString("yyyy-MM-dd HH:mm:ss") : val;
            }
            rows.Add(row);
        }
        // Raises MaxJsonLength from the serializer's default limit so large tables do not throw.
        return new JavaScriptSerializer { MaxJsonLength = int.MaxValue }.Serialize(rows);
    }
}
