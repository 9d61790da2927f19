/*
 * End-to-end tests through the Browser and Db helpers for shift and attendance types, the per-day
 * ajax handlers and the monthly calendars. Each test tags its data with a random 8-character
 * value, so runs don't collide with existing rows. The calendar tests check cells by position,
 * with cell 0 holding the name and cell n holding day n.
 */
using System.Text.RegularExpressions;

namespace HrWeb.Tests;

/// <summary>Shifts and attendance: shift and attendance types, the monthly calendars and the day handlers.</summary>
public class AttendanceTests
{
    private const string P = "/profile/profile/";

    /// <summary>
    /// The first 8 hex digits of a new GUID, used as a unique tag.
    /// </summary>
    private static string U() => Guid.NewGuid().ToString("N")[..8];

    /// <summary>The day cells of the calendar row of staff code code (cell 0 is the name), or null when there is no such row.</summary>
    private static List<string> Row(Page page, string code)
    {
        // (?!</tr>) keeps the match inside the single row that carries data-staffcode, and no
        // other row.
        var row = Regex.Match(page.Html, "<tr>((?:(?!</tr>).)*data-staffcode=\"" + code + "\"(?:(?!</tr>).)*)</tr>", RegexOptions.Singleline);
        return row.Success ? Regex.Matches(row.Groups[1].Value, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline).Select(m => m.Groups[1].Value).ToList() : null;
    }

    [Theory]
    [InlineData("bc.aspx", "hr_bc", "#00a65a")]
    [InlineData("bc.aspx", "hr_bc", "")]
    [InlineData("hr_kqtype.aspx", "hr_kqtype", "#605ca8")]
    [InlineData("hr_kqtype.aspx", "hr_kqtype", "")]
    public async Task AddTypeNeedsAColourAndShowsInTheListAndTheLegend(string page, string table, string color)
    {
        // The '&' checks HTML encoding; shown is the encoded form that the pages must contain.
        string name = "类&" + U(), shown = System.Net.WebUtility.HtmlEncode(name);
        var b = await Browser.Admin();
        bool bc = table == "hr_bc";
        // Shift types post start and end times; attendance types post a full name and a note.
        var res = await b.Submit(await b.Get(P + page), "btn_add", ("txt_name", name), ("ddl_color", color),
            bc ? ("txt_value1", "08:30") : ("txt_fullname", "全" + name), bc ? ("txt_value2", "17:30") : ("txt_note", "注"));
        // A missing colour must show the error and save no row.
        if (color == "")
        {
            Assert.Contains("请选择背景颜色", res.Html);
            Assert.Equal(0L, Db.Scalar($"select count(*) from {table} where name=@n", ("n", name)));
            return;
        }
        Assert.True(res.RedirectsTo(P + page), res.Html);
        // Joins the saved fields with '|' so one comparison checks them all.
        string saved = table == "hr_bc" ? "value1||'|'||value2||'|'||color" : "fullname||'|'||note||'|'||color";
        Assert.Equal((table == "hr_bc" ? "08:30|17:30|" : "全" + name + "|注|") + color, Db.Scalar($"select {saved} from {table} where name=@n", ("n", name)));
        Assert.Contains(">" + shown + "</span>", (await b.Get(P + page)).Html);
        var cal = await b.Get(P + (table == "hr_bc" ? "bc_list.aspx" : "hr_kqlist.aspx"));
        Assert.Contains("data-name=\"" + shown + "\" data-color=\"" + color + "\"", cal.Html);
        Assert.Contains(">" + shown + "</span>", cal.Html);
    }

    [Theory]
    [InlineData("bc_op.ashx", "hr_bc_list")]
    [InlineData("kq_op.ashx", "hr_kq_list")]
    public async Task DayHandlerSetsChangesAndClearsOneDay(string handler, string table)
    {
        string code = "A" + U();
        var b = await Browser.Admin();
        async Task Set(string day, string name, string color) =>
            Assert.Equal(System.Net.HttpStatusCode.OK, (await b.Get(P + "ajax/" + handler + "?displayname=" + Uri.EscapeDataString("员工" + code) + "&staffcode=" + code
                + "&day=" + day + "&name=" + Uri.EscapeDataString(name) + "&color=" + Uri.EscapeDataString(color))).Status);
        // All rows for the code, ordered by date and joined with ';'.
        string Days() => (string)Db.Scalar($"select string_agg(to_char(datetime,'YYYY-MM-DD HH24:MI')||' '||name||' '||color||' '||displayname, ';' order by datetime) from {table} where staffcode=@c", ("c", code));

        await Set("2030-3-5", "早班", "#dd4b39");
        await Set("2030-3-6", "晚班", "#3c8dbc");
        Assert.Equal($"2030-03-05 00:00 早班 #dd4b39 员工{code};2030-03-06 00:00 晚班 #3c8dbc 员工{code}", Days());
        await Set("2030-3-5", "休息", "#777777");
        Assert.Equal($"2030-03-05 00:00 休息 #777777 员工{code};2030-03-06 00:00 晚班 #3c8dbc 员工{code}", Days());
        // An empty name and colour removes that day's row, leaving no blank entry.
        await Set("2030-3-6", "", "");
        Assert.Equal($"2030-03-05 00:00 休息 #777777 员工{code}", Days());
    }

    [Theory]
    [InlineData("bc_list.aspx", "hr_bc_list")]
    [InlineData("hr_kqlist.aspx", "hr_kq_list")]
    public async Task CalendarShowsTheChosenMonthAndFiltersByDepartment(string page, string table)
    {
        string tag = U(), a = "A" + tag, c = "C" + tag, other = "部" + tag;
        // February of last year; last is 28 or 29.
        int year = DateTime.Now.Year - 1, last = DateTime.DaysInMonth(year, 2);
        // c is in another department, and its name contains '&' to test escaping in the name cell.
        Db.Execute("insert into hr_profiles(staffcode,displayname,dept,status) values(@a,@a,'人事部','在职'),(@c,@c||' & Co',@o,'在职')", ("a", a), ("c", c), ("o", other));
        void Day(string code, DateTime day, string name) =>
            Db.Execute($"insert into {table}(displayname,staffcode,datetime,name,color) values(@c,@c,@d,@n,'#00a65a')", ("c", code), ("d", day), ("n", name));
        Day(a, new DateTime(year, 2, last), "末" + tag);
        Day(a, new DateTime(year, 3, 1), "三" + tag);
        Day(c, new DateTime(year, 2, 10), "十" + tag + " <半天>");

        var b = await Browser.Admin();
        var cal = await b.Get(P + page);
        Assert.NotNull(Row(cal, a));
        // The calendar opens on the current month, so last year's entries are absent.
        Assert.DoesNotContain("末" + tag, cal.Html);
        cal = await b.PostBack(cal, "ddl_year", "", ("ddl_year", year.ToString()));
        cal = await b.PostBack(cal, "lb_m2");
        Assert.Contains(year + "-2<", cal.Html);
        // Cell 0 is the name, so a 28-day February gives 29 cells.
        Assert.Equal(last + 1, Row(cal, a).Count);
        Assert.Contains("末" + tag, Row(cal, a)[last]);
        Assert.Contains("十" + tag + " &lt;半天&gt;", Row(cal, c)[10]);
        Assert.Contains(c + " &amp; Co", Row(cal, c)[0]);
        // The March 1 entry must not leak into the February view.
        Assert.DoesNotContain("三" + tag, cal.Html);

        // Filtering by department keeps a's row and drops c's.
        cal = await b.PostBack(cal, "ddl_dept", "", ("ddl_dept", "人事部"));
        Assert.Contains("末" + tag, Row(cal, a)[last]);
        Assert.Null(Row(cal, c));
    }
}
