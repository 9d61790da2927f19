/*
 * Drives admin pages of several web applications through a scripted browser and checks the
 * resulting HTML, database rows through Db, and files under the source tree. OtherAdminTests holds
 * tests that can run alongside others, and it shares helpers with the serial class: Src for disk
 * paths, U for unique tags, and Click for an administrator's single button press. The inventory
 * import tests build a small xlsx in memory with Xlsx and Row and post it with Import.
 * OtherAdminSerialTests rewrites email.xml, web.config, the temp folder or whole tables, so it
 * runs in a collection without parallelization and restores files in finally blocks.
 */
using System.IO.Compression;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;

namespace HrWeb.Tests;

/// <summary>Other admin pages: /helpdesk admin home, tools and inventory import, /Vote about page, /Appform EWS settings.</summary>
public class OtherAdminTests
{
    /// <summary>
    /// Goes five folders up from the test binaries' folder and then into src; every path on disk
    /// that the tests read or write is built from this one.
    /// </summary>
    public static readonly string Src = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../src"));
    /// <summary>
    /// Takes the first 8 of the 32 hex digits of a new GUID ("N" format has no hyphens), so tags
    /// stay short yet rarely clash between tests that share the database.
    /// </summary>
    public static string U() => Guid.NewGuid().ToString("N")[..8];

    /// <summary>Gets url as the administrator and clicks button with the fields.</summary>
    public static async Task<Page> Click(string url, string button, params (string, string)[] fields)
    {
        // Each call makes a new administrator session, so no cookies or form state carry over
        // between clicks.
        var b = await Browser.Admin();
        // Submit posts back the form of the page fetched first; the given fields add to or replace
        // that form's values.
        return await b.Submit(await b.Get(url), button, fields);
    }

    /// <summary>
    /// Builds the fewest parts the import reads: content types, the package relationship to the
    /// workbook, a one-sheet workbook, its relationship and sheet1. All cells are inline strings,
    /// so no shared strings part is needed.
    /// </summary>
    private static byte[] Xlsx(params string[][] rows)
    {
        var ms = new MemoryStream();
        // leaveOpen true keeps the MemoryStream usable after disposal, which writes the zip's
        // central directory; the bytes are read only after this block ends.
        using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
        {
            // Each entry's writer is disposed at once, which flushes it before the next entry is
            // created; in Create mode only one entry can be open at a time.
            void Add(string name, string xml) { using var w = new StreamWriter(zip.CreateEntry(name).Open()); w.Write(xml); }
            const string rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships", pkg = "http://schemas.openxmlformats.org/package/2006/relationships";
            Add("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/>" +
                "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
            Add("_rels/.rels", $"<Relationships xmlns=\"{pkg}\"><Relationship Id=\"rId1\" Type=\"{rel}/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
            Add("xl/workbook.xml", $"<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"{rel}\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
            Add("xl/_rels/workbook.xml.rels", $"<Relationships xmlns=\"{pkg}\"><Relationship Id=\"rId1\" Type=\"{rel}/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
            var sheet = new StringBuilder("<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
            for (int r = 0; r < rows.Length; r++)
                sheet.Append($"<row r=\"{r + 1}\">" + string.Concat(rows[r].Select((v, c) => $"<c r=\"{(c < 26 ? "" : "A")}{(char)('A' + c % 26)}{r + 1}\" t=\"inlineStr\"><is><t>{SecurityElement.Escape(v)}</t></is></c>")) + "</row>");
            Add("xl/worksheets/sheet1.xml", sheet + "</sheetData></worksheet>");
        }
        // Runs after the using block, so the archive is complete.
        return ms.ToArray();
    }

    // The Excel headers Import_Data maps, in its order; the first is ID, the second the name column.
    private const string PcHeaders = "ID,机器名,资产编号,机器型号,序列号,使用者,使用部门,机器用途,使用状态,操作系统,Office,所属组织,存放位置,IP地址,MAC地址,主板号,制造商,购买时间,保修到期日,预留字段1,预留字段2,显示器,CPU,内存,硬盘,鼠标,键盘,光驱,网卡,声卡,备注";
    private const string AssetHeaders = "ID,资材名称,制造商,IP,MAC,资材类别,使用状态,所属组织,使用部门,使用人,连接类型,外设序列号,存储位置,购买时间,保修到期日,产品供应商,产品价格,联系人姓名,联系人电话,预留字段1,预留字段2,备注";
    private const string SoftwareHeaders = "ID,软件名称,软件供应商,软件序列号,软件类别,所属组织,使用部门,软件版本,限制用户数,购买时间,技术支持到期日,技术联系人,技术联系电话,软件价格,编程语言,支持操作系统,数据库,预留字段1,预留字段2,备注";

    /// <summary>A row of the headers: the id, the name, 使用部门 = dept, every other cell its header.</summary>
    private static string[] Row(string headers, int id, string name, string dept)
        => headers.Split(',').Select((h, i) => i == 0 ? id.ToString() : i == 1 ? name : h == "使用部门" ? dept : h).ToArray();

    private static async Task<Page> Import(string types, byte[] file, bool del = false, string fileName = "list.xlsx")
    {
        // A browser with no login: the import page is used here without a session.
        var b = new Browser();
        // types selects the target table and the page title (see the theory data below).
        var page = await b.Get("/helpdesk/helpdesk/Import_Data.aspx?types=" + types);
        var fields = new Dictionary<string, string> { ["Button1"] = "导入" };
        // A checked checkbox posts "on" and an unchecked one posts nothing, so cb_del is added
        // only when del is set.
        if (del) fields["cb_del"] = "on";
        // A null file sends no FileUpload1 part, like a form submitted with no file chosen.
        return await b.Post(page, fields, file == null ? null : new Dictionary<string, (string, byte[])> { ["FileUpload1"] = (fileName, file) });
    }

    /// <summary>
    /// Ids run from 1,000,000 to 1,999,999,999, so id + 1 stays below int.MaxValue, and they never
    /// meet the ids under 1,000,000 used by the wipe test.
    /// </summary>
    private static int NewId() => Random.Shared.Next(1_000_000, 2_000_000_000);

    [Theory]
    [InlineData("/helpdesk/Admin/Setting_Tool.aspx", "/helpdesk/deny.aspx")]
    [InlineData("/Vote/Admin/About_Intro.aspx", "/Vote/deny.aspx")]
    [InlineData("/Appform/Admin/Config_Email_EWS.aspx", "/Appform/deny.aspx")]
    public async Task NonAdministratorsGoToTheDenyPageOfTheirApplication(string url, string deny)
    {
        string name = "plain" + U();
        // A user row with no admin rights, under a unique name.
        Db.Execute("insert into users_users(username,password,displayname) values(@u,'CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C','普通')", ("u", name));
        var b = new Browser();
        await b.Login(name, "123456");
        Assert.True((await b.Get(url)).RedirectsTo(deny));
        // A browser with no session at all is sent to the same deny page.
        Assert.True((await new Browser().Get(url)).RedirectsTo(deny));
        // The deny page itself loads for the logged-in user and shows its message.
        Assert.Contains("没有权限", (await b.Get(deny)).Html);
    }

    [Fact]
    public async Task AdminHomeShowsTheApplicationFolder()
    {
        var page = await (await Browser.Admin()).Get("/helpdesk/Admin/Default.aspx");
        // The label shows Src plus "helpdesk/" with a trailing slash, that is, the application's
        // folder on disk.
        Assert.Contains($"<span id=\"lb_path\">{Src}/helpdesk/</span>", page.Html);
    }

    [Fact]
    public async Task VoteAboutPageShowsItsTitleInTheMasterWithinTheTrial()
    {
        var page = await (await Browser.Admin()).Get("/Vote/Admin/About_Intro.aspx");
        Assert.Contains("<span id=\"ctl00_lbl_current_page_name\">关于</span>", page.Html);
        Assert.DoesNotContain("试用版", page.Html);
    }

    [Theory]
    [InlineData("pc", "导入PC数据", "helpdesk_pc", "pcname", PcHeaders)]
    [InlineData("asset", "导入外设数据", "helpdesk_pc_asset", "assetname", AssetHeaders)]
    [InlineData("software", "导入软件数据", "helpdesk_software", "softwarename", SoftwareHeaders)]
    public async Task ImportFillsTheInventoryTableFromExcel(string types, string title, string table, string nameColumn, string headers)
    {
        // The title depends on types and is checked anonymously before anything is imported.
        Assert.Contains($"<span id=\"lbl_title\">{title}</span>", (await new Browser().Get("/helpdesk/helpdesk/Import_Data.aspx?types=" + types)).Html);
        string tag = U();
        int id = NewId();
        // A header row, then two data rows with ids id and id + 1 and names tag+甲 and tag+乙.
        var page = await Import(types, Xlsx(headers.Split(','), Row(headers, id, tag + "甲", "技术部"), Row(headers, id + 1, tag + "乙", "销售部")));
        Assert.Contains("alert('操作成功')", page.Html);
        // The match is on both id and name, so a leftover row with the same id cannot pass; dept
        // comes from the 使用部门 cell.
        Assert.Equal("技术部", Db.Scalar($"select dept from {table} where id=@id and {nameColumn}=@n", ("id", id), ("n", tag + "甲")));
        Assert.Equal("销售部", Db.Scalar($"select dept from {table} where id=@id and {nameColumn}=@n", ("id", id + 1), ("n", tag + "乙")));
        // Row fills each unnamed cell with its own header text, so buydate holds the literal text
        // 购买时间: the cell reaches the column as text.
        Assert.Equal("购买时间", Db.Scalar($"select buydate from {table} where id=@id", ("id", id)));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public async Task ImportEmptiesTheTableFirstOnlyWhenAskedAndGivenAFile(bool withFile)
    {
        int old = NewId(), id = NewId();
        Db.Execute("insert into helpdesk_software(id,softwarename) values(@id,'旧')", ("id", old));
        // del is true in both cases; only the file differs.
        var page = await Import("software", withFile ? Xlsx(SoftwareHeaders.Split(','), Row(SoftwareHeaders, id, "新" + U(), "")) : null, del: true);
        // No file means no success alert.
        Assert.Equal(withFile, page.Html.Contains("alert('操作成功')"));
        // With a file the old row is deleted before the import; without one it remains.
        Assert.Equal(withFile ? 0L : 1L, Db.Scalar("select count(*) from helpdesk_software where id=@id", ("id", old)));
        Assert.Equal(withFile ? 1L : 0L, Db.Scalar("select count(*) from helpdesk_software where id=@id", ("id", id)));
    }

    [Fact]
    public async Task ImportTakesOnlyExcelFilesAndKeepsTheTableOtherwise()
    {
        int old = NewId();
        Db.Execute("insert into helpdesk_software(id,softwarename) values(@id,'旧')", ("id", old));
        // CSV text under a .csv name, with deletion asked for.
        var page = await Import("software", Encoding.UTF8.GetBytes("ID,软件名称\n1,新"), del: true, fileName: "list.csv");
        Assert.Contains("请上传Excel文件", page.Html);
        // The refused upload deletes nothing, even with cb_del checked.
        Assert.Equal(1L, Db.Scalar("select count(*) from helpdesk_software where id=@id", ("id", old)));
    }

    [Fact]
    public async Task BackupWritesTheDatabaseToDbbackAndSendsTheBrowserThere()
    {
        var b = await Browser.Admin();
        var page = await b.Submit(await b.Get("/helpdesk/Admin/Setting_Tool.aspx"), "btn_back");
        // Captures the relative link ../dbback/appform_ plus 14 digits plus .bak from the script;
        // with no match Groups[1].Value is "", which the next assert rejects.
        string url = Regex.Match(page.Html, @"alert\('操作成功,请保存数据库'\);location.href='(\.\./dbback/appform_\d{14}\.bak)'").Groups[1].Value;
        Assert.NotEqual("", url);
        // url[3..] drops "../", giving dbback/... under src/helpdesk; the backup file must contain
        // a table name.
        Assert.Contains("helpdesk_software", File.ReadAllText(Path.Combine(Src, "helpdesk", url[3..])));
        // The same file is also served over HTTP.
        Assert.Equal(HttpStatusCode.OK, (await b.Get("/helpdesk/" + url[3..])).Status);
    }

    [Fact]
    public async Task InstallRunsTheSchemaFileAndReportsTheFirstFailingBatch()
    {
        // The database is installed already: the first batch of hr.sql (users_users) cannot run again.
        var page = await Click("/helpdesk/Admin/Setting_Tool.aspx", "btn_install");
        // The page prints the exception as "An error occured: ..."; [^\n]* keeps the table name on
        // the same line as the exception type.
        Assert.Matches("An error occured: System.Data.SqlClient.SqlException[^\n]*users_users", page.Html);
        Assert.DoesNotContain("alert('操作成功')", page.Html);
    }
}

/// <summary>
/// DisableParallelization stops this collection from running alongside any other.
/// </summary>
[CollectionDefinition("other_admin_serial", DisableParallelization = true)]
public class OtherAdminSerialCollection { }

/// <summary>The jobs that rewrite shared files (email.xml, web.config), the temp folder or every table: they run alone.</summary>
[Collection("other_admin_serial")]
public class OtherAdminSerialTests
{
    private static readonly string Src = OtherAdminTests.Src;
    /// <summary>
    /// The same email.xml serves both the helpdesk and Appform email pages.
    /// </summary>
    private static readonly string EmailXml = Path.Combine(Src, "profile/app_data/email.xml");
    private static string U() => OtherAdminTests.U();

    /// <summary>The message the sink in .run/DIR kept for the address to.</summary>
    private static string Kept(string dir, string to)
        => Directory.GetFiles(Path.Combine(Src, "../.run", dir, "new")).Select(File.ReadAllText).Single(m => m.Contains(to));

    /// <summary>Gets url until the page shows the box issendmail as on says. A changed web.config restarts the
    /// application; Mono cuts off or leaves unanswered the requests that come while the old one unloads, and until
    /// the new one runs a request may still get the old settings: so it waits a little first.</summary>
    private static async Task<Page> Await(Browser b, string url, bool on)
    {
        // Up to 61 tries: 3 s before the first and 500 ms before each later one, about 33 s in
        // all.
        for (int i = 0; ; i++)
        {
            await Task.Delay(i == 0 ? 3000 : 500);
            // Reset on each try, so a failed request is not judged by an earlier page.
            Page page = null;
            try { page = await b.Get(url); }
            catch (Exception e) when (e is HttpRequestException || e is IOException) { }
            // Matches either the checked attribute or the self-closing tag. After the last try the
            // page is returned as it stands, which is null if that request failed.
            if (page != null && Regex.IsMatch(page.Html, "id=\"cb_issendmail\" type=\"checkbox\" name=\"cb_issendmail\"" + (on ? " checked" : " />")) || i == 60) return page;
        }
    }

    [Theory]
    [InlineData("/helpdesk/Admin/Config_Email.aspx", "save", "操作成功", "1")]
    [InlineData("/Appform/Admin/Config_Email_EWS.aspx", "Button1", "保存成功", "0")]
    public async Task SavingWritesEmailXmlAndTheAppSettings(string url, string button, string message, string netSendmail)
    {
        // Split('/')[1] is "helpdesk" or "Appform" (index 0 is empty), so each page's own
        // web.config is used.
        string config = Path.Combine(Src, url.Split('/')[1], "web.config");
        // Byte copies, for the exact comparisons and restores below.
        byte[] webConfig = File.ReadAllBytes(config), email = File.ReadAllBytes(EmailXml);
        var b = await Browser.Admin();
        string tag = "org" + U(), off = "<input id=\"cb_issendmail\" type=\"checkbox\" name=\"cb_issendmail\" />";
        try
        {
            // An empty cb_issendmail turns sending off, as the asserted value 0 shows.
            var page = await b.Submit(await b.Get(url), button, ("cb_issendmail", ""), ("txt_organizer", tag));
            Assert.Contains($"alert('{message}')", page.Html);
            // Asserts the saved layout: a newline and four spaces between key and value.
            Assert.Contains("<key>organizer</key>\n    <value>" + tag + "</value>", File.ReadAllText(EmailXml));
            // Saving rewrites web.config, so Await waits for the restarted application.
            page = await Await(b, url, false);
            Assert.Contains(off, page.Html);
            string settings = File.ReadAllText(config);
            Assert.Contains("<add key=\"issendmail\" value=\"0\" />", settings);
            // isusenetsendmail differs by page: 1 for helpdesk, 0 for Appform.
            Assert.Contains($"<add key=\"isusenetsendmail\" value=\"{netSendmail}\" />", settings);
            Assert.Contains($"value=\"{tag}\" name=\"txt_organizer\"", page.Html);
            // Saving the first values again gives back the files as they were.
            page = await b.Submit(page, button, ("cb_issendmail", "on"), ("txt_organizer", ""));
            Assert.Contains($"alert('{message}')", page.Html);
            Assert.DoesNotContain(off, (await Await(b, url, true)).Html);
            Assert.Equal(email, File.ReadAllBytes(EmailXml));
            Assert.Equal(webConfig, File.ReadAllBytes(config));
        }
        finally
        {
            // email.xml is always restored; web.config is written only if it differs, since
            // writing it restarts the application.
            File.WriteAllBytes(EmailXml, email);
            if (!File.ReadAllBytes(config).SequenceEqual(webConfig))
                File.WriteAllBytes(config, webConfig);
        }
    }

    [Fact]
    public async Task SmtpTestMailGoesOutWithTheSettingsOfTheForm()
    {
        // Restored in finally, whatever the test click stored in it.
        byte[] email = File.ReadAllBytes(EmailXml);
        string to = $"t{U()}@example.com", name = "HR-" + U();
        try
        {
            var page = await OtherAdminTests.Click("/helpdesk/Admin/Config_Email.aspx", "test", ("txt_testemail", to), ("txt_friendlyname", name));
            Assert.Contains("alert('系统已经发送邮件，请检测收件箱')", page.Html);
            // Kept requires exactly one kept message with this recipient (Single), which is why
            // the address is unique.
            string mail = Kept("mail", "To: " + to);
            // The form's friendly name becomes the quoted display name of the sender.
            Assert.Contains($"From: \"{name}\" <hr@example.com>", mail);
            // The subject is a UTF-8 encoded-word as defined for mail headers.
            Assert.Contains("Subject: =?utf-8?", mail);
        }
        finally
        {
            File.WriteAllBytes(EmailXml, email);
        }
    }

    [Fact]
    public async Task EwsTestMailGoesToTheExchangeServiceAsTheUserOfTheForm()
    {
        byte[] email = File.ReadAllBytes(EmailXml);
        string a = $"a{U()}@example.com", c = $"c{U()}@example.com", user = "u" + U();
        try
        {
            // Two recipients in one field, separated by a semicolon.
            var page = await OtherAdminTests.Click("/Appform/Admin/Config_Email_EWS.aspx", "btn_test", ("txt_text", a + ";" + c), ("txt_ews_username", user));
            Assert.Contains("alert('请检查邮箱')", page.Html);
            string mail = Kept("ews", a);
            // The sink's X-EWS-User header carries the form's user name prefixed with HR\.
            Assert.Contains($"X-EWS-User: HR\\{user}\n", mail);
            // The semicolon list arrives as two To addresses joined by ", ".
            Assert.Contains($"To: {a}, {c}\n", mail);
            Assert.Contains("From: hr@example.com\nTo:", mail);
            Assert.Contains("Subject: test email\n", mail);
            Assert.Contains("你能收到此封邮件说明邮件配置正确。", mail);
            // Without a recipient the service refuses the message, and the page fails with its answer.
            page = await OtherAdminTests.Click("/Appform/Admin/Config_Email_EWS.aspx", "btn_test", ("txt_text", ""));
            // The refusal reaches the browser as a 500 whose body holds the service's message.
            Assert.Equal(HttpStatusCode.InternalServerError, page.Status);
            Assert.Contains("At least one recipient is required", page.Html);
        }
        finally
        {
            File.WriteAllBytes(EmailXml, email);
        }
    }

    [Fact]
    public async Task ClearTempEmptiesTheTempFolder()
    {
        string temp = Path.Combine(Src, "helpdesk/temp"), file = Path.Combine(temp, U() + ".xlsx");
        // A subfolder too, so both files and folders must be removed.
        Directory.CreateDirectory(Path.Combine(temp, "sub"));
        File.WriteAllText(file, "x");
        var page = await OtherAdminTests.Click("/helpdesk/Admin/Setting_Tool.aspx", "btn_clear");
        Assert.Contains("alert('操作成功')", page.Html);
        // The folder itself stays; only its contents go.
        Assert.True(Directory.Exists(temp));
        Assert.Empty(Directory.GetFileSystemEntries(temp));
    }

    [Fact]
    public async Task WipeEmptiesEveryTableThatKeepDbDoesNotName()
    {
        string tag = U();
        // Ids under 1,000,000 stay clear of NewId's range.
        Db.Execute("insert into helpdesk_pc(id,pcname) values(@id,@n)", ("id", Random.Shared.Next(1, 1_000_000)), ("n", tag));
        // hr_config rows must survive the wipe, which the assert below checks.
        Db.Execute("insert into hr_config(types,name,orderid) values('wipe',@n,0)", ("n", tag));
        try
        {
            var page = await OtherAdminTests.Click("/helpdesk/Admin/Setting_Tool.aspx", "btn_del");
            // On failure the message shows where the page actually redirected.
            Assert.True(page.RedirectsTo("/helpdesk/Admin/Setting_Tool.aspx"), page.Location);
            Assert.Equal(0L, Db.Scalar("select count(*) from helpdesk_pc"));
            Assert.Equal(0L, Db.Scalar("select count(*) from hr_profiles"));
            Assert.Equal(1L, Db.Scalar("select count(*) from hr_config where types='wipe' and name=@n", ("n", tag)));
            // The admin account survives, so later tests can still log in.
            Assert.Equal(1L, Db.Scalar("select count(*) from users_users where username='admin'"));
        }
        finally
        {
            // The seeded employee the other tests log in with.
            Db.Execute("insert into hr_profiles(staffcode,pwd,displayname,sex,deptid,dept,status,prop,joinin,email) select '1001','CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C','张三','男',2,'人事部','在职','全职','2020-03-01','zhangsan@example.com' where not exists (select 1 from hr_profiles where staffcode='1001')");
        }
    }
}
