using System.Net;
using System.Text.RegularExpressions;

namespace HrWeb.Tests;

/// <summary>A page as the browser got it.</summary>
public record Page(HttpStatusCode Status, string Url, string Html, string Location)
{
    public bool RedirectsTo(string path) => Location != null && Location.Contains(path, StringComparison.OrdinalIgnoreCase);
}

/// <summary>
/// A browser-like client: keeps cookies, gets pages and posts their form back with the fields it holds
/// (__VIEWSTATE, __EVENTVALIDATION, inputs, checked radios and boxes, selected options).
/// </summary>
public class Browser
{
    public const string Root = "http://127.0.0.1:8080";
    private readonly CookieContainer cookies = new CookieContainer();
    private readonly HttpClient http;

    public Browser()
    {
        http = new HttpClient(new HttpClientHandler { CookieContainer = cookies, AllowAutoRedirect = false }) { BaseAddress = new Uri(Root) };
    }

    public async Task<Page> Get(string url) => await Send(new HttpRequestMessage(HttpMethod.Get, url));

    /// <summary>Gets url and follows its redirects.</summary>
    public async Task<Page> Open(string url)
    {
        Page page = await Get(url);
        for (int i = 0; i < 5 && page.Location != null; i++)
            page = await Get(new Uri(new Uri(Root + page.Url), page.Location).PathAndQuery);
        return page;
    }

    /// <summary>Posts the page's form back with the given fields (a button's name with its value clicks it),
    /// and files by field name as multipart/form-data.</summary>
    public async Task<Page> Post(Page page, IDictionary<string, string> fields, IDictionary<string, (string FileName, byte[] Bytes)> files = null)
    {
        var form = FormFields(page.Html);
        foreach (var f in fields) form[f.Key] = f.Value;
        string action = Regex.Match(page.Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value;
        var uri = new Uri(new Uri(Root + page.Url), WebUtility.HtmlDecode(action));
        HttpContent content = new FormUrlEncodedContent(form);
        if (files != null)
        {
            var multipart = new MultipartFormDataContent();
            foreach (var f in form) multipart.Add(new StringContent(f.Value), f.Key);
            foreach (var f in files) multipart.Add(new ByteArrayContent(f.Value.Bytes), f.Key, f.Value.FileName);
            content = multipart;
        }
        return await Send(new HttpRequestMessage(HttpMethod.Post, uri.PathAndQuery) { Content = content });
    }

    /// <summary>The form name of the control whose id ends in id (inside a master it is ctl00$...$id); "" when there is none.</summary>
    public static string Name(string html, string id) => Regex.Match(html, "name=\"((?:[^\"]*\\$)?" + Regex.Escape(id) + ")\"").Groups[1].Value;

    private async Task<Page> Send(HttpRequestMessage req)
    {
        var res = await http.SendAsync(req);
        string html = await res.Content.ReadAsStringAsync();
        return new Page(res.StatusCode, req.RequestUri.IsAbsoluteUri ? req.RequestUri.PathAndQuery : req.RequestUri.OriginalString, html, res.Headers.Location?.OriginalString);
    }

    public static Dictionary<string, string> FormFields(string html)
    {
        var form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(html, "<input[^>]*>"))
        {
            string tag = m.Value, name = Attr(tag, "name"), type = Attr(tag, "type") ?? "text";
            if (name == null || type == "submit" || type == "button" || type == "image" || type == "file") continue;
            if ((type == "radio" || type == "checkbox") && !tag.Contains("checked")) continue;
            form[name] = WebUtility.HtmlDecode(Attr(tag, "value") ?? (type == "checkbox" ? "on" : ""));
        }
        foreach (Match m in Regex.Matches(html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
        {
            var options = Regex.Matches(m.Groups[2].Value, "<option[^>]*>");
            var chosen = options.FirstOrDefault(o => o.Value.Contains("selected")) ?? options.FirstOrDefault();
            if (chosen != null) form[m.Groups[1].Value] = WebUtility.HtmlDecode(Attr(chosen.Value, "value") ?? "");
        }
        foreach (Match m in Regex.Matches(html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
        return form;
    }

    private static string Attr(string tag, string name)
    {
        var m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
        return m.Success ? m.Groups[1].Value : null;
    }

    /// <summary>Clicks the button of that id with the fields given by control id.</summary>
    public Task<Page> Submit(Page page, string button, params (string Id, string Value)[] fields)
    {
        var form = new Dictionary<string, string> { [Name(page.Html, button)] = "x" };
        foreach (var (id, value) in fields) form[Name(page.Html, id)] = value;
        return Post(page, form);
    }

    /// <summary>The postback a link or an AutoPostBack control of that id makes (__doPostBack(target, argument)),
    /// with the fields given by control id.</summary>
    public Task<Page> PostBack(Page page, string id, string argument = "", params (string Id, string Value)[] fields)
    {
        var link = Regex.Match(page.Html, "__doPostBack\\((?:'|&#39;)([^'&]*\\$" + Regex.Escape(id) + ")(?:'|&#39;)");
        var form = new Dictionary<string, string> { ["__EVENTTARGET"] = link.Success ? link.Groups[1].Value : Name(page.Html, id), ["__EVENTARGUMENT"] = argument };
        foreach (var (fid, value) in fields) form[Name(page.Html, fid)] = value;
        return Post(page, form);
    }

    /// <summary>A browser logged in as the seeded administrator.</summary>
    public static async Task<Browser> Admin()
    {
        var b = new Browser();
        await b.Login("admin", "123456");
        return b;
    }

    /// <summary>Logs in at /profile/login.aspx as a user ("user") or an employee ("staff").</summary>
    public async Task<Page> Login(string username, string password, string type = "user")
    {
        var page = await Get("/profile/login.aspx");
        return await Post(page, new Dictionary<string, string> { ["rbl_type"] = type, ["txt_username"] = username, ["txt_pwd"] = password, ["Button1"] = "登录" });
    }
}
