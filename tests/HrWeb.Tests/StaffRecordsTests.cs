/*
 * Tests the staff-record pages by writing employees, users and departments straight into the
 * database, then driving pages through Browser. They check the HTML, single columns read with Col,
 * and files under Web. Staff builds an insert that fills default department, status and kind for
 * any column the caller does not name. User makes a logged-in user with an optional role and
 * managed department. Upload adds a file to a Submit-style post. JsArgs pulls string literals out
 * of reply scripts. Bmp and JpegSize make and measure images for the resize checks. Random U
 * suffixes keep rows from separate tests apart.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace HrWeb.Tests;

/// <summary>Staff records: the staff lists, the profile form and pages, documents, photos, uploads and the staff actions.</summary>
public class StaffRecordsTests
{
    /// <summary>
    /// Path prefix joined with each profile page name.
    /// </summary>
    private const string P = "/profile/profile/";
    /// <summary>
    /// Stored password value written into new user rows and into the employees' pwd column.
    /// </summary>
    private const string Pwd = "CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C";
    /// <summary>
    /// Site folder with a trailing slash; uploaded and exported files are looked for, read and
    /// deleted under it.
    /// </summary>
    private static readonly string Web = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../src/profile/"));

    /// <summary>
    /// First eight hex digits of a new GUID, used to make codes, names and tags unique.
    /// </summary>
    private static string U() => Guid.NewGuid().ToString("N")[..8];

    /// <summary>A user with role (or none) who manages department dept (or none), logged in.</summary>
    private static async Task<Browser> User(string role, int dept = 0)
    {
        string name = "u" + U();
        // The insert returns the new uid; the user has no display name.
        int uid = Convert.ToInt32(Db.Scalar("insert into users_users(username,password) values(@n,@p) returning uid", ("n", name), ("p", Pwd)));
        // A null role gives a user with no role row at all.
        if (role != null) Db.Execute("insert into users_usersinroles(uid,rolename) values(@u,@r)", ("u", uid), ("r", role));
        // The hr_deptadmin row makes the user an administrator of that department.
        if (dept != 0) Db.Execute("insert into hr_deptadmin(uid,deptid) values(@u,@d)", ("u", uid), ("d", dept));
        var b = new Browser();
        await b.Login(name, "123456");
        return b;
    }

    /// <summary>An employee (code is also the name) in 人事部, 在职, 正式 unless more ("col,col=value,value" SQL) says otherwise.</summary>
    private static int Staff(string code, string more = "", params (string, object)[] parms)
    {
        // Only the parts before and after the first '=' are used, so the value list itself must
        // hold no '='.
        var cv = more.Split('=');
        // With more "deptid=@d", c becomes "staffcode,displayname,deptid" and v "@c,@c,@d"; the
        // code fills both staffcode and displayname.
        string c = "staffcode,displayname" + (more == "" ? "" : "," + cv[0]), v = "@c,@c" + (more == "" ? "" : "," + cv[1]);
        // A default is added only for a column not already named, so "deptid=@d" still gets dept
        // 人事部, status 在职 and prop 正式; the dept text does not follow a changed deptid.
        foreach (var (col, val) in new[] { ("deptid", "2"), ("dept", "'人事部'"), ("status", "'在职'"), ("prop", "'正式'") })
            if (!c.Split(',').Contains(col)) { c += "," + col; v += "," + val; }
        // The code is parameter @c, and any caller parameters named in more are appended after it.
        return Convert.ToInt32(Db.Scalar($"insert into hr_profiles({c}) values({v}) returning staffid", new[] { ("c", (object)code) }.Concat(parms).ToArray()));
    }

    /// <summary>
    /// Adds a child of department 1 named 部 plus the tag, with full name "/部tag" and path ".1.",
    /// and returns its id.
    /// </summary>
    private static int Dept(string tag) =>
        Convert.ToInt32(Db.Scalar("insert into hr_dept(pid,deptname,fulldeptname,path) values(1,@n,'/'||@n,'.1.') returning id", ("n", "部" + tag)));

    /// <summary>
    /// Casting to text lets one reader serve any column type; a timestamp reads as "1990-03-07
    /// 00:00:00", and SQL null or a missing row gives null.
    /// </summary>
    private static string Col(int staffid, string col) => Db.Scalar($"select {col}::text from hr_profiles where staffid=@i", ("i", staffid)) as string;

    /// <summary>
    /// Same as Submit, but with an optional file keyed by the file input's rendered name; a null
    /// file sends no file dictionary.
    /// </summary>
    private static Task<Page> Upload(Browser b, Page page, string button, (string id, string name, byte[] bytes)? file, params (string id, string value)[] fields)
    {
        var form = new Dictionary<string, string> { [Browser.Name(page.Html, button)] = "x" };
        foreach (var (id, value) in fields) form[Browser.Name(page.Html, id)] = value;
        var files = file == null ? null : new Dictionary<string, (string, byte[])> { [Browser.Name(page.Html, file.Value.id)] = (file.Value.name, file.Value.bytes) };
        return b.Post(page, form, files);
    }

    /// <summary>The script's string literals that follow "at" (a call's "f(" or ".value="), comma-separated, unescaped.</summary>
    private static string[] JsArgs(string html, string at) =>
        Regex.Match(html, Regex.Escape(at) + "'((?:[^'\\\\]|\\\\.)*)'(?:,\\s*'((?:[^'\\\\]|\\\\.)*)')*").Groups.Cast<Group>().Skip(1)
            .SelectMany(g => g.Captures).OrderBy(c => c.Index).Select(c => Regex.Unescape(c.Value)).ToArray();

    /// <summary>A black 24-bit BMP.</summary>
    private static byte[] Bmp(int w, int h)
    {
        // Each pixel row is padded to a multiple of four bytes: width 4 gives 12, width 1200 gives
        // 3600; the 54 bytes before the pixels are a 14-byte file header and a 40-byte info
        // header.
        int row = (w * 3 + 3) & ~3, size = 54 + row * h;
        var b = new byte[size];
        // Offset 26 holds one plane and offset 28 the 24 bits per pixel; the pixel bytes stay
        // zero, which is black.
        b[0] = (byte)'B'; b[1] = (byte)'M'; b[26] = 1; b[28] = 24;
        // File size at offset 2, pixel data start 54 at offset 10, info header size 40 at offset
        // 14.
        BitConverter.GetBytes(size).CopyTo(b, 2); BitConverter.GetBytes(54).CopyTo(b, 10); BitConverter.GetBytes(40).CopyTo(b, 14);
        // Width at 18 and a positive height at 22, so rows are stored bottom-up.
        BitConverter.GetBytes(w).CopyTo(b, 18); BitConverter.GetBytes(h).CopyTo(b, 22);
        return b;
    }

    /// <summary>Width and height of a JPEG, from its start-of-frame segment.</summary>
    private static (int, int) JpegSize(byte[] j)
    {
        // The file must open with the FF D8 start-of-image marker.
        Assert.Equal(0xD8, j[1]);
        // Each segment is a two-byte marker followed by a big-endian length that counts itself, so
        // the next marker sits 2 + length bytes on.
        for (int i = 2; i + 8 < j.Length; i += 2 + ((j[i + 2] << 8) | j[i + 3]))
            if (j[i + 1] == 0xC0 || j[i + 1] == 0xC2) return ((j[i + 7] << 8) | j[i + 8], (j[i + 5] << 8) | j[i + 6]);
        // No frame segment was found.
        return (0, 0);
    }

    [Fact]
    public async Task AddEditAndDeleteAProfile()
    {
        string code = "S" + U();
        var b = await Browser.Admin();
        // The phone number holds a quote, and an empty join date must be stored as null rather
        // than rejected.
        var done = await b.Submit(await b.Get(P + "staff_staff_addeditprofile.aspx"), "add", ("displayname", "王五"), ("staffcode", code), ("ddl_deptid", "2"), ("rbl_sex", "男"), ("dt_birthday", "1990-05-06"), ("dt_joinin", ""), ("tel", "021'88"));
        int id = Convert.ToInt32(Db.Scalar("select staffid from hr_profiles where staffcode=@c", ("c", code)));
        // After adding, the reply points to the edit page of the new staffid.
        Assert.Contains("staff_staff_addeditprofile.aspx?staffid=" + id, done.Html);
        // Department 2 must be written as the name 人事部 in the dept column.
        Assert.Equal("人事部", Col(id, "dept"));
        Assert.Equal("021'88", Col(id, "tel"));
        Assert.Null(Col(id, "joinin"));

        var edit = await b.Get(P + "staff_staff_addeditprofile.aspx?staffid=" + id);
        // On edit the staff code box is rendered disabled.
        Assert.Matches("value=\"" + code + "\"[^>]*disabled", edit.Html);
        // The age is expected as the current year minus 1990.
        Assert.Contains((DateTime.Now.Year - 1990) + "岁", edit.Html);
        // An empty birthday on update must clear the stored value.
        await b.Submit(edit, "update", ("displayname", "王五改"), ("dt_birthday", ""));
        Assert.Equal("王五改", Col(id, "displayname"));
        Assert.Null(Col(id, "birthday"));

        var gone = await b.Submit(await b.Get(P + "staff_staff_addeditprofile.aspx?staffid=" + id), "del");
        Assert.Contains("staff_list.aspx", gone.Html);
        Assert.Equal(0L, Db.Scalar("select count(*) from hr_profiles where staffid=@i", ("i", id)));
        // After deletion the edit page must report that the employee does not exist.
        Assert.Contains("该员工不存在", (await b.Get(P + "staff_staff_addeditprofile.aspx?staffid=" + id)).Html);
    }

    [Theory]
    [InlineData("code", "员工号已经存在")]
    [InlineData("login", "系统登录名已经存在")]
    [InlineData("login-edit", "登录名已经存在")]
    public async Task ProfileFormRefusesATakenStaffCodeOrLoginName(string what, string message)
    {
        string code = "S" + U(), login = "u" + U();
        // The other employee holds both the code and the login name, so each case collides with
        // it.
        int other = Staff(code, "username='" + login + "'");
        var b = await Browser.Admin();
        Page done;
        if (what == "login-edit")
        {
            int id = Staff("S" + U());
            done = await b.Submit(await b.Get(P + "staff_staff_addeditprofile.aspx?staffid=" + id), "update", ("username", login));
            // An edit to a taken login name must leave this employee's username null.
            Assert.Null(Col(id, "username"));
        }
        else
            done = await b.Submit(await b.Get(P + "staff_staff_addeditprofile.aspx"), "add", ("displayname", "x"), ("ddl_deptid", "2"),
                ("staffcode", what == "code" ? code : "S" + U()), ("username", login));
        Assert.Contains(message, done.Html);
        // Exactly one profile still has the login name, so no second row was added and no edit
        // went through.
        Assert.Equal(1L, Db.Scalar("select count(*) from hr_profiles where username=@u", ("u", login)));
    }

    [Fact]
    public async Task NavigationStripLinksThePreviousAndNextEmployeeOfTheUsersDepartments()
    {
        int dept = Dept(U());
        // Three employees created in this order in a fresh department; the middle one is opened.
        int a = Staff("N" + U(), "deptid=" + dept), m = Staff("N" + U(), "deptid=" + dept), z = Staff("N" + U(), "deptid=" + dept);
        var page = await (await User("hr profile", dept)).Get(P + "staff_scan.aspx?staffid=" + m);
        // The next and previous links must point to the other two employees and show their names.
        Assert.Matches($"href=\"/profile/profile/staff_scan.aspx\\?staffid={z}\"[^>]*>{Col(z, "displayname")}<", page.Html);
        Assert.Matches($"href=\"/profile/profile/staff_scan.aspx\\?staffid={a}\"[^>]*>{Col(a, "displayname")}<", page.Html);
        Assert.Contains("第 2 / 3 个", page.Html);
    }

    [Theory]
    [InlineData("0", false)]
    [InlineData("x1", false)]
    [InlineData("12", true)]
    public async Task TabScriptShowsNewOrEditTabs(string staffid, bool edit)
    {
        // Loaded anonymously; staffid 0 and the non-numeric "x1" must both give the new-profile
        // tabs.
        var page = await new Browser().Get("/profile/UserControls/staff_js.aspx?index=4&staffid=" + staffid);
        Assert.Equal(edit, page.Html.Contains("staff_image.aspx"));
        // Only the edit case links its tabs with the given staffid.
        Assert.Equal(edit, page.Html.Contains("?staffid=12\">"));
        // Edit mode marks tab 4 as current in its script, while new mode links to the add page.
        Assert.Contains(edit ? "i == 4" : "staff_staff_addeditprofile.aspx\">", page.Html);
    }

    [Theory]
    [InlineData("txt_displayname", "甲", "A")]
    [InlineData("ddl_sex", "女", "B")]
    [InlineData("txt_joinin1", "2022-01-01", "B")]
    [InlineData("txt_htend2", "2020-12-31", "A")]
    public async Task StaffListFiltersWithinADepartmentAndCounts(string field, string value, string expect)
    {
        string tag = U();
        int dept = Dept(tag);
        // 甲 is male, joined early, a trainee, and his contract ended years ago; 乙 is female,
        // joined later, and her contract runs on. Each case matches only one of them.
        int a = Staff("甲" + tag, "deptid,sex,joinin,htend,prop=@d,'男','2020-01-01','2020-06-01','实习'", ("d", dept));
        int c = Staff("乙" + tag, "deptid,sex,joinin,htend=@d,'女','2023-01-01','2029-01-01'", ("d", dept));
        var b = await Browser.Admin();
        var list = await b.Get(P + "staff_list.aspx");
        // The department key limits the list to the fresh department, so other tests' rows cannot
        // match.
        var form = new Dictionary<string, string> { [Browser.Name(list.Html, "txt_dept_key")] = dept.ToString(), [Browser.Name(list.Html, field)] = value };
        // Dropdown filters are posted without the search button, text filters with it.
        if (!field.StartsWith("ddl")) form[Browser.Name(list.Html, "search")] = "x";
        var found = await b.Post(list, form);
        Assert.Equal(expect == "A", found.Html.Contains("staffid=" + a + "\""));
        Assert.Equal(expect == "B", found.Html.Contains("staffid=" + c + "\""));
        // With only 甲 matching, the counts read total 1, trainee 1 and expired contract 1.
        if (field == "txt_displayname")
            Assert.Matches("员工总数 1 \\|\\s*正式 0 \\|\\s*试用 0 \\|\\s*实习 1 \\|[^|]*\\|\\s*合同到期 1", found.Html);
    }

    [Fact]
    public async Task StaffListForADepartmentAdminShowsOnlyTheirDepartments()
    {
        int dept = Dept(U());
        // The value list adds the department id and a title holding & and angle brackets.
        int mine = Staff("M" + U(), "deptid,title=" + dept + ",'R&D <经理>'"), other = Staff("O" + U());
        var page = await (await User("hr profile", dept)).Get(P + "staff_list.aspx");
        Assert.Contains("staffid=" + mine + "\"", page.Html);
        // The title must appear HTML-encoded in its cell.
        Assert.Contains("<td>R&amp;D &lt;经理&gt;</td>", page.Html);
        Assert.DoesNotContain("staffid=" + other + "\"", page.Html);
        // A department admin gets no department key box.
        Assert.DoesNotContain("txt_dept_key", page.Html);
        Assert.DoesNotContain("无权访问", page.Html);
    }

    [Fact]
    public async Task StaffSectionTurnsAwayUsersWithoutAnHrRole()
    {
        Assert.Contains("无权访问", (await (await User(null)).Get(P + "profile_staff_list.aspx")).Html);
        var admin = await (await Browser.Admin()).Get(P + "profile_staff_list.aspx");
        Assert.DoesNotContain("无权访问", admin.Html);
        // Admins see the department management link.
        Assert.Contains("staff_dept_list.aspx\">部门管理", admin.Html);
    }

    [Theory]
    [InlineData("staff_list.aspx", "export", "txt_displayname", "姓名", "txt_htend2")]
    [InlineData("profile_staff_list.aspx", "btn_export", "txt_displayname", "员工号", "txt_htend2")]
    [InlineData("staff_staff_advsearch.aspx", "btn_export", "displayname", "员工号", "txt_birthday2")]
    public async Task ListsExportToExcel(string page, string button, string filter, string header, string before)
    {
        // The first employee has early birthday and contract dates, so the "before" filter keeps
        // it; the second has neither date and must drop out even though its name holds the tag.
        string tag = "导" + U();
        Staff(tag, "birthday,htend='1980-01-01','2020-01-01'");
        Staff(tag + "后");
        var b = await Browser.Admin();
        // The advanced search page uses btn_search, the others search.
        var list = await b.Submit(await b.Get(P + page), page.Contains("adv") ? "btn_search" : "search", (filter, tag), (before, "2021-01-01"));
        // The export is posted with the same filters as the search.
        var done = await b.Submit(list, button, (filter, tag), (before, "2021-01-01"));
        Assert.Contains("/profile/temp/", done.Location);
        // A different filter must produce a different file name.
        Assert.NotEqual(done.Location, (await b.Submit(await b.Get(P + page), button, (filter, "无" + tag))).Location);
        // The file is found under Web/temp from the unescaped redirect location.
        var file = Path.Combine(Web, "temp", Path.GetFileName(Uri.UnescapeDataString(done.Location)));
        using var zip = System.IO.Compression.ZipFile.OpenRead(file);
        // The export is opened as a zip archive and the text of its .xml entries joined for
        // searching.
        string all = string.Concat(zip.Entries.Where(e => e.FullName.EndsWith(".xml")).Select(e => new StreamReader(e.Open()).ReadToEnd()));
        Assert.Contains(tag, all);
        Assert.DoesNotContain(tag + "后", all);
        Assert.Contains(header, all);
    }

    [Theory]
    [InlineData("txt_age1", "40", "A")]
    [InlineData("txt_workyear2", "3", "B")]
    [InlineData("ddl_status", "全职与兼职", "AB")]
    [InlineData("ddl_marry", "已婚", "B")]
    public async Task StaffQueryFilters(string field, string value, string expect)
    {
        string tag = U();
        // 老 is born long ago, has worked over twenty years and is 全职; 新 is twenty, joined today,
        // is 兼职 and 已婚.
        int a = Staff("老" + tag, "birthday,joinin,status='1970-01-01','2000-01-01','全职'");
        int c = Staff("新" + tag, "birthday,joinin,status,marry=current_date - interval '20 year',current_date,'兼职','已婚'");
        Staff("另" + tag, "marry='已婚'");
        // The LIKE pattern matches codes ending in the tag, giving all three the department text
        // the txt_dept filter looks for.
        Db.Execute("update hr_profiles set dept=@d where staffcode like '%'||@t", ("d", "部" + tag), ("t", tag));
        var b = await Browser.Admin();
        var list = await b.Get(P + "profile_staff_list.aspx");
        var form = new Dictionary<string, string> { [Browser.Name(list.Html, "txt_dept")] = tag, [Browser.Name(list.Html, field)] = value };
        if (!field.StartsWith("ddl")) form[Browser.Name(list.Html, "search")] = "x";
        var found = await b.Post(list, form);
        Assert.Equal(expect.Contains('A'), found.Html.Contains("staffid=" + a + "\""));
        Assert.Equal(expect.Contains('B'), found.Html.Contains("staffid=" + c + "\""));
    }

    [Fact]
    public async Task AdvancedSearchMatchesConfiguredFieldsAndBirthdayRange()
    {
        string tag = U();
        // Both codes contain 高 plus the tag; only the second is born after the birthday lower
        // bound.
        int a = Staff("高" + tag, "birthday='1980-02-02'"), c = Staff("高" + tag + "x", "birthday='1995-02-02'");
        var b = await Browser.Admin();
        var page = await b.Get(P + "staff_staff_advsearch.aspx");
        Assert.Contains("员工号", page.Html);
        var found = await b.Submit(page, "btn_search", ("staffcode", "高" + tag), ("txt_birthday1", "1990-01-01"));
        // Exactly one row may match, and it must be the later-born employee.
        Assert.Contains("共 <span id=\"ctl00_ctl00_ContentPlaceHolder1_ContentPlaceHolder2_lbl_total\">1</span>", found.Html);
        Assert.Contains("高" + tag + "x", found.Html);
    }

    [Fact]
    public async Task ViewPrintAndDetailShowTheProfile()
    {
        string code = "V" + U();
        int id = Staff(code, "birthday,title,htend,address='1990-03-04','经理','2030-01-01','R&D <Sales>'");
        // E'...' is a PostgreSQL escape string, so \n is a real line break that the pages must
        // show as <br>.
        Db.Execute("insert into hr_history(uid,edu,tech,other) values(@i,E'小学\\n大学','焊工 <初级>','无')", ("i", id));
        Db.Execute("insert into hr_contracts(staffid,displayname,contractname) values(@i,'x','无期 <合同>')", ("i", id));
        var b = await Browser.Admin();
        var view = await b.Get(P + "Staff_View.aspx?staffid=" + id);
        Assert.Contains(code, view.Html);
        Assert.Contains("小学<br>大学", view.Html);
        Assert.Contains("焊工", view.Html);
        Assert.Contains("2030-01-01", view.Html);
        Assert.Contains("R&amp;D &lt;Sales&gt;", view.Html);
        Assert.Contains("焊工 &lt;初级&gt;", view.Html);
        // The contract row must show its encoded name followed by two empty cells.
        Assert.Contains("<td>无期 &lt;合同&gt;</td><td></td><td></td>", view.Html);
        // staffid=0 must still return 200 on the view and print pages.
        Assert.Equal(System.Net.HttpStatusCode.OK, (await b.Get(P + "Staff_View.aspx?staffid=0")).Status);
        Assert.Equal(System.Net.HttpStatusCode.OK, (await b.Get(P + "print.aspx?staffid=0")).Status);

        var print = await b.Get(P + "print.aspx?staffid=" + id + "&filetype=doc");
        Assert.Contains("小学<br>大学", print.Html);
        Assert.Contains("R&amp;D &lt;Sales&gt;", print.Html);
        Assert.Contains("焊工 &lt;初级&gt;", print.Html);
        // The doc file type adds a call to doc() at the end of the page.
        Assert.Contains("<script>doc();</script>", print.Html);

        var detail = await b.Get(P + "profile_detail.aspx?staffid=" + id);
        Assert.Contains("经理", detail.Html);
        Assert.Contains("1990-03-04", detail.Html);
        // Without a photo the detail page shows nopic.jpg.
        Assert.Contains("nopic.jpg", detail.Html);
        Assert.Contains("R&amp;D &lt;Sales&gt;", detail.Html);
        Assert.Contains(code, (await b.Get(P + "staff_gen_staffcard.aspx?id=" + id)).Html);
    }

    [Fact]
    public async Task BirthdayPageShowsTheDayAskedForWithoutLeavers()
    {
        string tag = U();
        var tomorrow = DateTime.Today.AddDays(1);
        // Born tomorrow thirty years ago; the second employee shares the day but has left.
        Staff("生" + tag, "birthday=@b", ("b", tomorrow.AddYears(-30)));
        Staff("离" + tag, "birthday,status=@b,'离职'", ("b", tomorrow.AddYears(-31)));
        var b = await Browser.Admin();
        var page = await b.Get(P + "staff_birthday.aspx");
        // Button1 is used to move to tomorrow's list.
        var next = await b.Submit(page, "Button1");
        Assert.Contains("生" + tag, next.Html);
        Assert.DoesNotContain("离" + tag, next.Html);
        // A date five years on with the same month and day must still find the employee, so only
        // month and day are compared.
        Assert.Contains("生" + tag, (await b.Submit(page, "btn_search", ("txt_birthday", tomorrow.AddYears(5).ToString("yyyy-MM-dd")))).Html);
    }

    [Fact]
    public async Task IdCardFillsBirthdayAndSexOnlyWhereEmptyWithThePartialButton()
    {
        string tag = U();
        // ID digits 7–14 give 19900307 and the 17th digit 4 is even, read as female; 1900-01-01
        // and an empty sex count as empty.
        int a = Staff("I" + tag, "idcard,birthday,sex='110105199003072345','1900-01-01',''");
        int c = Staff("J" + tag, "idcard,birthday,sex='110105198001012311','1980-01-01','女'");
        var b = await Browser.Admin();
        var done = await b.Submit(await b.Get(P + "id_gen_sex_birthday.aspx"), "btn_party");
        Assert.Contains("操作成功", done.Html);
        Assert.Equal("1990-03-07 00:00:00", Col(a, "birthday"));
        Assert.Equal("女", Col(a, "sex"));
        // The second employee already has sex 女, and it stays even though its ID has an odd 17th
        // digit.
        Assert.Equal("女", Col(c, "sex"));
    }

    [Theory]
    [InlineData("staff_file_add.aspx", "staff_file.aspx", "parent.location.href='staff_file.aspx?staffid=")]
    [InlineData("staff_scan_add.aspx", "staff_scan.aspx", "添加成功")]
    public async Task UploadADocumentListItAndStreamItBack(string add, string list, string reply)
    {
        int id = Staff("F" + U());
        string body = "doc " + U();
        var b = await Browser.Admin();
        // The document name is left empty, so the stored name must fall back to the uploaded file
        // name.
        var done = await Upload(b, await b.Get(P + add + "?staffid=" + id), "Button1", ("FileUpload1", "ht.txt", Encoding.UTF8.GetBytes(body)), ("rbl_types", "劳动合同"), ("txt_name", ""));
        Assert.Contains(reply, done.Html);
        var page = await b.Get(P + list + "?staffid=" + id);
        Assert.Contains("劳动合同", page.Html);
        // The link is HTML-encoded in the page, so &amp; is turned back into &.
        var link = Regex.Match(page.Html, "Binn.ashx\\?id=\\d+&amp;guid=[\\w-]+").Value.Replace("&amp;", "&");
        Assert.Equal(body, (await b.Get(P + link)).Html);
        Assert.Equal("ht.txt", Db.Scalar("select docname from hr_docs where staffid=@i", ("i", id)));
    }

    [Theory]
    [InlineData("staff_file_add.aspx", "run.exe", "禁止上传此类型文件")]
    [InlineData("staff_scan_add.aspx", null, "请选择文件")]
    [InlineData("add_image.aspx", "a.txt", "禁止上传此类型文件")]
    public async Task UploadsRefuseNoFileOrABadType(string page, string file, string message)
    {
        int id = Staff("R" + U());
        var b = await Browser.Admin();
        // add_image.aspx uses btn_upload and has no type list; the other pages use Button1 and
        // need a type.
        var done = await Upload(b, await b.Get(P + page + "?staffid=" + id), page == "add_image.aspx" ? "btn_upload" : "Button1", file == null ? null : ("FileUpload1", file, new byte[] { 1 }), page == "add_image.aspx" ? new (string, string)[0] : new[] { ("rbl_types", "其他") });
        Assert.Contains(message, done.Html);
        // Neither the document table nor the image table may get a row for this employee.
        Assert.Equal(0L, Db.Scalar("select (select count(*) from hr_docs where staffid=@i)+(select count(*) from staff_images where staffid=@i)", ("i", id)));
    }

    [Theory]
    [InlineData("ajax/doc_del.ashx", 1L)]
    [InlineData("ajax/del_doc.aspx", null)]
    public async Task DeleteADocumentSoftOrHard(string url, object isdelete)
    {
        int staffid = Staff("D" + U());
        int doc = Convert.ToInt32(Db.Scalar("insert into hr_docs(staffid,filename,guid) values(@s,'x.txt','g') returning id", ("s", staffid)));
        var b = await Browser.Admin();
        await b.Get(P + url + "?id=" + doc);
        // The InlineData long or null is turned into an int or null; a hard-deleted row reads as
        // null through the int? cast.
        Assert.Equal(isdelete == null ? null : Convert.ToInt32(isdelete), Db.Scalar("select isdelete from hr_docs where id=@i", ("i", doc)) as int?);
        // Both deletion kinds must hide the document from the list.
        Assert.DoesNotContain("id=" + doc + "&", (await b.Get(P + "staff_file.aspx?staffid=" + staffid)).Html);
    }

    [Fact]
    public async Task AddAPhotoToTheImagesTabAndDeleteIt()
    {
        int id = Staff("G" + U());
        var b = await Browser.Admin();
        var done = await Upload(b, await b.Get(P + "add_image.aspx?staffid=" + id), "btn_upload", ("FileUpload1", "p.bmp", Bmp(4, 4)), ("txt_note", "工作照"));
        Assert.Contains("staff_image.aspx?staffid=" + id, done.Html);
        string url = Db.Scalar("select imgurl from staff_images where staffid=@i", ("i", id)).ToString();
        // imgurl starts with "/profile/", which is cut off to find the saved file under Web.
        Assert.True(File.Exists(Path.Combine(Web, url.Substring("/profile/".Length))));
        var tab = await b.Get(P + "staff_image.aspx?staffid=" + id);
        Assert.Contains(url, tab.Html);
        Assert.Contains("工作照", tab.Html);
        // The image id is read from the tab's delete link.
        int img = Convert.ToInt32(Regex.Match(tab.Html, "del_img.aspx\\?id=(\\d+)").Groups[1].Value);
        await b.Get(P + "ajax/del_img.aspx?id=" + img);
        Assert.Equal(0L, Db.Scalar("select count(*) from staff_images where staffid=@i", ("i", id)));
    }

    [Theory]
    [InlineData("avtor", "A")]
    [InlineData("avtor", "O'N")]
    [InlineData("job", "O'J")]
    public async Task AvatarUploadSavesAShrunkJpeg(string t, string prefix)
    {
        string code = prefix + U();
        var b = await Browser.Admin();
        // A 1200×100 image is uploaded; the code may hold a quote, so it is escaped in the query.
        var done = await Upload(b, await b.Get($"/profile/simpleupload.aspx?t={t}&staffcode={Uri.EscapeDataString(code)}"), "Button1", ("f", "big.bmp", Bmp(1200, 100)));
        // Avatars go to uploads/staff as code.jpg; job photos go to a year-month folder as
        // code.jpg.jpg.
        string path = t == "avtor" ? "uploads/staff/" + code + ".jpg" : $"uploads/{DateTime.Now:yyyy-MM}/{code}.jpg.jpg";
        // The opener call must take exactly one string, the saved path, unescaped.
        Assert.Equal(new[] { path }, JsArgs(done.Html, "window.opener.setAvtor("));
        // Width is capped at 1000 and height scaled to match: 100 × 1000 / 1200 = 83.33, kept as
        // 83.
        Assert.Equal((1000, 83), JpegSize(File.ReadAllBytes(Path.Combine(Web, path))));
        File.Delete(Path.Combine(Web, path));
    }

    [Fact]
    public async Task PhotoUploadsInTheSameSecondKeepTheirOwnFiles()
    {
        var b = await Browser.Admin();
        // A Page made by hand aims the posts straight at the upload handler without fetching it
        // first.
        var handler = new Page(System.Net.HttpStatusCode.OK, P + "_uploadfile.ashx", "", null);
        var sent = new[] { "one", "two" };
        // Both uploads are started before either is awaited; WhenAll keeps the replies in the
        // order sent.
        var replies = await Task.WhenAll(sent.Select(x => b.Post(handler, new Dictionary<string, string>(), new Dictionary<string, (string, byte[])> { ["file"] = (x + ".jpg", Encoding.ASCII.GetBytes(x)) })));
        var files = replies.Select(r => Path.Combine(Web, "uploads/staff/", Regex.Match(r.Html, "\"id\" : \"([\\w.]+)\"").Groups[1].Value)).ToArray();
        // Each saved file must hold its own upload's content, so the two did not share one name.
        Assert.Equal(sent, files.Select(File.ReadAllText));
        foreach (var f in files) File.Delete(f);
    }

    [Theory]
    [InlineData("t=customlist&cid=c1", "a.txt", "window.opener.AddAttach('c1',")]
    [InlineData("f=pageform&cid=c2", "a.txt", "window.opener.document.getElementById('c2').value='/profile/uploads/")]
    [InlineData("f=pageform&cid=c3", "a.exe", "禁止上传.exe类型的文件")]
    [InlineData("t=customlist&cid=c4", "O'Brien.txt", "O'Brien.txt")]
    [InlineData("f=contract&cid=c5", "R&D's <plan>.txt", "R&D's <plan>.txt</a>")]
    public async Task AttachmentUploadSavesTheFileAndTellsTheOpener(string query, string file, string expect)
    {
        // The file body is random, so reading it back proves the saved file is this upload.
        string body = U();
        var b = await Browser.Admin();
        var done = await Upload(b, await b.Get("/profile/SimlpeUploadFile.aspx?" + query), "Button1", ("f", file, Encoding.ASCII.GetBytes(body)));
        // File names with a quote are checked through the unescaped script argument: the last
        // AddAttach argument for t= queries, the assigned value for f= queries.
        if (file.Contains('\'')) Assert.EndsWith(expect, System.Net.WebUtility.HtmlDecode(JsArgs(done.Html, query[0] == 't' ? "AddAttach(" : ".value=").Last()));
        else Assert.Contains(expect, done.Html);
        // The saved path taken from the reply; it is empty when nothing was saved.
        var url = Regex.Match(done.Html, "/profile/(uploads/[\\w/-]+\\.txt)").Groups[1].Value;
        // Only the .exe upload may leave no saved path.
        Assert.Equal(file == "a.exe", url == "");
        if (url != "") Assert.Equal(body, File.ReadAllText(Path.Combine(Web, url)));
    }

    [Fact]
    public async Task BinaryUploadStoresTheFileAndBinnStreamsIt()
    {
        string body = "bin " + U();
        var b = await Browser.Admin();
        var form = await b.Get("/profile/Uploadbin.aspx?t=customlist");
        // Posting without a file must be refused.
        Assert.Contains("请选择文件", (await b.Submit(form, "Button1")).Html);
        var done = await Upload(b, form, "Button1", ("FileUpload1", "O'Brien b.txt", Encoding.ASCII.GetBytes(body)));
        var args = JsArgs(done.Html, "AddAttach(");
        // AddAttach's third argument is the download link, the fourth the original file name.
        Assert.Equal("O'Brien b.txt", args[3]);
        var link = Regex.Match(args[2], "^binn.ashx\\?id=(\\d+)&guid=[\\w-]+$");
        Assert.Equal(body, (await b.Get("/profile/" + link.Value)).Html);
        // The link must return nothing without its guid, or with a changed one.
        Assert.Equal("", (await b.Get("/profile/" + link.Value.Split('&')[0])).Html);
        Assert.Equal("", (await b.Get("/profile/" + link.Value + "0")).Html);
        // a contract's attachment links carry the contract's token
        Db.Execute("insert into hr_contract_doc(docid,guid) values(@d,@g)", ("d", int.Parse(link.Groups[1].Value)), ("g", "ht" + link.Groups[1].Value));
        // Once the contract token row exists, the link works with that token in place of the
        // upload's guid.
        Assert.Equal(body, (await b.Get($"/profile/binn.ashx?id={link.Groups[1].Value}&guid=ht{link.Groups[1].Value}")).Html);
    }

    [Fact]
    public async Task AjaxLookUpsAnswerByIdAndCode()
    {
        string code = "L" + U();
        int id = Staff(code, "joinin,title='2021-02-03','主管'");
        var b = await Browser.Admin();
        // checkstaffcode answers "1" for a taken code and "0" otherwise.
        Assert.Equal("1", (await b.Get(P + "ajax/checkstaffcode.ashx?username=" + code)).Html);
        Assert.Equal("0", (await b.Get(P + "ajax/checkstaffcode.ashx?username=no" + code)).Html);
        // The answers to each looked-up value are joined with $ in the order the expected text
        // lays out.
        Assert.Equal($"{code}${code}{code}${id}{code}$人事部$主管$2021-02-03",
            (await b.Get(P + $"ajax/get_displayname_byid.aspx?staffid={id}&staffcode={code}&staffcode_leave={code}&staffcode_zz={code}")).Html);
    }

    [Fact]
    public async Task InfoBundleHoldsProfileHistoryContractsAndCourses()
    {
        string tag = U();
        // The first employee has a title, contract end date, history, a contract with document 77;
        // the second has an unnamed-end contract and a course.
        int a = Staff("K" + tag, "title,htend='专员','2031-05-06'"), c = Staff("K2" + tag);
        Db.Execute("insert into hr_history(uid,works) values(@i,'某厂')", ("i", a));
        Db.Execute("insert into hr_contracts(staffid,displayname,contractname) values(@i,'x','无期')", ("i", c));
        int ht = Convert.ToInt32(Db.Scalar("insert into hr_contracts(staffid,displayname,contractname,endtime) values(@i,'x','合同" + tag + "','2031-01-01') returning id", ("i", a)));
        Db.Execute("insert into hr_contract_doc(contractid,docid,guid) values(@h,77,'g77')", ("h", ht));
        int lid = Convert.ToInt32(Db.Scalar("insert into hr_courses(coursename,begintime) values('课" + tag + "','2026-01-02') returning id"));
        Db.Execute("insert into hr_learning_users(lid,uid) values(@l,@i)", ("l", lid), ("i", c));
        // The two ids are separated by a full-width comma.
        var js = (await (await Browser.Admin()).Get(P + $"ajax/info.ashx?ids={a}，{c}")).Html;
        Assert.Contains("\"stafftitle\":\"专员\"", js);
        Assert.Contains("\"expireto\":\"2031-05-06\"", js);
        Assert.Contains("某厂", js);
        Assert.Contains("合同" + tag, js);
        Assert.Contains("\"contractname\":\"无期\",", js);
        Assert.Contains("Binn.ashx?id=77&guid=g77", js.Replace("\\u0026", "&"));
        Assert.Contains("课" + tag, js);
    }

    [Theory]
    [InlineData("ajax_profile/change.aspx?id=", "rbl_prop", "实习", "save", "prop")]
    [InlineData("ajax_profile/change_status.aspx?id=", "rbl_status", "离职", "save", "status")]
    [InlineData("ajax_profile/changeDept.aspx?id=", "ddl_dept", "/人事部", "btn_save", "dept")]
    [InlineData("ajax_profile/changeDept.aspx?staffid=", "ddl_dept", "R&D's", "btn_single", "dept")]
    public async Task PopupsChangeTheChosenEmployees(string url, string field, string value, string button, string col)
    {
        int a = Staff("C" + U()), c = Staff("C" + U()), untouched = Staff("C" + U());
        // The staffid= form changes one employee, the id= forms a comma-separated list.
        string ids = url.EndsWith("staffid=") ? a.ToString() : a + "," + c;
        // Creates a department whose name holds & and a quote, and posts its full name "/部…" as
        // the value.
        if (value == "R&D's") { string tag = value + U(); Dept(tag); value = "/部" + tag; } // a new department with that name
        var b = await Browser.Admin();
        var done = await b.Submit(await b.Get(P + url + ids), button, (field, value));
        // The single-change reply hands the chosen department back to the parent page.
        if (button == "btn_single") Assert.Equal(new[] { value }, JsArgs(done.Html, "parent.setdept("));
        foreach (var id in ids.Split(',')) Assert.Equal(value, Col(int.Parse(id), col));
        // An employee not in the list must keep its old value.
        Assert.NotEqual(value, Col(untouched, col));
    }

    [Fact]
    public async Task ResetPasswordLetsTheEmployeesLogInWithTheNewOne()
    {
        string code = "P" + U(), pwd = "pw" + U();
        int id = Staff(code, "pwd=@p", ("p", Pwd)), other = Staff("P" + U(), "pwd=@p", ("p", Pwd));
        var b = await Browser.Admin();
        var done = await b.Submit(await b.Get(P + "resetpwd.aspx?id=" + id), "Button1", ("txt_pwd", pwd));
        Assert.Contains("parent.window.location='staff_list.aspx'", done.Html);
        // The other employee's password must be untouched.
        Assert.Equal(Pwd, Col(other, "pwd"));
        // The new password must work on the staff login, which lands on staff/default.aspx.
        Assert.True((await new Browser().Login(code, pwd, "staff")).RedirectsTo("staff/default.aspx"));
    }

    [Fact]
    public async Task DeleteStaffSoftlyOrHardWithAnArchiveCopy()
    {
        int a = Staff("X" + U(), "workcity='W'"), c = Staff("X" + U()), soft = Staff("X" + U());
        var b = await Browser.Admin();
        // Hard deletion of two ids: the rows leave hr_profiles and a copy keeps their data in
        // hr_profiles2.
        await b.Get(P + $"ajax_profile/del_staff.aspx?t=del&id={a},{c}");
        Assert.Equal(0L, Db.Scalar("select count(*) from hr_profiles where staffid in (@a,@c)", ("a", a), ("c", c)));
        Assert.Equal("W", Db.Scalar("select workcity from hr_profiles2 where staffid=@a", ("a", a)));
        // profile_op.ashx only marks the row deleted and records who did it.
        await b.Get(P + $"ajax_profile/profile_op.ashx?t=del&id={soft}");
        Assert.Equal("1", Col(soft, "isdelete"));
        Assert.Equal("admin", Col(soft, "deleteuser"));
    }

    [Fact]
    public async Task PurchaseStaffPickerListsDepartmentsAndStaff()
    {
        string code = "Q" + U();
        Staff(code, "email='" + code + "@x.cn'");
        var page = await (await Browser.Admin()).Get("/purchase/purchase/purchase_Staff.aspx");
        // The picker must list the new employee's email and the department name.
        Assert.Contains(code + "@x.cn", page.Html);
        Assert.Contains("人事部", page.Html);
    }
}
