/*
 * Checks the report and chart-data endpoints by seeding hr_profiles rows under a fresh tag and
 * comparing the counts the pages return. Staff inserts n rows in one statement via
 * generate_series. Json fetches a URL and turns a JSON array into a name(/group)→value dictionary
 * through Rows, and Options and Years compare rendered lists with expected year ranges. Most tests
 * look up only keys built from their tag, so other tests' rows do not affect them. The fixed-tag
 * tests delete their old rows first, and the dashboard test bounds each shown total between counts
 * taken before and after the page load.
 */
using System.Text.Json;
using System.Text.RegularExpressions;

namespace HrWeb.Tests;

/// <summary>Reports and charts: the chart-data pages (JSON), the headcount dashboard, the report pages and helpers.</summary>
public class ReportsTests
{
    /// <summary>
    /// Page prefix under the profile area.
    /// </summary>
    private const string P = "/profile/profile/";
    /// <summary>
    /// Prefix of the helpdesk ajax endpoints.
    /// </summary>
    private const string H = "/helpdesk/helpdesk/ajax/";

    private static string U() => Guid.NewGuid().ToString("N")[..8];

    /// <summary>Employees: n rows of the given columns (names joined by ',', values as SQL, @t is the tag).</summary>
    internal static void Staff(string tag, string cols, string vals, int n = 1) =>
        Db.Execute($"insert into hr_profiles(staffcode,displayname,{cols}) select @t||'-'||g,@t,{vals} from generate_series(1,{n}) g", ("t", tag));

    /// <summary>The chart rows of a JSON answer as name(/group) -> value.</summary>
    private static Dictionary<string, int> Rows(string json)
    {
        // Any answer that is not an array, such as "{}", yields an empty dictionary.
        var rows = new Dictionary<string, int>();
        using var doc = JsonDocument.Parse(json);
        if (doc.RootElement.ValueKind != JsonValueKind.Array) return rows;
        foreach (var r in doc.RootElement.EnumerateArray())
        {
            string key = r.GetProperty("name").ToString();
            // A row {"name":"P","group":"男","value":30} becomes the key "P/男" with value 30. A
            // repeated key overwrites the earlier one.
            if (r.TryGetProperty("group", out var g)) key += "/" + g;
            rows[key] = r.GetProperty("value").GetInt32();
        }
        return rows;
    }

    private static async Task<Dictionary<string, int>> Json(Browser b, string url)
    {
        // The status must be 200 before the body is parsed.
        var page = await b.Get(url);
        Assert.Equal(System.Net.HttpStatusCode.OK, page.Status);
        return Rows(page.Html);
    }

    /// <summary>
    /// Takes the first select whose name ends in id and returns its option values in page order.
    /// </summary>
    private static List<string> Options(Page page, string id) =>
        Regex.Matches(Regex.Match(page.Html, "<select[^>]*name=\"[^\"]*" + id + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value, "value=\"([^\"]*)\"")
            .Select(m => m.Groups[1].Value).ToList();

    /// <summary>
    /// For example, Years(2019, 2021) gives "2019", "2020", "2021".
    /// </summary>
    private static List<string> Years(int from, int to) => Enumerable.Range(from, to - from + 1).Select(y => y.ToString()).ToList();

    // ---- J-MISC-18: /helpdesk staff_prop ----

    [Theory]
    [InlineData("", 3)]
    [InlineData("&title=T1", 1)]
    [InlineData("&position=P1", 2)]
    [InlineData("&study=本科", 2)]
    [InlineData("&status=在职", 2)]
    [InlineData("&dt1=2021-01-01", 2)]
    [InlineData("&dt2=2022-12-31", 2)]
    [InlineData("&study=本科&dt1=2021-01-01", 1)]
    public async Task StaffPropCountsByColumnWithItsFilters(string filter, int count)
    {
        string tag = U(), dept = "统计" + tag + "部";
        Staff(tag, "dept,title,position,study,status,joinin", $"'{dept}','T1','P1','本科','在职','2020-01-10'");
        Staff(tag, "dept,title,position,study,status,joinin", $"'{dept}','T2','P1','硕士','离职','2022-06-01'");
        Staff(tag, "dept,title,position,study,status,joinin", $"'{dept}','T2','P2','本科','在职','2024-03-03'");
        // dept= gets only the tag, yet matches "统计{tag}部", so that filter matches part of the
        // name. The Chinese filter values are percent-encoded as UTF-8.
        var rows = await Json(new Browser(), H + "staff_prop.aspx?types=dept&dept=" + tag + filter.Replace("本科", "%E6%9C%AC%E7%A7%91").Replace("在职", "%E5%9C%A8%E8%81%8C"));
        Assert.Equal(new Dictionary<string, int> { [dept] = count }, rows);
    }

    [Theory]
    [InlineData("types=a%20b")]
    [InlineData("types=dept&dept=nosuchdept")]
    public async Task StaffPropAnswersEmptyObjectForBadColumnOrNoRows(string query)
    {
        // A column name with a space and a department with no rows both answer "{}".
        var page = await new Browser().Get(H + "staff_prop.aspx?" + query);
        Assert.Equal("{}", page.Html.Trim());
    }

    // ---- J-MISC-19: /helpdesk staff_report, the user's departments ----

    [Fact]
    public async Task StaffReportCountsActiveStaffInTheUsersDepartments()
    {
        // Two departments are created, and the new user becomes dept admin of the first only.
        string tag = U(), da = "甲" + tag, dc = "乙" + tag, user = "rpt" + tag;
        Db.Execute("insert into hr_dept(pid,deptname,fulldeptname,path) values(1,@a,@a,''),(1,@c,@c,'')", ("a", da), ("c", dc));
        int ida = Convert.ToInt32(Db.Scalar("select id from hr_dept where deptname=@a", ("a", da)));
        int idc = Convert.ToInt32(Db.Scalar("select id from hr_dept where deptname=@c", ("c", dc)));
        Staff(tag, "dept,deptid,status,joinin", $"'{da}',{ida},'在职','2020-05-05'", 2);
        Staff(tag, "dept,deptid,status,joinin", $"'{da}',{ida},'返聘','2023-05-05'");
        Staff(tag, "dept,deptid,status,joinin", $"'{da}',{ida},'离职','2023-05-05'");
        Staff(tag, "dept,deptid,status,joinin", $"'{dc}',{idc},'在职','2023-05-05'");
        Db.Execute("insert into users_users(username,password,displayname) values(@u,'CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C',@u)", ("u", user));
        Db.Execute("insert into hr_deptadmin(uid,deptid) select uid,@d from users_users where username=@u", ("u", user), ("d", ida));

        var admin = await Browser.Admin();
        var all = await Json(admin, H + "staff_report.aspx?types=dept&dt1=&dt2=");
        // da counts its two 在职 and one 返聘 rows, while 离职 is excluded: 3.
        Assert.Equal(3, all[da]);
        Assert.Equal(1, all[dc]);
        var range = await Json(admin, H + "staff_report.aspx?types=dept&dt1=2021-01-01&dt2=2024-01-01");
        // Only the 返聘 row joined on 2023-05-05 falls inside 2021-01-01 to 2024-01-01, so da shows
        // 1.
        Assert.Equal(1, range[da]);

        var clerk = new Browser();
        await clerk.Login(user, "123456");
        // The clerk sees only the department they administer, and an anonymous browser gets no
        // rows.
        Assert.Equal(new Dictionary<string, int> { [da] = 3 }, await Json(clerk, H + "staff_report.aspx?types=dept&dt1=&dt2="));
        Assert.Empty(await Json(new Browser(), H + "staff_report.aspx?types=dept&dt1=&dt2="));

        var page = await admin.Get(P + "Reportng_Data.aspx");
        Assert.Contains("helpdesk/helpdesk/ajax/", page.Html);
    }

    // ---- J-AJAX-22/23/24: chart data of ajax_profile ----

    [Theory]
    [InlineData("staff_sex.aspx?t=sex", "X", 3)]
    [InlineData("staff_sex.aspx?t=deptman", "D", 2)]
    [InlineData("staff_sex.aspx?t=deptwoman", "D", 1)]
    [InlineData("staff_sex.aspx?t=studyman", "S", 2)]
    [InlineData("staff_sex.aspx?t=studywoman", "S", 1)]
    [InlineData("staff_study.aspx?t=study", "S", 3)]
    [InlineData("staff_study.aspx?t=position", "P", 2)]
    [InlineData("staff_study.aspx?t=benke1", "E", 4)]
    [InlineData("staff_study.aspx?t=benke2", "E", 2)]
    public async Task ChartDataCountsByGenderEducationAndPosition(string url, string key, int count)
    {
        // Unique department, study, position and sex values per run make each chart key belong to
        // this test.
        string tag = U(), dept = "D" + tag, study = "S" + tag, pos = "P" + tag, edu = "E" + tag;
        Staff(tag, "dept,sex,study,position", $"'{dept}','男','{study}','{pos}'", 2);
        Staff(tag, "dept,sex,study", $"'{dept}','女','{study}'");
        Staff(tag, "sex", $"'X{tag}'", 3);
        // Seven study values in department E give 4 under benke1 and 2 under benke2.
        foreach (string s in new[] { "本科", "本科", "硕士", "博士", "大专", "技校", "学士" })
            Staff(tag, "dept,study", $"'{edu}','{s}'");
        var rows = await Json(new Browser(), P + "ajax_profile/" + url);
        Assert.Equal(count, rows[key + tag]);
    }

    [Fact]
    public async Task ProvinceChartGivesMenAndWomenOfTheTopProvinces()
    {
        // This test uses a fixed tag, so rows left by an earlier run are deleted first.
        Db.Execute("delete from hr_profiles where displayname='rptpro2'");
        string prov = "省" + U();
        Staff("rptpro2", "sex,province2,address2", $"'男','{prov}','{prov}省城'", 30);
        Staff("rptpro2", "sex,province2,address2", $"'女','{prov}','{prov}省城'", 25);
        var rows = await Json(new Browser(), P + "ajax_profile/staff_sex.aspx?t=pro2");
        Assert.Equal(30, rows[prov + "/男"]);
        Assert.Equal(25, rows[prov + "/女"]);
        // The province chart returns at most 16 entries.
        Assert.True(rows.Count <= 16);
    }

    [Fact]
    public async Task TenureChartGivesTopDepartmentsOfRecentAndLongStaff()
    {
        Db.Execute("delete from hr_profiles where displayname='rptage'");
        string d1 = "新" + U(), d5 = "老" + U();
        // Forty rows per department are meant to place both departments in the top-five lists. A
        // join date six years back counts under year5 and not under year1.
        Staff("rptage", "dept,joinin", $"'{d1}',current_date", 40);
        Staff("rptage", "dept,joinin", $"'{d5}',current_date - interval '6 year'", 40);
        var year1 = await Json(new Browser(), P + "ajax_profile/staff_age.aspx?t=year1");
        var year5 = await Json(new Browser(), P + "ajax_profile/staff_age.aspx?t=year5");
        Assert.Equal(40, year1[d1]);
        Assert.False(year1.ContainsKey(d5));
        Assert.Equal(40, year5[d5]);
        Assert.False(year5.ContainsKey(d1));
        Assert.True(year1.Count <= 5 && year5.Count <= 5);
    }

    // ---- J-PS-14: headcount dashboard ----

    [Fact]
    public async Task DashboardShowsTotalsAndActiveStaffByDepartmentAndStudy()
    {
        string tag = U(), dept = "看板" + tag, study = "学" + tag;
        const string active = "select count(*) from hr_profiles where status='在职'";
        const string joined = active + " and extract(year from joinin)=extract(year from now())";
        const string left = "select count(*) from hr_profiles where status='离职' and extract(year from leavedate)=extract(year from now())";
        // Other tests may add staff at the same time. So each shown total must lie between the
        // earlier count plus this test's rows and the count taken after the page load.
        var before = new[] { active, left, joined }.Select(q => Convert.ToInt64(Db.Scalar(q))).ToArray();
        Staff(tag, "dept,study,status,joinin", $"'{dept}','{study}','在职',current_date", 2);
        Staff(tag, "dept,study,status,joinin,leavedate", $"'{dept}','{study}','离职','2020-01-01',current_date");
        var page = await (await Browser.Admin()).Get(P + "staff_data_analyse.aspx");
        var after = new[] { active, left, joined }.Select(q => Convert.ToInt64(Db.Scalar(q))).ToArray();
        string[] labels = { "lbl_total", "lbl_leave", "lbl_joinin" };
        for (int i = 0; i < 3; i++)
        {
            long shown = long.Parse(Regex.Match(page.Html, labels[i] + "\">(\\d+)<").Groups[1].Value);
            // This test adds two active staff, one leaver this year, and two joiners this year.
            // Hence +2 for the total and joined labels and +1 for the leave label.
            Assert.InRange(shown, before[i] + (i == 1 ? 1 : 2), after[i]);
        }
        // The department and study breakdowns are written with a full-width colon.
        Assert.Contains(dept + "：2", page.Html);
        Assert.Contains(study + "：2", page.Html);
    }

    // ---- J-PT-16: basic report page, drawn from the chart-data pages ----

    [Fact]
    public async Task BasicReportPageDrawsEachChartFromItsJson()
    {
        var b = await Browser.Admin();
        var page = await b.Get(P + "staff_report_basic.aspx");
        Assert.Contains("function bars", (await b.Get("/profile/js/bars.js")).Html);
        // Collects the twelve chart URLs quoted in the page. Each must answer 200 with a JSON
        // array.
        var urls = Regex.Matches(page.Html, "'(staff_\\w+\\.aspx\\?t=\\w+)'").Select(m => m.Groups[1].Value).ToList();
        Assert.Equal(12, urls.Count);
        foreach (string url in urls)
        {
            var json = await b.Get(P + "ajax_profile/" + url);
            Assert.Equal(System.Net.HttpStatusCode.OK, json.Status);
            Assert.StartsWith("[", json.Html.Trim());
        }
    }

    // ---- J-ROOT-13: ReportingHelper's year and month lists ----

    [Fact]
    public async Task ReportingHelperFillsTheYearAndMonthLists()
    {
        var b = await Browser.Admin();
        int now = DateTime.Now.Year;
        var leave = await b.Get(P + "staff_data_leave.aspx");
        var years = Regex.Matches(leave.Html, "type=\"radio\"[^>]*value=\"(\\d+)\"").Select(m => m.Groups[1].Value).ToList();
        // The leave page offers one radio per year, from five years back to two ahead.
        Assert.Equal(Years(now - 5, now + 2), years);
        var dept = await b.Get(P + "joinleave_dept.aspx");
        Assert.Equal(Years(now - 10, now), Options(dept, "ddl_fromyear"));
        string timetypes = Browser.Name(dept.Html, "ddl_timetypes");
        // The event target is the list's form name plus "$1". Posting "month" makes the page fill
        // a month list of 1 to 12.
        var month = await b.Post(dept, new Dictionary<string, string> { ["__EVENTTARGET"] = timetypes + "$1", [timetypes] = "month" });
        Assert.Equal(Years(1, 12), Options(month, "ddl_frommonth"));
    }
}

/// <summary>
/// xunit links [Collection("fix_prov2")] to this definition by its name.
/// </summary>
[CollectionDefinition("fix_prov2", DisableParallelization = true)]
public class FixProv2Collection { }

/// <summary>J-AJAX-31: fix_prov2 rewrites every employee's province2, so it runs alone.</summary>
[Collection("fix_prov2")]
public class ReportsTestsFixProv2
{
    [Fact]
    public async Task FixProv2DerivesNativeProvinceFromAddress()
    {
        string tag = Guid.NewGuid().ToString("N")[..8];
        // Each address maps to the expected province2. An address with neither 省 nor 市 gives an
        // empty string, not null. Every row starts as 旧 so a change shows.
        var cases = new Dictionary<string, string> { ["广东省广州市"] = "广东", ["上海市浦东新区"] = "上海", ["火星基地"] = "", ["江苏省苏州市"] = "江苏" };
        foreach (var c in cases)
            ReportsTests.Staff(tag, "address2,province2", $"'{c.Key}','旧'");
        var b = await Browser.Admin();
        var page = await b.Get("/profile/profile/ajax_profile_reporting/fix_prov2.aspx");
        var done = await b.Post(page, new Dictionary<string, string> { ["Button1"] = "更新籍贯" });
        Assert.Contains("操作成功", done.Html);
        foreach (var c in cases)
            Assert.Equal(c.Value, Db.Scalar("select province2 from hr_profiles where displayname=@t and address2=@a", ("t", tag), ("a", c.Key)));
    }
}
