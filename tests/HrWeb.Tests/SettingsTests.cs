/*
 * Drives the settings pages through a logged-in Browser against the running site, then checks the
 * HTML replies and the database rows or files behind them. Rows and users get random suffixes from
 * U, so tests can share one database without meeting each other's data. Submit and PostBack build
 * WebForms posts: Submit maps control ids to rendered names with Browser.Name, and PostBack takes
 * names as given. Pdf fetches Pdf_Action output with a plain HttpClient and checks its headers and
 * framing. Files the tests create or overwrite under the site folder are deleted or restored in
 * finally blocks.
 */
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace HrWeb.Tests;

/// <summary>Settings: the landing page and its gate, the hr_config look-up lists, mail templates, the ID-card
/// service settings, the PDF page, and the staff profile and training calendar as PDF downloads.</summary>
public class SettingsTests
{
    /// <summary>
    /// Path prefix joined with each page name under test.
    /// </summary>
    const string P = "/profile/profile/";
    const string Pwd = "CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C";
    /// <summary>
    /// Climbs five levels from the test output folder to src/profile, so the template and app_data
    /// files are read and written in the site's own folder on disk.
    /// </summary>
    static readonly string App = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../src/profile"));

    /// <summary>
    /// First eight hex digits of a new GUID, for example "3f9a0c1e"; it keeps names made by this
    /// run apart from rows left by others.
    /// </summary>
    static string U() => Guid.NewGuid().ToString("N")[..8];

    /// <summary>Three Chinese characters picked at random: a name that only this test's page shows.</summary>
    static string CjkName()
    {
        const string chars = "赵钱孙李周吴郑王冯陈褚卫蒋沈韩杨朱秦尤许何吕施张孔曹严华金魏陶姜戚谢邹喻柏水窦章云苏潘葛奚范彭郎";
        // Each of the three picks is independent, so a character may repeat; Random.Shared can be
        // used from tests running at once.
        return string.Concat(Enumerable.Range(0, 3).Select(_ => chars[Random.Shared.Next(chars.Length)]));
    }

    /// <summary>
    /// Each call returns a new Browser with its own session, logged in as admin.
    /// </summary>
    static async Task<Browser> Admin()
    {
        var b = new Browser();
        await b.Login("admin", "123456");
        return b;
    }

    /// <summary>
    /// The button's rendered name is posted with a dummy value because WebForms runs the click
    /// handler of the submit control named in the post data; a later field with the same name
    /// overwrites the earlier entry.
    /// </summary>
    static Task<Page> Submit(Browser b, Page page, string button, params (string id, string value)[] fields)
    {
        var form = new Dictionary<string, string> { [Browser.Name(page.Html, button)] = "x" };
        foreach (var (id, value) in fields) form[Browser.Name(page.Html, id)] = value;
        return b.Post(page, form);
    }

    /// <summary>
    /// Mimics __doPostBack: the target names the control and the argument its command, for example
    /// "Edit$3" for a GridView row, and the field names are already rendered names.
    /// </summary>
    static Task<Page> PostBack(Browser b, Page page, string target, string argument, params (string name, string value)[] fields)
    {
        var form = new Dictionary<string, string> { ["__EVENTTARGET"] = target, ["__EVENTARGUMENT"] = argument };
        foreach (var (name, value) in fields) form[name] = value;
        return b.Post(page, form);
    }

    /// <summary>The grid row (tr) that shows text.</summary>
    static string Row(Page page, string text) =>
        Regex.Matches(page.Html, "<tr>.*?</tr>", RegexOptions.Singleline).Select(m => m.Value).First(r => r.Contains(text));

    /// <summary>The PDF that Pdf_Action sends for the query; checks it is a PDF download.</summary>
    static async Task<string> Pdf(string query)
    {
        // Sent without the login cookies of any Browser, with a two-minute timeout instead of
        // HttpClient's 100-second default.
        using var http = new HttpClient { BaseAddress = new Uri(Browser.Root), Timeout = TimeSpan.FromMinutes(2) };
        var res = await http.GetAsync(P + "Pdf_Action.aspx?" + query);
        Assert.Equal(HttpStatusCode.OK, res.StatusCode);
        // The filename must be 36 hex-or-hyphen characters plus ".pdf", the shape of a hyphenated
        // GUID.
        Assert.Matches("^attachment; filename=[0-9a-f-]{36}\\.pdf$", res.Content.Headers.ContentDisposition.ToString());
        // Latin1 maps each byte to one character, so the binary body survives as a string that PDF
        // syntax can be searched in.
        string pdf = Encoding.Latin1.GetString(await res.Content.ReadAsByteArrayAsync());
        Assert.StartsWith("%PDF-", pdf);
        // The file must end exactly with "%%EOF" and a line feed.
        Assert.EndsWith("%%EOF\n", pdf);
        return pdf;
    }

    /// <summary>Whether the PDF draws the text: its fonts' ToUnicode maps hold each of its characters.</summary>
    static bool Draws(string pdf, string text) => text.All(c => pdf.Contains("<" + ((int)c).ToString("X4") + ">"));

    /// <summary>
    /// The page answers 200 with its title for every role; a refused user is turned away only by
    /// the inline alert script.
    /// </summary>
    [Theory]
    [InlineData("administrators", false)]
    [InlineData("hr manager", false)]
    [InlineData("hr profile", true)]
    public async Task ParameterPageOpensOnlyForAdministratorsAndHrManagers(string role, bool denied)
    {
        string user = "set" + U();
        // The new user's uid comes back from the insert; its display name is the user name.
        int uid = (int)Db.Scalar("insert into users_users(username, password, displayname) values(@u, @p, @u) returning uid", ("u", user), ("p", Pwd));
        Db.Execute("insert into users_usersinroles(uid, rolename) values(@i, @r)", ("i", uid), ("r", role));
        var b = new Browser();
        await b.Login(user, "123456");
        var page = await b.Get(P + "setting_param.aspx");
        Assert.Equal(HttpStatusCode.OK, page.Status);
        Assert.Contains("参数设置", page.Html);
        // The exact script text is matched, so a change to the message or target page fails the
        // test.
        Assert.Equal(denied, page.Html.Contains("alert('无权访问');location.href='default.aspx';"));
    }

    [Fact]
    public async Task SettingsPagesSendVisitorsToTheLogin()
    {
        var b = new Browser();
        // An anonymous Browser is sent to login.aspx instead of getting the page.
        Assert.True((await b.Get(P + "setting_param.aspx")).RedirectsTo("login.aspx"));
        Assert.True((await b.Get(P + "Edit_Email_Template.aspx?t=job_ms")).RedirectsTo("login.aspx"));
    }

    [Fact]
    public async Task LookupRowsAreAddedEditedDeletedAndReachTheFormsAtOnce()
    {
        var b = await Admin();
        // The form is opened once before any change, so it has already been loaded with the old
        // list.
        await b.Get(P + "jl_insert.aspx");
        string name = "ttl" + U(), renamed = "ttl" + U();

        var page = await b.Get(P + "hrsetting.aspx");
        // DetailsView insert: ctl01 is the type, ctl02 the name, ctl03 the order number, and ctl04
        // is the insert control raised as the event target.
        page = await PostBack(b, page, "DetailsView1$ctl04", "", ("DetailsView1$ctl01", "wanttitle"), ("DetailsView1$ctl02", name), ("DetailsView1$ctl03", "7"));
        Assert.Contains(name, page.Html);
        // Finding the row by type, name and order 7 shows all three posted values were saved.
        int id = (int)Db.Scalar("select id from hr_config where types='wanttitle' and name=@n and orderid=7", ("n", name));
        // hrsetting clears the cached look-ups as it loads, before its change is saved; a form another test opens
        // in between caches the old list, so the page is opened again, as the user sees it after the change.
        async Task<string> Forms() { await b.Get(P + "hrsetting.aspx"); return (await b.Get(P + "jl_insert.aspx")).Html; }
        // The look-up entry must appear as an option whose value and text are both the name.
        Assert.Contains($"<option value=\"{name}\">{name}</option>", await Forms());

        // The Edit$N argument is taken from the grid row that shows the new name in the reply to
        // the insert.
        page = await PostBack(b, page, "GridView1", Regex.Match(Row(page, name), "Edit\\$\\d+").Value);
        // While editing, the edited row is the one carrying the 保存 button.
        string row = Row(page, "value=\"保存\"");
        var boxes = Regex.Matches(row, "type=\"text\"[^>]*name=\"([^\"]*)\"").Select(m => m.Groups[1].Value).ToList();
        string save = Regex.Match(row, "name=\"([^\"]*)\" value=\"保存\"").Groups[1].Value;
        // The three text boxes are filled in page order as type, name and order.
        page = await PostBack(b, page, save, "", (boxes[0], "wanttitle"), (boxes[1], renamed), (boxes[2], "3"));
        // Matching on orderid=3 also checks that the new order number was saved.
        Assert.Equal(renamed, Db.Scalar("select name from hr_config where id=@i and orderid=3", ("i", id)));
        string jl = await Forms();
        Assert.Contains(renamed, jl);
        Assert.DoesNotContain(name, jl);

        page = await PostBack(b, page, "GridView1", Regex.Match(Row(page, renamed), "Delete\\$\\d+").Value);
        Assert.DoesNotContain(renamed, page.Html);
        // PostgreSQL count returns bigint, which comes back as a long, hence 0L.
        Assert.Equal(0L, Db.Scalar("select count(*) from hr_config where id=@i", ("i", id)));
    }

    [Fact]
    public async Task MailTemplateIsSavedAsUnicodeAndTheMailPageReadsIt()
    {
        string t = "tpl" + U(), file = Path.Combine(App, "template", t + ".html");
        // Written as UTF-8 without a byte-order mark; the page must still show the text,
        // HTML-encoded, in its editor.
        File.WriteAllText(file, "<p>您好 old</p>");
        try
        {
            var b = await Admin();
            var page = await b.Get(P + "Edit_Email_Template.aspx?t=" + t);
            Assert.Contains("&lt;p&gt;您好 old&lt;/p&gt;", page.Html);
            string html = "<p>面试通知 " + t + "</p>";
            page = await Submit(b, page, "btn_save", ("txt_code", html));
            Assert.Contains("alert('操作成功');location.href=location.href;", page.Html);
            byte[] bytes = File.ReadAllBytes(file);
            // FF FE is the UTF-16 little-endian byte-order mark; the rest of the file is decoded
            // after those two bytes.
            Assert.Equal(new byte[] { 0xFF, 0xFE }, bytes[..2]);
            Assert.Equal(html, Encoding.Unicode.GetString(bytes, 2, bytes.Length - 2));
            // The mail page looks the template up by file name and must show the saved HTML
            // encoded.
            Assert.Contains(WebUtility.HtmlEncode(html), (await b.Get(P + "job_sendmailly.aspx?filename=" + t)).Html);
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public async Task MailTemplateOutsideItsFolderIsRefused()
    {
        string t = "out" + U(), file = Path.Combine(App, "app_data", t + ".html");
        File.WriteAllText(file, "secret" + t);
        try
        {
            // EscapeDataString turns the slashes into %2F, so the whole relative path arrives as
            // one query value.
            var page = await (await Admin()).Get(P + "Edit_Email_Template.aspx?t=" + Uri.EscapeDataString("../app_data/" + t));
            Assert.NotEqual(HttpStatusCode.OK, page.Status);
            Assert.Contains("Bad Request", page.Html);
            // The refused reply must not hold the file's content.
            Assert.DoesNotContain("secret" + t, page.Html);
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public async Task IdCardSettingsAreShownAndSaved()
    {
        string file = Path.Combine(App, "app_data", "idcard.xml");
        // The shared settings file is kept byte for byte and written back in finally, so the
        // default value the first assertion expects survives for later runs.
        byte[] saved = File.ReadAllBytes(file);
        try
        {
            // No login is made before the admin page is opened.
            var b = new Browser();
            var page = await b.Get("/profile/admin/IdCard.aspx");
            Assert.Contains("value=\"https://idcard.example.com/idcard\"", page.Html);
            string url = "http://127.0.0.1/idcard/" + U(), code = "code" + U();
            page = await Submit(b, page, "btn_save", ("txt_url", url), ("txt_appcode", code));
            Assert.Contains("alert('保存成功');", page.Html);
            // Reloading shows that both values were read back from storage, not echoed from the
            // post.
            page = await b.Get("/profile/admin/IdCard.aspx");
            Assert.Contains($"value=\"{url}\"", page.Html);
            Assert.Contains($"value=\"{code}\"", page.Html);
        }
        finally
        {
            File.WriteAllBytes(file, saved);
        }
    }

    [Fact]
    public async Task PdfPageTellsOfThePdfProgram()
    {
        var page = await new Browser().Get("/profile/admin/Pdf.aspx");
        Assert.Equal(HttpStatusCode.OK, page.Status);
        // Only the status and the mention of pdf_exe are checked.
        Assert.Contains("pdf_exe", page.Html);
    }

    [Theory]
    [InlineData("")]
    [InlineData("t=print&")]
    public async Task StaffProfileComesAsPdf(string t)
    {
        // A random name makes sure the characters found come from this row.
        string name = CjkName();
        int staffid = (int)Db.Scalar("insert into hr_profiles(staffcode, displayname, dept, status, birthday) values(@c, @n, '人事部', '在职', '1990-05-01') returning staffid",
            ("c", "P" + U()), ("n", name));
        // Draws looks for each character as a four-digit hex code, for example 'A' as "<0041>";
        // the name is also the failure message.
        Assert.True(Draws(await Pdf(t + "staffid=" + staffid), name), name);
    }

    [Fact]
    public async Task TrainingCalendarMonthComesAsPdf()
    {
        string course = CjkName();
        Db.Execute("insert into hr_courses_detail(coursename, place, datetime) values(@c, '会议室', '2001-04-12 09:00')", ("c", course));
        // The course falls in April 2001, so the April page must draw every character of it.
        string pdf = await Pdf("t=learning_calendar&dt=2001-04-01");
        Assert.True(Draws(pdf, course), course);
        // The May page must not draw all of its characters.
        Assert.False(Draws(await Pdf("t=learning_calendar&dt=2001-05-01"), course));
    }
}
