using System.Text.RegularExpressions;

namespace HrWeb.Tests;

/// <summary>Employee self-service (/profile/staff/): the employee's own profile, password, attendance, contracts, logout.</summary>
public class SelfServiceTests
{
    private const string S = "/profile/staff/";
    private const string Pwd123456 = "CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C";

    private static string U() => Guid.NewGuid().ToString("N")[..8];

    /// <summary>A new employee with password 123456; returns the staff id.</summary>
    private static int Staff(string code, string email = null, DateTime? birthday = null)
    {
        return Convert.ToInt32(Db.Scalar("insert into hr_profiles(staffcode,pwd,displayname,dept,title,mobile,email,birthday,joinin) values(@c,@p,@n,'测试部','专员',@m,@e,@b,'2021-04-05') returning staffid",
            ("c", code), ("p", Pwd123456), ("n", "员工" + code), ("m", "139" + code), ("e", (object)email ?? DBNull.Value), ("b", (object)birthday ?? DBNull.Value)));
    }

    private static async Task<Browser> LoggedIn(string code, string pwd = "123456")
    {
        var b = new Browser();
        var page = await b.Login(code, pwd, "staff");
        Assert.True(page.RedirectsTo("staff/default.aspx"), page.Html);
        return b;
    }

    /// <summary>The posted name of the server control whose id ends in id.</summary>
    private static string Name(Page page, string id) => Regex.Match(page.Html, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"").Groups[1].Value;

    private static string Flat(Page page) => Regex.Replace(page.Html, ">\\s+<", "><");

    // ---- J-SELF-1, J-SELF-2: gate, home, menu ----

    [Theory]
    [InlineData("myprofile.aspx")]
    [InlineData("updateprofile.aspx")]
    [InlineData("kaoqin.aspx")]
    [InlineData("staff_contract.aspx")]
    [InlineData("resetpwd.aspx")]
    public async Task PagesSendVisitorsToTheLogin(string page)
    {
        var res = await new Browser().Get(S + page);
        Assert.True(res.RedirectsTo("/profile/login.aspx"), res.Status + " " + res.Location);
        var landed = await new Browser().Open(S + page);
        Assert.EndsWith("/profile/login.aspx", landed.Url);
    }

    [Fact]
    public async Task HomeShowsTheMenuWithTheShownPageActive()
    {
        string code = "h" + U();
        Staff(code);
        var b = await LoggedIn(code);
        var home = Flat(await b.Get(S + "default.aspx"));
        Assert.Contains("员工自助服务", home);
        Assert.Contains("<li class=\"active\"><a href=\"default.aspx\">", home);
        var kq = Flat(await b.Get(S + "kaoqin.aspx"));
        Assert.Contains("<li class=\"active\"><a href=\"kaoqin.aspx\">", kq);
        Assert.Contains("<li class=\"\"><a href=\"default.aspx\">", kq);
    }

    // ---- J-SELF-3: address book ----

    [Fact]
    public async Task AddressBookListsColleaguesWithTheirPhones()
    {
        string me = "a" + U(), other = "b" + U();
        Staff(me);
        Staff(other, other + "@example.com");
        var b = await LoggedIn(me);
        var page = Flat(await b.Get(S + "addressbook.aspx"));
        Assert.Contains("<td>员工" + other + "</td><td>测试部</td><td>专员</td><td>&nbsp;</td><td>139" + other + "</td><td>" + other + "@example.com</td>", page);
    }

    // ---- J-SELF-4: my profile ----

    [Fact]
    public async Task MyProfileShowsOnlyMyOwnRecordAndHistory()
    {
        string me = "p" + U(), other = "q" + U();
        int id = Staff(me, me + "@example.com", new DateTime(1990, 6, 1));
        Staff(other);
        Db.Execute("insert into hr_history(uid,edu,jc,works) values(@u,@e,'优秀员工',@w)", ("u", id), ("e", "大学\n硕士"), ("w", "2019 甲厂<br>2021 R&D <Sales>"));
        var b = await LoggedIn(me);
        var page = await b.Get(S + "myprofile.aspx");
        Assert.Equal(System.Net.HttpStatusCode.OK, page.Status);
        Assert.Matches("value=\"员工" + me + "\"[^>]*\\$displayname\"", page.Html);
        Assert.Matches("value=\"2021-04-05\"[^>]*\\$dt_joinin\"", page.Html);
        Assert.Matches("value=\"1990-06-01\"[^>]*\\$dt_birthday\"", page.Html);
        Assert.Contains("年龄：" + (DateTime.Now.Year - 1990) + "岁", page.Html);
        Assert.Contains("大学<br>硕士", page.Html);
        Assert.Contains("优秀员工", page.Html);
        Assert.Contains("2019 甲厂<br>2021 R&amp;D &lt;Sales&gt;", page.Html);
        Assert.Contains("../uploads/staff/" + me + ".jpg", page.Html);
        Assert.DoesNotContain(other, page.Html);
    }

    // ---- J-SELF-5: edit my contact details ----

    [Fact]
    public async Task UpdateProfileSavesMobileAddressAndBothContacts()
    {
        string me = "u" + U();
        int id = Staff(me);
        Db.Execute("update hr_profiles set ugtname1='老王', ugtrelation1='配偶' where staffid=@i", ("i", id));
        var b = await LoggedIn(me);
        var page = await b.Get(S + "updateprofile.aspx");
        Assert.Matches("value=\"139" + me + "\"[^>]*\\$mobile\"", page.Html);
        Assert.Matches("value=\"老王\"[^>]*\\$ugtname1\"", page.Html);
        Assert.Contains("<option selected=\"selected\" value=\"配偶\">", page.Html);
        var done = await b.Post(page, new Dictionary<string, string>
        {
            [Name(page, "mobile")] = "13800000000", [Name(page, "address")] = "北京路1号",
            [Name(page, "ugtname1")] = "张母", [Name(page, "ddl_ugtrelation1")] = "父母", [Name(page, "ugttel1")] = "111", [Name(page, "ugtcompany1")] = "甲厂",
            [Name(page, "ugtname2")] = "李四", [Name(page, "ddl_ugtrelation2")] = "朋友", [Name(page, "ugttel2")] = "222", [Name(page, "ugtcompany2")] = "乙厂",
            [Name(page, "btn_update")] = "保存",
        });
        Assert.Contains("alert('更新成功')", done.Html);
        Assert.Equal("13800000000|北京路1号|张母|父母|111|甲厂|李四|朋友|222|乙厂", Db.Scalar(
            "select concat_ws('|',mobile,address,ugtname1,ugtrelation1,ugttel1,ugtcompany1,ugtname2,ugtrelation2,ugttel2,ugtcompany2) from hr_profiles where staffid=@i", ("i", id)));
    }

    [Fact]
    public async Task UpdateProfileKeepsAnImportedRelationOutsideTheList()
    {
        string me = "e" + U();
        int id = Staff(me);
        Db.Execute("update hr_profiles set ugtrelation1='母亲' where staffid=@i", ("i", id));
        var b = await LoggedIn(me);
        var page = await b.Get(S + "updateprofile.aspx");
        var done = await b.Post(page, new Dictionary<string, string> { [Name(page, "mobile")] = "13900000000", [Name(page, "btn_update")] = "保存" });
        Assert.Contains("alert('更新成功')", done.Html);
        Assert.Equal("13900000000|母亲", Db.Scalar("select concat_ws('|',mobile,ugtrelation1) from hr_profiles where staffid=@i", ("i", id)));
    }

    // ---- J-SELF-6: change my password ----

    [Fact]
    public async Task ResetPasswordChangesMyPasswordOnly()
    {
        string me = "r" + U(), other = "s" + U();
        Staff(me);
        Staff(other);
        var b = await LoggedIn(me);
        var page = await b.Get(S + "resetpwd.aspx");
        var done = await b.Post(page, new Dictionary<string, string> { [Name(page, "txt_pwd")] = "n3w'pwd", [Name(page, "Button1")] = "修改" });
        Assert.Contains("alert('操作成功')", done.Html);
        await LoggedIn(me, "n3w'pwd");
        Assert.Contains("账户或者密码不正确", (await new Browser().Login(me, "123456", "staff")).Html);
        await LoggedIn(other);
    }

    // ---- J-SELF-7: forgot password: mail a reset link ----

    private static readonly string MailDir = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../.run/mail/new"));

    /// <summary>The decoded body of the message the SMTP stand-in kept for to.</summary>
    private static string MailTo(string to)
    {
        foreach (var f in Directory.GetFiles(MailDir))
        {
            string[] parts = File.ReadAllText(f).Split("\n\n", 2);
            if (parts[0].Contains("To: " + to + "\n"))
                return parts[0].Contains("base64") ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(parts[1])) : parts[1];
        }
        return null;
    }

    [Fact]
    public async Task ForgottenPasswordMailsALinkThatSetsANewOne()
    {
        string me = "g" + U(), email = me + "@example.com";
        int id = Staff(me, email);
        var b = new Browser();
        var page = await b.Get(S + "getpwd.aspx");
        var done = await b.Post(page, new Dictionary<string, string> { ["myemail"] = email, ["btn_getpassword"] = "取回密码" });
        Assert.Contains("alert('系统已经把账户发送到您的邮件里", done.Html);
        string body = MailTo(email);
        Assert.Contains("Dear 员工" + me, body);
        string link = Regex.Match(body, "href=(http://127.0.0.1:8080/profile/staff/chagepwd.aspx\\?uid=" + id + "&code=\\d{8}) ").Groups[1].Value;
        Assert.NotEqual("", link);
        var set = await b.Get(new Uri(link).PathAndQuery);
        var ok = await b.Post(set, new Dictionary<string, string> { ["pwd"] = "mail42", ["btn_submit"] = "提交" });
        Assert.Contains("alert('更新成功，请重新登陆')", ok.Html);
        await LoggedIn(me, "mail42");
    }

    [Fact]
    public async Task ForgottenPasswordLinkKeepsTheSiteAddressWhenThePageIsOpenedByAnotherName()
    {
        string me = "o" + U(), email = me + "@example.com";
        int id = Staff(me, email);
        var http = new HttpClient { BaseAddress = new Uri(Browser.Root) };
        http.DefaultRequestHeaders.Host = "hr.local";
        var form = Browser.FormFields(await http.GetStringAsync(S + "getpwd.aspx"));
        form["myemail"] = email;
        form["btn_getpassword"] = "取回密码";
        await http.PostAsync(S + "getpwd.aspx", new FormUrlEncodedContent(form));
        Assert.Contains("href=http://127.0.0.1:8080/profile/staff/chagepwd.aspx?uid=" + id + "&code=", MailTo(email));
    }

    [Theory]
    [InlineData("nobody-{u}@example.com")]
    [InlineData("{u}.example.com")]
    public async Task ForgottenPasswordWithAnUnknownOrBadAddressSendsNothing(string address)
    {
        string u = U(), email = address.Replace("{u}", u);
        var b = new Browser();
        var page = await b.Get(S + "getpwd.aspx");
        var done = await b.Post(page, new Dictionary<string, string> { ["myemail"] = email, ["btn_getpassword"] = "取回密码" });
        Assert.Contains("alert('该邮件对应的账户不存在或者系统发生错误')", done.Html);
        Assert.Null(MailTo(email));
    }

    // ---- J-SELF-8: set a new password from the mailed link ----

    [Fact]
    public async Task MailedLinkSetsTheNewPasswordOnce()
    {
        string me = "c" + U();
        int id = Staff(me);
        Db.Execute("update hr_profiles set guid='90817263' where staffid=@i", ("i", id));
        var b = new Browser();
        string url = S + "chagepwd.aspx?uid=" + id + "&code=90817263";
        var page = await b.Get(url);
        var done = await b.Post(page, new Dictionary<string, string> { ["pwd"] = "abc789", ["btn_submit"] = "提交" });
        Assert.Contains("alert('更新成功，请重新登陆');location.href='../login.aspx'", done.Html);
        Assert.Equal("", Db.Scalar("select guid from hr_profiles where staffid=@i", ("i", id)));
        await LoggedIn(me, "abc789");
        var again = await b.Post(await b.Get(url), new Dictionary<string, string> { ["pwd"] = "other1", ["btn_submit"] = "提交" });
        Assert.Contains("alert('您输入的验证码不正确')", again.Html);
        await LoggedIn(me, "abc789");
    }

    [Theory]
    [InlineData("uid={id}&code=", "验证码不能为空")]
    [InlineData("uid={id}", "验证码不能为空")]
    [InlineData("uid={id}&code=11111111", "您输入的验证码不正确")]
    [InlineData("uid=x&code=90817263", "您输入的验证码不正确")]
    public async Task MailedLinkWithAWrongCodeChangesNothing(string query, string message)
    {
        string me = "w" + U();
        int id = Staff(me);
        Db.Execute("update hr_profiles set guid='90817263' where staffid=@i", ("i", id));
        var b = new Browser();
        var page = await b.Get(S + "chagepwd.aspx?" + query.Replace("{id}", id.ToString()));
        var done = await b.Post(page, new Dictionary<string, string> { ["pwd"] = "abc789", ["btn_submit"] = "提交" });
        Assert.Contains("alert('" + message + "')", done.Html);
        Assert.Equal(Pwd123456, Db.Scalar("select pwd from hr_profiles where staffid=@i", ("i", id)));
    }

    // ---- J-SELF-9: my shift and attendance calendar ----

    [Fact]
    public async Task AttendanceCalendarShowsMyShiftsAndMarksOfTheChosenMonth()
    {
        string me = "k" + U(), other = "l" + U();
        Staff(me);
        Staff(other);
        var first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        var prev = first.AddMonths(-1);
        Db.Execute("insert into hr_bc_list(staffcode,displayname,datetime,name,color) values(@c,'x',@d,'早班','#f00'),(@o,'x',@d,'他班','#f00')", ("c", me), ("o", other), ("d", first.AddDays(2)));
        Db.Execute("insert into hr_kq_list(staffcode,displayname,datetime,name,color) values(@c,'x',@d,'迟到','#00f'),(@c,'x',@p,'旷工','#000')", ("c", me), ("d", first.AddDays(4)), ("p", prev.AddDays(9)));
        var b = await LoggedIn(me);
        var page = await b.Get(S + "kaoqin.aspx");
        string html = Flat(page);
        var rows = Regex.Matches(html, "<tr>(.*?)</tr>").Select(m => Regex.Matches(m.Groups[1].Value, "<t[hd][^>]*>(.*?)</t[hd]>").Select(c => c.Groups[1].Value).ToList()).ToList();
        Assert.Equal(DateTime.DaysInMonth(first.Year, first.Month) + 1, rows[0].Count);
        Assert.Equal("班次", rows[1][0]);
        Assert.Contains("早班", rows[1][3]);
        Assert.Equal("考勤", rows[2][0]);
        Assert.Contains("迟到", rows[2][5]);
        Assert.DoesNotContain("他班", html);
        Assert.DoesNotContain("旷工", html);
        var fields = new Dictionary<string, string> { [Name(page, "ddl_month")] = prev.Month.ToString(), [Name(page, "ddl_year")] = prev.Year.ToString(), ["__EVENTTARGET"] = Name(page, "ddl_month") };
        var before = await b.Post(page, fields);
        Assert.Contains(">旷工</div>", before.Html);
        Assert.DoesNotContain("迟到", before.Html);
    }

    // ---- J-SELF-10: my salary for a chosen month ----

    [Fact]
    public async Task SalaryShowsMyRowOfTheChosenMonth()
    {
        string me = "m" + U(), other = "n" + U();
        Staff(me);
        Staff(other);
        var now = DateTime.Now;
        var prev = now.AddMonths(-1);
        Db.Execute("insert into hr_salary(staffcode,displayname,basic,year,month) values(@c,'x',8111,@y,@m),(@c,'x',7222,@py,@pm),(@o,'x',9333,@y,@m)",
            ("c", me), ("o", other), ("y", now.Year), ("m", now.Month), ("py", prev.Year), ("pm", prev.Month));
        var b = await LoggedIn(me);
        var page = await b.Get(S + "mysalary.aspx");
        Assert.Contains("<td>8111</td>", page.Html);
        Assert.DoesNotContain("7222", page.Html);
        Assert.DoesNotContain("9333", page.Html);
        Assert.DoesNotContain("salary_salary_export.aspx", page.Html);
        var before = await b.Post(page, new Dictionary<string, string> { [Name(page, "ddl_year")] = prev.Year.ToString(), ["__EVENTTARGET"] = Name(page, "ddl_year").Replace("ddl_year", "lb_m" + prev.Month) });
        Assert.Contains("<td>7222</td>", before.Html);
        Assert.DoesNotContain("8111", before.Html);
    }

    // ---- J-SELF-11, J-SELF-12: my contracts and their attachments ----

    [Fact]
    public async Task ContractsAndAttachmentsAreMyOwnOnly()
    {
        string me = "t" + U(), other = "v" + U();
        int id = Staff(me), oid = Staff(other);
        int cid = Convert.ToInt32(Db.Scalar("insert into hr_contracts(staffid,contractname,contractno,contracttype,contractstatus,endtime) values(@s,@n,'HT-1','劳动合同','生效','2030-01-31') returning id", ("s", id), ("n", "合同" + me)));
        int ocid = Convert.ToInt32(Db.Scalar("insert into hr_contracts(staffid,contractname,contractno) values(@s,@n,'HT-2') returning id", ("s", oid), ("n", "合同" + other)));
        foreach (var (c, f) in new[] { (cid, "scan-" + me + ".pdf"), (ocid, "scan-" + other + ".pdf"), (cid, "R&D <Sales>.pdf") })
        {
            int doc = Convert.ToInt32(Db.Scalar("insert into hr_docs(filename,guid) values(@f,'g" + c + "') returning id", ("f", f)));
            Db.Execute("insert into hr_contract_doc(contractid,docid) values(@c,@d)", ("c", c), ("d", doc));
        }
        var b = await LoggedIn(me);
        var list = Flat(await b.Get(S + "staff_contract.aspx"));
        Assert.Contains("<td>HT-1</td><td>合同" + me + "</td><td>劳动合同</td><td>生效</td><td>2030-01-31</td>", list);
        Assert.Contains("Contarct_Attach.aspx?cid=" + cid + "\"", list);
        Assert.DoesNotContain(other, list);
        var att = await b.Get(S + "Contarct_Attach.aspx?cid=" + cid);
        Assert.Matches("href=\"../profile/Binn.ashx\\?id=\\d+&(amp;)?guid=g" + cid + "\"[^>]*>scan-" + me + ".pdf</a>", att.Html);
        Assert.Contains(">R&amp;D &lt;Sales&gt;.pdf</a>", att.Html);
        var others = await b.Get(S + "Contarct_Attach.aspx?cid=" + ocid);
        Assert.DoesNotContain("scan-" + other, others.Html);
        Assert.Contains("没有附件", others.Html);
    }

    // ---- J-SELF-13: log out ----

    [Fact]
    public async Task ExitEndsTheEmployeesLogin()
    {
        string me = "x" + U();
        Staff(me);
        var b = await LoggedIn(me);
        Assert.Null((await b.Get(S + "default.aspx")).Location);
        var bye = await b.Get(S + "Exit.aspx");
        Assert.True(bye.RedirectsTo("/profile/login.aspx"), bye.Location);
        Assert.True((await b.Get(S + "default.aspx")).RedirectsTo("login.aspx"));
        Assert.True((await b.Get(S + "myprofile.aspx")).RedirectsTo("login.aspx"));
    }
}
