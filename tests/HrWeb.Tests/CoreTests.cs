/*
 * Drives the HR web app through fresh Browser sessions and checks several things: administrators,
 * plain HR users and employees each land on their own home page; bad credentials keep the login
 * form; anonymous visits and logout lead back to login; and the HR master page shows its expiry
 * notice. Each test builds its own Browser, so login state never carries from one test to the
 * next. Rows shared across tests live in the database, which one test edits through Db.
 */
namespace HrWeb.Tests;

/// <summary>Start, login and logout, the masters and their checks.</summary>
public class CoreTests
{
    [Fact]
    public async Task AdministratorLandsOnHrHomeWithNameAndAdminBlock()
    {
        var b = new Browser();
        var page = await b.Login("admin", "123456");
        // The Location of the login response is resolved against that response's own URL, so a
        // relative redirect target becomes a path that Open can follow.
        var home = await b.Open(new Uri(new Uri(Browser.Root + page.Url), page.Location).PathAndQuery);
        Assert.EndsWith("/profile/profile/default.aspx", home.Url);
        Assert.Contains("人事管理首页", home.Html);
        Assert.Contains("admin", home.Html);
        Assert.Contains("系统管理", home.Html);
    }

    [Fact]
    public async Task HrUserWithoutAdministratorRoleSeesNoAdminBlock()
    {
        // Deleting any earlier hrclerk row first keeps a rerun against the same database from
        // inserting a duplicate username.
        Db.Execute("delete from users_users where username='hrclerk'");
        Db.Execute("insert into users_users(username,password,displayname) values('hrclerk','CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C','HR')");
        var b = new Browser();
        await b.Login("hrclerk", "123456");
        var home = await b.Open("/profile/profile/default.aspx");
        Assert.Contains("hrclerk", home.Html);
        Assert.DoesNotContain("系统管理", home.Html);
    }

    [Fact]
    public async Task EmployeeLandsOnSelfServiceHome()
    {
        var b = new Browser();
        var page = await b.Login("1001", "123456", "staff");
        var home = await b.Open(new Uri(new Uri(Browser.Root + page.Url), page.Location).PathAndQuery);
        Assert.EndsWith("/profile/staff/default.aspx", home.Url);
        Assert.Contains("员工自助服务", home.Html);
        Assert.Contains("myprofile.aspx", home.Html);
    }

    [Theory]
    [InlineData("admin", "wrong", "user", "用户名或者密码错误")]
    [InlineData("nobody", "123456", "user", "用户名或者密码错误")]
    [InlineData("1001", "wrong", "staff", "账户或者密码不正确")]
    public async Task WrongPasswordOrUnknownUserStaysOnLogin(string user, string pwd, string type, string message)
    {
        // Each row is a failed login. The page must come back as 200 rather than a redirect, carry
        // the message for that login type and still hold the password box txt_pwd.
        var page = await new Browser().Login(user, pwd, type);
        Assert.Equal(System.Net.HttpStatusCode.OK, page.Status);
        Assert.Contains(message, page.Html);
        Assert.Contains("txt_pwd", page.Html);
    }

    [Theory]
    [InlineData("/profile/profile/default.aspx")]
    [InlineData("/profile/staff/default.aspx")]
    public async Task PagesSendVisitorsToLogin(string url)
    {
        var page = await new Browser().Get(url);
        // Location doubles as the assertion message, so a failure shows where the visitor was sent
        // instead.
        Assert.True(page.RedirectsTo("login.aspx"), page.Location);
    }

    [Fact]
    public async Task LogoutEndsTheLogin()
    {
        var b = new Browser();
        await b.Login("admin", "123456");
        // A null Location means the page was served rather than redirected, which proves the
        // session was logged in before logout is tried.
        Assert.Null((await b.Get("/profile/profile/default.aspx")).Location);
        var bye = await b.Get("/profile/logout.aspx");
        Assert.True(bye.RedirectsTo("login.aspx"), bye.Location);
        Assert.True((await b.Get("/profile/profile/default.aspx")).RedirectsTo("login.aspx"));
    }

    [Fact]
    public async Task DefaultRoutesEachKindOfUser()
    {
        // The same entry page must send an anonymous visitor to login, an administrator to the HR
        // home and an employee to the self-service home.
        Assert.True((await new Browser().Get("/profile/default.aspx")).RedirectsTo("login.aspx"));
        var admin = new Browser();
        await admin.Login("admin", "123456");
        Assert.True((await admin.Get("/profile/default.aspx")).RedirectsTo("profile/default.aspx"));
        var staff = new Browser();
        await staff.Login("1001", "123456", "staff");
        Assert.True((await staff.Get("/profile/default.aspx")).RedirectsTo("staff/default.aspx"));
    }

    [Fact]
    public async Task HrMasterShowsTheExpiryMessage()
    {
        var b = new Browser();
        await b.Login("admin", "123456");
        var hr = await b.Get("/profile/profile/default.aspx");
        Assert.Contains("系统已经到期", hr.Html);
    }
}
