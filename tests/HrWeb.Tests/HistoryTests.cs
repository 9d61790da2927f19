/*
 * Tests the employee history pages against rows seeded straight into hr_profiles, hr_history and
 * hr_6. The pages covered are the entry form, the two history tab pages, the list with its search,
 * sort, paging and export, the Excel import and the free-text page. Staff and Entry write rows
 * without going through any page, so a summary column in hr_history stays null until a page
 * rebuilds it; several tests depend on that. The local Submit posts fields and files by control
 * id, resolving posted names through Browser.Name. Xlsx builds import workbooks in memory, and
 * SheetText flattens an exported one for text checks.
 */
using System.IO.Compression;
using System.Net;
using System.Security;
using System.Text.RegularExpressions;

namespace HrWeb.Tests;

/// <summary>Employee history records (hr_6) and their summary (hr_history): the entry form, the history tabs,
/// the list with search, sort, paging and export, the Excel import and the free-text columns.</summary>
public class HistoryTests
{
    private const string P = "/profile/profile/";

    /// <summary>
    /// Eight hex digits of a new GUID; each test uses one as a unique code, name or tag so rows
    /// from other runs never match its queries.
    /// </summary>
    private static string U() => Guid.NewGuid().ToString("N")[..8];

    /// <summary>An employee (code = name = a unique value) with an empty hr_history row unless noSummary; returns staffid.</summary>
    private static int Staff(string code, string dept = "履历部", bool noSummary = false)
    {
        // The code serves as both staffcode and displayname, and dept, status and title get fixed
        // values that the promotion tests later expect unchanged.
        int id = Convert.ToInt32(Db.Scalar("insert into hr_profiles(staffcode,displayname,dept,status,title) values(@c,@c,@d,'在职','职员') returning staffid", ("c", code), ("d", dept)));
        // hr_history is keyed by uid, which holds the staffid; noSummary leaves that row out so a
        // page has to create it.
        if (!noSummary) Db.Execute("insert into hr_history(uid) values(@u)", ("u", id));
        return id;
    }

    /// <summary>
    /// to1 is always 1900-01-01 and degree and note are empty; from1 is cast so a "YYYY-MM-DD"
    /// string is accepted.
    /// </summary>
    private static int Entry(int staffid, string types, string from1, string school, string company = "", string majorin = "") =>
        Convert.ToInt32(Db.Scalar("insert into hr_6(staffid,types,from1,to1,school,company,degree,majorin,note) values(@s,@t,@f::timestamp,'1900-01-01',@sc,@c,'',@m,'') returning id",
            ("s", staffid), ("t", types), ("f", from1), ("sc", school), ("c", company), ("m", majorin)));

    private static object Summary(int staffid, string col) => Db.Scalar($"select {col} from hr_history where uid=@u", ("u", staffid));

    /// <summary>Clicks the button with the fields given by control id and the files by control id.</summary>
    private static Task<Page> Submit(Browser b, Page page, string button, IDictionary<string, (string, byte[])> files, params (string id, string value)[] fields)
    {
        // The button is sent with an arbitrary value "x" beside the fields, each id mapped to the
        // name the page rendered for it.
        var form = new Dictionary<string, string> { [Browser.Name(page.Html, button)] = "x" };
        foreach (var (id, value) in fields) form[Browser.Name(page.Html, id)] = value;
        return b.Post(page, form, files.ToDictionary(f => Browser.Name(page.Html, f.Key), f => f.Value));
    }

    /// <summary>
    /// Form("edu", 7, "3") gives "/profile/profile/hr_1_edu.aspx?types=edu&amp;staffid=7&amp;id=3";
    /// without an id the form opens for a new entry.
    /// </summary>
    private static string Form(string types, int staffid, string id = null) =>
        P + "hr_1_edu.aspx?types=" + types + "&staffid=" + staffid + (id == null ? "" : "&id=" + id);

    // ---- the entry form (hr_1_edu) and the summary it rebuilds ----

    [Fact]
    public async Task AddStoresTheEntryRebuildsTheSummaryNewestFirstAndSendsTheParentToTheTabs()
    {
        string code = U();
        int s = Staff(code);
        var b = await Browser.Admin();
        var form = await b.Get(Form("edu", s));
        Assert.Contains("学历", form.Html);
        // An add form renders no update button.
        Assert.Equal("", Browser.Name(form.Html, "btn_update"));
        var done = await Submit(b, form, "btn_add", new Dictionary<string, (string, byte[])> { ["f1"] = ("diploma.pdf", new byte[] { 37, 80, 68, 70 }) },
            ("from1", "2010-09-01"), ("to1", "2014-07-01"), ("school", "北京大学"), ("company", "计算机系"), ("degree", "本科"), ("majorin", "软件"), ("note", "优秀"));
        Assert.Contains("添加成功，刷新后显示", done.Html);
        Assert.Contains("parent.location.href='staff_staff_history.aspx?staffid=" + s + "'", done.Html);
        string attach = (string)Db.Scalar("select attach1 from hr_6 where staffid=@s", ("s", s));
        Assert.Equal("diploma.pdf", Db.Scalar("select filename1 from hr_6 where staffid=@s", ("s", s)));
        // attach1 holds a URL for the uploaded file that the logged-in browser can fetch.
        Assert.Equal(HttpStatusCode.OK, (await b.Get(attach)).Status);

        form = await b.Get(Form("edu", s));
        await b.Submit(form, "btn_add", ("from1", "2015-09-01"), ("school", "清华大学"), ("majorin", "管理"), ("note", "硕士"));
        // A missing end date is stored as 1900-01-01.
        Assert.Equal("1900-01-01", Db.Scalar("select to_char(to1,'YYYY-MM-DD') from hr_6 where staffid=@s and school='清华大学'", ("s", s)));
        // Each entry in the summary becomes "from1 school majorin note<br>", ordered newest from1
        // first. Kinds without entries, such as works here, stay null.
        Assert.Equal("2015-09-01 清华大学 管理 硕士<br>2010-09-01 北京大学 软件 优秀<br>", Summary(s, "edu"));
        Assert.Equal(DBNull.Value, Summary(s, "works"));
    }

    [Fact]
    public async Task EditLoadsTheEntryUpdatesItKeepsItsKindAndRebuildsTheSummary()
    {
        string code = U();
        int s = Staff(code);
        int id = Entry(s, "works", "2012-03-01", "旧公司", "研发", "工程师");
        var b = await Browser.Admin();
        var form = await b.Get(Form("works", s, id.ToString()));
        // An edit form renders no add button and is filled from the stored entry.
        Assert.Equal("", Browser.Name(form.Html, "btn_add"));
        Assert.Contains("value=\"2012-03-01\"", form.Html);
        Assert.Contains("value=\"旧公司\"", form.Html);
        var done = await Submit(b, form, "btn_update", new Dictionary<string, (string, byte[])> { ["f2"] = ("proof.txt", new byte[] { 65 }) },
            ("school", "新公司"), ("to1", ""));
        Assert.Contains("更新成功，刷新后显示", done.Html);
        // Fields left out of the post keep their values: company and the kind stay, an emptied to1
        // becomes 1900-01-01, and the upload lands in filename2.
        Assert.Equal("新公司|研发|works|proof.txt|1900-01-01", Db.Scalar("select school||'|'||company||'|'||types||'|'||filename2||'|'||to_char(to1,'YYYY-MM-DD') from hr_6 where id=@i", ("i", id)));
        // The empty note leaves a trailing space before <br>.
        Assert.Equal("2012-03-01 新公司 工程师 <br>", Summary(s, "works"));
    }

    [Theory]
    [InlineData("edu", "人事部", true, "复旦大学|经济|硕士")]
    [InlineData("promote", "人事部", true, "2|人事部|主管")]
    [InlineData("promote", "没有的部门", false, "0|履历部|职员")]
    public async Task AutoUpdateCopiesEducationOrPromotionIntoTheProfile(string types, string dept, bool ok, string profile)
    {
        string code = U();
        int s = Staff(code);
        var b = await Browser.Admin();
        var form = await b.Get(Form(types, s));
        var done = await b.Submit(form, "btn_add", ("from1", "2020-01-01"), ("school", types == "edu" ? "复旦大学" : "履历部"), ("company", dept),
            ("degree", "硕士"), ("majorin", types == "edu" ? "经济" : "主管"), ("cb_autoupdate", "on"));
        Assert.Equal(ok, done.Html.Contains("添加成功"));
        Assert.Equal(!ok, done.Html.Contains("新部门名称在部门列表里不存在"));
        // coalesce turns the null deptid of a Staff-made profile into 0, so the refused case reads
        // "0|履历部|职员".
        string cols = types == "edu" ? "graduate||'|'||majorin||'|'||study" : "coalesce(deptid,0)||'|'||dept||'|'||title";
        Assert.Equal(profile, Db.Scalar($"select {cols} from hr_profiles where staffid=@s", ("s", s)));
        // An unknown department refuses the whole add, so no hr_6 row is written.
        Assert.Equal(ok ? 1L : 0L, Db.Scalar("select count(*) from hr_6 where staffid=@s", ("s", s)));
    }

    [Theory]
    [InlineData("tech", "获得日期", "证书等级")]
    [InlineData("promote", "开始日期", "新职务")]
    [InlineData("jc", "开始日期", "奖惩金额")]
    [InlineData("other", "开始日期", "体检说明")]
    public async Task LabelsFollowTheKind(string types, string from1, string majorin)
    {
        var page = await (await Browser.Admin()).Get(Form(types, Staff(U())));
        Assert.Matches("lbl_from1text\">" + from1 + "<", page.Html);
        Assert.Matches("lbl_majorin\">" + majorin + "<", page.Html);
        // The auto-update box is rendered only for promotions.
        Assert.Equal(types == "promote", page.Html.Contains("cb_autoupdate"));
    }

    [Fact]
    public async Task AnEmployeeAddedThroughTheAddPageShowsItsEducationInTheView()
    {
        string code = "H" + U();
        var b = await Browser.Admin();
        // The employee is created through the add page instead of Staff, so the entry form and the
        // view are checked against a profile made the way users make one.
        await b.Submit(await b.Get(P + "staff_staff_addeditprofile.aspx"), "add", ("displayname", code), ("staffcode", code), ("ddl_deptid", "2"), ("rbl_sex", "男"));
        int s = Convert.ToInt32(Db.Scalar("select staffid from hr_profiles where staffcode=@c", ("c", code)));
        var form = await b.Get(Form("edu", s));
        Assert.Contains("添加成功", (await b.Submit(form, "btn_add", ("from1", "2021-09-01"), ("school", "南开大学"), ("majorin", "数学"))).Html);
        Assert.Contains("2021-09-01 南开大学 数学 <br>", (await b.Get(P + "Staff_View.aspx?staffid=" + s)).Html);
    }

    // ---- one employee's history grids ----

    [Theory]
    [InlineData("staff_staff_history.aspx")]
    [InlineData("profile_staff_staff_history.aspx")]
    public async Task HistoryTabsShowEachKindAndDeleteRebuildsTheSummary(string tabs)
    {
        string code = U();
        int s = Staff(code);
        Entry(s, "edu", "2001-09-01", "甲中学");
        int del = Entry(s, "edu", "2004-09-01", "乙大学");
        Entry(s, "other", "2020-06-01", "体检合格" + code);
        var b = await Browser.Admin();
        var page = await b.Get(P + tabs + "?staffid=" + s);
        // Only the profile_ tab page shows the employee's name heading, and only the staff_ page
        // shows the hl_next link.
        Assert.Equal(tabs.StartsWith("profile"), page.Html.Contains(code + "</span> 的履历"));
        Assert.Equal(tabs.StartsWith("staff"), page.Html.Contains("hl_next"));
        // Within a grid the newer entry comes first, and the education grid precedes the
        // other-records grid.
        Assert.True(page.Html.IndexOf("乙大学") < page.Html.IndexOf("甲中学"));
        Assert.True(page.Html.IndexOf("甲中学") < page.Html.IndexOf("体检合格" + code));
        Assert.Contains("hr_1_edu.aspx?types=other&staffid=" + s + "&id=", page.Html);

        // ctl02 names the first data row of the GridView, which is the newest entry, 乙大学.
        var after = await b.PostBack(page, "gv_edu$ctl02$lb_del");
        Assert.DoesNotContain("乙大学", after.Html);
        Assert.Equal(0L, Db.Scalar("select count(*) from hr_6 where id=@i", ("i", del)));
        // Both majorin and note are empty, so two spaces precede <br>. The other summary stays
        // null because Entry never rebuilt it and deleting an edu row rebuilds only edu.
        Assert.Equal("2001-09-01 甲中学  <br>", Summary(s, "edu"));
        Assert.Equal(DBNull.Value, Summary(s, "other"));
    }

    // ---- the list: search, sort, page, export ----

    [Fact]
    public async Task ListWithoutKindShowsPromotions()
    {
        var page = await (await Browser.Admin()).Get(P + "staff_history_list.aspx");
        Assert.True(page.RedirectsTo("staff_history_list.aspx?types=promote"), page.Location);
    }

    [Theory]
    [InlineData("txt_displayname", "甲#", "A")]
    [InlineData("txt_dept", "乙部#", "B")]
    [InlineData("txt_key", "丙司", "C")]
    [InlineData("txt_dt1", "2019-01-01", "BC")]
    [InlineData("txt_dt2", "2018-12-31", "A")]
    public async Task ListSearchFiltersByNameDepartmentKeyAndDate(string box, string value, string found)
    {
        string tag = U();
        // Every name contains the tag, so the name box alone matches all three; the second box
        // then narrows the set. '#' in a value is replaced by the tag.
        var who = new Dictionary<string, int> { ["A"] = Staff("甲" + tag, "甲部" + tag), ["B"] = Staff("乙" + tag, "乙部" + tag), ["C"] = Staff("丙" + tag, "丙部" + tag) };
        Entry(who["A"], "tech", "2018-06-01", "A" + tag, "中级");
        Entry(who["B"], "tech", "2019-06-01", "B" + tag, "初级");
        // C's company is 丙司, which is what the key search finds.
        Entry(who["C"], "tech", "2020-06-01", "C" + tag, "丙司");
        Entry(who["A"], "jc", "2020-06-01", "J" + tag);
        var b = await Browser.Admin();
        var page = await b.Get(P + "staff_history_list.aspx?types=tech");
        var list = await b.Submit(page, "btn_search", ("txt_displayname", tag), (box, value.Replace("#", tag)));
        foreach (var k in who.Keys) Assert.Equal(found.Contains(k), list.Html.Contains(k + tag));
        // The jc entry must never show on the tech list.
        Assert.DoesNotContain("J" + tag, list.Html);
    }

    [Fact]
    public async Task ListSortsByAColumnBothWaysAndPages()
    {
        string tag = U();
        int s = Staff("排" + tag);
        // 22 entries dated 2000-01-01 to 2000-01-22 with schools R00 to R21, so the date and
        // school orders agree.
        for (int i = 0; i < 22; i++) Entry(s, "other", $"2000-01-{i + 1:00}", $"R{i:00}{tag}");
        var b = await Browser.Admin();
        var page = await b.Get(P + "staff_history_list.aspx?types=other");
        page = await b.Submit(page, "btn_search", ("txt_displayname", tag));
        // By default the newest comes first and the first page ends before R01.
        Assert.Contains("R21" + tag, page.Html);
        Assert.DoesNotContain("R01" + tag, page.Html);
        var asc = await b.PostBack(page, "lb_school");
        Assert.Contains("R00" + tag, asc.Html);
        Assert.DoesNotContain("R21" + tag, asc.Html);
        Assert.Contains("lb_school\" class=\"glyphicon glyphicon-sort-by-attributes\"", asc.Html);
        var desc = await b.PostBack(asc, "lb_school");
        Assert.True(desc.Html.IndexOf("R21" + tag) < desc.Html.IndexOf("R20" + tag));
        // The pager link labelled 2 carries its postback target and argument HTML-encoded with
        // &#39;; both are pulled out and posted as __EVENTTARGET and __EVENTARGUMENT.
        string pager = Regex.Match(desc.Html, "__doPostBack\\(&#39;([^&]*DataPager1[^&]*)&#39;,&#39;[^&]*&#39;\\)\">2<").Groups[1].Value;
        string arg = Regex.Match(desc.Html, "DataPager1[^&]*&#39;,&#39;([^&]*)&#39;\\)\">2<").Groups[1].Value;
        var second = await b.Post(desc, new Dictionary<string, string> { ["__EVENTTARGET"] = pager, ["__EVENTARGUMENT"] = arg });
        // Page two of the descending order holds the oldest rows, R01 among them.
        Assert.Contains("R01" + tag, second.Html);
        Assert.DoesNotContain("R21" + tag, second.Html);
    }

    private static string SheetText(byte[] xlsx)
    {
        using var zip = new ZipArchive(new MemoryStream(xlsx));
        // Every part under xl/ is joined, so a text check finds a value whether it sits in the
        // shared strings or in a sheet.
        return string.Concat(zip.Entries.Where(e => e.FullName.StartsWith("xl/")).Select(e => new StreamReader(e.Open()).ReadToEnd()));
    }

    [Theory]
    [InlineData("jc", "奖惩金额")]
    [InlineData("works", "上级领导")]
    public async Task ExportWritesTheKindsHeadersAndTheFilteredRows(string types, string header)
    {
        string tag = U();
        int s = Staff("导" + tag);
        Entry(s, types, "2022-02-02", "在" + tag);
        Entry(s, types, "2010-02-02", "旧" + tag);
        var b = await Browser.Admin();
        var page = await b.Get(P + "staff_history_list.aspx?types=" + types);
        // The export uses the current filters: the tag as name and 2020-01-01 as the start date.
        var res = await b.PostBack(page, "lb_export", "", ("txt_displayname", tag), ("txt_dt1", "2020-01-01"));
        Assert.Matches("temp/[-0-9a-f]+\\.xlsx$", res.Location ?? "");
        using var http = new HttpClient();
        // A new HttpClient without the browser's cookies downloads the file from the redirect
        // target.
        string text = SheetText(await http.GetByteArrayAsync(new Uri(new Uri(Browser.Root + res.Url), res.Location)));
        foreach (string h in new[] { "姓名", "开始时间", header, "在" + tag, "2022-02-02" }) Assert.Contains(h, text);
        Assert.DoesNotContain("旧" + tag, text);
    }

    // ---- the Excel import ----

    /// <summary>An .xlsx whose first sheet holds the rows as inline strings.</summary>
    private static byte[] Xlsx(params string[][] rows)
    {
        var ms = new MemoryStream();
        // leaveOpen keeps the stream usable after the archive is disposed, and disposing is what
        // writes the zip's central directory before ToArray.
        using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
        {
            void Add(string name, string xml) { using var w = new StreamWriter(zip.CreateEntry(name).Open()); w.Write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + xml); }
            const string rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships", pkg = "http://schemas.openxmlformats.org/package/2006/";
            Add("[Content_Types].xml", $"<Types xmlns=\"{pkg}content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                + "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
            Add("_rels/.rels", $"<Relationships xmlns=\"{pkg}relationships\"><Relationship Id=\"rId1\" Type=\"{rel}/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
            Add("xl/workbook.xml", $"<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"{rel}\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
            Add("xl/_rels/workbook.xml.rels", $"<Relationships xmlns=\"{pkg}relationships\"><Relationship Id=\"rId1\" Type=\"{rel}/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
            // Each cell is an escaped inline string; the reference letter is 'A' plus the column
            // index, so a row holds at most 26 cells.
            string data = string.Concat(rows.Select((r, i) => $"<row r=\"{i + 1}\">" + string.Concat(r.Select((c, j) => $"<c r=\"{(char)('A' + j)}{i + 1}\" t=\"inlineStr\"><is><t>{SecurityElement.Escape(c)}</t></is></c>")) + "</row>"));
            Add("xl/worksheets/sheet1.xml", $"<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>{data}</sheetData></worksheet>");
        }
        return ms.ToArray();
    }

    private static async Task<Page> Import(Browser b, string types, string file, byte[] bytes)
    {
        var page = await b.Get(P + "staff_history_import.aspx?types=" + types);
        Assert.Contains("../template/History_Template_" + types + ".xlsx", page.Html);
        // A null bytes argument posts no file at all.
        return await b.Post(page, new Dictionary<string, string> { ["Button1"] = "导入" }, bytes == null ? null : new Dictionary<string, (string, byte[])> { ["FileUpload1"] = (file, bytes) });
    }

    [Fact]
    public async Task ImportAddsEachRowUpdatesTheProfileWhenAskedAndSkipsUnknownStaff()
    {
        string tag = U(), known = "导" + tag, other = "另" + tag;
        int s = Staff(known), o = Staff(other);
        var b = await Browser.Admin();
        var template = await b.Get("/profile/template/History_Template_edu.xlsx");
        Assert.Equal(HttpStatusCode.OK, template.Status);
        string[] head = { "姓名", "员工号", "开始日期", "结束日期", "所在学校", "院系", "学历", "专业", "备注", "是否更新档案" };
        // The first row is the header. known asks for a profile update, other has no dates and no
        // update, and the third row's staff code does not exist.
        var page = await Import(b, "edu", "edu.xlsx", Xlsx(head,
            new[] { known, known, "2008-09-01", "2012-07-01", "浙大" + tag, "数学系", "本科", "数学", "", "是" },
            new[] { other, other, "", "", "复旦" + tag, "", "硕士", "物理", "", "否" },
            new[] { "无名", "无此人" + tag, "2000-01-01", "", "无名校" + tag, "", "", "", "", "是" }));
        Assert.Contains("以下员工号不存在，未导入：无此人" + tag, page.Html);
        // isfix is stored as 0 for imported rows.
        Assert.Equal("2008-09-01|2012-07-01|数学系|0", Db.Scalar("select to_char(from1,'YYYY-MM-DD')||'|'||to_char(to1,'YYYY-MM-DD')||'|'||company||'|'||isfix from hr_6 where staffid=@s and types='edu'", ("s", s)));
        // An empty start date is stored as 1900-01-01.
        Assert.Equal("1900-01-01", Db.Scalar("select to_char(from1,'YYYY-MM-DD') from hr_6 where staffid=@s", ("s", o)));
        Assert.Equal("浙大" + tag + "|数学|本科", Db.Scalar("select graduate||'|'||majorin||'|'||study from hr_profiles where staffid=@s", ("s", s)));
        // The profile is changed only for the row marked for update.
        Assert.Equal(DBNull.Value, Db.Scalar("select graduate from hr_profiles where staffid=@s", ("s", o)));
        Assert.Equal(0L, Db.Scalar("select count(*) from hr_6 where school=@n", ("n", "无名校" + tag)));
    }

    [Fact]
    public async Task ImportOfRewardsReadsTheAmountColumnAndPromotionMovesTheEmployee()
    {
        string tag = U(), code = "奖" + tag;
        int s = Staff(code);
        var b = await Browser.Admin();
        // The amount header carries a trailing space, and the amount must still land in majorin;
        // the reason and category go to school and company.
        Assert.Contains("操作成功", (await Import(b, "jc", "jc.xlsx", Xlsx(new[] { "姓名", "员工号", "开始日期", "结束日期", "奖惩原因", "奖惩类别", "其他", "奖惩金额 ", "备注" },
            new[] { code, code, "2023-05-01", "", "全勤", "奖励", "", "500", "年终" }))).Html);
        Assert.Equal("全勤|奖励|500|年终", Db.Scalar("select school||'|'||company||'|'||majorin||'|'||note from hr_6 where staffid=@s and types='jc'", ("s", s)));
        Assert.Contains("操作成功", (await Import(b, "promote", "p.xlsx", Xlsx(new[] { "姓名", "员工号", "开始日期", "结束日期", "原部门", "新部门", "原职务", "新职务", "备注", "是否更新档案" },
            new[] { code, code, "2024-01-01", "", "履历部", "人事部", "职员", "主管", "", "是" }))).Html);
        // The promotion row marked for update moves the employee to 人事部, deptid 2, as the entry
        // form does.
        Assert.Equal("2|人事部|主管", Db.Scalar("select deptid||'|'||dept||'|'||title from hr_profiles where staffid=@s", ("s", s)));
    }

    [Theory]
    [InlineData(null, "请选择文件")]
    [InlineData("list.csv", "请选择Excel文件")]
    public async Task ImportRefusesAMissingOrNonExcelFile(string file, string message)
    {
        // Without a file the page asks for one; a .csv name is refused as not an Excel file.
        var page = await Import(await Browser.Admin(), "works", file, file == null ? null : new byte[] { 1, 2 });
        Assert.Contains(message, page.Html);
        Assert.DoesNotContain("操作成功", page.Html);
    }

    // ---- one free-text column of hr_history (staff_jl) ----

    [Theory]
    [InlineData("promote", false)]
    [InlineData("other", true)]
    public async Task FreeTextColumnIsCreatedThenUpdatedWithLineBreaks(string t, bool summaryExists)
    {
        string code = U();
        // For promote there is no hr_history row, so saving must create it; for other the row
        // exists with an earlier value.
        int s = Staff(code, noSummary: !summaryExists);
        if (summaryExists) Db.Execute($"update hr_history set {t}='旧<br>内容', edu='教育' where uid=@u", ("u", s));
        var b = await Browser.Admin();
        var page = await b.Get(P + "staff_jl.aspx?id=" + s + "&t=" + t);
        Assert.Contains(code + (t == "promote" ? " 本公司晋升/加薪经历" : " 健康状况/离职原因/其他记录"), page.Html);
        Assert.Equal(t != "promote", page.Html.Contains("健康状况、离职原因"));
        // Stored <br> is shown as a line break in the textarea; \r is dropped so the check does
        // not depend on line endings.
        if (summaryExists) Assert.Contains("旧\n内容</textarea>", page.Html.Replace("\r", ""));
        await b.Post(page, new Dictionary<string, string> { [Browser.Name(page.Html, "txt_contents")] = "第一行\n第二行", [Browser.Name(page.Html, "btn_save")] = "保存" });
        // Exactly one summary row must exist afterwards, whether the page created it or updated
        // it.
        Assert.Equal(1L, Db.Scalar("select count(*) from hr_history where uid=@u", ("u", s)));
        Assert.Equal("第一行<br>第二行", ((string)Summary(s, t)).Replace("\r", ""));
        // Updating keeps the row's other columns, such as edu; a row the page creates leaves them
        // null.
        Assert.Equal(summaryExists ? "教育" : null, Summary(s, "edu") as string);
    }
}
