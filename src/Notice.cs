/*
 * Copies approved HR records into staff profiles. UpdateLeave copies one leave record's date and
 * reason, plus a fixed status value, into hr_profiles. UpdateZz copies the date of every due zz
 * record, plus a fixed prop value, and then marks those source rows fixed. Both methods read
 * through DBHelper and write on their own SqlConnection from Helper.GetCon.
 */
using System.Data.SqlClient;
using System.Data;

public class Notice
{

    public static void UpdateLeave(int id)
    {
        // Only a row flagged updateprofile=1 is copied; if the id matches no such row, nothing is
        // written.
        var cmdText = " select staffcode, leavedate,leavereason from hr_data_leave where   updateprofile=1 and  id=" + id;

        DataSet _dataSet = DBHelper.Instance.ExeDataSet(cmdText);
        if (_dataSet.Tables[0].Rows.Count >0)
        {
            SqlConnection con = new SqlConnection(Helper.GetCon());
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = con;
            con.Open();


            // Only the first matching row is used, and the profile is matched by staffcode, so
            // every profile row with that code is updated.
            DataRow dr = _dataSet.Tables[0].Rows[0];
            cmdText = " update hr_profiles set leavedate=@leavedate, leavereason=@leavereason, status='离职' where staffcode=@staffcode; ";


            cmd.CommandText = cmdText;
            cmd.Parameters.AddWithValue("@leavedate", dr["leavedate"].ToString());
            cmd.Parameters.AddWithValue("@leavereason", dr["leavereason"].ToString());
            cmd.Parameters.AddWithValue("@staffcode", dr["staffcode"].ToString());
            cmd.ExecuteNonQuery();
            con.Close();
        }
    }


    public static void UpdateZz()
    {
        // A row is due when its zzdate is on or before the database server's current time and it
        // is not yet fixed.
        var cmdText = " select staffcode, zzdate  from hr_data_zz where isfixed=0 and updateprofile=1 and zzdate<=GETDATE() ";

        DataSet _dataSet = DBHelper.Instance.ExeDataSet(cmdText);
        SqlConnection con = new SqlConnection(Helper.GetCon());
        SqlCommand cmd = new SqlCommand();
        cmd.Connection = con;
        con.Open();
        foreach (DataRow dr in _dataSet.Tables[0].Rows)
        {

            cmdText = " update hr_profiles set zzdate=@zzdate , prop='全职' where staffcode=@staffcode; ";


            cmd.CommandText = cmdText;
            // The same command object is reused for every row; without the clear, the second row
            // would add @zzdate again and the command would fail on the duplicate name.
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@zzdate", dr["zzdate"].ToString());
            cmd.Parameters.AddWithValue("@staffcode", dr["staffcode"].ToString());
            cmd.ExecuteNonQuery();


        }

        cmd.Parameters.Clear();
        // Uses the same filter as the select, so the copied rows are flagged and skipped on the
        // next call.
        cmd.CommandText = "update hr_data_zz set isfixed=1 where isfixed=0 and updateprofile=1 and zzdate<=GETDATE() ";
        cmd.ExecuteNonQuery();
        con.Close();
    }



}
