/*
 * Runs one SQL statement per call against the hr database of the local PostgreSQL cluster, so
 * tests can seed rows and read back what the pages stored. Each call opens and disposes its own
 * connection. Parameters travel as (name, value) pairs bound with AddWithValue.
 */
using Npgsql;

namespace HrWeb.Tests;

/// <summary>The database, read straight in PostgreSQL (the cluster that start.sh runs in .run/pg).</summary>
public static class Db
{
    /// <summary>
    /// Npgsql treats a Host that is a directory path as the folder holding the Unix socket; this
    /// one sits five levels above the test binaries' folder.
    /// </summary>
    private static readonly string Socket = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../.run/pg"));
    private static readonly string ConnectionString = $"Host={Socket};Port=5432;Username=postgres;Database=hr";

    public static object Scalar(string sql, params (string, object)[] parms)
    {
        using var con = new NpgsqlConnection(ConnectionString);
        con.Open();
        using var cmd = new NpgsqlCommand(sql, con);
        foreach (var (name, value) in parms) cmd.Parameters.AddWithValue(name, value);
        // Returns null when the query yields no row and DBNull.Value when the first column is SQL
        // null; callers rely on telling these apart.
        return cmd.ExecuteScalar();
    }

    public static int Execute(string sql, params (string, object)[] parms)
    {
        using var con = new NpgsqlConnection(ConnectionString);
        con.Open();
        using var cmd = new NpgsqlCommand(sql, con);
        foreach (var (name, value) in parms) cmd.Parameters.AddWithValue(name, value);
        // Returns the affected row count as reported by the server.
        return cmd.ExecuteNonQuery();
    }
}
