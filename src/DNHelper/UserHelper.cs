/*
 * Identifies the current user from the forms-authentication name, which holds the numeric uid, and
 * loads that user's name and roles with one query. The result is kept in
 * HttpContext.Items["_user"] for the rest of the request, so GetUserName, IsInRole and
 * IsInAnyRoles hit the database at most once per request.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web;

/// <summary>
/// The user logged in through forms authentication, whose ticket holds the user id, and the user's roles.
/// </summary>
public partial class UserHelper
{
    /// <summary>
    /// Gives 0 when no one is authenticated or the identity name is not an integer.
    /// </summary>
    public static int GetUserId
    {
        get
        {
            HttpContext context = HttpContext.Current;
            int uid;
            if (context.User != null && context.User.Identity.IsAuthenticated && int.TryParse(context.User.Identity.Name, out uid))
            {
                return uid;
            }
            return 0;
        }
    }

    public static string GetUserName
    {
        get
        {
            DataRow dr = GetUser();
            return dr == null ? null : dr["username"].ToString();
        }
    }

    private static DataRow GetUser()
    {
        HttpContext context = HttpContext.Current;
        // The cached DataSet holds two tables from one batch: table 0 the username row, table 1
        // the role names.
        if (!context.Items.Contains("_user"))
        {
            // An anonymous request still queries with uid 0, which finds a row only if a user has
            // uid 0.
            int uid = GetUserId;
            DataSet ds = new DataSet();
            using (SqlConnection con = new SqlConnection(Helper.GetCon()))
            {
                SqlDataAdapter da = new SqlDataAdapter("select username from users_users where uid=@uid; select rolename from users_usersinroles where uid=@uid", con);
                da.SelectCommand.Parameters.AddWithValue("@uid", uid);
                da.Fill(ds);
            }
            context.Items["_user"] = ds;
        }
        DataSet user = (DataSet)context.Items["_user"];
        // Null when the uid has no users_users row; callers treat that as no user.
        return user.Tables[0].Rows.Count > 0 ? user.Tables[0].Rows[0] : null;
    }

    public static bool IsInRole(string role)
    {
        if (GetUser() == null)
        {
            return false;
        }
        // Reads Items directly because the GetUser call just above has filled it.
        foreach (DataRow dr in ((DataSet)HttpContext.Current.Items["_user"]).Tables[1].Rows)
        {
            // Compares trimmed and case-insensitive, so a stored " Admin" matches "admin".
            if (string.Equals(dr["rolename"].ToString().Trim(), role.Trim(), System.StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>Whether the user has any role of a semicolon-separated list.</summary>
    public static bool IsInAnyRoles(string roles)
    {
        // For "admin;;editor" it tests admin, skips the empty item, then tests editor, stopping at
        // the first match.
        foreach (string role in roles.Split(';'))
        {
            if (role.Trim() != "" && IsInRole(role))
            {
                return true;
            }
        }
        return false;
    }
}
