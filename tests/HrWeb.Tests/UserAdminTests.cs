/*
 * End-to-end tests that drive the HR web app's user administration, directory import and /Book
 * pages over HTTP and check the results in the database. Tests seed rows directly through Db, sign
 * in through Browser (mostly as an administrator), fetch a page and post form fields or postback
 * targets back against it. They then assert on the returned HTML, redirect or status and on what
 * Db reads back. Users, departments and roles get random suffixes from U so tests can share one
 * database, while the directory tests delete their fixed usernames first. Local builders produce
 * the BMP, .xlsx and role-mover JSON the pages accept, and JpegSize reads image sizes back from
 * saved files.
 */
using System.IO.Compression;
using System.Net;
using System.Security;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace HrWeb.Tests;

/// <summary>User administration (/Dotnet/Admin), the directory imports and the /Book pages.</summary>
public class UserAdminTests
{
    /// <summary>
    /// Path prefix of the admin pages; every admin URL below is built by appending a page name to
    /// it.
    /// </summary>
    private const string Admin = "/Dotnet/Admin/";
    /// <summary>
    /// Stored password value that NewUser gives every seeded user; those users then log in with
    /// "123456", and the import and update tests compare against it to see whether a password was
    /// reset or kept.
    /// </summary>
    private const string Hash123456 = "CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C";
    /// <summary>
    /// Directory path the LDAP tests expect to reach; the failing case in TestsAnLdapPath differs
    /// from it only in the port.
    /// </summary>
    private const string Ldap = "LDAP://127.0.0.1:389/DC=hr,DC=local";
    private static readonly string Src = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../src"));

    /// <summary>
    /// Appends the first 8 hex characters of a fresh GUID, e.g. "lst" becomes "lst" plus 8 hex
    /// digits, so names from parallel or repeated runs don't collide in the shared database.
    /// </summary>
    private static string U(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// Inserts a user straight into the table and returns the generated uid; dept defaults to "",
    /// which later tests rely on as "no department".
    /// </summary>
    private static int NewUser(string username, string dept = "", string displayname = "测试")
        => (int)Db.Scalar("insert into users_users(username,password,displayname,department) values(@u,@p,@d,@dep) returning uid",
            ("u", username), ("p", Hash123456), ("d", displayname), ("dep", dept));

    /// <summary>
    /// Returns the user's role names sorted and joined with ';', e.g. "hr job;kq;salary"; coalesce
    /// turns the no-rows NULL into "" so tests can compare against an empty string.
    /// </summary>
    private static string Roles(int uid)
        => (string)Db.Scalar("select coalesce(string_agg(rolename, ';' order by rolename), '') from users_usersinroles where uid=@uid", ("uid", uid));

    /// <summary>
    /// Turns the field pairs into the posted form; a repeated field name throws in ToDictionary.
    /// </summary>
    private static Task<Page> Send(Browser b, Page page, params (string, string)[] fields) => b.Post(page, fields.ToDictionary(f => f.Item1, f => f.Item2));

    /// <summary>
    /// GETs the page first so the POST is made against that freshly loaded page, then posts the
    /// given fields to it.
    /// </summary>
    private static async Task<Page> Click(Browser b, string url, params (string, string)[] fields) => await Send(b, await b.Get(url), fields);

    private static async Task AddDept(Browser b, string name)
    {
        // Adding a department answers with a redirect, so a Found status is taken as success.
        var page = await Click(b, Admin + "Users_Dept.aspx", ("txt_catname", name), ("txt_orderid", "0"), ("btn_add", "添加"));
        Assert.Equal(HttpStatusCode.Found, page.Status);
    }

    // Files saved by the pages are served as they are, to anyone.
    private static readonly HttpClient Files = new HttpClient { BaseAddress = new Uri(Browser.Root) };

    /// <summary>
    /// Same as Send but adds one file part, keyed by the form field name, holding the file name and
    /// bytes.
    /// </summary>
    private static Task<Page> Upload(Browser b, Page page, string field, string fileName, byte[] data, params (string, string)[] fields)
        => b.Post(page, fields.ToDictionary(f => f.Item1, f => f.Item2), new Dictionary<string, (string, byte[])> { [field] = (fileName, data) });

    [Fact]
    public async Task NonAdministratorsAreSentToTheDenyPage()
    {
        string name = U("plain");
        NewUser(name);
        var b = new Browser();
        await b.Login(name, "123456");
        var page = await b.Get(Admin + "Users_Lists.aspx");
        // A logged-in user without admin rights is redirected to the deny page, and that page
        // shows the no-permission text.
        Assert.True(page.RedirectsTo("/Dotnet/deny.aspx"), page.Location);
        Assert.Contains("没有权限", (await b.Get("/Dotnet/deny.aspx")).Html);
        // An anonymous browser with no login is sent to the same deny page.
        Assert.True((await new Browser().Get(Admin + "Users_EditUser.aspx")).RedirectsTo("/Dotnet/deny.aspx"));
    }

    [Fact]
    public async Task UserListSearchesFiltersByDepartmentAndPages()
    {
        var b = await Browser.Admin();
        string prefix = U("lst"), dept = U("部门");
        await AddDept(b, dept);
        // 22 users share the prefix; only the first gets the new department, so the department
        // filter must return exactly one.
        for (int i = 0; i < 22; i++) NewUser(prefix + "_" + i.ToString("00"), i == 0 ? dept : "");
        var found = await Click(b, Admin + "Users_Lists.aspx", ("txt_username", prefix), ("btnsearch", "查询"));
        // With 22 matches the first page shows 20, which implies a page size of 20 and leaves 2
        // for page 2.
        Assert.Equal(20, Regex.Matches(found.Html, prefix + "_").Count);
        // Finds the pager link whose text is 2; in the HTML the quotes around the postback target
        // are encoded as &#39;, and group 1 captures the target control name.
        var pager = Regex.Match(found.Html, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)\">2<");
        // Posting that target as __EVENTTARGET simulates clicking the page-2 link.
        var page2 = await Send(b, found, ("__EVENTTARGET", pager.Groups[1].Value));
        Assert.Equal(2, Regex.Matches(page2.Html, prefix + "_").Count);
        // Posted against the first results page, so the prefix search box keeps its value and the
        // department narrows it to prefix_00.
        var inDept = await Send(b, found, ("ddl_dept", dept), ("btnsearch", "查询"));
        Assert.Single(Regex.Matches(inDept.Html, prefix + "_"));
        Assert.Contains(prefix + "_00", inDept.Html);
    }

    [Fact]
    public async Task DeletesTheCheckedUsersAndTheirRoles()
    {
        int a = NewUser(U("del")), c = NewUser(U("del")), keep = NewUser(U("del"));
        Db.Execute("insert into users_usersinroles(uid,rolename) values(@a,'kq'),(@c,'kq'),(@k,'kq')", ("a", a), ("c", c), ("k", keep));
        // The id list contains a non-numeric "x" between the two real ids; the test expects it to
        // be ignored while both numeric ids are still deleted.
        var page = await Click(await Browser.Admin(), Admin + "Users_Lists.aspx", ("hf_ids", $"{a},x,{c}"), ("__EVENTTARGET", "btn_del"));
        Assert.Contains("操作成功", page.Html);
        // Of the three users only keep must remain, and only its role rows survive.
        Assert.Equal(1L, Db.Scalar("select count(*) from users_users where uid in (@a,@c,@k)", ("a", a), ("c", c), ("k", keep)));
        Assert.Equal("", Roles(a) + Roles(c));
        Assert.Equal("kq", Roles(keep));
    }

    [Fact]
    public async Task AddsAUserOnceWithHashedPasswordAndPinyin()
    {
        var b = await Browser.Admin();
        string name = U("add");
        (string, string)[] form = { ("username", name), ("password", "abc123"), ("displayname", "王芳"), ("email", "wf@example.com"), ("sex", "女"), ("add", "添加") };
        Assert.Contains("添加成功", (await Click(b, Admin + "Users_EditUser.aspx", form)).Html);
        // The stored pinyin is the initials of the display name, 王芳 giving WF, stored alongside
        // the chosen sex.
        Assert.Equal("WF|女", Db.Scalar("select pinyin||'|'||sex from users_users where username=@u", ("u", name)));
        var again = new Browser();
        await again.Login(name, "abc123");
        Assert.Contains(name, (await again.Open("/profile/profile/default.aspx")).Html);
        // Re-posting the identical form must be refused as a duplicate username, leaving exactly
        // one row.
        Assert.Contains("用户名存在", (await Click(b, Admin + "Users_EditUser.aspx", form)).Html);
        Assert.Equal(1L, Db.Scalar("select count(*) from users_users where username=@u", ("u", name)));
    }

    [Fact]
    public async Task ShowsAndUpdatesAUserKeepingThePassword()
    {
        string name = U("upd");
        int uid = NewUser(name, "总公司", "旧名");
        // The avatar path holds an apostrophe (doubled in the SQL literal) to check how the page
        // escapes it into script.
        Db.Execute("update users_users set avtor='/uploads/o''neil.jpg' where uid=@u", ("u", uid));
        var b = await Browser.Admin();
        var page = await b.Get(Admin + "Users_EditUser.aspx?id=" + uid);
        Assert.Contains("value=\"旧名\"", page.Html);
        Assert.Contains("ResetImg('/uploads/o\\u0027neil.jpg','/uploads/o\\u0027neil.jpg')", page.Html);
        // The edit form for an existing user has no password field, so an update can't touch the
        // password.
        Assert.DoesNotContain("name=\"password\"", page.Html);
        var done = await Send(b, page, ("displayname", "李娜"), ("title", "会计"), ("update", "更新"));
        Assert.Contains("更新成功", done.Html);
        // Display name, title and recomputed pinyin (李娜 giving LN) change, while the password
        // still equals the seeded value.
        Assert.Equal("李娜|会计|LN|" + Hash123456, Db.Scalar("select displayname||'|'||title||'|'||pinyin||'|'||password from users_users where uid=@uid", ("uid", uid)));
    }

    [Fact]
    public async Task DeletesOneUser()
    {
        int uid = NewUser(U("one"));
        Db.Execute("insert into users_usersinroles(uid,rolename) values(@u,'kq')", ("u", uid));
        // Deleting from the edit page redirects back to the empty edit form and removes the user
        // together with its role rows.
        var page = await Click(await Browser.Admin(), Admin + "Users_EditUser.aspx?id=" + uid, ("del", "删除"));
        Assert.True(page.RedirectsTo("Users_EditUser.aspx"), page.Location);
        Assert.Equal(0L, Db.Scalar("select count(*) from users_users where uid=@u", ("u", uid)));
        Assert.Equal("", Roles(uid));
    }

    /// <summary>
    /// Builds an uncompressed 24-bit BMP of the given size to upload as an avatar.
    /// </summary>
    private static byte[] Bmp(int w, int h)
    {
        // Each pixel row is padded to a multiple of 4 bytes; for w = 1200, 3600 + 3 = 3603 masked
        // with ~3 gives 3600, so size = 54 + 3600 × 300 = 1,080,054 for the 1200×300 image used
        // below.
        int row = (w * 3 + 3) & ~3, size = 54 + row * h;
        var b = new byte[size];
        // "BM" signature, one colour plane at offset 26 and 24 bits per pixel at offset 28.
        b[0] = (byte)'B'; b[1] = (byte)'M'; b[26] = 1; b[28] = 24;
        // Little-endian fields: file size at 2, pixel-data offset 54 at 10, 40-byte info header
        // size at 14, width at 18, height at 22.
        foreach (var (at, val) in new[] { (2, size), (10, 54), (14, 40), (18, w), (22, h) }) BitConverter.GetBytes(val).CopyTo(b, at);
        // Fills the pixels with a repeating non-uniform byte pattern rather than leaving them all
        // zero.
        for (int i = 54; i < size; i++) b[i] = (byte)(i % 251);
        return b;
    }

    /// <summary>
    /// Reads a JPEG's (width, height) from its first baseline (C0) or progressive (C2) frame
    /// header, or returns (0, 0) if none is found before the end.
    /// </summary>
    private static (int, int) JpegSize(byte[] j)
    {
        // Starts after the 2-byte start marker and jumps segment by segment: each length is the
        // big-endian pair at i+2 and i+3 and excludes the 2 marker bytes, so the step is 2 +
        // length; in a frame header the height sits at i+5 and the width at i+7.
        for (int i = 2; i < j.Length - 8; i += 2 + (j[i + 2] << 8 | j[i + 3]))
            if (j[i + 1] == 0xC0 || j[i + 1] == 0xC2) return (j[i + 7] << 8 | j[i + 8], j[i + 5] << 8 | j[i + 6]);
        return (0, 0);
    }

    [Fact]
    public async Task UploadsShrinksAndCropsAnAvatar()
    {
        var b = new Browser();
        // Uploads with a fresh, not logged-in browser; success redirects to the crop page.
        var up = await Upload(b, await b.Get(Admin + "upload.aspx"), "f", "me.bmp", Bmp(1200, 300), ("Button1", "上传"));
        Assert.True(up.RedirectsTo("upload2.aspx"), up.Location);
        var crop = await b.Get(Admin + "upload2.aspx");
        string orig = Regex.Match(crop.Html, "id=\"photo\" src=\"([^\"]+)\"").Groups[1].Value;
        // The 1200×300 upload is stored as a JPEG scaled to 1000 wide, keeping the 4:1 ratio, so
        // 300 × 1000 / 1200 = 250 high.
        Assert.Equal((1000, 250), JpegSize(await Files.GetByteArrayAsync(orig)));
        // The selection runs from (10,20) to (110,70), i.e. 100 wide and 50 high in the displayed
        // image.
        var done = await Send(b, crop, ("x1", "10"), ("y1", "20"), ("x2", "110"), ("y2", "70"), ("Button1", "保存"));
        var small = Regex.Match(done.Html, "window.opener.ResetImg\\('([^']+)','" + Regex.Escape(orig) + "'\\)");
        Assert.True(small.Success, done.Html);
        // The cropped avatar is returned through window.opener.ResetImg next to the original's
        // path and is expected to be 200×250.
        Assert.Equal((200, 250), JpegSize(await Files.GetByteArrayAsync(small.Groups[1].Value)));
    }

    /// <summary>
    /// Serializes each role as a [text, value] pair, e.g. ["hr job","salary"] becomes [["hr
    /// job","hr job"],["salary","salary"]], the value the role mover field posts.
    /// </summary>
    private static string Mover(params string[] roles) => JsonSerializer.Serialize(roles.Select(r => new[] { r, r }));

    [Fact]
    public async Task SetsTheRolesOfOneUser()
    {
        int uid = NewUser(U("role"), "", "赵敏");
        Db.Execute("insert into users_usersinroles(uid,rolename) values(@u,'kq')", ("u", uid));
        var b = await Browser.Admin();
        var page = await b.Get(Admin + "Users_SetRight.aspx?id=" + uid);
        Assert.Contains("赵敏", page.Html);
        Assert.Contains("AddListItem( document.getElementById('ctlRoles_rightlstbox') ,'kq', 'kq')", page.Html);
        Assert.Matches("id=\"ctlRoles_leftlstbox\"[^>]*>.*hr job", page.Html);
        // An empty role name is posted too; the expected result holds only the two real roles, so
        // blank entries must be dropped, and the existing kq is replaced rather than kept.
        var done = await Send(b, page, ("ctlRoles", Mover("hr job", "salary", "")), ("Button1", "保存"));
        Assert.Contains("操作成功", done.Html);
        Assert.Equal("hr job;salary", Roles(uid));
    }

    [Theory]
    [InlineData("Button1", "hr job;kq;salary")]
    [InlineData("reset", "hr job;salary")]
    public async Task AddsOrResetsTheRolesOfManyUsers(string button, string roles)
    {
        int a = NewUser(U("many")), c = NewUser(U("many"));
        Db.Execute("insert into users_usersinroles(uid,rolename) values(@a,'kq'),(@c,'kq')", ("a", a), ("c", c));
        var b = await Browser.Admin();
        var page = await b.Get(Admin + $"Users_SetRight.aspx?uids={a},{c}");
        var done = await Send(b, page, ("ctlRoles", Mover("hr job", "salary")), (button, "x"));
        Assert.Contains("操作成功,您可以点击具体用户的角色来查看效果", done.Html);
        Assert.Equal(roles, Roles(a));
        Assert.Equal(roles, Roles(c));
    }

    [Fact]
    public async Task MovesManyUsersToADepartment()
    {
        var b = await Browser.Admin();
        string dept = U("部门");
        await AddDept(b, dept);
        int a = NewUser(U("mv")), c = NewUser(U("mv")), other = NewUser(U("mv"));
        // The uid list has a space after the comma, which the page must tolerate.
        var done = await Click(b, Admin + $"User_MoveDept.aspx?uids={a}, {c}", ("ddl_dept", dept), ("Button1", "转移"));
        Assert.Contains("操作成功", done.Html);
        Assert.Equal(2L, Db.Scalar("select count(*) from users_users where department=@d", ("d", dept)));
        // A user not in the list keeps the empty department it was seeded with.
        Assert.Equal("", Db.Scalar("select department from users_users where uid=@u", ("u", other)));
    }

    [Fact]
    public async Task AddsListsAndDeletesRoles()
    {
        var b = await Browser.Admin();
        string role = U("角色");
        Assert.Equal(HttpStatusCode.Found, (await Click(b, Admin + "Users_Role.aspx", ("txt_catname", role), ("btn_add", "添加"))).Status);
        var list = await b.Get(Admin + "Users_Role.aspx");
        Assert.Contains(role, list.Html);
        int id = (int)Db.Scalar("select id from users_roles where rolename=@r", ("r", role));
        // Deleting posts the checked ids in hf_ids and fires the lb_delete postback.
        await Send(b, list, ("hf_ids", id.ToString()), ("__EVENTTARGET", "lb_delete"));
        Assert.Equal(0L, Db.Scalar("select count(*) from users_roles where rolename=@r", ("r", role)));
    }

    [Fact]
    public async Task AddsDeletesAndOrdersDepartments()
    {
        var b = await Browser.Admin();
        string d1 = U("部门"), d2 = U("部门"), gone = U("部门");
        foreach (var d in new[] { d1, d2, gone }) await AddDept(b, d);
        var page = await b.Get(Admin + "Users_Dept.aspx");
        Assert.Contains(d1, page.Html);
        var fields = new Dictionary<string, string> { ["__EVENTTARGET"] = "lb_update_order" };
        // Each match is one table row: the tempered pattern stops at the first </tr>, and
        // Singleline lets it span lines.
        foreach (Match row in Regex.Matches(page.Html, "<tr>(?:(?!</tr>).)*</tr>", RegexOptions.Singleline))
        {
            // The order box carries a container-prefixed name that differs per row, so it is read
            // from the row holding the department.
            string box = Regex.Match(row.Value, "name=\"([^\"]*txt_orderid)\"").Groups[1].Value;
            if (row.Value.Contains(d1)) fields[box] = "7";
            if (row.Value.Contains(d2)) fields[box] = "abc";
        }
        // d1 gets a valid order 7 and d2 the non-numeric "abc"; the update still redirects and
        // stores 0 for d2.
        Assert.Equal(HttpStatusCode.Found, (await b.Post(page, fields)).Status);
        Assert.Equal(7, Db.Scalar("select orderid from users_dept where catname=@d", ("d", d1)));
        Assert.Equal(0, Db.Scalar("select orderid from users_dept where catname=@d", ("d", d2)));
        int id = (int)Db.Scalar("select id from users_dept where catname=@d", ("d", gone));
        // The id list adds a malformed "1x"; only gone must be deleted, and d1 must survive.
        await Send(b, await b.Get(Admin + "Users_Dept.aspx"), ("hf_ids", id + ",1x"), ("__EVENTTARGET", "lb_delete"));
        Assert.Equal(0L, Db.Scalar("select count(*) from users_dept where catname=@d", ("d", gone)));
        Assert.Equal(1L, Db.Scalar("select count(*) from users_dept where catname=@d", ("d", d1)));
    }

    [Fact]
    public async Task RebuildsDepartmentsFromTheUsers()
    {
        string used = U("部门"), unused = U("部门");
        NewUser(U("rb"), used);
        Db.Execute("insert into users_dept(catname) values(@d)", ("d", unused));
        // Rebuilding derives the department table from the departments users actually have.
        var done = await Click(await Browser.Admin(), Admin + "Users_Dept_Reset.aspx", ("Button2", "重建部门"));
        Assert.Contains("操作成功", done.Html);
        Assert.Equal(1L, Db.Scalar("select count(*) from users_dept where catname=@d", ("d", used)));
        // The department nobody uses is removed, and the empty department of other users doesn't
        // produce a blank row.
        Assert.Equal(0L, Db.Scalar("select count(*) from users_dept where catname in (@d,'')", ("d", unused)));
    }

    [Fact]
    public async Task ShowsTheUsersOfADepartmentOrARole()
    {
        var b = await Browser.Admin();
        string dept = U("部门"), role = U("角色"), a = U("qa"), c = U("qc");
        await AddDept(b, dept);
        Db.Execute("insert into users_roles(rolename) values(@r)", ("r", role));
        NewUser(a, dept);
        Db.Execute("insert into users_usersinroles(uid,rolename) values(@u,@r)", ("u", NewUser(c)), ("r", role));
        var byDept = await b.Get(Admin + "Users_Query.aspx?t=dept&name=" + Uri.EscapeDataString(dept));
        Assert.Contains(a, byDept.Html);
        Assert.DoesNotContain(c, byDept.Html);
        // The department view counts exactly one member, the user seeded into it.
        Assert.Contains("共 1 人", byDept.Html);
        var byRole = await b.Get(Admin + "Users_Query.aspx?t=role&name=" + Uri.EscapeDataString(role));
        Assert.Contains(c, byRole.Html);
        Assert.DoesNotContain(a, byRole.Html);
        // Posting another role (kq) through the lb_lists postback switches the list away from the
        // random role's member.
        var other = await Send(b, byRole, ("lb_lists", "kq"), ("__EVENTTARGET", "lb_lists"));
        Assert.DoesNotContain(c, other.Html);
    }

    [Fact]
    public async Task ExportsUsersToExcel()
    {
        string name = U("exp");
        NewUser(name, "总公司", "导出人");
        var b = await Browser.Admin();
        var done = await Click(b, Admin + "User_Export_Data.aspx?types=users", ("Button1", "导出到Excel"));
        // The export redirects to a temp file named users_ plus a 14-digit stamp.
        Assert.Matches("/Dotnet/temp/users_\\d{14}\\.xlsx$", done.Location);
        var xlsx = await Files.GetByteArrayAsync(done.Location);
        using var zip = new ZipArchive(new MemoryStream(xlsx));
        // An .xlsx is a zip; the header and cell texts are read from its shared string table.
        string strings = new StreamReader(zip.GetEntry("xl/sharedStrings.xml").Open()).ReadToEnd();
        foreach (var s in new[] { "用户名", "显示名", "密码", name, "导出人" }) Assert.Contains(s, strings);
    }

    /// <summary>
    /// Builds a minimal one-sheet .xlsx in memory whose rows become cells with inline strings.
    /// </summary>
    private static byte[] Xlsx(params string[][] rows)
    {
        // Namespace and content-type prefixes shared by the package parts written below.
        const string ox = "http://schemas.openxmlformats.org/", rel = ox + "officeDocument/2006/relationships", pkg = ox + "package/2006/relationships", ct = "application/vnd.openxmlformats-";
        var ms = new MemoryStream();
        using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
        {
            // Writes one part as text; disposing the writer closes the entry before the next one
            // is created.
            void Add(string name, string xml) { using var w = new StreamWriter(zip.CreateEntry(name).Open()); w.Write(xml); }
            Add("[Content_Types].xml", $"<Types xmlns=\"{ox}package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"{ct}package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                + $"<Override PartName=\"/xl/workbook.xml\" ContentType=\"{ct}officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"{ct}officedocument.spreadsheetml.worksheet+xml\"/></Types>");
            Add("_rels/.rels", $"<Relationships xmlns=\"{pkg}\"><Relationship Id=\"rId1\" Type=\"{rel}/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
            Add("xl/workbook.xml", $"<workbook xmlns=\"{ox}spreadsheetml/2006/main\" xmlns:r=\"{rel}\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
            Add("xl/_rels/workbook.xml.rels", $"<Relationships xmlns=\"{pkg}\"><Relationship Id=\"rId1\" Type=\"{rel}/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
            // Cell references use a single letter from A, so one row can hold at most 26 columns,
            // and SecurityElement.Escape keeps <, &, and quotes in values from breaking the XML.
            Add("xl/worksheets/sheet1.xml", $"<worksheet xmlns=\"{ox}spreadsheetml/2006/main\"><sheetData>"
                + string.Concat(rows.Select((r, i) => $"<row r=\"{i + 1}\">" + string.Concat(r.Select((c, j) => $"<c r=\"{(char)('A' + j)}{i + 1}\" t=\"inlineStr\"><is><t>{SecurityElement.Escape(c)}</t></is></c>")) + "</row>"))
                + "</sheetData></worksheet>");
        }
        // The archive was opened with leaveOpen and disposed first, so the stream now holds the
        // complete zip, including its central directory.
        return ms.ToArray();
    }

    [Fact]
    public async Task ImportsUsersFromExcel()
    {
        string withPwd = U("imp"), noPwd = U("imp"), old = U("imp");
        NewUser(old, "", "旧名");
        // Header row in the column order the import page reads: username, password, display name,
        // staff number and so on.
        string[] head = { "用户名", "密码", "显示名", "员工号", "电话", "传真", "邮件", "职务", "部门", "私人手机", "性别", "公司组织", "自我简介" };
        string[] Row(string user, string pwd, string display) => new[] { user, pwd, display, "E1", "123", "", "a@b.c", "职员", "总公司", "139", "男", "公司", "" };
        // One new user with a password, one without, one existing user and one row with no
        // username that must be skipped.
        var file = Xlsx(head, Row(withPwd, "pw1", "甲"), Row(noPwd, "", "乙"), Row(old, "", "新名"), Row("", "x", "无名"));
        var b = await Browser.Admin();
        var done = await Upload(b, await b.Get(Admin + "Users_Import_Data.aspx?types=users"), "FileUpload1", "users.xlsx", file, ("Button1", "导入"));
        Assert.Contains("操作成功，如果新用户未设置密码，系统将统一重置为123456", done.Html);
        string Pwd(string u) => (string)Db.Scalar("select password from users_users where username=@u", ("u", u));
        // Users imported without a password get the default 123456, as the success message states.
        Assert.Equal(Hash123456, Pwd(noPwd));
        Assert.Equal(Hash123456, Pwd(old));
        Assert.NotEqual(Hash123456, Pwd(withPwd));
        Assert.Equal("新名|总公司|男", Db.Scalar("select displayname||'|'||department||'|'||sex from users_users where username=@u", ("u", old)));
        // The row without a username creates no user.
        Assert.Equal(0L, Db.Scalar("select count(*) from users_users where displayname='无名'"));
    }

    /// <summary>
    /// Usernames of the accounts in the test directory; those tests delete them first so every run
    /// starts from the same state.
    /// </summary>
    private static readonly string[] Directory = { "zhangwei", "lina", "wangfang", "liqiang", "zhaomin" };

    [Fact]
    public async Task ImportsAndRefreshesUsersFromTheDirectory()
    {
        // Clears the directory users, then seeds zhangwei with stale values to check that an
        // existing user is refreshed rather than duplicated.
        Db.Execute("delete from users_users where username = any(@n)", ("n", Directory));
        NewUser("zhangwei", "旧部门", "旧名");
        var done = await Click(await Browser.Admin(), Admin + "Imports_AD_Users.aspx", ("btn_import", "导入"));
        Assert.Contains("操作成功", done.Html);
        // Every listed attribute of zhangwei is overwritten from the directory.
        Assert.Equal("张伟|技术部|工程师|北京|301|010-1901|总公司", Db.Scalar("select displayname||'|'||department||'|'||title||'|'||city||'|'||office||'|'||fax||'|'||company from users_users where username='zhangwei'"));
        // All five directory accounts exist afterwards, the four new ones plus the refreshed one.
        Assert.Equal(5L, Db.Scalar("select count(*) from users_users where username = any(@n)", ("n", Directory)));
        Assert.Equal("13800001002", Db.Scalar("select mobile from users_users where username='lina'"));
    }

    [Theory]
    [InlineData(Ldap, "zhangwei", "恭喜你测试成功，请单击导入数据")]
    [InlineData(Ldap, "nobody", "很遗憾，操作失败")]
    [InlineData("LDAP://127.0.0.1:1389/DC=hr,DC=local", "zhangwei", "很遗憾，操作失败")]
    public async Task TestsAnLdapPath(string path, string user, string message)
    {
        // The test button tries to find the given user under the path; an unknown user or an
        // unreachable port both give the failure message.
        var done = await Click(await Browser.Admin(), Admin + "Imports_AD_Users2.aspx", ("txt_ad", path), ("txt_username", user), ("btn_test", "测试"));
        Assert.Contains(message, done.Html);
    }

    [Fact]
    public async Task ImportsNewUsersFromAnLdapPathSkippingIncompleteOnes()
    {
        Db.Execute("delete from users_users where username = any(@n)", ("n", Directory));
        NewUser("lina", "", "本地李娜");
        var done = await Click(await Browser.Admin(), Admin + "Imports_AD_Users2.aspx", ("txt_ad", Ldap), ("btn_imports", "导入数据"));
        // In the alert the skipped entries follow a literal backslash-n; the regex matches that
        // escaped pair and requires wangfang's distinguished name in the list.
        Assert.Matches("alert\\('操作完成，以下用户未导入：\\\\n[^\\\\']*cn=wangfang,ou=users,dc=hr,dc=local'", done.Html);
        Assert.Equal("zhangwei|张伟|技术部|13800001001", Db.Scalar("select username||'|'||displayname||'|'||department||'|'||mobile from users_users where username='zhangwei'"));
        // This page only adds new users, so the existing local lina keeps its local display name.
        Assert.Equal("本地李娜", Db.Scalar("select displayname from users_users where username='lina'"));
        // Four of the five end up present: the three new complete ones plus the untouched local
        // lina, while wangfang is skipped.
        Assert.Equal(4L, Db.Scalar("select count(*) from users_users where username = any(@n)", ("n", Directory)));
        Assert.Equal(0L, Db.Scalar("select count(*) from users_users where username='wangfang'"));
    }

    [Fact]
    public async Task ImportsDirectoryDepartmentsOnceIgnoringLetterCase()
    {
        // Compares lower-cased names so earlier rows differing only in letter case are also
        // removed before the import.
        Db.Execute("delete from users_dept where lower(catname) in ('技术部','财务部','it')");
        var done = await Click(await Browser.Admin(), Admin + "Users_Imports_AD_Dept.aspx", ("btn_import", "导入"));
        Assert.Contains("操作成功", done.Html);
        // Exactly one top-level row per department, so names differing only in case were not
        // inserted twice.
        Assert.Equal(3L, Db.Scalar("select count(*) from users_dept where lower(catname) in ('技术部','财务部','it') and parentid=0"));
    }

    [Theory]
    [InlineData("Users_Xfpinyin.aspx")]
    [InlineData("xfpinyin.aspx")]
    public async Task RecomputesPinyinInitials(string page)
    {
        // Both pages must give the same result for a pure Chinese name and a mixed one.
        int a = NewUser(U("py"), "", "张伟强"), c = NewUser(U("py"), "", "Tom李");
        var done = await Click(await Browser.Admin(), Admin + page, ("btn_fix_pin", "修复拼音"));
        Assert.Contains("操作成功", done.Html);
        Assert.Equal("ZWQ", Db.Scalar("select pinyin from users_users where uid=@u", ("u", a)));
        // Latin letters are kept as they are and each Chinese character becomes its initial, Tom李
        // giving TomL.
        Assert.Equal("TomL", Db.Scalar("select pinyin from users_users where uid=@u", ("u", c)));
    }

    [Fact]
    public async Task LogsInAtBookEditsOwnAccountAndLogsOut()
    {
        string name = U("me");
        NewUser(name, "总公司", "自己");
        var b = new Browser();
        // Without a session the profile page redirects to the /Book login.
        Assert.True((await b.Get("/Book/my_profile.aspx")).RedirectsTo("login.aspx"));
        // Logs in through the /Book form as an ordinary user, not through Browser.Login.
        await Click(b, "/Book/login.aspx", ("rbl_type", "user"), ("txt_username", name), ("txt_pwd", "123456"), ("Button1", "登录"));
        var page = await b.Get("/Book/my_profile.aspx");
        Assert.Contains("value=\"自己\"", page.Html);
        // Saves a new display name together with a new password.
        var done = await Send(b, page, ("txt_displayname", "新的我"), ("password", "654321"), ("submit", "保存"));
        Assert.Contains("更新成功", done.Html);
        // Pinyin follows the new display name, 新的我 giving XDW.
        Assert.Equal("新的我|XDW", Db.Scalar("select displayname||'|'||pinyin from users_users where username=@u", ("u", name)));
        Assert.True((await b.Get("/Book/logout.aspx")).RedirectsTo("login.aspx"));
        // After logout the profile page is protected again, and the new password works for a fresh
        // login.
        Assert.True((await b.Get("/Book/my_profile.aspx")).RedirectsTo("login.aspx"));
        var again = new Browser();
        await again.Login(name, "654321");
        Assert.Contains(name, (await again.Open("/profile/profile/default.aspx")).Html);
    }

    [Fact]
    public async Task ListsStaffAsDataTablesJson()
    {
        string code = U("S");
        Db.Execute("insert into hr_profiles(staffcode,enname,displayname,sex,dept,status) values(@c,'Ann','安妮','女','人事部','在职')", ("c", code));
        using var json = JsonDocument.Parse((await new Browser().Get("/Book/Book/User_Json_Test.aspx")).Html);
        // Each row in data is an array; index 1 holds the staff code, used to pick the seeded row.
        var row = json.RootElement.GetProperty("data").EnumerateArray().Single(r => r[1].GetString() == code);
        // Indexes 2 to 5 hold English name, display name, sex and department, and index 11 holds
        // the status.
        Assert.Equal(new[] { "Ann", "安妮", "女", "人事部" }, row.EnumerateArray().Skip(2).Take(4).Select(v => v.GetString()));
        Assert.Equal("在职", row[11].GetString());
    }

    [Fact]
    public async Task GivesTheDepartmentTreeAsJson()
    {
        string name = U("科");
        // Adds a department under parent 2 whose path puts it below nodes 1 and 2.
        int id = (int)Db.Scalar("insert into hr_dept(pid,deptname,fulldeptname,path) values(2,@n,@n,'1.2.') returning id", ("n", name));
        using var json = JsonDocument.Parse((await new Browser().Get("/Book/Book/json_dept.aspx")).Html);
        // Nodes carry their id in tags; the new department is looked for under node 1 and then
        // node 2.
        var root = json.RootElement.EnumerateArray().Single(n => n.GetProperty("tags").GetString() == "1");
        var hr = root.GetProperty("nodes").EnumerateArray().Single(n => n.GetProperty("tags").GetString() == "2");
        var mine = hr.GetProperty("nodes").EnumerateArray().Single(n => n.GetProperty("text").GetString() == name);
        // Each node links to its department as #catid= followed by its id.
        Assert.Equal("#catid=" + id, mine.GetProperty("href").GetString());
    }
}
