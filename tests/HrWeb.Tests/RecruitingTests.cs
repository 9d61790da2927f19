/*
 * Drives the recruiting pages end to end through a Browser logged in as admin, or as a user
 * inserted for the test, and checks both the returned HTML and the stored columns. Rows are seeded
 * straight into the database with Db, and Resume and Candidate insert minimal résumé and candidate
 * rows and return their ids. Post and PostFiles let a test post by short control id, because each
 * id is mapped to its full form name through Name. Click reproduces a button's __doPostBack by
 * copying its event target and argument into the form. U gives each test a random suffix, so it
 * can find its own rows among everyone else's data.
 */
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace HrWeb.Tests;

/// <summary>Recruiting: résumé categories and library, candidates and their files, recruitment mail.</summary>
public class RecruitingTests
{
    /// <summary>
    /// Path prefix shared by every page under test, e.g. P + "jl_insert.aspx".
    /// </summary>
    const string P = "/profile/profile/";
    /// <summary>
    /// Written as users_users.password for the user that RecruitingAreaNeedsItsRoles creates and
    /// then logs in as.
    /// </summary>
    const string Pwd = "CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C";

    /// <summary>
    /// The first 8 hex characters of a new Guid in "N" format, which has no hyphens. The suffix
    /// goes into names, file names and mail addresses so assertions can single out this test's
    /// rows.
    /// </summary>
    static string U() => Guid.NewGuid().ToString("N")[..8];

    /// <summary>The form name of a control by its id (controls in masters carry their containers' prefix); the id itself when there is none (Browser.Name gives "").</summary>
    static string Name(Page p, string id)
    {
        // The optional group takes everything up to the last '$' that directly precedes the id.
        // For example, name="a$b$ms1date" gives "a$b$" and the result "a$b$ms1date". Regex.Escape
        // keeps the id literal.
        var m = Regex.Match(p.Html, "name=\"([^\"]*\\$)?" + Regex.Escape(id) + "\"");
        // If no such name attribute exists, the bare id is returned, so controls outside any
        // naming container still post.
        return m.Success ? m.Groups[1].Value + id : id;
    }

    /// <summary>
    /// Two ids that resolve to the same form name make ToDictionary throw.
    /// </summary>
    static Task<Page> Post(Browser b, Page p, params (string id, string value)[] fields) =>
        b.Post(p, fields.ToDictionary(f => Name(p, f.id), f => f.value));

    /// <summary>The form posted as multipart/form-data with files.</summary>
    static Task<Page> PostFiles(Browser b, Page p, (string id, string value)[] fields, params (string id, string name, byte[] data)[] files) =>
        b.Post(p, fields.ToDictionary(f => Name(p, f.id), f => f.value), files.ToDictionary(f => Name(p, f.id), f => (f.name, f.data)));

    /// <summary>
    /// The table and column are spliced into the SQL text, so callers pass fixed names. The id goes
    /// as a parameter after Convert.ToInt32, which lets Col take ids returned as object, such as
    /// the docid read by another Col call.
    /// </summary>
    static object Col(string table, string col, object id) => Db.Scalar($"select {col} from {table} where id=@id", ("id", Convert.ToInt32(id)));

    /// <summary>
    /// Inserts a résumé with docid 0 and opusername 'admin' and returns its id via RETURNING. The
    /// ::timestamp cast lets a date such as "2024-02-10 17:30" keep its time part.
    /// </summary>
    static int Resume(string filename, string adddate = "2024-01-10", int catid = 0) =>
        (int)Db.Scalar("insert into hr_jl_database(filename, adddate, catid, docid, opusername) values(@f, @d::timestamp, @c, 0, 'admin') returning id",
            ("f", filename), ("d", adddate), ("c", catid));

    /// <summary>
    /// Inserts a candidate with fixed sex, workyear and hopetitle and returns its id. By default
    /// the status is "待安排" and iszz is 0.
    /// </summary>
    static int Candidate(string username, string dept = "人事部", string status = "待安排", int iszz = 0) =>
        (int)Db.Scalar("insert into hr_jobs(username, dept, jianlistatus, iszz, sex, workyear, hopetitle) values(@u, @d, @s, @z, '男', '应届', '专员') returning id",
            ("u", username), ("d", dept), ("s", status), ("z", iszz));

    /// <summary>
    /// Adds a category through the DetailsView insert fields, renames it in the grid and deletes
    /// it. After each step it checks hr_jl_cat and the category dropdown on jl_insert.aspx.
    /// </summary>
    [Fact]
    public async Task CategoriesAreAddedEditedDeletedAndOfferedOnTheResumeForm()
    {
        var b = await Browser.Admin();
        string name = "cat" + U();
        var page = await b.Get(P + "hr_jl_cat.aspx");
        // Collects the names of every DetailsView1 input that carries a title attribute. The first
        // one is used as the category name and the second as its order.
        var boxes = Regex.Matches(page.Html, "name=\"([^\"]*DetailsView1[^\"]*)\" title").Select(m => m.Groups[1].Value).ToList();
        page = await Click(b, page, page.Html, "添加", (boxes[0], name), (boxes[1], "5"));
        Assert.Contains(name, page.Html);
        // The lookup includes orderid 5, so it fails unless the order field was stored too.
        int id = (int)Db.Scalar("select id from hr_jl_cat where name=@n and orderid=5", ("n", name));
        Assert.Contains($"<option value=\"{id}\">{name}</option>", (await b.Get(P + "jl_insert.aspx")).Html);

        page = await Click(b, page, Row(page, name), "编辑");
        // The edit text box exists only after the 编辑 postback, so its name is read from the
        // re-rendered row.
        string box = Regex.Match(Row(page, name), "name=\"([^\"]*)\"").Groups[1].Value;
        page = await Click(b, page, Row(page, name), "保存", (box, name + "x"));
        Assert.Equal(name + "x", Col("hr_jl_cat", "name", id));

        page = await Click(b, page, Row(page, name + "x"), "删除");
        Assert.Null(Col("hr_jl_cat", "name", id));
        // The renamed category starts with the original name, so this one check covers both
        // spellings.
        Assert.DoesNotContain(name, (await b.Get(P + "jl_insert.aspx")).Html);
    }

    /// <summary>
    /// Returns the first &lt;tr&gt;…&lt;/tr&gt; that contains the text. Singleline lets .*? span
    /// lines, and the lazy match stops at the first &lt;/tr&gt;. First throws when no row matches.
    /// </summary>
    static string Row(Page p, string text) => Regex.Matches(p.Html, "<tr.*?</tr>", RegexOptions.Singleline).First(m => m.Value.Contains(text)).Value;

    /// <summary>Clicks the button of that text within html as the browser does: its onclick __doPostBack.</summary>
    static Task<Page> Click(Browser b, Page p, string html, string value, params (string name, string value)[] fields)
    {
        // Matches an element whose value attribute is the given text, followed by an onclick that
        // calls __doPostBack with HTML-encoded quotes (&#39;). Group 1 is the event target and
        // group 2 the argument. With no match, both are empty strings.
        var m = Regex.Match(html, "value=\"" + value + "\" onclick=\"[^\"]*__doPostBack\\(&#39;([^&]*)&#39;,&#39;([^&]*)&#39;\\)");
        var form = fields.ToDictionary(f => f.name, f => f.value);
        // These two hidden fields are how ASP.NET WebForms decides which control's server event to
        // raise on the postback.
        form["__EVENTTARGET"] = m.Groups[1].Value;
        form["__EVENTARGUMENT"] = m.Groups[2].Value;
        return b.Post(p, form);
    }

    /// <summary>
    /// Adds a résumé with one file and only the first interview round filled. It then checks the
    /// file bytes in hr_docs.history, reached through docid. Finally it reopens the record and
    /// fills in round two.
    /// </summary>
    [Fact]
    public async Task ResumeIsAddedWithItsFileAndThreeRoundsThenEdited()
    {
        var b = await Browser.Admin();
        string u = U(), people = "李" + u;
        var page = await b.Get(P + "jl_insert.aspx");
        var cv = Encoding.UTF8.GetBytes("resume " + u);
        page = await PostFiles(b, page, new[] { ("ddl_wantsalary", "5000-8000"), ("ddl_wanttitle", "主管"), ("ddl_wantdept", "销售部"),
            ("ms1date", "2024-03-05"), ("ms1people", people), ("ms1result", "通过"), ("ms2date", ""), ("ms3date", ""), ("btn_upload", "添加") },
            ("fu1", $"cv{u}.pdf", cv));
        Assert.Contains("添加成功", page.Html);
        int id = (int)Db.Scalar("select id from hr_jl_database where ms1people=@p", ("p", people));
        object docid = Col("hr_jl_database", "docid", id);
        Assert.Equal(cv, (byte[])Col("hr_docs", "history", docid));
        Assert.Equal($"cv{u}.pdf", Col("hr_jl_database", "filename", id));
        // An empty round date is stored as a year-1900 value rather than null, and the edit form
        // shows it blank again (checked further down).
        Assert.Equal(1900, ((DateTime)Col("hr_jl_database", "ms2date", id)).Year);

        page = await b.Get(P + "jl_insert.aspx?id=" + id);
        var form = Browser.FormFields(page.Html);
        Assert.Equal("2024-03-05", form[Name(page, "ms1date")]);
        Assert.Equal("", form[Name(page, "ms2date")]);
        Assert.Equal("通过", form[Name(page, "ms1result")]);
        Assert.Equal("销售部", form[Name(page, "ddl_wantdept")]);
        page = await Post(b, page, ("ms2date", "2024-03-09"), ("ms2people", "王" + u), ("btn_update", "更新"));
        Assert.Contains("更新成功", page.Html);
        Assert.Equal("王" + u, Col("hr_jl_database", "ms2people", id));
        // Compares against midnight of 2024-03-09 exactly, so a stored time part would fail the
        // test.
        Assert.Equal(new DateTime(2024, 3, 9), Col("hr_jl_database", "ms2date", id));
    }

    /// <summary>
    /// Two files are posted at once, each with its own note, and both share one source. Each must
    /// become a separate hr_jl_database row, and reopening the page preselects the last source
    /// used.
    /// </summary>
    [Fact]
    public async Task TwoResumeFilesAreUploadedAndTheSourceIsRemembered()
    {
        var b = await Browser.Admin();
        string u = U();
        var page = await b.Get(P + "job_jl_insert.aspx");
        page = await PostFiles(b, page, new[] { ("ddl_jlsource", "内部推荐"), ("txt_filename1", "第一份" + u), ("txt_filename2", "第二份" + u), ("btn_upload", "上传") },
            ("fu1", $"a{u}.doc", new byte[] { 1, 2, 3 }), ("fu2", $"b{u}.doc", new byte[] { 4, 5 }));
        Assert.Contains("添加成功", page.Html);
        Assert.Contains("job_jl_insert.aspx", page.Html);
        foreach (var (file, note, data) in new[] { ($"a{u}.doc", "第一份" + u, new byte[] { 1, 2, 3 }), ($"b{u}.doc", "第二份" + u, new byte[] { 4, 5 }) })
        {
            // Filename, note, source and operator are all in the lookup, so each of the four must
            // have been stored.
            int id = (int)Db.Scalar("select id from hr_jl_database where filename=@f and note=@n and jianlisource='内部推荐' and opusername='admin'", ("f", file), ("n", note));
            Assert.Equal(data, (byte[])Col("hr_docs", "history", Col("hr_jl_database", "docid", id)));
        }
        page = await b.Get(P + "job_jl_insert.aspx");
        Assert.Equal("内部推荐", Browser.FormFields(page.Html)[Name(page, "ddl_jlsource")]);
    }

    /// <summary>
    /// Each upload page must refuse a file ending in .exe. The response is still 200 with the
    /// refusal message, and nothing is stored.
    /// </summary>
    [Theory]
    [InlineData("jl_insert.aspx", "fu1", "btn_upload", "添加")]
    [InlineData("job_jl_insert.aspx", "fu1", "btn_upload", "上传")]
    [InlineData("job_job_addedit.aspx", "FileUpload1", "btn_upload", "上传")]
    public async Task ProgramFilesAreRefused(string url, string field, string button, string value)
    {
        var b = await Browser.Admin();
        string file = "x" + U() + ".exe";
        // The body is just two bytes, so the refusal depends on the file name alone.
        var page = await PostFiles(b, await b.Get(P + url), new[] { (button, value) }, (field, file, new byte[] { 77, 90 }));
        Assert.Equal(HttpStatusCode.OK, page.Status);
        Assert.Contains("禁止上传此类型文件", page.Html);
        // Postgres count(*) is bigint, so Db.Scalar returns a long and the expected value is
        // written as 0L.
        Assert.Equal(0L, Db.Scalar("select count(*) from hr_docs where filename=@f", ("f", file)));
        if (url == "job_jl_insert.aspx") Assert.Equal(0L, Db.Scalar("select count(*) from hr_jl_database where filename=@f", ("f", file)));
    }

    /// <summary>
    /// Seeds three résumés on Jan 10, Feb 10 17:30 and Feb 11, searches, then soft-deletes and
    /// permanently deletes.
    /// </summary>
    [Fact]
    public async Task ResumeListSearchesByNameAndDateAndDeletes()
    {
        var b = await Browser.Admin();
        string u = U();
        int a = Resume($"r{u}a.doc", "2024-01-10"), c = Resume($"r{u}c.doc", "2024-02-10 17:30"), d = Resume($"r{u}d.doc", "2024-02-11");
        var page = await b.Get(P + "job_jl_list_all.aspx");
        // The window Feb 1 to Feb 10 includes c at Feb 10 17:30, so the end date covers the whole
        // day. a (Jan 10) and d (Feb 11) fall outside.
        page = await Post(b, page, ("txt_title", "r" + u), ("txt_from", "2024-02-01"), ("txt_to", "2024-02-10"), ("btn_search", "查询"));
        Assert.Contains($"r{u}c.doc", page.Html);
        Assert.DoesNotContain($"r{u}a.doc", page.Html);
        Assert.DoesNotContain($"r{u}d.doc", page.Html);
        // Unparseable dates (month 13, Feb 30) must not restrict the list, so a shows up again.
        var bad = await Post(b, page, ("txt_from", "2024-13-01"), ("txt_to", "2024-02-30"), ("btn_search", "查询"));
        Assert.Contains($"r{u}a.doc", bad.Html);

        // The dates are cleared to widen the list. The x in hf_ids is not an id, and only c gets
        // isdeleted = 1 and leaves the list.
        page = await Post(b, page, ("txt_from", ""), ("txt_to", ""), ("hf_ids", $"{c},x"), ("btnDel", "删除"));
        Assert.Equal(1, Col("hr_jl_database", "isdeleted", c));
        Assert.DoesNotContain($"r{u}c.doc", page.Html);
        Assert.Contains($"r{u}a.doc", page.Html);

        // The trailing comma in theids leaves a as the only row removed outright, and d is kept.
        page = await Post(b, page, ("theids", $"{a},"), ("btn_del", "彻底删除"));
        Assert.Null(Col("hr_jl_database", "id", a));
        Assert.Equal(d, Col("hr_jl_database", "id", d));
        Assert.DoesNotContain($"r{u}a.doc", page.Html);
    }

    /// <summary>
    /// An upload with no file gives "请选择文件". A real file shows in the panel before the candidate
    /// exists, and adding the candidate links that file through hr_job_doc.
    /// </summary>
    [Fact]
    public async Task CandidateIsAddedFromTheFormPanelWithItsAttachment()
    {
        var b = await Browser.Admin();
        string u = U();
        var page = await b.Get(P + "job_job_addedit.aspx");
        // The result is discarded, so the next upload posts from the freshly loaded page.
        Assert.Contains("请选择文件", (await Post(b, page, ("btn_upload", "上传"))).Html);
        page = await PostFiles(b, page, new[] { ("btn_upload", "上传") }, ("FileUpload1", $"f{u}.txt", new byte[] { 9 }));
        Assert.Contains($"f{u}.txt", page.Html);
        page = await Post(b, page, ("username", "应聘" + u), ("rbl_sex", "女"), ("age", "28"), ("ddl_study", "硕士"), ("ddl_dept", "销售部"),
            ("ddl_hopetitle", "主管"), ("rbl_marry", "已婚"), ("email", $"{u}@example.com"), ("workjl", "三年销售"), ("btnadd", "添加"));
        Assert.Contains("操作成功", page.Html);
        int id = (int)Db.Scalar("select id from hr_jobs where username=@u", ("u", "应聘" + u));
        // concat_ws joins the stored columns with '|' so they can be compared in one string. The
        // expected values include operator admin, status 待安排 and isdelete 0, none of which were
        // posted.
        Assert.Equal("女|28|硕士|销售部|主管|已婚|三年销售|admin|待安排|0",
            Db.Scalar("select concat_ws('|', sex, age, study, dept, hopetitle, marry, workjl, opusername, jianlistatus, isdelete) from hr_jobs where id=@id", ("id", id)));
        Assert.Equal(1L, Db.Scalar("select count(*) from hr_job_doc j join hr_docs d on d.id=j.docid where j.jobid=@id and d.filename=@f", ("id", id), ("f", $"f{u}.txt")));
    }

    [Fact]
    public async Task CandidateIsShownAndEditedAndAttachmentsRemoved()
    {
        var b = await Browser.Admin();
        string u = U();
        int id = Candidate("编辑" + u, "销售部");
        // The photo path contains an apostrophe. Further down, it must render as &#39; inside the
        // single-quoted src attribute.
        Db.Execute("update hr_jobs set sex='女', study='本科', avtor=@a where id=@id", ("id", id), ("a", $"../uploads/staff/O'Neil{u}.jpg"));
        // The document and its hr_job_doc link share the guid u.
        int doc = (int)Db.Scalar("insert into hr_docs(filename, samaccount, isdelete, guid) values(@f, 'admin', 0, @g) returning id", ("f", $"g{u}.txt"), ("g", u));
        Db.Execute("insert into hr_job_doc(docid, guid, jobid) values(@d, @g, @j)", ("d", doc), ("g", u), ("j", id));

        var page = await b.Get(P + "job_job_addedit.aspx?id=" + id);
        var form = Browser.FormFields(page.Html);
        Assert.Equal("编辑" + u, form["username"]);
        Assert.Equal("女", form["rbl_sex"]);
        Assert.Equal("本科", form["ddl_study"]);
        Assert.Equal("销售部", form["ddl_dept"]);
        Assert.Contains($"g{u}.txt", page.Html);
        Assert.Contains($"src='../uploads/staff/O&#39;Neil{u}.jpg'", page.Html);

        // Only mobile and dept are posted. sex must stay 女, and lastopusername becomes admin.
        page = await Post(b, page, ("mobile", "139" + u), ("ddl_dept", "技术部"), ("btn_update", "保存"));
        Assert.Contains("操作成功", page.Html);
        Assert.Equal("139" + u + "|技术部|女|admin", Db.Scalar("select concat_ws('|', mobile, dept, sex, lastopusername) from hr_jobs where id=@id", ("id", id)));

        page = await b.Get(P + "job_job_addedit.aspx?id=" + id);
        // Reloads first, then raises lb_del, which sets isdelete = 1 on the document instead of
        // removing the row.
        page = await b.PostBack(page, "lb_del");
        Assert.Equal(1, Col("hr_docs", "isdelete", doc));
        Assert.DoesNotContain($"g{u}.txt", page.Html);
    }

    [Fact]
    public async Task CandidateIsDeletedWithItsFiles()
    {
        var b = await Browser.Admin();
        string u = U();
        int id = Candidate("删除" + u);
        int doc = (int)Db.Scalar("insert into hr_docs(filename, isdelete, guid) values('d.txt', 0, @g) returning id", ("g", u));
        Db.Execute("insert into hr_job_doc(docid, guid, jobid) values(@d, @g, @j)", ("d", doc), ("g", u), ("j", id));
        // The 删除 button soft-deletes the candidate and every linked document, and the answer
        // points back to job_job_list.aspx.
        var page = await Post(b, await b.Get(P + "job_job_addedit.aspx?id=" + id), ("btn_del", "删除"));
        Assert.Contains("job_job_list.aspx", page.Html);
        Assert.Equal(1, Col("hr_jobs", "isdelete", id));
        Assert.Equal(1, Col("hr_docs", "isdelete", doc));
    }

    [Fact]
    public async Task CandidateListFiltersByTreeStageAndFieldsAndDeletes()
    {
        var b = await Browser.Admin();
        // The department name holds an apostrophe and the suffix. It is registered as a 'dept' row
        // in hr_config so the tree lists it, and the row is removed at the end.
        string u = U(), dept = "部'" + u;
        Db.Execute("insert into hr_config(types, name, orderid) values('dept', @n, 99)", ("n", dept));
        int a = Candidate("甲" + u, dept, "初筛有意向"), c = Candidate("乙" + u, dept), z = Candidate("丙" + u, dept, "正式工", 1);
        // Three candidates are inserted but the node shows (2): z, with status 正式工 and iszz 1, is
        // not counted.
        Assert.Contains(dept + "(2)", (await b.Get(P + "job_job_list.aspx")).Html);
        var page = await b.Get(P + "job_list.aspx");
        Assert.Contains(dept + "(2)", page.Html);
        // The node's postback argument has the form sel|digits_digits and is read from the
        // &#39;-quoted onclick. Raising tv_dept with that value plus "_1" lists 甲 but not 乙.
        var node = Regex.Match(page.Html, "&#39;(sel\\|[0-9_]+)&#39;\\)\">" + dept + "\\(2\\)</a>").Groups[1].Value;
        var list = await b.PostBack(page, "tv_dept", node + "_1");
        Assert.Contains("甲" + u, list.Html);
        Assert.DoesNotContain("乙" + u, list.Html);

        // Checking cb_iszz through its postback lists z only.
        list = await b.PostBack(page, "cb_iszz", "", ("cb_iszz", "on"));
        Assert.Contains("丙" + u, list.Html);
        Assert.DoesNotContain("甲" + u, list.Html);

        list = await Post(b, page, ("txt_username", "乙" + u), ("Button1", "查询"));
        Assert.Contains("乙" + u, list.Html);
        Assert.DoesNotContain("甲" + u, list.Html);

        // hf_ids mixes spaces and a non-numeric entry. Both a and c must be removed outright while
        // z remains, and the answer redirects to job_list.aspx.
        var done = await Post(b, page, ("hf_ids", $"{a}, {c},x"), ("btnDel", "彻底删除"));
        Assert.True(done.RedirectsTo("job_list.aspx"), done.Location);
        Assert.Equal(0L, Db.Scalar("select count(*) from hr_jobs where id in (@a, @c)", ("a", a), ("c", c)));
        Assert.Equal(z, Col("hr_jobs", "id", z));
        Db.Execute("delete from hr_config where name=@n", ("n", dept));
    }

    [Fact]
    public async Task CandidateListCountsAllAndPagesByTwenty()
    {
        var b = await Browser.Admin();
        string u = "页" + U();
        // Twenty-one candidates share the prefix: _00 first, then _01 to _20.
        Candidate(u + "_00");
        for (int i = 1; i <= 20; i++) Candidate($"{u}_{i:00}");
        var page = await Post(b, await b.Get(P + "job_list.aspx"), ("txt_username", u), ("Button1", "查询"));
        // The total label shows all 21, while the first page holds only the twenty inserted last.
        Assert.Matches(">21</span>", page.Html);
        Assert.Contains(u + "_01", page.Html);
        Assert.DoesNotContain(u + "_00", page.Html);
        // The event target of the pager's "2" link is read from its __doPostBack and posted with
        // an empty argument.
        string target = Regex.Match(page.Html, "__doPostBack\\(&#39;([^&]*DataPager1[^&]*)&#39;,&#39;&#39;\\)\">2</a>").Groups[1].Value;
        page = await b.Post(page, new Dictionary<string, string> { ["__EVENTTARGET"] = target, ["__EVENTARGUMENT"] = "" });
        Assert.Contains(u + "_00", page.Html);
        Assert.DoesNotContain(u + "_01", page.Html);
    }

    [Fact]
    public async Task OlderCandidateListSearchesWithParameters()
    {
        var b = await Browser.Admin();
        string u = U();
        // The apostrophe name is combined with a status filter. Only the text after the apostrophe
        // is asserted, because the apostrophe may be HTML-encoded in the list.
        int a = Candidate("O'Neil" + u, "人事部", "第二轮面试"), c = Candidate("Smith" + u);
        var page = await b.Get(P + "job_job_list.aspx");
        var list = await Post(b, page, ("txt_username", "O'Neil" + u), ("ddl_jianlistatus", "第二轮面试"), ("Button1", "查询"));
        Assert.Contains("Neil" + u, list.Html);
        Assert.DoesNotContain("Smith" + u, list.Html);
        var done = await Post(b, page, ("hf_ids", $"{c}"), ("btnDel", "彻底删除"));
        Assert.True(done.RedirectsTo("job_list.aspx"), done.Location);
        Assert.Null(Col("hr_jobs", "id", c));
    }

    [Fact]
    public async Task ResumeLibraryShowsOneCategoryWithCountsAndSorts()
    {
        var b = await Browser.Admin();
        string u = U();
        int cat = (int)Db.Scalar("insert into hr_jl_cat(name, issys, orderid) values(@n, 0, 9) returning id", ("n", "库" + u));
        int a = Resume($"lb{u}a.doc"), c = Resume($"lb{u}c.doc"), d = Resume($"lb{u}d.doc"), other = Resume($"lb{u}o.doc");
        Db.Execute("update hr_jl_database set isdeleted=1 where id=@d", ("d", d));
        // c, a and d are moved to cat. d was soft-deleted first, and x is not an id. The call must
        // still answer 200 and move a.
        Assert.Equal(HttpStatusCode.OK, (await b.Get($"{P}ajax_job/del_op.aspx?t=move&id={c},{a},{d},x&tocatid={cat}")).Status);
        Assert.Equal(cat, Col("hr_jl_database", "catid", a));

        var page = await b.Get($"{P}job_job_list.2.aspx?catid={cat}");
        // After the move, the page carries the marker "{cat}-3$".
        Assert.Contains($"{cat}-3$", page.Html);
        // By default c is listed before a, and sorting by filename (lb_filename) reverses that and
        // shows the sort glyph.
        Assert.True(page.Html.IndexOf($"lb{u}c.doc") < page.Html.IndexOf($"lb{u}a.doc"));
        Assert.DoesNotContain($"lb{u}d.doc", page.Html);
        Assert.DoesNotContain($"lb{u}o.doc", page.Html);

        var sorted = await b.PostBack(page, "lb_filename");
        Assert.Contains("glyphicon-sort-by-attributes", sorted.Html);
        Assert.True(sorted.Html.IndexOf($"lb{u}a.doc") < sorted.Html.IndexOf($"lb{u}c.doc"));

        // The search posts from the unsorted page, and a filename prefix matches a but not c.
        var found = await Post(b, page, ("txt_filename", $"lb{u}a"), ("Button2", "查询"));
        Assert.Contains($"lb{u}a.doc", found.Html);
        Assert.DoesNotContain($"lb{u}c.doc", found.Html);
    }

    [Fact]
    public async Task ResumesAreDeletedInBulk()
    {
        var b = await Browser.Admin();
        string u = U();
        int a = Resume($"bd{u}a.doc"), c = Resume($"bd{u}c.doc"), keep = Resume($"bd{u}k.doc");
        // The id list ends in "1=1". The count shows that only the two listed rows were removed,
        // leaving keep as the single bd{u} row.
        await b.Get($"{P}ajax_job/del_op.aspx?t=del&id={a},{c},1=1");
        Assert.Equal(1L, Db.Scalar("select count(*) from hr_jl_database where filename like @f", ("f", $"bd{u}%")));
        Assert.Equal(keep, Col("hr_jl_database", "id", keep));
    }

    /// <summary>
    /// Each action of js_op.ashx sets one column on one résumé, and a second résumé stays
    /// unchanged. For moveto, groupid 2 gives 第一轮面试 and 3 gives 淘汰.
    /// </summary>
    [Theory]
    [InlineData("gz", "&isimportant=1", "isimportant", "1")]
    [InlineData("del", "", "isdeleted", "1")]
    [InlineData("notice", "", "isnotice", "1")]
    [InlineData("arc", "", "isarchive", "1")]
    [InlineData("moveto", "&groupid=2", "jianlistatus", "第一轮面试")]
    [InlineData("moveto", "&groupid=3", "jianlistatus", "淘汰")]
    public async Task ResumeActionsChangeOneResume(string t, string extra, string col, string expected)
    {
        var b = await Browser.Admin();
        int id = Resume("act" + U()), other = Resume("act" + U());
        await b.Get($"{P}ajax/js_op.ashx?id={id}&t={t}{extra}");
        // ?.ToString keeps a null column from throwing.
        Assert.Equal(expected, Col("hr_jl_database", col, id)?.ToString());
        Assert.NotEqual(expected, Col("hr_jl_database", col, other)?.ToString());
        if (t == "arc")
        {
            // A second arc call sets isarchive back to 0, so arc toggles the flag.
            await b.Get($"{P}ajax/js_op.ashx?id={id}&t=arc");
            Assert.Equal(0, Col("hr_jl_database", col, id));
        }
    }

    /// <summary>
    /// job_op.ashx applies an action to every listed candidate. The trailing "0 or 1=1" entry must
    /// not reach the third candidate. Here groupid 3 gives 第二轮面试 and 6 gives 录用.
    /// </summary>
    [Theory]
    [InlineData("del", "", "isdelete", "1")]
    [InlineData("zz", "", "jianlistatus", "正式工")]
    [InlineData("moveto", "&groupid=3", "jianlistatus", "第二轮面试")]
    [InlineData("moveto", "&groupid=6", "jianlistatus", "录用")]
    public async Task CandidateActionsChangeTheChosenCandidates(string t, string extra, string col, string expected)
    {
        var b = await Browser.Admin();
        string u = U();
        int a = Candidate("x" + u), c = Candidate("y" + u), other = Candidate("z" + u);
        await b.Get($"{P}ajax_job/job_op.ashx?t={t}&id={a},{c},0 or 1=1{extra}");
        Assert.Equal(expected, Col("hr_jobs", col, a).ToString());
        Assert.Equal(expected, Col("hr_jobs", col, c).ToString());
        Assert.NotEqual(expected, Col("hr_jobs", col, other).ToString());
        // zz also sets iszz to 1.
        if (t == "zz") Assert.Equal(1, Col("hr_jobs", "iszz", a));
    }

    /// <summary>
    /// Loads a mail template, sends it with an extra paragraph, then reads the delivered file and
    /// checks the decoded subject and HTML body.
    /// </summary>
    [Theory]
    [InlineData("job_ms", "面试通知", "面试")]
    [InlineData("job_cx", "辞谢通知", "人才库")]
    public async Task RecruitmentMailIsSentFromATemplate(string template, string subject, string text)
    {
        var b = await Browser.Admin();
        string to = $"m{U()}@example.com";
        var page = await b.Get($"{P}job_sendmailly.aspx?filename={template}");
        var form = Browser.FormFields(page.Html);
        Assert.Equal(subject, form["txt_subject"]);
        string body = form[Name(page, "content")];
        Assert.Contains(text, body);
        page = await Post(b, page, ("txt_to", to), ("content", body + "<p>张先生</p>"), ("btn_send", "发送"));
        Assert.Contains("alert('操作成功')", page.Html);

        // The mail drop folder is resolved relative to the test output directory.
        string dir = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../.run/mail/new"));
        // Single requires exactly one file with this To line, which the unique address ensures.
        string mail = Directory.GetFiles(dir).Select(File.ReadAllText).Single(m => m.Contains("To: " + to));
        string subjectLine = Regex.Match(mail, "^Subject: (.*)$", RegexOptions.Multiline).Groups[1].Value.Trim();
        Assert.Equal(subject, Unfold(subjectLine));
        // The body is taken as everything after the first blank line ("\n\n"), with newlines
        // stripped before base64 decoding. This relies on LF line endings and a single base64
        // body.
        string html = Encoding.UTF8.GetString(Convert.FromBase64String(mail[(mail.IndexOf("\n\n") + 2)..].Replace("\n", "")));
        Assert.Contains(text, html);
        Assert.Contains("<p>张先生</p>", html);
    }

    /// <summary>An RFC 2047 encoded header (=?utf-8?Q?...?= or ?B?) as text.</summary>
    static string Unfold(string header) => Regex.Replace(header, @"=\?utf-8\?([QB])\?(.*?)\?=\s*", m => m.Groups[1].Value == "B"
        ? Encoding.UTF8.GetString(Convert.FromBase64String(m.Groups[2].Value))
        : Encoding.UTF8.GetString(Regex.Matches(m.Groups[2].Value, "=([0-9A-F]{2})|(.)").Select(c => c.Groups[1].Success ? Convert.ToByte(c.Groups[1].Value, 16) : (byte)c.Groups[2].Value[0]).ToArray()),
        RegexOptions.IgnoreCase);

    /// <summary>
    /// A user with role "hr job" may open job_list.aspx but not job_job_list.2.aspx, and a user
    /// without it is denied job_list.aspx. In every case the page still shows "简历库".
    /// </summary>
    [Theory]
    [InlineData("hr job", "job_list.aspx", false)]
    [InlineData("", "job_list.aspx", true)]
    [InlineData("hr job", "job_job_list.2.aspx", true)]
    public async Task RecruitingAreaNeedsItsRoles(string role, string url, bool denied)
    {
        string user = "job" + U();
        int uid = (int)Db.Scalar("insert into users_users(username, password, displayname) values(@u, @p, @u) returning uid", ("u", user), ("p", Pwd));
        if (role != "") Db.Execute("insert into users_usersinroles(uid, rolename) values(@id, @r)", ("id", uid), ("r", role));
        var b = new Browser();
        await b.Login(user, "123456");
        var page = await b.Get(P + url);
        Assert.Equal(denied, page.Html.Contains("无权访问"));
        Assert.Contains("简历库", page.Html);
    }
}
