/*
 * Builds staff sheets in memory, posts them to the import pages, fetches the export and
 * salary-slip files, and checks the outcome in hr_profiles and hr_salary through Db. Row lays out
 * a row under a header string, and Xlsx zips such rows into a minimal workbook that Upload posts
 * as FileUpload1. Download presses Button1, follows the redirect to the generated file, and reads
 * its bytes back; XlsxText then gives the workbook's text. Each test makes its own codes and names
 * with U, so rows from other tests or runs never match its queries.
 */
using System.IO.Compression;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;

namespace HrWeb.Tests;

/// <summary>Staff import, export and printing: Excel in and out of hr_profiles, the export's field choice, salary slips.</summary>
public class ImportExportTests
{
    /// <summary>
    /// Prefix of the profile pages; Upload, Download and the field-choice test append page names to
    /// it.
    /// </summary>
    private const string P = "/profile/profile/";

    /// <summary>The headers of the full export, which the bulk import takes back.</summary>
    private const string ExportHeaders = "员工ID,中文姓名,员工号,英文名,行政职务,员工部门,系统登陆名,办公地点,邮件,办公电话,传真,性别,手机,证件类型,证件号,上级主管,员工状态,员工属性,岗位等级,员工职级,政治面貌,出生日期,入职日期,离职日期,试用开始日期,试用结束日期,转正日期,合同开始日期,合同结束日期,首次工作日期,毕业院校,专业,学历,班制,简历来源,国籍,籍贯,民族,婚姻,是否已育,血型,私人手机,私人邮件,QQ,微信,现居址,籍贯地址,紧急联系人,紧急联系电话,紧急联系人2,紧急联系电话2,社保种类,社保号,医保号,公积金号,工资开户行,工资卡号,合同编号,合同属地,档案编号,备注,预留字段1,预留字段2,预留字段3,预留字段4,预留字段5";

    /// <summary>The headers Import_Profile maps.</summary>
    private const string ProfileHeaders = "员工ID,中文姓名,员工号,英文名,职务,员工部门,系统登陆名,办公地点,邮件,办公电话,传真,性别,手机,证件类型,证件号,入职日期,合同到期,员工状态,上级主管,国籍,籍贯,民族,出生年月,血型,私人手机,私人邮件,政治面貌,QQ,微信,毕业院校,专业,学历,婚姻,现居址,籍贯地址,预留字段1,预留字段2,预留字段3,预留字段4,社保种类,社保号,医保号,公积金号,工资开户行,工资卡号,合同编号,合同属地,班制,职级,紧急联系人,紧急联系电话,预留字段5,预留字段6,预留字段7,预留字段8,备注";

    /// <summary>
    /// The prefix plus the first 8 hex digits of a new Guid, e.g. "E" + "3f9a0c12"; fresh staff
    /// codes and department names keep each test's rows apart from every other test's.
    /// </summary>
    private static string U(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// Adds a department under parent 1 and returns its id; its full name is "/" + name, the form
    /// the bulk import looks departments up by.
    /// </summary>
    private static int Dept(string name)
    {
        // The path needs the new id, which exists only after the insert, so the row first gets the
        // parent's path '.1.'.
        int id = Convert.ToInt32(Db.Scalar("insert into hr_dept(pid,deptname,fulldeptname,path) values(1,@n,@f,'.1.') returning id", ("n", name), ("f", "/" + name)));
        // E.g. id 57 turns the path into '.1.57.'.
        Db.Execute("update hr_dept set path=@p where id=@i", ("p", ".1." + id + "."), ("i", id));
        return id;
    }

    /// <summary>
    /// col is pasted into the SQL as text, so callers pass fixed column names; a null column comes
    /// back as DBNull.Value, which several asserts compare against.
    /// </summary>
    private static object Col(string code, string col) => Db.Scalar($"select {col} from hr_profiles where staffcode=@c", ("c", code));

    /// <summary>
    /// count(*) comes back as a 64-bit value, hence the cast to long and the 1L and 0L the tests
    /// compare with.
    /// </summary>
    private static long Count(string code) => (long)Db.Scalar("select count(*) from hr_profiles where staffcode=@c", ("c", code));

    /// <summary>A row of the sheet: the given header=value pairs, every other header empty.</summary>
    private static string[] Row(string headers, params (string h, string v)[] values)
    {
        // Cells follow the order of headers, so the row lines up with a header row built from the
        // same string.
        var cols = headers.Split(',');
        var row = new string[cols.Length];
        // FirstOrDefault yields a default tuple when no pair names the header, and its null v
        // becomes ""; if two pairs name one header the first wins. Matching is exact, spaces
        // included, so " 职位 " must be passed with its spaces.
        for (int i = 0; i < cols.Length; i++) row[i] = values.FirstOrDefault(v => v.h == cols[i]).v ?? "";
        return row;
    }

    /// <summary>
    /// Zero-based column index to its letters: 0 is A, 25 is Z, 27 is AB (27/26=1 gives A, 27%26=1
    /// gives B), and 65, the last of the 66 export headers, is BN. Only one or two letters are
    /// produced.
    /// </summary>
    private static string Cell(int c) => (c >= 26 ? ((char)('A' + c / 26 - 1)).ToString() : "") + (char)('A' + c % 26);

    /// <summary>The plainest .xlsx: one sheet of inline strings; an empty row stays empty.</summary>
    internal static byte[] Xlsx(params string[][] rows)
    {
        // Namespace of the relationship types, shared by the package and workbook relationship
        // parts.
        const string rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        var ms = new MemoryStream();
        // leaveOpen is true so ms outlives the archive; the archive must be disposed before
        // ms.ToArray below, since only then is the zip written out in full.
        using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
        {
            // Writes one entry; disposing the writer flushes the text into the entry before the
            // next entry is created.
            void Add(string name, string xml) { using var w = new StreamWriter(zip.CreateEntry(name).Open()); w.Write(xml); }
            // The content types, package relationship, workbook and workbook relationship parts
            // tie the single sheet into a workbook a reader can open.
            Add("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/>" +
                "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
            Add("_rels/.rels", $"<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"{rel}/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
            Add("xl/workbook.xml", $"<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"{rel}\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
            Add("xl/_rels/workbook.xml.rels", $"<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"{rel}/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
            var sheet = new StringBuilder("<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
            // Rows are numbered from 1 as in a sheet: rows[0], the header row, becomes row 1.
            for (int r = 0; r < rows.Length; r++)
            {
                sheet.Append($"<row r=\"{r + 1}\">");
                // An empty string gets no cell at all, so a row of only empty values, such as new
                // string[0], is written as an empty row; SecurityElement.Escape keeps characters
                // like & and < from breaking the XML.
                for (int c = 0; c < rows[r].Length; c++)
                    if (rows[r][c] != "") sheet.Append($"<c r=\"{Cell(c)}{r + 1}\" t=\"inlineStr\"><is><t>{SecurityElement.Escape(rows[r][c])}</t></is></c>");
                sheet.Append("</row>");
            }
            Add("xl/worksheets/sheet1.xml", sheet + "</sheetData></worksheet>");
        }
        return ms.ToArray();
    }

    /// <summary>Posts file to the upload page (Button1); returns the answer's html.</summary>
    private static async Task<string> Upload(string page, string fileName, byte[] file, params (string, string)[] fields) => await Upload(false, page, fileName, file, fields);

    /// <summary>
    /// With fails set the post must answer 500 instead of 200; a null file posts no upload part at
    /// all, which is how the no-file cases are made.
    /// </summary>
    private static async Task<string> Upload(bool fails, string page, string fileName, byte[] file, params (string, string)[] fields)
    {
        var b = await Browser.Admin();
        // The form is fetched first so the post can carry the page's own state along with the
        // given fields.
        var form = await b.Get(P + page);
        // Button1 starts the import; the fields given after it may add or override values, such as
        // cb_del.
        var post = new Dictionary<string, string> { ["Button1"] = "x" };
        foreach (var (k, v) in fields) post[k] = v;
        var res = await b.Post(form, post, file == null ? null : new Dictionary<string, (string, byte[])> { ["FileUpload1"] = (fileName, file) });
        Assert.Equal(fails ? HttpStatusCode.InternalServerError : HttpStatusCode.OK, res.Status);
        return res.Html;
    }

    /// <summary>Clicks Button1 of a page inside the master and downloads the file it sends the browser to.</summary>
    private static async Task<(string Location, byte[] File)> Download(string page, params (string id, string value)[] fields)
    {
        var b = await Browser.Admin();
        // Submitting Button1 must answer with a redirect whose Location names the generated file.
        var res = await b.Submit(await b.Get(P + page), "Button1", fields);
        Assert.Equal(HttpStatusCode.Redirect, res.Status);
        // The file is fetched by a separate HttpClient, which carries none of the browser's
        // cookies; Location is resolved against the address of the page that answered, so a
        // relative path works too.
        using var http = new HttpClient();
        return (res.Location, await http.GetByteArrayAsync(new Uri(new Uri(Browser.Root + res.Url), res.Location)));
    }

    private static string XlsxText(byte[] xlsx)
    {
        using var zip = new ZipArchive(new MemoryStream(xlsx));
        // Joins the text of every part under xl/, sheets and any shared strings alike, so a value
        // is found wherever the export stores it.
        return string.Concat(zip.Entries.Where(e => e.FullName.StartsWith("xl/")).Select(e => new StreamReader(e.Open()).ReadToEnd()));
    }

    // ---- J-PT-25: export all profiles ----

    [Fact]
    public async Task ExportWritesEveryProfileUnderTheImportHeaders()
    {
        // a gets a department, a join date and a rank; c gets only a code and a name.
        string a = U("E"), c = U("E"), dept = U("导出部");
        int deptid = Dept(dept);
        Db.Execute("insert into hr_profiles(staffcode,displayname,deptid,dept,joinin,rank) values(@c,'导出甲',@d,'x','2019-04-05','P3')", ("c", a), ("d", deptid));
        Db.Execute("insert into hr_profiles(staffcode,displayname) values(@c,'导出乙')", ("c", c));
        var (location, file) = await Download("staff_staff_export.aspx");
        // The export must redirect to a new .xlsx under /profile/temp/, named by a 36-character
        // GUID.
        Assert.Matches("^/profile/temp/[-0-9a-f]{36}\\.xlsx$", location);
        string text = XlsxText(file);
        // Wrapping each header in > and < requires it as a whole text node, not as part of a
        // longer one.
        foreach (string h in ExportHeaders.Split(','))
            Assert.Contains(">" + h + "<", text);
        // "/" + dept is the full name Dept wrote into hr_dept, reached through deptid, since the
        // profile's own dept column holds 'x'.
        foreach (string s in new[] { a, c, "导出甲", "导出乙", "/" + dept, "2019-04-05", "P3" })
            Assert.Contains(s, text);
    }

    // ---- J-PT-2: bulk import with the export's headers ----

    [Fact]
    public async Task BulkImportInsertsRowsAndTakesTheDepartmentByItsFullName()
    {
        string a = U("B"), c = U("B"), dept = U("导入部");
        int deptid = Dept(dept);
        // Row a gives a department by its full name and several typed fields; row c names a
        // department that does not exist and sets a leave date.
        byte[] file = Xlsx(ExportHeaders.Split(','),
            Row(ExportHeaders, ("员工ID", "1"), ("中文姓名", "批量甲"), ("员工号", a), ("员工部门", "/" + dept), ("入职日期", "2021-02-03"), ("QQ", "12345"), ("员工职级", "P2"), ("预留字段5", "五")),
            Row(ExportHeaders, ("中文姓名", "批量乙"), ("员工号", c), ("员工部门", "/没有的部门"), ("离职日期", "2022-07-08")));
        string html = await Upload("staff_staff_Import.aspx", "profiles.xlsx", file);
        Assert.Contains("操作成功", html);
        Assert.Equal(1L, Count(a));
        Assert.Equal("批量甲", Col(a, "displayname"));
        // The full name "/" + dept resolves to the department, whose short name is stored in dept
        // and whose id in deptid.
        Assert.Equal(dept, Col(a, "dept"));
        Assert.Equal(deptid, Col(a, "deptid"));
        Assert.Equal(new DateTime(2021, 2, 3), Col(a, "joinin"));
        // An empty date cell leaves the date null, not set to a default date.
        Assert.Equal(DBNull.Value, Col(a, "leavedate"));
        Assert.Equal("12345", Col(a, "qq"));
        Assert.Equal("P2", Col(a, "rank"));
        Assert.Equal("五", Col(a, "prev5"));
        // Both rows of one upload carry the same guid.
        Assert.Equal(Col(a, "guid"), Col(c, "guid"));
        Assert.Equal("admin", Col(c, "opusername"));
        Assert.Equal(new DateTime(2022, 7, 8), Col(c, "leavedate"));
        // An unknown full name leaves deptid null, yet the row is still inserted.
        Assert.Equal(DBNull.Value, Col(c, "deptid"));
    }

    [Fact]
    public async Task ImportRefusesNoFileOrAFileThatIsNotExcel()
    {
        // With no file at all, the page asks for one.
        Assert.Contains("请选择文件", await Upload("staff_staff_Import.aspx", null, null));
        string a = U("X");
        byte[] file = Xlsx(ExportHeaders.Split(','), Row(ExportHeaders, ("中文姓名", "不导入"), ("员工号", a)));
        // A valid workbook under a .txt name is refused by its extension alone, and none of its
        // rows is stored.
        string html = await Upload("staff_staff_Import.aspx", "profiles.txt", file);
        Assert.Contains("请上传Excel文件(.xls或.xlsx)", html);
        Assert.DoesNotContain("操作成功", html);
        Assert.Equal(0L, Count(a));
    }

    // ---- J-PT-3: row-by-row upsert with the list export's headers ----

    [Fact]
    public async Task ListImportUpdatesByStaffCodeInsertsNewCodesAndSkipsRowsWithoutOne()
    {
        // known exists beforehand with a name, a title and a mobile; fresh is a new code; nameless
        // serves as the name on a row that has no staff code.
        string known = U("L"), fresh = U("L"), nameless = U("无号");
        Db.Execute("insert into hr_profiles(staffcode,displayname,title,mobile) values(@c,'旧名','旧职位','13900000000')", ("c", known));
        // The list export's headers; " 职位 " has spaces on both sides, and the title assert below
        // requires the import to map it to title all the same.
        const string headers = "姓名,员工号,部门, 职位 ,工作城市,入职日期,离职日期,原公司及职务,紧急联系人1姓名,紧急联系人2电话,离职去向";
        byte[] file = Xlsx(headers.Split(','),
            Row(headers, ("姓名", "新名"), ("员工号", known), ("部门", "研发部"), (" 职位 ", "经理"), ("工作城市", "上海"), ("入职日期", "2020-01-02"), ("紧急联系人1姓名", "联系人")),
            Row(headers, ("姓名", nameless), ("部门", "研发部")),
            Row(headers, ("姓名", "新人"), ("员工号", fresh), ("工作城市", "北京"), ("原公司及职务", "甲公司"), ("紧急联系人2电话", "010-1"), ("离职去向", "乙公司")));
        string html = await Upload("staff_staff_Import.aspx", "list.xlsx", file);
        Assert.Contains("导入成功", html);

        // A row for an existing code updates that profile instead of adding a second one.
        Assert.Equal(1L, Count(known));
        Assert.Equal("新名", Col(known, "displayname"));
        Assert.Equal("经理", Col(known, "title"));
        Assert.Equal("研发部", Col(known, "dept"));
        Assert.Equal("上海", Col(known, "workcity"));
        Assert.Equal("联系人", Col(known, "ugtname1"));
        Assert.Equal(new DateTime(2020, 1, 2), Col(known, "joinin"));
        // The sheet has no mobile column, so the earlier value stays.
        Assert.Equal("13900000000", Col(known, "mobile"));
        // An update records the operator as lastopusername and stamps lastupdate.
        Assert.Equal("admin", Col(known, "lastopusername"));
        Assert.NotEqual(DBNull.Value, Col(known, "lastupdate"));

        Assert.Equal(1L, Count(fresh));
        Assert.Equal("新人", Col(fresh, "displayname"));
        Assert.Equal("甲公司", Col(fresh, "ocompany"));
        Assert.Equal("010-1", Col(fresh, "ugttel2"));
        Assert.Equal("乙公司", Col(fresh, "leaveto"));
        // A new code is inserted with the operator's name and uid.
        Assert.Equal("admin", Col(fresh, "opusername"));
        Assert.Equal(1, Col(fresh, "opuid"));

        // The row without a staff code is neither inserted nor matched to any profile.
        Assert.Equal(0L, (long)Db.Scalar("select count(*) from hr_profiles where displayname=@n", ("n", nameless)));
    }

    // ---- J-PA-9: bulk import with the staff id kept ----

    [Fact]
    public async Task ProfileImportKeepsTheStaffIdSkipsEmptyRowsAndLeavesEmptyDatesNull()
    {
        string a = U("P"), c = U("P");
        // A random id in 700000..899999 keeps the staff ids taken from the sheet clear of other
        // runs; c gets id + 1.
        int id = 700000 + Random.Shared.Next(200000);
        (string, string)[] Filled(string code, int staffid, string name) => new[] { ("员工ID", staffid.ToString()), ("中文姓名", name), ("员工号", code), ("职务", "主管"), ("员工状态", "在职"),
            ("入职日期", "2018-03-04"), ("合同到期", "2024-03-03"), ("出生年月", "1990-05-06"), ("预留字段8", "八"), ("QQ", "888") };
        // The sheet holds the header row, a's row, an empty row from new string[0], then c's row
        // with the join date left out.
        byte[] file = Xlsx(ProfileHeaders.Split(','), Row(ProfileHeaders, Filled(a, id, "档案甲")), new string[0], Row(ProfileHeaders, Filled(c, id + 1, "档案乙").Where(f => f.Item1 != "入职日期").ToArray()));
        string html = await Upload("Import_Profile.aspx", "profiles.xlsx", file);
        Assert.Contains("操作成功", html);
        // staffid comes from the 员工ID cell rather than from the database.
        Assert.Equal(id, Col(a, "staffid"));
        Assert.Equal(id + 1, Col(c, "staffid"));
        Assert.Equal("主管", Col(a, "title"));
        Assert.Equal("在职", Col(a, "status"));
        Assert.Equal(new DateTime(2024, 3, 3), Col(a, "htend"));
        Assert.Equal(new DateTime(1990, 5, 6), Col(a, "birthday"));
        // c's missing join date is stored as null, and the empty row between a and c adds nothing:
        // the count below finds exactly the two ids.
        Assert.Equal(DBNull.Value, Col(c, "joinin"));
        Assert.Equal("八", Col(c, "prev8"));
        Assert.Equal("888", Col(c, "qq"));
        Assert.Equal(2L, (long)Db.Scalar("select count(*) from hr_profiles where staffid in (@a,@b)", ("a", id), ("b", id + 1)));
    }

    /// <summary>
    /// Three bad uploads, each with cb_del ticked: no file, a workbook named .txt, and a real
    /// workbook whose join date '待定' is not a date. A null message marks the last case, which must
    /// answer 500; "" lets the Contains check pass for the no-file case.
    /// </summary>
    [Theory]
    [InlineData(null, "")]
    [InlineData("profiles.txt", "请上传Excel文件(.xls或.xlsx)")]
    [InlineData("profiles.xlsx", null)]
    public async Task ProfileImportWithoutAGoodFileClearsNothing(string fileName, string message)
    {
        string a = U("P");
        // A null message selects the unparsable join date; otherwise the row is well formed.
        byte[] file = fileName == null ? null : Xlsx(ProfileHeaders.Split(','), Row(ProfileHeaders, ("员工ID", (700000 + Random.Shared.Next(200000)).ToString()), ("中文姓名", "档案丙"), ("员工号", a), ("入职日期", message == null ? "待定" : "2018-03-04")));
        string html = await Upload(message == null, "Import_Profile.aspx", fileName, file, ("cb_del", "on"));
        Assert.Contains(message ?? "", html);
        Assert.DoesNotContain("操作成功", html);
        // The profile with staff code 1001 must still be there, so ticking cb_del removed nothing
        // when the import did not go through, and the sheet's own row was not stored either.
        Assert.Equal(1L, Count("1001"));
        Assert.Equal(0L, Count(a));
    }

    // ---- J-PS-21: the fields of the profile export ----

    [Fact]
    public async Task ExportFieldsTicksTheUsedFieldsAndSavesTheChoice()
    {
        // The page stores its choice in the web app's profile_field_used.xml, five folders up from
        // the test output; its bytes are kept so the finally block can restore the file whatever
        // the asserts do.
        string used = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../src/profile/app_data/profile_field_used.xml"));
        byte[] original = File.ReadAllBytes(used);
        try
        {
            var b = await Browser.Admin();
            var page = await b.Get(P + "staff_export_field.aspx");
            Assert.Contains("checked=\"checked\" value=\"staffcode\"", page.Html);
            // The enname checkbox has a generated name, read from the page so it can be posted
            // ticked.
            string en = Regex.Match(page.Html, "name=\"([^\"]*)\" value=\"enname\"").Groups[1].Value;
            Assert.NotEqual("", en);
            // A copy of the page whose staffcode box is no longer checked, so the post leaves
            // staffcode out.
            var unticked = page with { Html = page.Html.Replace("checked=\"checked\" value=\"staffcode\"", "value=\"staffcode\"") };
            // btn_update's name is also looked up in the page before pressing it.
            var saved = await b.Post(unticked, new Dictionary<string, string> { [en] = "enname", [Browser.Name(page.Html, "btn_update")] = "保存" });
            Assert.Contains("操作成功", saved.Html);
            string xml = File.ReadAllText(used);
            // A ticked field keeps its caption as value, the unticked staffcode is left with an
            // empty value, and untouched fields such as sex keep theirs.
            Assert.Matches("<name>enname</name>\\s*<value>英文名</value>", xml);
            Assert.Matches("<name>staffcode</name>\\s*<value\\s*(/>|></value>)", xml);
            Assert.Matches("<name>sex</name>\\s*<value>性别</value>", xml);

            // On reload, the page reads its ticks back from the saved file.
            var again = await b.Get(P + "staff_export_field.aspx");
            Assert.Matches("checked=\"checked\" value=\"enname\"", again.Html);
            Assert.DoesNotMatch("checked=\"checked\" value=\"staffcode\"", again.Html);
        }
        finally
        {
            File.WriteAllBytes(used, original);
        }
    }

    // ---- J-PT-15: salary slips ----

    [Fact]
    public async Task SalarySlipsHoldEveryEmployeeOfTheMonth()
    {
        // A past year keeps the month apart from current slips; a and c are paid in November,
        // other in December.
        int year = DateTime.Now.Year - 3;
        string a = U("S"), c = U("S"), other = U("S");
        foreach (var (code, month, total) in new[] { (a, 11, 5101.5), (c, 11, 5202.0), (other, 12, 5303.0) })
            Db.Execute("insert into hr_salary(staffcode,displayname,dept,basic,total,year,month) values(@c,@c,'薪资部',5000,@t,@y,@m)", ("c", code), ("t", total), ("y", year), ("m", month));
        // Asks for November of that year; the answer is an .xls under /profile/temp/.
        var (location, file) = await Download("staff_print_list.aspx", ("ddl_year", year.ToString()), ("ddl_month", "11"));
        Assert.Matches("^/profile/temp/[-0-9a-f]{36}\\.xls$", location);
        // The .xls is read as raw bytes: codes and amounts show up under Latin-1, while the
        // Chinese text is searched as UTF-16 decoded from offset 0 and from offset 1, since the
        // text may start on an odd byte.
        string latin = Encoding.Latin1.GetString(file), utf16 = Encoding.Unicode.GetString(file) + Encoding.Unicode.GetString(file, 1, file.Length - 1);
        Assert.Contains(a, latin);
        Assert.Contains(c, latin);
        Assert.Contains("5101.5", latin);
        // December's slip is left out.
        Assert.DoesNotContain(other, latin);
        Assert.Contains("示例公司" + year + "年11月工资单", utf16);
        Assert.Contains("实发薪金", utf16);
    }
}
