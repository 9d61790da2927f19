/*
 * Writes join, leave and regularisation records and profiles straight into the database with Row
 * and Profile, then drives the list, form, popup and ajax pages through Browser and reads the
 * result back with Db. Row dates each record today unless told otherwise, and the U tag in names
 * and codes keeps searches and counts to the test's own rows. The statistics tests flatten the
 * html with Flat and read counts out of table cells, either comparing before and after or using
 * periods no other data fills. The last test checks that the join/leave pages refuse a user
 * without the joinleave role.
 */
using System.Text.RegularExpressions;

namespace HrWeb.Tests;

/// <summary>Joining, leaving and regularisation: the 入职, 离职 and 转正 records, their pages and the join/leave statistics.</summary>
public class JoinLeaveTests
{
    /// <summary>
    /// Prefix of the profile pages; page names and query strings are appended to it.
    /// </summary>
    private const string P = "/profile/profile/";

    /// <summary>
    /// 8 hex digits of a new Guid; appended to names so each test's searches match only its own
    /// rows.
    /// </summary>
    private static string U() => Guid.NewGuid().ToString("N")[..8];

    /// <summary>The page's html with the white space between tags taken out.</summary>
    private static string Flat(Page page) => Regex.Replace(page.Html, ">\\s+<", "><");

    /// <summary>
    /// Inserts an active profile (status '在职', prop '试用' unless given) whose display name equals
    /// its code; optional values left out go in as DBNull, so those columns stay null. Returns the
    /// staffid the database assigned.
    /// </summary>
    private static int Profile(string code, string dept, DateTime? joinin = null, DateTime? leavedate = null, string reason = null, DateTime? birthday = null, string province2 = null, string workcity = null, string prop = "试用")
    {
        Db.Execute("insert into hr_profiles(staffcode,displayname,dept,status,prop,joinin,leavedate,leavereason,birthday,province2,workcity) values(@c,@c,@d,'在职',@p,@j,@l,@r,@b,@v,@w)",
            ("c", code), ("d", dept), ("p", prop), ("j", (object)joinin ?? DBNull.Value), ("l", (object)leavedate ?? DBNull.Value), ("r", (object)reason ?? DBNull.Value),
            ("b", (object)birthday ?? DBNull.Value), ("v", (object)province2 ?? DBNull.Value), ("w", (object)workcity ?? DBNull.Value));
        // Read back by staff code, which each caller makes unique.
        return Convert.ToInt32(Db.Scalar("select staffid from hr_profiles where staffcode=@c", ("c", code)));
    }

    /// <summary>A record of table named name (also its staff code), dated today unless more (columns=values) gives the date.</summary>
    private static int Row(string table, string name, string more = "", params (string, object)[] parms)
    {
        // The date column of each table: joindate, leavedate, or zzdate for hr_data_zz.
        string date = table == "hr_data_joinin" ? "joindate" : table == "hr_data_leave" ? "leavedate" : "zzdate";
        // more is "columns=values", split at its one '=', so the values cannot contain '='; with
        // no more, both lists start empty.
        string[] cv = more == "" ? new[] { "", "" } : more.Split('=');
        // Unless the columns already name the date column, it is appended with current_date. E.g.
        // "isok,has_idcard=0,1" for hr_data_joinin becomes columns "isok,has_idcard,joindate" and
        // values "0,1,current_date".
        if (!cv[0].Contains(date)) { cv[0] += (cv[0] == "" ? "" : ",") + date; cv[1] += (cv[1] == "" ? "" : ",") + "current_date"; }
        // name fills both displayname and staffcode through @n; parms supply any other @ names
        // used in the values.
        Db.Execute($"insert into {table}(displayname,staffcode,dept,title,{cv[0]}) values(@n,@n,'部门','职务',{cv[1]})", new[] { ("n", (object)name) }.Concat(parms).ToArray());
        // The newest id under this name, i.e. the row just added.
        return Convert.ToInt32(Db.Scalar($"select max(id) from {table} where displayname=@n", ("n", name)));
    }

    // ---- 入职 (hr_data_joinin) ----

    [Theory]
    [InlineData("key")]
    [InlineData("isok")]
    [InlineData("papers")]
    public async Task JoininListFiltersByKeyConfirmationAndPapers(string filter)
    {
        // a is unconfirmed and has an ID card; c is confirmed and has none. Both carry tag for the
        // key search.
        string tag = U(), a = "入甲" + tag, c = "入乙" + tag;
        Row("hr_data_joinin", a, "isok,has_idcard=0,1");
        Row("hr_data_joinin", c, "isok,has_idcard=1,0");
        var b = await Browser.Admin();
        var page = await b.Get(P + "staff_joinin.aspx");
        Assert.Contains(a, page.Html);
        Assert.Contains(c, page.Html);
        // The key narrows the list to the two rows; ddl_types 1 keeps only confirmed records,
        // dropping a, and the first papers box, has_idcard, keeps only records with the card,
        // dropping c.
        var fields = new List<(string, string)> { ("txt_key", tag) };
        if (filter == "isok") fields.Add(("ddl_types", "1"));
        if (filter == "papers") fields.Add(("cbl_types$0", "has_idcard"));
        var found = await b.Submit(page, "Search", fields.ToArray());
        Assert.Equal(filter != "isok", found.Html.Contains(a));
        Assert.Equal(filter != "papers", found.Html.Contains(c));
    }

    [Fact]
    public async Task NewJoinerFormDefaultsAndRegistersThroughAjax()
    {
        var b = await Browser.Admin();
        var form = await b.Get(P + "staff_joinin_new.aspx");
        // The form offers a date 30 days ahead as a default.
        Assert.Contains(DateTime.Today.AddDays(30).ToString("yyyy-MM-dd"), form.Html);
        Assert.Contains("profile_join_ajax.aspx?t=new", form.Html);
        string name = "新人" + U();
        // The ajax call registers the joiner from query values; the record starts unconfirmed
        // (isok 0) with admin as operator.
        var page = await b.Get(P + "profile_join_ajax.aspx?t=new&displayname=" + Uri.EscapeDataString(name) + "&dept=IT&title=dev&joindate=2030-01-02&staffcode=J1"
            + "&has_idcard=1&has_leaveform=0&has_healthform=0&has_gradcert=1&has_procert=0&has_bankcard=0&has_contract=0");
        Assert.Equal(System.Net.HttpStatusCode.OK, page.Status);
        Assert.Equal("1|1|0|admin|2030-01-02", Db.Scalar("select has_idcard||'|'||has_gradcert||'|'||isok||'|'||opname||'|'||to_char(joindate,'YYYY-MM-DD') from hr_data_joinin where displayname=@n", ("n", name)));
    }

    /// <summary>
    /// t picks the action: isjoin confirms, status sets the named switch, and chane_date and
    /// chane_staffcode set the date or the code. A field that is more than a column name, as in the
    /// third case, leaves has_bankcard at 0. Each column is cast to text, so every case compares
    /// strings.
    /// </summary>
    [Theory]
    [InlineData("isjoin", "", "isok", "1")]
    [InlineData("status", "&field=has_bankcard&value=true", "has_bankcard", "1")]
    [InlineData("status", "&field=has_bankcard=1,isok&value=true", "has_bankcard", "0")]
    [InlineData("chane_date", "&value=2031-05-06", "to_char(joindate,'YYYY-MM-DD')", "2031-05-06")]
    [InlineData("chane_staffcode", "&value=S777", "staffcode", "S777")]
    public async Task JoininAjaxActionsChangeTheRecord(string t, string extra, string column, string expected)
    {
        int id = Row("hr_data_joinin", "入" + U());
        var b = await Browser.Admin();
        await b.Get(P + "profile_join_ajax.aspx?t=" + t + "&id=" + id + extra);
        Assert.Equal(expected, Db.Scalar($"select {column}::text from hr_data_joinin where id={id}"));
    }

    [Fact]
    public async Task JoininAjaxDeletesSeveralRecords()
    {
        int a = Row("hr_data_joinin", "删" + U()), c = Row("hr_data_joinin", "删" + U());
        // The ids go as one comma-separated list, and each is deleted.
        await (await Browser.Admin()).Get(P + "profile_join_ajax.aspx?t=delete_join&id=" + a + "," + c);
        Assert.Equal(0L, Db.Scalar($"select count(*) from hr_data_joinin where id in ({a},{c})"));
    }

    // ---- 离职 (hr_data_leave) ----

    /// <summary>Adds a leave through the form (the hf_has_* switches are plain inputs).</summary>
    private static Task<Page> AddLeave(Browser b, Page form, string code, string workyear) => b.Submit(form, "btn_add",
        ("staffcode", code), ("displayname", "离" + code), ("dept", "销售部"), ("title", "经理"), ("joindate", "2019-03-01"), ("workyear", workyear), ("leavedate", "2024-06-30"),
        ("leavereason", "家庭原因"), ("cb_update", "on"), ("txt_note", "备注" + code), ("hf_has_applyform", "1"), ("hf_has_handover", "0"), ("hf_has_goodsreturn", "1"), ("hf_has_leaveform", "0"));

    [Fact]
    public async Task LeaveRegistrationAddsThenEditsKeepingTheNote()
    {
        var b = await Browser.Admin();
        string code = "L" + U();
        var form = await b.Get(P + "staff_leave_new.aspx");
        // Like the join form, the leave form defaults its date to 30 days ahead.
        Assert.Contains(DateTime.Today.AddDays(30).ToString("yyyy-MM-dd"), form.Html);
        // The new row holds workyear 5, updateprofile 1 from cb_update, the four switches from
        // their hidden inputs, and admin as operator.
        var added = await AddLeave(b, form, code, "5");
        Assert.Contains("添加成功，您可以继续添加离职登记", added.Html);
        int id = Convert.ToInt32(Db.Scalar("select id from hr_data_leave where staffcode=@c", ("c", code)));
        Assert.Equal("5|1|1|0|1|0|admin", Db.Scalar($"select workyear||'|'||updateprofile||'|'||has_applyform||'|'||has_handover||'|'||has_goodsreturn||'|'||has_leaveform||'|'||opname from hr_data_leave where id={id}"));

        // The edit page turns on the switch only for flags that are set: has_applyform is 1 and
        // gets the call, has_handover is 0 and gets none.
        var edit = await b.Get(P + "staff_leave_new.aspx?id=" + id);
        Assert.Contains("备注" + code, edit.Html);
        Assert.Contains("$('#has_applyform').bootstrapSwitch('state', true)", edit.Html);
        Assert.DoesNotContain("has_handover').bootstrapSwitch", edit.Html);
        // The note is not among the posted fields, yet it must remain after the update.
        var saved = await b.Submit(edit, "btn_update", ("workyear", "6"), ("hf_has_applyform", "1"), ("hf_has_handover", "1"), ("hf_has_goodsreturn", "1"), ("hf_has_leaveform", "0"));
        Assert.Contains("操作成功", saved.Html);
        Assert.Equal("6|1|备注" + code, Db.Scalar($"select workyear||'|'||has_handover||'|'||note from hr_data_leave where id={id}"));
    }

    [Fact]
    public async Task LeaveRegistrationRefusesAWorkYearThatIsNoNumber()
    {
        var b = await Browser.Admin();
        string code = "L" + U();
        // "五年" is not a number, so the form refuses it and stores nothing.
        var res = await AddLeave(b, await b.Get(P + "staff_leave_new.aspx"), code, "五年");
        Assert.Contains("工作年限必须是数字", res.Html);
        Assert.Equal(0L, Db.Scalar("select count(*) from hr_data_leave where staffcode=@c", ("c", code)));
    }

    [Fact]
    public async Task LeaveListFiltersByKeyAndHandover()
    {
        string tag = U(), a = "离甲" + tag, c = "离乙" + tag;
        // a leaves today with the handover done; c leaves in three days, which the list shows as
        // +3天.
        Row("hr_data_leave", a, "has_handover,leavedate=1,@l", ("l", DateTime.Today));
        Row("hr_data_leave", c, "leavedate=@l", ("l", DateTime.Today.AddDays(3)));
        var b = await Browser.Admin();
        var page = await b.Get(P + "staff_leave.aspx");
        Assert.Contains(a, page.Html);
        Assert.Contains("+3天", Flat(page));
        // The second box of cbl_types filters on has_handover, which keeps a only; the result also
        // shows images/1.gif.
        var found = await b.Submit(page, "Button1", ("txt_key", tag), ("cbl_types$1", "has_handover"));
        Assert.Contains(a, found.Html);
        Assert.DoesNotContain(c, found.Html);
        Assert.Contains("images/1.gif", found.Html);
    }

    [Theory]
    [InlineData(1, "离职")]
    [InlineData(0, "在职")]
    public async Task ConfirmingALeavePushesItIntoTheProfileWhenAsked(int updateprofile, string status)
    {
        string code = "P" + U();
        // The profile starts as 在职. a is that profile's leave with updateprofile as given; c has a
        // name that no profile carries.
        int staffid = Profile(code, "部" + code);
        int a = Row("hr_data_leave", code, "updateprofile,leavedate,leavereason=@u,@l,'违纪'", ("u", updateprofile), ("l", new DateTime(2024, 7, 15)));
        int c = Row("hr_data_leave", "另" + code);
        // isleave confirms each listed id, stamping isok 1 and okname.
        await (await Browser.Admin()).Get(P + "staff_leave_ajax.aspx?t=isleave&id=" + a + "," + c);
        Assert.Equal(2L, Db.Scalar($"select count(*) from hr_data_leave where isok=1 and okname='admin' and id in ({a},{c})"));
        // Only with updateprofile 1 does the profile turn 离职 and take over the leave date and
        // reason; with 0 it stays 在职.
        Assert.Equal(status, Db.Scalar($"select status from hr_profiles where staffid={staffid}"));
        if (updateprofile == 1)
            Assert.Equal("2024-07-15|违纪", Db.Scalar($"select to_char(leavedate,'YYYY-MM-DD')||'|'||leavereason from hr_profiles where staffid={staffid}"));
    }

    [Theory]
    [InlineData("chane_date", "&value=2032-01-31", "to_char(leavedate,'YYYY-MM-DD')", "2032-01-31")]
    [InlineData("status", "&field=has_goodsreturn&value=true", "has_goodsreturn", "1")]
    [InlineData("delete_leave", "", "count(*)", "0")]
    public async Task LeaveAjaxActionsChangeTheRecord(string t, string extra, string column, string expected)
    {
        int id = Row("hr_data_leave", "离" + U());
        await (await Browser.Admin()).Get(P + "staff_leave_ajax.aspx?t=" + t + "&id=" + id + extra);
        // After delete_leave, count(*) is "0"; the ?? "0" covers a null result from the query.
        Assert.Equal(expected, Db.Scalar($"select {column}::text from hr_data_leave where id={id}") ?? "0");
    }

    [Fact]
    public async Task LeaveAjaxRegistersANewJoiner()
    {
        string name = "新" + U();
        // The leave ajax also answers t=new and writes the joiner into hr_data_joinin with its own
        // set of switches, has_offier and has_labguide among them.
        await (await Browser.Admin()).Get(P + "staff_leave_ajax.aspx?t=new&displayname=" + Uri.EscapeDataString(name) + "&dept=D&title=T&joindate=2030-02-03"
            + "&has_offier=1&has_idcard=0&has_leaveform=1&has_healthform=0&has_gradcert=0&has_procert=0&has_bankcard=0&has_labguide=1&has_contract=0");
        Assert.Equal("1|1|1|admin", Db.Scalar("select has_offier||'|'||has_leaveform||'|'||has_labguide||'|'||opname from hr_data_joinin where displayname=@n", ("n", name)));
    }

    [Fact]
    public async Task LeaveReasonPopupOffersTheListsAndSetsTheReasonOfSelectedRecords()
    {
        int a = Row("hr_data_leave", "因" + U()), c = Row("hr_data_leave", "因" + U());
        var b = await Browser.Admin();
        // uids lists the records; the popup offers preset reasons, and saving one sets it on each
        // record and closes the layer through the parent page.
        var pop = await b.Get(P + "Pop_LeaveReason.aspx?uids=" + a + "," + c);
        Assert.Contains("薪资待遇", pop.Html);
        Assert.Contains("试用期不合格", pop.Html);
        var res = await b.Submit(pop, "btn_save", ("txt_reason", "身体原因"));
        Assert.Contains("parent.layer.closeAll()", res.Html);
        Assert.Equal(2L, Db.Scalar($"select count(*) from hr_data_leave where leavereason='身体原因' and id in ({a},{c})"));
    }

    [Fact]
    public async Task LeaveReasonPickerListsBothLines()
    {
        // Fetched without logging in; both lines of reasons show as links.
        var page = await new Browser().Get(P + "ajax_profile/leaveReason.aspx");
        Assert.Contains(">个人发展</a>", page.Html);
        Assert.Contains(">裁员</a>", page.Html);
    }

    // ---- 转正 (hr_data_zz) ----

    [Theory]
    [InlineData("key")]
    [InlineData("reason")]
    [InlineData("dates")]
    [InlineData("isok")]
    public async Task ZzListFilters(string filter)
    {
        string tag = U(), a = "转甲" + tag, c = "转乙" + tag;
        // a: zzdate 2023-03-01, ozzdate 2023-04-01, reason 表现优秀, confirmed. c: zzdate 2023-09-01,
        // reason 到期, unconfirmed.
        Row("hr_data_zz", a, "zzdate,ozzdate,zzreason,isok=@z,@o,'表现优秀',1", ("z", new DateTime(2023, 3, 1)), ("o", new DateTime(2023, 4, 1)));
        Row("hr_data_zz", c, "zzdate,zzreason=@z,'到期'", ("z", new DateTime(2023, 9, 1)));
        var b = await Browser.Admin();
        var page = await b.Get(P + "staff_Zz.aspx");
        Assert.Contains(a, page.Html);
        // a's date moved from 2023-04-01 to 2023-03-01, shown as -31天, the 31 days of March.
        Assert.Contains("-31天", page.Html);
        // Filters: the reason text 优秀 matches only a; the range 2023-02-01 to 2023-03-31 holds a's
        // date but not c's September one; ddl_types 0 keeps unconfirmed records, i.e. c.
        var fields = new List<(string, string)> { ("txt_key", tag) };
        if (filter == "reason") fields.Add(("txt_zzreason", "优秀"));
        if (filter == "dates") { fields.Add(("txt_from", "2023-02-01")); fields.Add(("txt_to", "2023-03-31")); }
        if (filter == "isok") fields.Add(("ddl_types", "0"));
        var found = await b.Submit(page, "btn_search", fields.ToArray());
        Assert.Equal(filter != "isok", found.Html.Contains(a));
        Assert.Equal(filter == "key" || filter == "isok", found.Html.Contains(c));
    }

    [Fact]
    public async Task ZzExportWritesAnExcelFile()
    {
        string tag = U();
        Row("hr_data_zz", "导" + tag);
        var b = await Browser.Admin();
        // lb_export runs as a postback with the key in the form and must redirect to a file under
        // /profile/temp/.
        var res = await b.PostBack(await b.Get(P + "staff_Zz.aspx"), "lb_export", "", ("txt_key", tag));
        Assert.True(res.RedirectsTo("/profile/temp/"), res.Location);
        var file = await b.Get(new Uri(new Uri(Browser.Root + res.Url), res.Location).PathAndQuery);
        // The body starts with PK, the zip signature an .xlsx begins with.
        Assert.StartsWith("PK", file.Html);
    }

    [Fact]
    public async Task ZzAddEditAndDelete()
    {
        var b = await Browser.Admin();
        string code = "Z" + U();
        var form = await b.Get(P + "staff_Zz_New.aspx");
        Assert.Contains(DateTime.Today.AddDays(30).ToString("yyyy-MM-dd"), form.Html);
        // Adds a record with ozzdate, zzdate, a two-month change and a reason.
        var added = await b.Submit(form, "btn_add", ("staffcode", code), ("displayname", "转" + code), ("ozzdate", "2024-01-01"), ("zzdate", "2024-03-01"),
            ("monthchange", "2"), ("zzreason", "延期"), ("txt_note", "n"));
        Assert.Contains("添加成功，您可以继续添加", added.Html);
        // The success answer links back to the form for the next record.
        Assert.Contains("staff_Zz_New.aspx", added.Html);
        int id = Convert.ToInt32(Db.Scalar("select id from hr_data_zz where staffcode=@c", ("c", code)));

        var edit = await b.Get(P + "staff_Zz_New.aspx?id=" + id);
        Assert.Contains("2024-01-01", edit.Html);
        Assert.Contains("延期", edit.Html);
        // Only monthchange is sent; the reason and note must survive the update.
        var saved = await b.Submit(edit, "btn_update", ("monthchange", "3"));
        Assert.Contains("操作成功", saved.Html);
        Assert.Equal("3|延期|n", Db.Scalar($"select monthchange||'|'||zzreason||'|'||note from hr_data_zz where id={id}"));

        edit = await b.Get(P + "staff_Zz_New.aspx?id=" + id);
        // btn_delete on the edit page removes the record.
        await b.Submit(edit, "btn_delete");
        Assert.Equal(0L, Db.Scalar($"select count(*) from hr_data_zz where id={id}"));
    }

    [Fact]
    public async Task ZzAddRefusesAMonthChangeThatIsNoNumber()
    {
        var b = await Browser.Admin();
        string code = "Z" + U();
        // A month change in words is refused on add, and no row is stored.
        var res = await b.Submit(await b.Get(P + "staff_Zz_New.aspx"), "btn_add", ("staffcode", code), ("monthchange", "两个月"));
        Assert.Contains("日期变化必须是数字", res.Html);
        Assert.Equal(0L, Db.Scalar("select count(*) from hr_data_zz where staffcode=@c", ("c", code)));
        // A row inserted directly provides an edit page, on which the update refuses the same
        // value.
        int id = Row("hr_data_zz", code, "ozzdate,zzdate=current_date,current_date");
        res = await b.Submit(await b.Get(P + "staff_Zz_New.aspx?id=" + id), "btn_update", ("monthchange", "两个月"));
        Assert.Contains("日期变化必须是数字", res.Html);
    }

    [Theory]
    [InlineData(1, -1, "全职")]
    [InlineData(1, 10, "试用")]
    [InlineData(0, -1, "试用")]
    public async Task ConfirmingZzMakesDueProfilesFullTimeWhenAsked(int updateprofile, int days, string prop)
    {
        // Each case gives updateprofile and how many days from today zzdate lies. Due yesterday
        // with updateprofile 1, the trial profile turns 全职 and the record gets isfixed 1; ten days
        // ahead, or updateprofile 0, leaves 试用 and isfixed 0. The record is confirmed in every
        // case.
        string code = "Q" + U();
        int staffid = Profile(code, "部" + code);
        int id = Row("hr_data_zz", code, "updateprofile,zzdate=@u,@z", ("u", updateprofile), ("z", DateTime.Today.AddDays(days)));
        await (await Browser.Admin()).Get(P + "staff_zz_ajax.aspx?t=iszz&id=" + id);
        Assert.Equal("1|admin", Db.Scalar($"select isok||'|'||okname from hr_data_zz where id={id}"));
        Assert.Equal(prop, Db.Scalar($"select prop from hr_profiles where staffid={staffid}"));
        Assert.Equal(prop == "全职" ? 1 : 0, Convert.ToInt32(Db.Scalar($"select isfixed from hr_data_zz where id={id}")));
    }

    [Fact]
    public async Task ZzAjaxDeletes()
    {
        int a = Row("hr_data_zz", "删" + U()), c = Row("hr_data_zz", "删" + U());
        // Comma-separated ids, as with the other delete actions.
        await (await Browser.Admin()).Get(P + "staff_zz_ajax.aspx?t=delete_zz&id=" + a + "," + c);
        Assert.Equal(0L, Db.Scalar($"select count(*) from hr_data_zz where id in ({a},{c})"));
    }

    // ---- statistics ----

    [Theory]
    [InlineData("joinleave_age.aspx", "cb_age")]
    [InlineData("joinleave_dept.aspx", "ddl_types")]
    [InlineData("joinleave_province2.aspx", "cb_province2")]
    [InlineData("joinleave_reason.aspx", "cb_zd")]
    [InlineData("joinleave_workyear.aspx", "cb_workyear")]
    public async Task StatisticsFiltersOfferDepartmentsYearsAndMonths(string url, string list)
    {
        string dept = "统" + U();
        // A profile in a fresh department makes that department appear in each page's department
        // choice.
        Profile("S" + U(), dept);
        var b = await Browser.Admin();
        var page = await b.Get(P + url);
        Assert.Contains(dept, page.Html);
        Assert.Contains(list, page.Html);
        // The year choice starts at last year.
        Assert.Contains("<option selected=\"selected\" value=\"" + (DateTime.Now.Year - 1) + "\">", page.Html);
        // Browser.Name gives "" when the page has no such control, so the month pickers are absent
        // until ddl_timetypes posts back with month.
        Assert.Equal("", Browser.Name(page.Html, "ddl_frommonth"));
        var month = await b.PostBack(page, "ddl_timetypes", "", ("ddl_timetypes", "month"));
        Assert.NotEqual("", Browser.Name(month.Html, "ddl_frommonth"));
    }

    [Fact]
    public async Task StatisticsPagesCountByDepartment()
    {
        // d contains a quote mark, so the stat pages must still match a department name that has
        // one; e holds the one leaver.
        string d = "统'" + U(), e = "统" + U();
        // Ages at joining: 30 (a day before the 31st birthday) and 45.
        Profile("S" + U(), d, joinin: new DateTime(2021, 3, 5), birthday: new DateTime(1990, 3, 6), province2: "广东");
        Profile("S" + U(), d, joinin: new DateTime(2021, 3, 20), birthday: new DateTime(1976, 1, 1), province2: "广东");
        Profile("S" + U(), e, joinin: new DateTime(2016, 1, 1), leavedate: new DateTime(2021, 6, 1), reason: "家庭原因");
        // These ajax pages are fetched without logging in.
        var b = new Browser();
        // Shared query: year 2021 only, departments d then e, each followed by ';'.
        string q = "&timetype=year&year1=2021&year2=2021&depts=" + Uri.EscapeDataString(d + ";" + e + ";");
        var dept = Flat(await b.Get(P + "ajax_profile_leavejoin/stat_by_dept.aspx?types=join" + q));
        Assert.Contains("人员入职（按部门）数量统计", dept);
        // Row 2021: d had two joins; e had none, its join being in 2016.
        Assert.Contains("<td>2021年</td><td>2</td><td>&nbsp;</td>", dept);
        var leave = Flat(await b.Get(P + "ajax_profile_leavejoin/stat_by_dept.aspx?types=leave&timetype=month&year1=2021-5&year2=2021-6&depts=" + Uri.EscapeDataString(d + ";" + e + ";")));
        // By month, e's leave on 2021-06-01 counts in 2021-6 and not in 2021-5.
        Assert.Contains("<td>2021-5</td><td>&nbsp;</td><td>&nbsp;</td>", leave);
        Assert.Contains("<td>2021-6</td><td>&nbsp;</td><td>1</td>", leave);
        var age = Flat(await b.Get(P + "ajax_profile_leavejoin/stat_by_age.aspx?ages=" + Uri.EscapeDataString("26-30岁;41-50岁;50岁以上;") + q));
        Assert.Contains("<td>26-30岁</td><td>1</td><td>&nbsp;</td>", age);
        Assert.Contains("<td>41-50岁</td><td>1</td><td>&nbsp;</td>", age);
        Assert.Contains("<td>50岁以上</td><td>&nbsp;</td><td>&nbsp;</td>", age);
        var prov = Flat(await b.Get(P + "ajax_profile_leavejoin/stat_by_province2.aspx?province2s=" + Uri.EscapeDataString("广东;北京;") + q));
        // Both of d's joiners come from 广东.
        Assert.Contains("<td>广东</td><td>2</td><td>&nbsp;</td>", prov);
        var reason = Flat(await b.Get(P + "ajax_profile_leavejoin/stat_by_reason.aspx?reasons=" + Uri.EscapeDataString("家庭原因;裁员;") + q));
        // e's reason counts once, in the leave column of 家庭原因.
        Assert.Contains("<td>家庭原因</td><td>&nbsp;</td><td>1</td>", reason);
        Assert.Contains("<td>裁员</td><td>&nbsp;</td><td>&nbsp;</td>", reason);
        var work = Flat(await b.Get(P + "ajax_profile_leavejoin/stat_by_workyear.aspx?workyears=" + Uri.EscapeDataString("0-2年;3-5年;6-10年;") + q));
        // e worked from 2016-01-01 to 2021-06-01, a little over five years, so its leave falls in
        // the 3-5年 group of the 2021 row.
        Assert.Contains("<td>2021</td><td></td><td></td><td></td><td></td><td>1</td><td></td>", work);
        // In month mode, with only e and the 3-5年 group, 2021-6 shows that one leave.
        var workm = Flat(await b.Get(P + "ajax_profile_leavejoin/stat_by_workyear.aspx?timetype=month&year1=2021-6&year2=2021-6&workyears=" + Uri.EscapeDataString("3-5年;") + "&depts=" + Uri.EscapeDataString(e + ";")));
        Assert.Contains("<td>2021-6</td><td>1</td>", workm);
    }

    /// <summary>
    /// Reads the count from one month's row: column 1 holds joins, column 2 leaves. If the row is
    /// not found, the group is "" and int.Parse throws.
    /// </summary>
    private static int Month(Page page, int month, int column) =>
        int.Parse(Regex.Match(Flat(page), "<td>" + month + "月</td><td>(\\d+)</td><td>(\\d+)</td>").Groups[column].Value);

    [Fact]
    public async Task MonthlyJoinsAndLeavesOfAYear()
    {
        // A past year; counts are read before and after adding data, so whatever other tests left
        // in that year does not matter.
        int year = DateTime.Now.Year - 3;
        var b = await Browser.Admin();
        var page = await b.Get(P + "staff_data_leave.aspx");
        // The year is picked by a postback of rbl_years.
        var before = await b.PostBack(page, "rbl_years", "", ("rbl_years", year.ToString()));
        int joins = Month(before, 7, 1), leaves = Month(before, 9, 2);
        // One join on July 31 and one leave on September 1 of that year; the leaver joined two
        // years earlier, outside that year.
        Profile("M" + U(), "月" + U(), joinin: new DateTime(year, 7, 31));
        Profile("M" + U(), "月" + U(), joinin: new DateTime(year - 2, 1, 1), leavedate: new DateTime(year, 9, 1));
        var after = await b.PostBack(page, "rbl_years", "", ("rbl_years", year.ToString()));
        Assert.Equal(joins + 1, Month(after, 7, 1));
        Assert.Equal(leaves + 1, Month(after, 9, 2));
        // The page links to the chart data handler ajax_profile/staff_leave.aspx.
        Assert.Contains("ajax_profile/staff_leave.aspx?t=", after.Html);
    }

    [Fact]
    public async Task TrendOfAYearForAWorkCity()
    {
        int year = DateTime.Now.Year - 2;
        // A random city name, so its counts come only from this test.
        string city = "城" + U()[..4];
        Profile("T" + U(), "趋", joinin: new DateTime(year, 2, 10), workcity: city);
        Profile("T" + U(), "趋", joinin: new DateTime(year, 2, 11), leavedate: new DateTime(year, 11, 30), workcity: city);
        // The third profile is in another city and must not count.
        Profile("T" + U(), "趋", joinin: new DateTime(year, 2, 12), workcity: "别处");
        var b = await Browser.Admin();
        var res = await b.PostBack(await b.Get(P + "joinleave_treading.aspx?workcity=" + Uri.EscapeDataString(city)), "rbl_years", "", ("rbl_years", year.ToString()));
        // February holds both joins in the city, November the one leave, and March nothing.
        Assert.Equal(2, Month(res, 2, 1));
        Assert.Equal(1, Month(res, 11, 2));
        Assert.Equal(0, Month(res, 3, 1));
    }

    [Theory]
    [InlineData("joindept", "[{\"name\":\"D\",\"value\":2}]")]
    [InlineData("leavereason", "[{\"name\":\"违纪\",\"value\":1}]")]
    public async Task ChartDataOfAYear(string t, string json)
    {
        string d = "图" + U();
        // A random year from 1800 to 1898, which live data is unlikely to reach.
        int year = 1800 + Random.Shared.Next(99);
        Profile("C" + U(), d, joinin: new DateTime(year, 4, 1));
        int left = Profile("C" + U(), d, joinin: new DateTime(year, 5, 1), leavedate: new DateTime(year + 1, 2, 1), reason: "违纪");
        // The leaver is also marked 离职.
        Db.Execute($"update hr_profiles set status='离职' where staffid={left}");
        // joindept is asked for the join year, leavereason for the leave year, year + 1.
        var res = await new Browser().Get(P + "ajax_profile/staff_leave.aspx?t=" + t + "&year=" + (t == "joindept" ? year : year + 1));
        // Other tests may leave staff in the same random year: the department's own entry is what counts.
        Assert.Contains(json.Replace("\"D\"", "\"" + d + "\"").Trim('[', ']'), res.Html);
    }

    [Theory]
    [InlineData("", true)]
    [InlineData("joinleave", false)]
    public async Task TheJoinLeaveAreaNeedsItsRole(string role, bool refused)
    {
        string user = "jl" + U();
        // A user with a fixed password value, logged in below with 123456; only the second case
        // gives it the joinleave role.
        Db.Execute("insert into users_users(username,password,displayname) values(@u,'CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C','JL')", ("u", user));
        if (role != "")
            Db.Execute("insert into users_usersinroles(uid,rolename) select uid,@r from users_users where username=@u", ("u", user), ("r", role));
        var b = new Browser();
        await b.Login(user, "123456");
        // Without the role, the page shows 无权访问 and a search redirects back to staff_joinin.aspx;
        // with it, neither happens. The link to staff_leave.aspx appears in both cases.
        var page = await b.Get(P + "staff_joinin.aspx");
        Assert.Equal(refused, page.Html.Contains("无权访问"));
        Assert.Contains("staff_leave.aspx", page.Html);
        Assert.Equal(refused, (await b.Submit(page, "Search", ("txt_key", "x"))).RedirectsTo("staff_joinin.aspx"));
    }
}
