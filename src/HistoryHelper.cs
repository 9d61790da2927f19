/*
 * Rebuilds the text summaries in hr_history from the detail rows in hr_6. Each Reset method makes
 * sure the employee has an hr_history row, formats that employee's hr_6 rows of one type, and
 * writes the text into the column named after the type. Staff ids that are not integers are turned
 * into 0 before reaching SQL.
 */
using System;
using System.Data;
using System.Web;

public class HistoryHelper
{


    public static void ResetEdu(string staffid)
    {

        EnsureRow(staffid);
        // The type string passed here matches the column updated next; the other Reset methods
        // repeat this pattern with their own type.
        string history = GetHistory(staffid, "edu");

        DBHelper.Instance.ExeNonquery("update hr_history set edu='" + history.Replace("'", "''") + "' where uid=" + SafeId(staffid));



    }



    public static void ResetWorks(string staffid)
    {

        EnsureRow(staffid);
        string history = GetHistory(staffid, "works");

        DBHelper.Instance.ExeNonquery("update hr_history set works='" + history.Replace("'", "''") + "' where uid=" + SafeId(staffid));


    }

    public static void ResetTech(string staffid)
    {

        EnsureRow(staffid);
        string history = GetHistory(staffid, "tech");

        DBHelper.Instance.ExeNonquery("update hr_history set tech='" + history.Replace("'", "''") + "' where uid=" + SafeId(staffid));


    }

    public static void ResetPromote(string staffid)
    {

        EnsureRow(staffid);
        string history = GetHistory(staffid, "promote");

        DBHelper.Instance.ExeNonquery("update hr_history set promote='" + history.Replace("'", "''") + "' where uid=" + SafeId(staffid));


    }

    public static void ResetJc(string staffid)
    {

        EnsureRow(staffid);
        string history = GetHistory(staffid, "jc");

        DBHelper.Instance.ExeNonquery("update hr_history set jc='" + history.Replace("'", "''") + "' where uid=" + SafeId(staffid));


    }


    public static void ResetOther(string staffid)
    {

        EnsureRow(staffid);
        string history = GetHistory(staffid, "other");

        DBHelper.Instance.ExeNonquery("update hr_history set other='" + history.Replace("'", "''") + "' where uid=" + SafeId(staffid));


    }





    public static string GetHistory(string staffid, string types)
    {

        // Newest rows come first, by descending id; the type value has its single quotes doubled.
        string  sql = "    select from1,school,majorin,note from hr_6 where staffid=" + SafeId(staffid) + " and types='"+ (types ?? "").Replace("'", "''") +"' order by id desc ";
        DataSet ds = DBHelper.Instance.ExeDataSet(sql);


        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        string result = "";

        foreach (DataRow row in ds.Tables[0].Rows)
        {

            result = "";
            // Each row becomes one line, e.g. from1 2010-09-01, school A, majorin B, note C gives
            // "2010-09-01 A B C<br>"; a from1 that DateTime.Parse can't read throws.
            result += DateTime.Parse(row["from1"].ToString()).ToString("yyyy-MM-dd") + " ";
            result += row["school"] + " ";
            result += row["majorin"] + " ";
            result += row["note"] + "<br>";
            sb.Append(result);


        }

        // No matching rows yield an empty string, which clears the column.
        return sb.ToString();




    }

    /// <summary>Creates the employee's empty hr_history row when it is absent, so Reset* has a row to update.</summary>
    private static void EnsureRow(string staffid)
    {
        DBHelper.Instance.ExeNonquery("if(not exists(select * from hr_history where uid=@uid)) insert into hr_history(uid) values(@uid)", new System.Data.SqlClient.SqlParameter("@uid", int.Parse(SafeId(staffid))));
    }

    private static string SafeId(string staffid)
    {
        int id;
        // Any value that isn't a valid int becomes "0", so int.Parse in EnsureRow cannot fail.
        return int.TryParse(staffid, out id) ? id.ToString() : "0";
    }

}
