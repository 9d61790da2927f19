/*
 * Runs SQL on the connection string that Helper.GetCon gives, opening a new connection for each
 * call. CreateCommand attaches the caller's SqlParameter array to a command. ExeDataSet,
 * ExeNonquery and ExeScalar close their connection before returning; ExeDataReader leaves it open
 * until the reader closes.
 */
using System.Data;
using System.Data.SqlClient;

/// <summary>
/// Runs SQL on the database named by the connection string "connectionString".
/// </summary>
public class DBHelper
{
    /// <summary>
    /// One shared instance; the class holds no other state, so concurrent callers share nothing but
    /// the configuration.
    /// </summary>
    private static readonly DBHelper instance = new DBHelper();

    public static DBHelper Instance
    {
        get { return instance; }
    }

    private static SqlCommand CreateCommand(SqlConnection con, string sql, SqlParameter[] parms)
    {
        SqlCommand cmd = new SqlCommand(sql, con);
        // A null array, as when a params call passes null explicitly, adds no parameters.
        if (parms != null)
        {
            cmd.Parameters.AddRange(parms);
        }
        return cmd;
    }

    /// <summary>Every result set of the batch, one table each.</summary>
    public DataSet ExeDataSet(string sql, params SqlParameter[] parms)
    {
        using (SqlConnection con = new SqlConnection(Helper.GetCon()))
        {
            DataSet ds = new DataSet();
            // Fill opens and closes the connection itself, so no Open is needed here.
            new SqlDataAdapter(CreateCommand(con, sql, parms)).Fill(ds);
            return ds;
        }
    }

    public int ExeNonquery(string sql, params SqlParameter[] parms)
    {
        using (SqlConnection con = new SqlConnection(Helper.GetCon()))
        {
            con.Open();
            SqlCommand cmd = CreateCommand(con, sql, parms);
            int rows = cmd.ExecuteNonQuery();
            // Detaching the parameters lets the caller put the same SqlParameter objects on
            // another command, since a parameter can belong to only one collection at a time.
            cmd.Parameters.Clear();
            return rows;
        }
    }

    public object ExeScalar(string sql, params SqlParameter[] parms)
    {
        using (SqlConnection con = new SqlConnection(Helper.GetCon()))
        {
            con.Open();
            SqlCommand cmd = CreateCommand(con, sql, parms);
            object val = cmd.ExecuteScalar();
            cmd.Parameters.Clear();
            return val;
        }
    }

    /// <summary>The connection closes with the reader.</summary>
    public SqlDataReader ExeDataReader(string sql)
    {
        SqlConnection con = new SqlConnection(Helper.GetCon());
        con.Open();
        // The caller must close or dispose the reader; that is the only thing that closes this
        // connection.
        return new SqlCommand(sql, con).ExecuteReader(CommandBehavior.CloseConnection);
    }
}
