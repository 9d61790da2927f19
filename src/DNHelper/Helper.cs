using System;
using System.Configuration;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// Shared helpers of the web pages: configuration, messages to the browser, the password hash and a data cache.
/// </summary>
public partial class Helper
{
    public static string GetCon()
    {
        return GetCon("connectionString");
    }

    public static string GetCon(string name)
    {
        return ConfigurationManager.ConnectionStrings[name].ConnectionString;
    }

    public static string GetWebconfig(string key)
    {
        return ConfigurationManager.AppSettings[key];
    }

    /// <summary>Whether users log in against the directory (appSetting isusead).</summary>
    public static bool IsUseAd
    {
        get { return GetWebconfig("isusead") == "1"; }
    }

    /// <summary>The password hash: MD5 of the UTF-16LE bytes, written as BitConverter gives it.</summary>
    public static string Encrypt(string str)
    {
        using (MD5 md5 = MD5.Create())
        {
            return BitConverter.ToString(md5.ComputeHash(Encoding.Unicode.GetBytes(str ?? "")));
        }
    }

    private static void Script(Page page, string script)
    {
        page.ClientScript.RegisterStartupScript(typeof(Helper), Guid.NewGuid().ToString(), script, true);
    }

    /// <summary>Shows the message in the page; the page goes on.</summary>
    public static void Result(Page page, string msg)
    {
        Script(page, "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');");
    }

    /// <summary>Shows the message, then the browser goes to url.</summary>
    public static void Result(Page page, string msg, string url)
    {
        Script(page, "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');location.href='" + HttpUtility.JavaScriptStringEncode(url) + "';");
    }

    /// <summary>Shows the message, then loads the page again.</summary>
    public static void ResultRefresh(Page page, string msg)
    {
        Script(page, "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');location.href=location.href;");
    }

    /// <summary>Loads the current page again.</summary>
    public static void Refresh()
    {
        HttpContext.Current.Response.Redirect(HttpContext.Current.Request.RawUrl);
    }

    /// <summary>The DataSet of sql, kept in the cache under key for a minute.</summary>
    public static object GetCache(string key, string sql)
    {
        object val = HttpRuntime.Cache[key];
        if (val == null)
        {
            val = DBHelper.Instance.ExeDataSet(sql);
            HttpRuntime.Cache.Insert(key, val, null, DateTime.Now.AddMinutes(1), Cache.NoSlidingExpiration);
        }
        return val;
    }

    /// <summary>An xml file of key/value rows, read as a DataSet.</summary>
    public static DataSet Readxml(string path)
    {
        DataSet ds = new DataSet();
        ds.ReadXml(HttpContext.Current.Server.MapPath(path));
        return ds;
    }

    public static DataTable ReadConfigXml(string path)
    {
        return Readxml(path).Tables[0];
    }

    /// <summary>The value of the row whose first column is key; "" when there is none.</summary>
    public static object ReadConfigValue(DataTable dt, string key)
    {
        foreach (DataRow dr in dt.Rows)
        {
            if (dr[0].ToString() == key)
            {
                return dr[1];
            }
        }
        return "";
    }

    /// <summary>The years of ReportingHelper.InitYear.</summary>
    public static void InitYear(ListControl ddl_year)
    {
        ReportingHelper.InitYear(ddl_year);
    }

    /// <summary>The months 1 to 12.</summary>
    public static void InitMonth(ListControl ddl_month)
    {
        ReportingHelper.InitMonth2(ddl_month);
    }
}
