/*
 * Exercises the contract pages end to end. Each test seeds rows straight into the database through
 * Db, drives the pages with a Browser (the seeded admin, or a fresh user for the role test), then
 * checks the returned HTML and the stored rows. NewStaff, NewContract and NewDoc build the
 * employee → contract → document chain that the list and edit pages read. PostFile and Xlsx supply
 * multipart uploads and workbook bytes for the import and attachment tests. Tests share only the
 * database, so every seeded name carries a random tag from U, and regexes and counts match only
 * the rows that test made.
 */
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using F = System.Collections.Generic.Dictionary<string, string>;

namespace HrWeb.Tests;

/// <summary>Contracts: the contract centre pages, the employee contract lists, add/edit with attachments, delete.</summary>
public class ContractsTests
{
    /// <summary>
    /// Path prefix of the contract pages; every page url in the tests is P plus the page name.
    /// </summary>
    private const string P = "/profile/profile/";

    /// <summary>
    /// The "N" format has no dashes, so this gives 8 hex characters, e.g. "3f2a9c01". Rows left by
    /// earlier runs or parallel tests then never match another test's tag.
    /// </summary>
    private static string U() => Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// Staff code "c"+tag and display name "员工"+tag are fixed forms that later assertions rely on,
    /// e.g. value="c{tag}" on the add page and the displayname checks after import. Returns the
    /// generated staffid.
    /// </summary>
    private static int NewStaff(string tag) =>
        Convert.ToInt32(Db.Scalar("insert into hr_profiles(staffcode,displayname,status) values(@c,@n,'在职') returning staffid", ("c", "c" + tag), ("n", "员工" + tag)));

    /// <summary>
    /// The dates are strings cast to timestamp in SQL. The default end of 2030 keeps a row out of
    /// expiry filters around today. Display name and contract number follow "员工"+name and
    /// "NO"+name. Returns the new contract id.
    /// </summary>
    private static int NewContract(int staffid, string name, string status = "有效", string begin = "2025-01-01", string end = "2030-01-01", string order = "1900-01-01") =>
        Convert.ToInt32(Db.Scalar("insert into hr_contracts(staffid,displayname,contractname,contracttype,contractstatus,contractno,begintime,endtime,orderdate) values(@s,@d,@n,'劳动合同',@st,@no,@b::timestamp,@e::timestamp,@o::timestamp) returning id",
            ("s", staffid), ("d", "员工" + name), ("n", name), ("no", "NO" + name), ("st", status), ("b", begin), ("e", end), ("o", order)));

    /// <summary>
    /// Creates a document row and links it to the contract. An isdelete of 1 marks a soft-deleted
    /// document, which the pages are expected to hide.
    /// </summary>
    private static int NewDoc(int contractid, string filename, int length = 3, int isdelete = 0)
    {
        // history gets length zero bytes, and length and size both get length. Docs made with 1, 2
        // and 3 therefore sort by size in that order.
        int docid = Convert.ToInt32(Db.Scalar("insert into hr_docs(samaccount,history,filename,ext,length,contenttype,size,doctype,docname,docno,isdelete,guid,createdate) values('admin',@h,@f,'txt',@l,'text/plain',@l,'',@f,'',@del,@g,now()) returning id",
            ("h", new byte[length]), ("f", filename), ("l", length), ("del", isdelete), ("g", Guid.NewGuid().ToString())));
        // The link row's guid is "g" plus the contract id, not the document's guid. The attachment
        // links asserted later carry this value as guid=g{c}.
        Db.Execute("insert into hr_contract_doc(contractid,docid,guid) values(@c,@d,@g)", ("c", contractid), ("d", docid), ("g", "g" + contractid));
        return docid;
    }

    /// <summary>
    /// Widens the scalar to long so assertions compare against 1L or 0L.
    /// </summary>
    private static long Count(string sql, params (string, object)[] parms) => Convert.ToInt64(Db.Scalar(sql, parms));

    /// <summary>
    /// Turns a control id into its posted name, which inside a master page is prefixed, e.g.
    /// ctl00$...$txt_name.
    /// </summary>
    private static string N(Page page, string id) => Browser.Name(page.Html, id);

    /// <summary>Posts the form with a file in FileUpload1 (none when fileName is null).</summary>
    private static async Task<Page> PostFile(Browser b, Page page, F fields, string fileName, byte[] content)
    {
        // When fileName is null the dictionary stays empty but not null. Browser.Post still sends
        // multipart/form-data with no file part, which is how "no file chosen" is sent.
        var files = new Dictionary<string, (string FileName, byte[] Bytes)>();
        if (fileName != null) files[N(page, "FileUpload1")] = (fileName, content);
        return await b.Post(page, fields, files);
    }

    /// <summary>A one-sheet .xlsx with inline strings.</summary>
    private static byte[] Xlsx(params string[][] rows)
    {
        // leaveOpen is true so ms survives the archive's disposal. Disposing the archive writes
        // the zip directory, which must happen before ToArray.
        var ms = new MemoryStream();
        using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
        {
            // The using closes each entry's stream before the next CreateEntry. An archive in
            // Create mode allows only one open entry at a time.
            void Put(string name, string xml) { using var w = new StreamWriter(zip.CreateEntry(name).Open()); w.Write(xml); }
            // The smallest package: content types, a root relationship to the workbook, a workbook
            // with one sheet, and that sheet's relationship.
            Put("[Content_Types].xml", "<?xml version=\"1.0\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
            Put("_rels/.rels", "<?xml version=\"1.0\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
            Put("xl/workbook.xml", "<?xml version=\"1.0\"?><workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
            Put("xl/_rels/workbook.xml.rels", "<?xml version=\"1.0\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
            // Cells are inline strings, so no shared-strings part is needed.
            var sb = new StringBuilder("<?xml version=\"1.0\"?><worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
            for (int r = 0; r < rows.Length; r++)
            {
                sb.Append($"<row r=\"{r + 1}\">");
                for (int c = 0; c < rows[r].Length; c++)
                    sb.Append($"<c r=\"{(char)('A' + c)}{r + 1}\" t=\"inlineStr\"><is><t>{WebUtility.HtmlEncode(rows[r][c])}</t></is></c>");
                sb.Append("</row>");
            }
            Put("xl/worksheets/sheet1.xml", sb.Append("</sheetData></worksheet>").ToString());
        }
        // Taken after the using block, so the bytes form a complete zip.
        return ms.ToArray();
    }

    // J-PA-1: search, sort and page the contract list; expired-soon rows are marked, empty dates show "--".
    [Fact]
    public async Task ContractListSearchesSortsAndPages()
    {
        string tag = U();
        int s = NewStaff(tag);
        // 21 contracts: -00 is terminated, -01 begins 1900-01-01 (shown as "--"), and -02 ends
        // today (the expiring row). All others run from 2025 to 2030.
        for (int i = 0; i < 21; i++) NewContract(s, $"列表{tag}-{i:00}", i == 0 ? "终止" : "有效", i == 1 ? "1900-01-01" : "2025-01-01", i == 2 ? DateTime.Today.ToString("yyyy-MM-dd") : "2030-01-01");
        // An extra row, soft-deleted right below, with a later end date; it must never show.
        NewContract(s, $"列表{tag}-x", end: "2040-06-01");
        Db.Execute("update hr_contracts set isdelete=1 where contractname=@n", ("n", $"列表{tag}-x"));
        // Counts name cells with a two-digit suffix, so the "-x" row is never counted.
        int Rows(Page p) => Regex.Matches(p.Html, $"<td>列表{tag}-\\d\\d</td>").Count;
        var b = await Browser.Admin();
        var page = await b.Open(P + "ContractHtList.aspx");
        Assert.Contains("value=\"\">全部</option>", page.Html);
        page = await b.Submit(page, "btn_search", ("txt_contractname", tag));
        // 21 rows match the tag; the first page holds 20 of them.
        Assert.Equal(20, Rows(page));
        Assert.DoesNotContain($"列表{tag}-x", page.Html);
        // Row -02 carries class cwarning, ahead of its checkbox and number cells.
        Assert.Matches($"class='cwarning' >\\s*<td><input[^>]*>\\s*</td>\\s*<td>\\d+</td>\\s*<td>列表{tag}-02<", page.Html);
        // In row -01 the fourth cell after the name is "--", its 1900 begin date.
        Assert.Matches($"列表{tag}-01</td>(\\s*<td>[^<]*</td>){{3}}\\s*<td>--</td>", page.Html);

        // The name link sorts ascending: -00 comes before -19, and -20 moves to page 2.
        page = await b.PostBack(page, "lb_contractname");
        Assert.True(page.Html.IndexOf($"列表{tag}-00") < page.Html.IndexOf($"列表{tag}-19"));
        Assert.DoesNotContain($"列表{tag}-20", page.Html);
        // The ascending icon class sits on the sort link; the regex allows either attribute order.
        Assert.Matches("lb_contractname\"[^>]*class=\"glyphicon glyphicon-sort-by-attributes\"|class=\"glyphicon glyphicon-sort-by-attributes\"[^>]*lb_contractname\"", page.Html);
        // Takes the __doPostBack target of the pager link whose text is 2 and posts it with an
        // empty argument.
        string pager = Regex.Match(page.Html, "__doPostBack\\((?:'|&#39;)([^'&]*DataPager1[^'&]*)(?:'|&#39;)[^>]*>2</a>").Groups[1].Value;
        page = await b.Post(page, new F { ["__EVENTTARGET"] = pager, ["__EVENTARGUMENT"] = "" });
        Assert.Equal(1, Rows(page));
        Assert.Contains($"列表{tag}-20", page.Html);

        string today = DateTime.Today.ToString("yyyy-MM-dd");
        page = await b.Open(P + "ContractHtList.aspx");
        // Posts the filter with no button field. Only the terminated -00 row matches.
        page = await b.Post(page, new F { [N(page, "txt_contractname")] = tag, [N(page, "ddl_state")] = "终止" });
        Assert.Equal(1, Rows(page));
        // State "" means all. An expiry range from today to today leaves only -02.
        page = await b.Submit(page, "btn_search", ("ddl_state", ""), ("txt_expireto", today), ("txt_expireto2", today));
        Assert.Equal(1, Rows(page));
        Assert.Contains($"列表{tag}-02", page.Html);
    }

    // J-PA-2: the export takes the list's filter and hands over an .xlsx.
    [Fact]
    public async Task ContractListExportsTheFilteredRowsToExcel()
    {
        // The second tag makes a contract outside the search, which the export must leave out.
        string tag = U(), other = U();
        int s = NewStaff(tag);
        NewContract(s, "导出" + tag + "a");
        NewContract(s, "导出" + tag + "b", "终止");
        NewContract(s, "导出" + other);
        var b = await Browser.Admin();
        var page = await b.Open(P + "ContractHtList.aspx");
        page = await b.Submit(page, "btn_search", ("txt_contractname", tag));
        // The export answers with a redirect to a file under /profile/temp/. Location is passed as
        // the failure message.
        page = await b.PostBack(page, "lb_export");
        Assert.True(page.RedirectsTo("/profile/temp/"), page.Location);
        // Location is resolved against the list page's url. The file is fetched with a new
        // HttpClient that carries no login cookies.
        var file = await new HttpClient().GetByteArrayAsync(new Uri(new Uri(Browser.Root + page.Url), page.Location));
        using var zip = new ZipArchive(new MemoryStream(file));
        // Joins every xl/ part, so a text is found whether it is stored in the sheet or in a
        // shared-strings part.
        string xml = string.Concat(zip.Entries.Where(e => e.FullName.StartsWith("xl/")).Select(e => new StreamReader(e.Open()).ReadToEnd()));
        Assert.Contains("合同名称", xml);
        Assert.Contains("导出" + tag + "a", xml);
        Assert.Contains("导出" + tag + "b", xml);
        Assert.DoesNotContain("导出" + other, xml);
    }

    // J-PA-3: import contracts from Excel; a known staff code links the employee and may update the profile.
    [Fact]
    public async Task ImportAddsContractsAndUpdatesProfileWhenAsked()
    {
        string tag = U();
        int s = NewStaff(tag);
        // A header plus two rows. Row one has the seeded staff code and "是" in the profile-update
        // column. Row two has an unknown staff code and empty dates.
        var xlsx = Xlsx(
            new[] { "员工号", "合同名称", "合同类别", "合同状态", "合同编号", "开始日期", "结束日期", "签订日期", "经办人", "是否更新档案" },
            new[] { "c" + tag, "导入" + tag + "a", "劳动合同", "有效", "N" + tag, "2024-01-01", "2026-12-31", "2023-12-20", "王五", "是" },
            new[] { "none" + tag, "导入" + tag + "b", "劳务合同", "终止", "M" + tag, "", "", "", "王五", "否" });
        var b = await Browser.Admin();
        var page = await b.Open(P + "ContractHtListImp.aspx");
        // The submit button goes under its resolved name; the file goes as c.xlsx.
        var done = await PostFile(b, page, new F { [N(page, "btn_submit")] = "导入" }, "c.xlsx", xlsx);
        Assert.Contains("操作成功", done.Html);
        Assert.Equal(1L, Count("select count(*) from hr_contracts where contractname=@n and staffid=@s and displayname=@d and contractstatus='有效' and endtime='2026-12-31' and opusername='王五'", ("n", "导入" + tag + "a"), ("s", s), ("d", "员工" + tag)));
        // The unknown staff code gives staffid 0, and the empty begin date is stored as
        // 1900-01-01.
        Assert.Equal(1L, Count("select count(*) from hr_contracts where contractname=@n and staffid=0 and begintime='1900-01-01'", ("n", "导入" + tag + "b")));
        // Row one's start and end dates reach the employee's profile.
        Assert.Equal(1L, Count("select count(*) from hr_profiles where staffid=@s and htstart='2024-01-01' and htend='2026-12-31'", ("s", s)));

        // A post with no file and one with a .csv file are each refused with their own message.
        var none = await PostFile(b, page, new F { [N(page, "btn_submit")] = "导入" }, null, null);
        Assert.Contains("请选择文件", none.Html);
        Assert.Contains("请上传Excel文件", (await PostFile(b, page, new F { [N(page, "btn_submit")] = "导入" }, "c.csv", Encoding.UTF8.GetBytes("员工号\n"))).Html);
    }

    // J-PA-4: a contract type is added with its template, term and probation months and listed at once.
    [Fact]
    public async Task ContractParamAddsContractType()
    {
        string tag = U();
        var b = await Browser.Admin();
        var page = await b.Open(P + "contract_param.aspx");
        // Template file name, term in years, probation months and sort order are given with the
        // new type.
        page = await b.Submit(page, "btn_add", ("txt_name", "类型" + tag), ("txt_filename", "模板.doc"), ("txt_year", "3"), ("txt_shiyongmonth", "2"), ("txt_orderid", "9"));
        Assert.Contains("类型" + tag, page.Html);
        // The config row stores the template in pname, the years in pvalue and the probation
        // months in pid.
        Assert.Equal(1L, Count("select count(*) from hr_config where types='contracttype' and name=@n and pname='模板.doc' and pvalue='3' and pid=2 and orderid=9", ("n", "类型" + tag)));
    }

    // J-PA-5, J-PA-6: the document lists sort by the clicked column and show it in the link's icon.
    [Theory]
    [InlineData("ContractHtCenter.aspx", "lb_filename")]
    [InlineData("ContractHt.aspx", "lb_size")]
    public async Task DocumentListsSortByColumn(string url, string link)
    {
        string tag = U();
        int c = NewContract(NewStaff(tag), "文档" + tag);
        // Docs a and b have sizes 1 and 2, so sorting by name or by size orders them alike. The
        // soft-deleted z doc must stay hidden.
        NewDoc(c, "a" + tag + ".txt", 1);
        NewDoc(c, "b" + tag + ".txt", 2);
        NewDoc(c, "z" + tag + ".txt", 3, isdelete: 1);
        var b = await Browser.Admin();
        var page = await b.Open(P + url);
        Assert.Contains("Binn.ashx?id=", page.Html);
        Assert.DoesNotContain("z" + tag, page.Html);
        // The first click sorts ascending, the second descending. The icon switches to the -alt
        // class.
        page = await b.PostBack(page, link);
        Assert.True(page.Html.IndexOf("a" + tag) < page.Html.IndexOf("b" + tag));
        // The closing quote right after the class tells the ascending icon apart from -alt.
        Assert.Contains("glyphicon-sort-by-attributes\"", page.Html);
        page = await b.PostBack(page, link);
        Assert.True(page.Html.IndexOf("b" + tag) < page.Html.IndexOf("a" + tag));
        Assert.Contains("glyphicon-sort-by-attributes-alt", page.Html);
    }

    // J-PA-7, J-PA-8: every contract centre page runs under its master, which marks the page's own menu item.
    [Theory]
    [InlineData("ContractHtList.aspx")]
    [InlineData("ContractHtListImp.aspx")]
    [InlineData("ContractHtListExp.aspx")]
    [InlineData("ContractHtCenter.aspx")]
    [InlineData("ContractHt.aspx")]
    [InlineData("contract_param.aspx")]
    public async Task ContractCentreMarksItsMenuItem(string url)
    {
        var page = await (await Browser.Admin()).Open(P + url);
        Assert.Equal(HttpStatusCode.OK, page.Status);
        // The master's menu has exactly one selected item, and it is the one whose link targets
        // this page.
        Assert.Single(Regex.Matches(page.Html, "class=\"selected\""));
        Assert.Contains($"class=\"selected\"><a href=\"{url}\"", page.Html);
        Assert.DoesNotContain("无权访问", page.Html);
    }

    // J-PA-8: only administrators and the contract role may enter the contract centre.
    [Theory]
    [InlineData(null, true)]
    [InlineData("hr profile", true)]
    [InlineData("contract", false)]
    public async Task ContractCentreAdmitsOnlyContractRole(string role, bool denied)
    {
        // A fresh user with no role or a given role. Login below sends the password this stored
        // value is paired with.
        string user = "ht" + U();
        int uid = Convert.ToInt32(Db.Scalar("insert into users_users(username,password,displayname) values(@u,'CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C','合同') returning uid", ("u", user)));
        // A null role adds no role row. "hr profile" is expected to be refused and "contract" to
        // be let in.
        if (role != null) Db.Execute("insert into users_usersinroles(uid,rolename) values(@u,@r)", ("u", uid), ("r", role));
        var b = new Browser();
        await b.Login(user, "123456");
        var page = await b.Open(P + "ContractHtListExp.aspx");
        // A refused user gets the refusal text and a script sending the browser to default.aspx.
        Assert.Equal(denied, page.Html.Contains("无权访问"));
        Assert.Equal(denied, page.Html.Contains("location.href='default.aspx'"));
        // Nor may one without the right import by posting the page back.
        string name = "权" + U();
        page = await b.Open(P + "ContractHtListImp.aspx");
        // The import row has only a contract name and "否" in the update column. A refused user
        // must leave no row, so the postback itself is checked, not just the page load.
        await PostFile(b, page, new F { [N(page, "btn_submit")] = "导入" }, "c.xlsx", Xlsx(new[] { "员工号", "合同名称", "合同类别", "合同状态", "合同编号", "开始日期", "结束日期", "签订日期", "经办人", "是否更新档案" },
            new[] { "", name, "", "", "", "", "", "", "", "否" }));
        Assert.Equal(denied ? 0L : 1L, Count("select count(*) from hr_contracts where contractname=@n", ("n", name)));
    }

    // J-AJAX-18: listed contracts go with their attachments; bad ids are skipped, others stay.
    [Fact]
    public async Task DeleteByIdRemovesContractsAndTheirDocuments()
    {
        string tag = U();
        int s = NewStaff(tag);
        int c1 = NewContract(s, "删" + tag + "1"), c2 = NewContract(s, "删" + tag + "2"), keep = NewContract(s, "删" + tag + "3");
        int d1 = NewDoc(c1, "d1.txt"), d2 = NewDoc(c2, "d2.txt"), d3 = NewDoc(keep, "d3.txt");
        var b = await Browser.Admin();
        // The id list mixes a non-number and a negative id. These must be skipped while c1 and c2
        // are deleted.
        var page = await b.Get(P + $"ajax_profile/del_contractbyid.aspx?id={c1},x,-1,{c2}");
        Assert.Equal(HttpStatusCode.OK, page.Status);
        // Only the kept contract, its document and its link row remain.
        Assert.Equal(1L, Count("select count(*) from hr_contracts where staffid=@s", ("s", s)));
        Assert.Equal(1L, Count("select count(*) from hr_docs where id in (@a,@b,@c)", ("a", d1), ("b", d2), ("c", d3)));
        Assert.Equal(1L, Count("select count(*) from hr_contract_doc where contractid in (@a,@b,@c)", ("a", c1), ("b", c2), ("c", keep)));
    }

    // J-PK-30, J-PT-21: one employee's contracts with attachment links; each list opens its own add/edit page.
    [Theory]
    [InlineData("profile_staff_staff_contract.aspx", "staff_contract_addedit.aspx?staffid={0}&id={1}", true)]
    [InlineData("staff_staff_contract.aspx", "staff_staff_contract_addedit.aspx?id={1}", false)]
    public async Task EmployeeContractListShowsContractsWithAttachments(string url, string edit, bool hasBegin)
    {
        string tag = U();
        // A second employee whose contract must not appear on the first one's list.
        int s = NewStaff(tag), other = NewStaff(tag + "o");
        // The 1900 begin date shows as "--" only on the page with a begin column; hasBegin says
        // which.
        int c = NewContract(s, "员工合同" + tag, begin: "1900-01-01", end: "2026-05-01");
        NewContract(other, "别人的" + tag);
        int d = NewDoc(c, "附件" + tag + ".pdf");
        NewDoc(c, "已删" + tag + ".pdf", isdelete: 1);
        var page = await (await Browser.Admin()).Open(P + url + "?staffid=" + s);
        Assert.Contains("员工" + tag, page.Html);
        Assert.Contains("员工合同" + tag, page.Html);
        Assert.DoesNotContain("别人的" + tag, page.Html);
        Assert.Contains("2026-05-01", page.Html);
        Assert.Equal(hasBegin, page.Html.Contains("<td>--</td>"));
        // The link carries the doc id and the link row's guid g{c}. The & may be encoded and the
        // quote is optional.
        Assert.Matches($"Binn.ashx\\?id={d}&(amp;)?guid=g{c}\"? target=_blank>附件{tag}.pdf", page.Html);
        Assert.DoesNotContain("已删" + tag, page.Html);
        // The first page's edit link passes staffid and id; the second passes only id.
        Assert.Contains(string.Format(edit, s, c), page.Html);
    }

    // Typed text with markup characters shows as text; a contract without an end date shows "--".
    [Theory]
    [InlineData("profile_staff_staff_contract.aspx", "staff_contract_addedit.aspx")]
    [InlineData("staff_staff_contract.aspx", "staff_staff_contract_addedit.aspx")]
    public async Task EmployeeContractListShowsTypedTextAndMissingEndDate(string url, string edit)
    {
        string tag = U();
        int s = NewStaff(tag);
        // Ampersands and angle brackets go into the employee name, contract name, type and file
        // name, and the end date is set to null.
        Db.Execute("update hr_profiles set displayname=@d where staffid=@s", ("d", "R&D " + tag), ("s", s));
        int c = NewContract(s, "R&D <Sales> " + tag);
        Db.Execute("update hr_contracts set endtime=null, contracttype='A&B' where id=@c", ("c", c));
        NewDoc(c, "报价&计划" + tag + ".pdf");
        var b = await Browser.Admin();
        var page = await b.Open(P + url + "?staffid=" + s);
        // Each value must come back HTML-encoded, not as markup.
        Assert.Contains("R&amp;D " + tag + "</span>", page.Html);
        Assert.Contains("<td>R&amp;D &lt;Sales&gt; " + tag + "</td>", page.Html);
        Assert.Contains("<td>A&amp;B</td>", page.Html);
        Assert.Contains(">报价&amp;计划" + tag + ".pdf</a>", page.Html);
        Assert.Contains("<td>--</td>", page.Html);
        // The edit page and the contract list encode the same values.
        Assert.Contains(">报价&amp;计划" + tag + ".pdf</a>", (await b.Open(P + edit + "?id=" + c)).Html);
        page = await b.Submit(await b.Open(P + "ContractHtList.aspx"), "btn_search", ("txt_contractname", tag));
        Assert.Contains("<td>R&amp;D &lt;Sales&gt; " + tag + "</td>", page.Html);
    }

    // J-PS-11: add a contract for an employee; empty dates are kept as 1900-01-01; the profile may take the term.
    [Fact]
    public async Task AddContractForEmployee()
    {
        string tag = U();
        int s = NewStaff(tag);
        var b = await Browser.Admin();
        var page = await b.Open(P + "staff_contract_addedit.aspx?staffid=" + s);
        // The add page is prefilled with the employee's staff code.
        Assert.Contains($"value=\"c{tag}\"", page.Html);
        // cb_autoupdate "on" asks for the profile update. The order date is left empty and
        // expected back as 1900-01-01. Type, status and isxq take the defaults checked below.
        page = await b.Submit(page, "add", ("contractname", "新增" + tag), ("contractno", "NO" + tag), ("dt_begintime", "2025-02-01"), ("dt_endtime", "2028-01-31"), ("cb_autoupdate", "on"));
        // On success a script reloads the parent on that employee's contract list.
        Assert.Contains($"parent.location.href='profile_staff_staff_contract.aspx?staffid={s}'", page.Html);
        Assert.Equal(1L, Count("select count(*) from hr_contracts where contractname=@n and staffid=@s and staffcode=@c and contracttype='劳动合同' and contractstatus='有效' and isxq='否' and opusername='admin' and orderdate='1900-01-01' and endtime='2028-01-31' and adddate is not null",
            ("n", "新增" + tag), ("s", s), ("c", "c" + tag)));
        Assert.Equal(1L, Count("select count(*) from hr_profiles where staffid=@s and htstart='2025-02-01' and htend='2028-01-31'", ("s", s)));

        // Without a staffid the add is refused and no row is written.
        var blank = await b.Open(P + "staff_contract_addedit.aspx");
        blank = await b.Submit(blank, "add", ("contractname", "无人" + tag));
        Assert.Contains("请输入员工ID", blank.Html);
        Assert.Equal(0L, Count("select count(*) from hr_contracts where contractname=@n", ("n", "无人" + tag)));
    }

    // J-PT-22: the other add page takes the employee it was opened for; without one it asks for an employee.
    [Fact]
    public async Task AddContractFromEmployeeList()
    {
        string tag = U();
        int s = NewStaff(tag);
        var b = await Browser.Admin();
        var page = await b.Open(P + "staff_staff_contract_addedit.aspx?staffid=" + s);
        // No begin date is given, so the stored begin is 1900-01-01.
        page = await b.Submit(page, "add", ("contractname", "加" + tag), ("contractno", "X" + tag), ("dt_endtime", "2027-03-31"));
        // The success page links back to the add page for the same employee.
        Assert.Contains("操作成功，可以继续添加", page.Html);
        Assert.Contains("staff_staff_contract_addedit.aspx?staffid=" + s, page.Html);
        Assert.Equal(1L, Count("select count(*) from hr_contracts where contractname=@n and staffid=@s and staffcode=@c and displayname=@d and begintime='1900-01-01'",
            ("n", "加" + tag), ("s", s), ("c", "c" + tag), ("d", "员工" + tag)));

        var blank = await b.Open(P + "staff_staff_contract_addedit.aspx");
        blank = await b.Submit(blank, "add", ("contractname", "空" + tag));
        Assert.Contains("请选择员工", blank.Html);
        Assert.Equal(0L, Count("select count(*) from hr_contracts where contractname=@n", ("n", "空" + tag)));
    }

    // J-PS-12, J-PT-23: edit shows the stored contract (1900 dates empty on the first page), saves it, deletes it.
    [Theory]
    [InlineData("staff_contract_addedit.aspx", true)]
    [InlineData("staff_staff_contract_addedit.aspx", false)]
    public async Task EditAndDeleteContract(string url, bool hardDelete)
    {
        string tag = U();
        int s = NewStaff(tag);
        // A terminated contract with one attachment, used to check the loaded form, the save and
        // the delete.
        int c = NewContract(s, "改" + tag, "终止", end: "2029-09-30");
        int d = NewDoc(c, "f" + tag + ".txt");
        var b = await Browser.Admin();
        var page = await b.Open(P + url + "?id=" + c);
        Assert.Contains($"value=\"改{tag}\"", page.Html);
        Assert.Contains("value=\"2029-09-30\"", page.Html);
        // The stored status radio is checked; either attribute order is accepted.
        Assert.Matches("value=\"终止\" checked|checked=\"checked\" value=\"终止\"", page.Html);
        // On the first page the 1900 order date must be blank. The second page is not checked for
        // it.
        if (hardDelete) Assert.DoesNotContain("1900-01-01", page.Html);
        Assert.Contains("f" + tag + ".txt", page.Html);
        // In edit mode the add button is not rendered.
        Assert.DoesNotContain("name=\"add\"", page.Html);

        // Update is posted from the loaded form with only the name changed, so the end date and
        // status must stay as stored.
        var saved = await b.Submit(page, "update", ("contractname", "已改" + tag));
        Assert.Contains("操作成功", saved.Html);
        Assert.Equal(1L, Count("select count(*) from hr_contracts where id=@c and contractname=@n and endtime='2029-09-30' and contractstatus='终止'", ("c", c), ("n", "已改" + tag)));

        // Delete is posted from the form loaded before the save; only the del button is added.
        var gone = await b.Submit(page, "del");
        Assert.Contains("操作成功", gone.Html);
        Assert.Equal(0L, Count("select count(*) from hr_contracts where id=@c", ("c", c)));
        // The first page removes the document row; the second keeps it with isdelete=1.
        Assert.Equal(hardDelete ? 0L : 1L, Count("select count(*) from hr_docs where id=@d", ("d", d)));
        if (!hardDelete) Assert.Equal(1L, Count("select count(*) from hr_docs where id=@d and isdelete=1", ("d", d)));
    }

    // J-PS-13, J-PT-24: attachments are uploaded, listed and removed; missing files and forbidden types are refused.
    [Theory]
    [InlineData("staff_contract_addedit.aspx", true)]
    [InlineData("staff_staff_contract_addedit.aspx", false)]
    public async Task ContractAttachmentsUploadListRemove(string url, bool hardDelete)
    {
        string tag = U();
        int c = NewContract(NewStaff(tag), "附" + tag);
        var b = await Browser.Admin();
        var page = await b.Open(P + url + "?id=" + c);
        // btn_upload is sent under its plain id; the file content is the 5 bytes of "hello".
        page = await PostFile(b, page, new F { ["btn_upload"] = "上传" }, "att" + tag + ".txt", Encoding.UTF8.GetBytes("hello"));
        Assert.Contains("att" + tag + ".txt", page.Html);
        // The new document's id is read through the link row. length=5 matches "hello".
        int d = Convert.ToInt32(Db.Scalar("select docid from hr_contract_doc where contractid=@c", ("c", c)));
        Assert.Equal(1L, Count("select count(*) from hr_docs where id=@d and filename=@f and length=5 and samaccount='admin'", ("d", d), ("f", "att" + tag + ".txt")));

        // An .exe and a post with no file are refused. The link count staying at 1 shows neither
        // added a document.
        Assert.Contains("禁止上传此类型文件", (await PostFile(b, page, new F { ["btn_upload"] = "上传" }, "x.exe", new byte[] { 1 })).Html);
        Assert.Contains("请选择文件", (await PostFile(b, page, new F { ["btn_upload"] = "上传" }, null, null)).Html);
        Assert.Equal(1L, Count("select count(*) from hr_contract_doc where contractid=@c", ("c", c)));

        // The lb_del postback removes the one attachment. Its document row is deleted on the first
        // page and kept on the second.
        page = await b.PostBack(page, "lb_del");
        Assert.DoesNotContain("att" + tag + ".txt", page.Html);
        Assert.Equal(hardDelete ? 0L : 1L, Count("select count(*) from hr_docs where id=@d", ("d", d)));
    }
}
