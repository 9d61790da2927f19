using System.Data;
using System.Data.SqlClient;
using System.Web.Security;

/// <summary>
/// The users of users_users: logging in and out.
/// </summary>
public partial class UsersHelper
{
    private static int SignIn(object uid)
    {
        if (uid == null || uid == System.DBNull.Value)
        {
            return -1;
        }
        FormsAuthentication.SetAuthCookie(uid.ToString(), false);
        return System.Convert.ToInt32(uid);
    }

    /// <summary>The user's id, with the login cookie set, or -1 for a wrong name or password.</summary>
    public static int Login(string username, string password)
    {
        return SignIn(DBHelper.Instance.ExeScalar("select uid from users_users where username=@username and password=@password",
            new SqlParameter("@username", username), new SqlParameter("@password", Helper.Encrypt(password))));
    }

    /// <summary>Logs in a user the directory has accepted, adding it to users_users the first time.</summary>
    public static int LoginAd(string username)
    {
        return SignIn(DBHelper.Instance.ExeScalar(@"if(not exists(select * from users_users where username=@username))
            begin insert into users_users(username,displayname) values(@username,@username) end
            select uid from users_users where username=@username", new SqlParameter("@username", username)));
    }

    public static void Logout()
    {
        FormsAuthentication.SignOut();
    }

    /// <summary>The users whose name or display name holds search.</summary>
    public static DataSet GetAllUsers(string search)
    {
        DataSet ds = new DataSet();
        using (SqlConnection con = new SqlConnection(Helper.GetCon()))
        {
            SqlDataAdapter da = new SqlDataAdapter("select displayname, department, tel, email from users_users where displayname like @search or username like @search order by displayname", con);
            da.SelectCommand.Parameters.AddWithValue("@search", "%" + search + "%");
            da.Fill(ds);
        }
        return ds;
    }
}
