/*
 * Maintains user records in users_users and role assignments in users_usersinroles, which ties
 * roles to users by uid and role name text. Department and role lists go through Helper.GetCache,
 * so they can be up to a minute old after a change. Writes go through DBHelper with SqlParameters;
 * one-user reads use their own adapters. Passwords are stored as Helper.Encrypt hashes, and
 * AddUser and UpdateUser both derive the pinyin from the display name with Pinyin.GetFirst when it
 * is given empty.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

/// <summary>
/// The users of users_users for user administration: departments, one user's record, roles.
/// </summary>
public partial class UsersHelper
{
    /// <summary>The departments of users_dept, the name as text and value; all adds a first item for every department.</summary>
    public static void BindDept(DropDownList ddl, bool all)
    {
        // The extra item has value "", so a filter can read an empty selection as every
        // department.
        if (all)
        {
            ddl.Items.Add(new ListItem("==所有部门==", ""));
        }
        // Cached under "dept" for a minute; items are appended, so calling this twice on the same
        // list lists the departments twice.
        DataSet ds = (DataSet)Helper.GetCache("dept", "select catname from users_dept order by orderid asc, catname asc");
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            ddl.Items.Add(new ListItem(dr["catname"].ToString(), dr["catname"].ToString()));
        }
    }

    /// <summary>
    /// Every column of the user's row; the table is empty when the uid does not exist.
    /// </summary>
    public static DataTable GetUserInfoById(int uid)
    {
        DataSet ds = new DataSet();
        using (SqlConnection con = new SqlConnection(Helper.GetCon()))
        {
            SqlDataAdapter da = new SqlDataAdapter("select * from users_users where uid=@uid", con);
            da.SelectCommand.Parameters.AddWithValue("@uid", uid);
            da.Fill(ds);
        }
        return ds.Tables[0];
    }

    /// <summary>The new user's id, or -1 when the user name is taken. An empty pinyin is made from the display name.</summary>
    public static int AddUser(string username, string password, string displayname, string office, string fax, string tel, string email, string department,
        string avtor, string sex, string title, string staffcode, string intro, string mobile, string pinyin)
    {
        // A name is counted as taken by exact match in the database, which then gives -1 without
        // inserting.
        if (System.Convert.ToInt32(DBHelper.Instance.ExeScalar("select count(*) from users_users where username=@username", new SqlParameter("@username", username))) > 0)
        {
            return -1;
        }
        // The insert and SCOPE_IDENTITY run in one batch on one connection, so the id is this
        // insert's; SCOPE_IDENTITY returns a decimal, which Convert.ToInt32 turns into the int
        // result.
        return System.Convert.ToInt32(DBHelper.Instance.ExeScalar(@"insert into users_users(username,password,displayname,office,fax,tel,email,department,avtor,sex,title,staffcode,intro,mobile,pinyin)
            values(@username,@password,@displayname,@office,@fax,@tel,@email,@department,@avtor,@sex,@title,@staffcode,@intro,@mobile,@pinyin); select SCOPE_IDENTITY()",
            new SqlParameter("@username", username), new SqlParameter("@password", Helper.Encrypt(password)), new SqlParameter("@displayname", displayname),
            new SqlParameter("@office", office), new SqlParameter("@fax", fax), new SqlParameter("@tel", tel), new SqlParameter("@email", email),
            new SqlParameter("@department", department), new SqlParameter("@avtor", avtor), new SqlParameter("@sex", sex), new SqlParameter("@title", title),
            new SqlParameter("@staffcode", staffcode), new SqlParameter("@intro", intro), new SqlParameter("@mobile", mobile),
            new SqlParameter("@pinyin", pinyin != "" ? pinyin : Pinyin.GetFirst(displayname))));
    }

    /// <summary>Updates the user's record; the user name stays, and so does the password when password is empty.</summary>
    public static void UpdateUser(int uid, string username, string password, string email, string department, string displayname, string tel, string fax,
        string office, string title, string staffcode, string avtor, string sex, string intro, string mobile, string pinyin)
    {
        // username is not in the statement, so the stored name never changes; the @password
        // parameter is always sent, holding the hash of "" when empty, but the password update is
        // appended only when a new password was given.
        DBHelper.Instance.ExeNonquery(@"update users_users set email=@email,department=@department,displayname=@displayname,tel=@tel,fax=@fax,office=@office,
            title=@title,staffcode=@staffcode,avtor=@avtor,sex=@sex,intro=@intro,mobile=@mobile,pinyin=@pinyin where uid=@uid;"
            + (password != "" ? " update users_users set password=@password where uid=@uid" : ""),
            new SqlParameter("@uid", uid), new SqlParameter("@password", Helper.Encrypt(password)), new SqlParameter("@email", email),
            new SqlParameter("@department", department), new SqlParameter("@displayname", displayname), new SqlParameter("@tel", tel), new SqlParameter("@fax", fax),
            new SqlParameter("@office", office), new SqlParameter("@title", title), new SqlParameter("@staffcode", staffcode), new SqlParameter("@avtor", avtor),
            new SqlParameter("@sex", sex), new SqlParameter("@intro", intro), new SqlParameter("@mobile", mobile),
            new SqlParameter("@pinyin", pinyin != "" ? pinyin : Pinyin.GetFirst(displayname)));
    }

    /// <summary>Deletes the user and the user's roles.</summary>
    public static void DeleteUser(int uid)
    {
        // Both deletes run in one batch, so no role rows are left for the deleted uid.
        DBHelper.Instance.ExeNonquery("delete from users_users where uid=@uid; delete from users_usersinroles where uid=@uid", new SqlParameter("@uid", uid));
    }

    /// <summary>The roles of users_roles (columns id, rolename), kept in the cache under "role".</summary>
    public static DataTable GetAllRoles()
    {
        // Cached under "role" for a minute like the department list.
        return ((DataSet)Helper.GetCache("role", "select id, rolename from users_roles order by rolename asc")).Tables[0];
    }

    /// <summary>The user's roles, separated by semicolons.</summary>
    public static string GetUserRolesString(int uid)
    {
        DataSet ds = new DataSet();
        using (SqlConnection con = new SqlConnection(Helper.GetCon()))
        {
            SqlDataAdapter da = new SqlDataAdapter("select rolename from users_usersinroles where uid=@uid order by rolename", con);
            da.SelectCommand.Parameters.AddWithValue("@uid", uid);
            da.Fill(ds);
        }
        string roles = "";
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            // Roles admin and editor give "admin;editor"; a user with no roles gives "".
            roles += (roles == "" ? "" : ";") + dr["rolename"];
        }
        return roles;
    }

    /// <summary>Gives the user exactly these roles (empty names are skipped).</summary>
    public static void UpdateUserRoles(int uid, string[] roles)
    {
        // Clears every role first, so the array replaces the old set rather than adding to it;
        // each insert below then runs on its own connection.
        DBHelper.Instance.ExeNonquery("delete from users_usersinroles where uid=@uid", new SqlParameter("@uid", uid));
        foreach (string role in roles)
        {
            // Names are trimmed before insert, and a name given twice is inserted twice.
            if (role.Trim() != "")
            {
                DBHelper.Instance.ExeNonquery("insert into users_usersinroles(uid,rolename) values(@uid,@rolename)", new SqlParameter("@uid", uid), new SqlParameter("@rolename", role.Trim()));
            }
        }
    }
}
