/*
 * Looks up directory users over LDAP, binding first with the service account from the appSettings
 * adusername and adpassword. LoginByAccount checks a password in two binds: it finds the account
 * with the service account, then binds again as that account with the given password.
 * SearchAdUsers turns every matching user object into an ADUserInfo. Both build their filters from
 * the input text, and Prop reduces each attribute to its first value as a string.
 */
using System.Collections.Generic;
using System.DirectoryServices;

/// <summary>
/// One user's directory attributes as strings; SearchAdUsers fills each property, with "" when the
/// attribute is absent.
/// </summary>
public class ADUserInfo
{
    public string DisplayName { get; set; }
    public string Department { get; set; }
    public string Tel { get; set; }
    public string Email { get; set; }
    public string Username { get; set; }
    public string City { get; set; }
    public string Office { get; set; }
    public string Fax { get; set; }
    public string Title { get; set; }
    public string Company { get; set; }
    public string Mobile { get; set; }
}

/// <summary>
/// The directory (appSetting adpath, an LDAP path) for logging in and finding users.
/// </summary>
public partial class ADHelper
{
    /// <summary>
    /// Gives the first value of a possibly multi-valued attribute, or "" when the result lacks the
    /// attribute or it holds no values, so callers never see null.
    /// </summary>
    private static string Prop(SearchResult r, string name)
    {
        return r.Properties.Contains(name) && r.Properties[name].Count > 0 ? r.Properties[name][0].ToString() : "";
    }

    /// <summary>Finds the account by sAMAccountName, then binds as it (by its distinguished name) with the password.</summary>
    public static bool LoginByAccount(string username, string password)
    {
        try
        {
            using (DirectoryEntry entry = new DirectoryEntry(Helper.GetWebconfig("adpath"), Helper.GetWebconfig("adusername"), Helper.GetWebconfig("adpassword")))
            {
                // FindOne gives null when no account has this sAMAccountName, which ends the check
                // with false.
                SearchResult account = new DirectorySearcher(entry, "(sAMAccountName=" + username + ")").FindOne();
                if (account == null)
                {
                    return false;
                }
                string dn = account.Path.Substring(account.Path.IndexOf('/', "LDAP://".Length) + 1);
                // The bind is only tried when the search below runs, so a wrong password throws
                // inside FindOne and ends in the catch.
                using (DirectoryEntry user = new DirectoryEntry(Helper.GetWebconfig("adpath"), dn, password))
                {
                    DirectorySearcher searcher = new DirectorySearcher(user, "(sAMAccountName=" + username + ")");
                    return searcher.FindOne() != null;
                }
            }
        }
        catch
        {
            // Any failure, from configuration, lookup or bind, becomes false rather than an
            // exception.
            return false;
        }
    }

    /// <summary>
    /// Has no catch, so directory errors reach the caller.
    /// </summary>
    public static List<ADUserInfo> SearchAdUsers(string search)
    {
        List<ADUserInfo> list = new List<ADUserInfo>();
        using (DirectoryEntry entry = new DirectoryEntry(Helper.GetWebconfig("adpath"), Helper.GetWebconfig("adusername"), Helper.GetWebconfig("adpassword")))
        {
            // For search "Li" the filter is (&(objectClass=user)(displayName=*Li*)); for "" it is
            // displayName=*, which matches every user that has a display name.
            DirectorySearcher searcher = new DirectorySearcher(entry, "(&(objectClass=user)(displayName=*" + (search == "" ? "" : search + "*") + "))");
            foreach (SearchResult r in searcher.FindAll())
            {
                list.Add(new ADUserInfo { DisplayName = Prop(r, "displayName"), Department = Prop(r, "department"), Tel = Prop(r, "telephoneNumber"), Email = Prop(r, "mail"),
                    Username = Prop(r, "sAMAccountName"), City = Prop(r, "l"), Office = Prop(r, "physicalDeliveryOfficeName"), Fax = Prop(r, "facsimileTelephoneNumber"),
                    Title = Prop(r, "title"), Company = Prop(r, "company"), Mobile = Prop(r, "mobile") });
            }
        }
        return list;
    }
}
