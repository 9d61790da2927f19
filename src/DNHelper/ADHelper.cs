using System.Collections.Generic;
using System.DirectoryServices;

public class ADUserInfo
{
    public string DisplayName { get; set; }
    public string Department { get; set; }
    public string Tel { get; set; }
    public string Email { get; set; }
}

/// <summary>
/// The directory (appSetting adpath, an LDAP path) for logging in and finding users.
/// </summary>
public partial class ADHelper
{
    private static string Prop(SearchResult r, string name)
    {
        return r.Properties[name].Count > 0 ? r.Properties[name][0].ToString() : "";
    }

    public static bool LoginByAccount(string username, string password)
    {
        try
        {
            using (DirectoryEntry entry = new DirectoryEntry(Helper.GetWebconfig("adpath"), username, password))
            {
                DirectorySearcher searcher = new DirectorySearcher(entry, "(sAMAccountName=" + username + ")");
                return searcher.FindOne() != null;
            }
        }
        catch
        {
            return false;
        }
    }

    public static List<ADUserInfo> SearchAdUsers(string search)
    {
        List<ADUserInfo> list = new List<ADUserInfo>();
        using (DirectoryEntry entry = new DirectoryEntry(Helper.GetWebconfig("adpath"), Helper.GetWebconfig("adusername"), Helper.GetWebconfig("adpassword")))
        {
            DirectorySearcher searcher = new DirectorySearcher(entry, "(&(objectClass=user)(displayName=*" + search + "*))");
            foreach (SearchResult r in searcher.FindAll())
            {
                list.Add(new ADUserInfo { DisplayName = Prop(r, "displayName"), Department = Prop(r, "department"), Tel = Prop(r, "telephoneNumber"), Email = Prop(r, "mail") });
            }
        }
        return list;
    }
}
