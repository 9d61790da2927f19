using System.Text.RegularExpressions;

namespace HrWeb.Tests;

/// <summary>Shifts and attendance: shift and attendance types, the monthly calendars and the day handlers.</summary>
public class AttendanceTests
{
    private const string P = "/profile/profile/";

    private static string U() => Guid.NewGuid().ToString("N")[..8];

    private static async Task<Browser> Admin()
    {
        var b = new Browser();
        await b.Login("admin", "123456");
        return b;
    }

    /// <summary>The posted name of the server control whose id ends in id.</summary>
    private static string Name(Page page, string id) => Regex.Match(page.Html, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"").Groups[1].Value;

    /// <summary>The postback target of the link button id.</summary>
    private static string Target(Page page, string id) => Regex.Match(page.Html, "([\\w$]*\\$" + id + ")\\b").Groups[1].Value;

    /// <summary>The day cells of the calendar row of staff code code (cell 0 is the name), or null when there is no such row.</summary>
    private static List<string> Row(Page page, string code)
    {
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
        string name = "类" + U();
        var b = await Admin();
        var form = await b.Get(P + page);
        var fields = new Dictionary<string, string> { [Name(form, "txt_name")] = name, [Name(form, "ddl_color")] = color, [Name(form, "btn_add")] = "添加" };
        if (table == "hr_bc") { fields[Name(form, "txt_value1")] = "08:30"; fields[Name(form, "txt_value2")] = "17:30"; }
        else { fields[Name(form, "txt_fullname")] = "全" + name; fields[Name(form, "txt_note")] = "注"; }
        var res = await b.Post(form, fields);
        if (color == "")
        {
            Assert.Contains("请选择背景颜色", res.Html);
            Assert.Equal(0L, Db.Scalar($"select count(*) from {table} where name=@n", ("n", name)));
            return;
        }
        Assert.True(res.RedirectsTo(P + page), res.Html);
        string saved = table == "hr_bc" ? "value1||'|'||value2||'|'||color" : "fullname||'|'||note||'|'||color";
        Assert.Equal((table == "hr_bc" ? "08:30|17:30|" : "全" + name + "|注|") + color, Db.Scalar($"select {saved} from {table} where name=@n", ("n", name)));
        Assert.Contains(name, (await b.Get(P + page)).Html);
        var cal = await b.Get(P + (table == "hr_bc" ? "bc_list.aspx" : "hr_kqlist.aspx"));
        Assert.Contains("data-name=\"" + name + "\" data-color=\"" + color + "\"", cal.Html);
    }

    [Theory]
    [InlineData("bc_op.ashx", "hr_bc_list")]
    [InlineData("kq_op.ashx", "hr_kq_list")]
    public async Task DayHandlerSetsChangesAndClearsOneDay(string handler, string table)
    {
        string code = "A" + U();
        var b = await Admin();
        async Task Set(string day, string name, string color) =>
            Assert.Equal(System.Net.HttpStatusCode.OK, (await b.Get(P + "ajax/" + handler + "?displayname=" + Uri.EscapeDataString("员工" + code) + "&staffcode=" + code
                + "&day=" + day + "&name=" + Uri.EscapeDataString(name) + "&color=" + Uri.EscapeDataString(color))).Status);
        string Days() => (string)Db.Scalar($"select string_agg(to_char(datetime,'YYYY-MM-DD HH24:MI')||' '||name||' '||color||' '||displayname, ';' order by datetime) from {table} where staffcode=@c", ("c", code));

        await Set("2030-3-5", "早班", "#dd4b39");
        await Set("2030-3-6", "晚班", "#3c8dbc");
        Assert.Equal($"2030-03-05 00:00 早班 #dd4b39 员工{code};2030-03-06 00:00 晚班 #3c8dbc 员工{code}", Days());
        await Set("2030-3-5", "休息", "#777777");
        Assert.Equal($"2030-03-05 00:00 休息 #777777 员工{code};2030-03-06 00:00 晚班 #3c8dbc 员工{code}", Days());
        await Set("2030-3-6", "", "");
        Assert.Equal($"2030-03-05 00:00 休息 #777777 员工{code}", Days());
    }

    [Theory]
    [InlineData("bc_list.aspx", "hr_bc_list")]
    [InlineData("hr_kqlist.aspx", "hr_kq_list")]
    public async Task CalendarShowsTheChosenMonthAndFiltersByDepartment(string page, string table)
    {
        string tag = U(), a = "A" + tag, c = "C" + tag, other = "部" + tag;
        int year = DateTime.Now.Year - 1, last = DateTime.DaysInMonth(year, 2);
        Db.Execute("insert into hr_profiles(staffcode,displayname,dept,status) values(@a,@a,'人事部','在职'),(@c,@c,@o,'在职')", ("a", a), ("c", c), ("o", other));
        void Day(string code, DateTime day, string name) =>
            Db.Execute($"insert into {table}(displayname,staffcode,datetime,name,color) values(@c,@c,@d,@n,'#00a65a')", ("c", code), ("d", day), ("n", name));
        Day(a, new DateTime(year, 2, last), "末" + tag);
        Day(a, new DateTime(year, 3, 1), "三" + tag);
        Day(c, new DateTime(year, 2, 10), "十" + tag);

        var b = await Admin();
        var cal = await b.Get(P + page);
        Assert.NotNull(Row(cal, a));
        Assert.DoesNotContain("末" + tag, cal.Html);
        cal = await b.Post(cal, new Dictionary<string, string> { [Name(cal, "ddl_year")] = year.ToString(), ["__EVENTTARGET"] = Name(cal, "ddl_year") });
        cal = await b.Post(cal, new Dictionary<string, string> { ["__EVENTTARGET"] = Target(cal, "lb_m2") });
        Assert.Contains(year + "-2<", cal.Html);
        Assert.Equal(last + 1, Row(cal, a).Count);
        Assert.Contains("末" + tag, Row(cal, a)[last]);
        Assert.Contains("十" + tag, Row(cal, c)[10]);
        Assert.DoesNotContain("三" + tag, cal.Html);

        cal = await b.Post(cal, new Dictionary<string, string> { [Name(cal, "ddl_dept")] = "人事部", ["__EVENTTARGET"] = Name(cal, "ddl_dept") });
        Assert.Contains("末" + tag, Row(cal, a)[last]);
        Assert.Null(Row(cal, c));
    }
}
