/*
 * Tests the department pages against rows written straight into hr_dept. The pages covered are the
 * tree list, the tab and frame add/edit/delete pages, the rights page, the pop-ups and the tab
 * script. Dept builds each department's path and fulldeptname the same way the pages must, so the
 * expected values after an add, move, rename or delete can be computed from other rows with Col.
 * Names carry a random suffix from U, so tests can share one database and reruns do not collide.
 * HrUser makes users outside the administrators role, for the checks on who may see buttons and
 * which departments a user manages.
 */
using System.Text.RegularExpressions;

namespace HrWeb.Tests;

/// <summary>The department tree, its add/edit/delete pages, the pop-ups and who may manage which department.</summary>
public class DepartmentsTests
{
    /// <summary>
    /// The stored password column value for every user HrUser creates; these users then log in with
    /// "123456".
    /// </summary>
    private const string Pwd = "CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C";

    /// <summary>
    /// Appends the first six hex digits of a new GUID, so a call such as U("根") gives a name no
    /// earlier run has used.
    /// </summary>
    private static string U(string prefix) => prefix + Guid.NewGuid().ToString("N")[..6];

    /// <summary>A department with path and fulldeptname as the add pages compute them.</summary>
    private static int Dept(string name, int pid, int orderid = 0)
    {
        // The row is inserted first because path needs the id the database assigns.
        int id = Convert.ToInt32(Db.Scalar("insert into hr_dept(pid,deptname,orderid) values(@p,@n,@o) returning id", ("p", pid), ("n", name), ("o", orderid)));
        // A root gets path ".id." and an empty fulldeptname. A child extends its parent's values:
        // under root 5 with path ".5.", child 9 named X gets ".5.9." and "/X", and its child 12
        // named Y gets ".5.9.12." and "/X/Y". The root's own name never enters fulldeptname.
        if (pid == 0)
            Db.Execute("update hr_dept set path='.'||id||'.', fulldeptname='' where id=@i", ("i", id));
        else
            Db.Execute("update hr_dept d set path=p.path||d.id||'.', fulldeptname=p.fulldeptname||'/'||d.deptname from hr_dept p where p.id=@p and d.id=@i", ("p", pid), ("i", id));
        return id;
    }

    /// <summary>
    /// The column name is put into the SQL text. The result is null once the row is gone and an
    /// empty string for an SQL null, because DBNull prints as empty.
    /// </summary>
    private static string Col(int id, string col) => Db.Scalar($"select {col} from hr_dept where id=@i", ("i", id))?.ToString();

    /// <summary>A user without the administrators role; returns its uid.</summary>
    private static int HrUser(string name) =>
        Convert.ToInt32(Db.Scalar("insert into users_users(username,password,displayname) values(@n,@p,@n) returning uid", ("n", name), ("p", Pwd)));

    [Fact]
    public async Task TreeLinksEveryDepartmentToItsEditPage()
    {
        int root = Dept(U("根"), 0), child = Dept(U("子"), root), grand = Dept(U("孙"), child);
        var page = await (await Browser.Admin()).Get("/profile/profile/staff_dept_list.aspx");
        foreach (int id in new[] { root, child, grand })
        {
            // The closing quote after the id stops id 12 from matching a link to 123.
            Assert.Contains("staff_dept_addedit.aspx?treeid=" + id + "\"", page.Html);
            Assert.Contains(Col(id, "deptname"), page.Html);
        }
    }

    [Fact]
    public async Task ParentListShowsEveryRootWithItsChildrenIndented()
    {
        int r1 = Dept(U("甲"), 0), r2 = Dept(U("乙"), 0);
        int a = Dept(U("A"), r1, 1), b = Dept(U("B"), r1, 2), b1 = Dept(U("C"), b);
        var page = await (await Browser.Admin()).Get("/profile/profile/staff_dept_addedit.aspx");
        // The top-level choice must be value 0, whatever attributes the option also carries.
        Assert.Matches("<option[^>]*value=\"0\"[^>]*>顶级部门</option>", page.Html);
        // The second root has no prefix. Under the first root, a (orderid 1) shows ├ and the later
        // b shows └. b's child shows ├└, one mark per level.
        Assert.Contains($"value=\"{r2}\">{Col(r2, "deptname")}</option>", page.Html);
        Assert.Contains($"value=\"{a}\">├{Col(a, "deptname")}</option>", page.Html);
        Assert.Contains($"value=\"{b}\">└{Col(b, "deptname")}</option>", page.Html);
        Assert.Contains($"value=\"{b1}\">├└{Col(b1, "deptname")}</option>", page.Html);
    }

    [Theory]
    [InlineData(true, "")]
    [InlineData(false, "3")]
    public async Task AddDepartmentAtTopOrUnderAParent(bool top, string orderid)
    {
        int parent = Dept(U("上"), 0);
        string name = U("新");
        var b = await Browser.Admin();
        // An empty txt_orderid must be stored as 0, and "0" as the parent means a new root.
        var done = await b.Submit(await b.Get("/profile/profile/staff_dept_addedit.aspx"), "add", ("txt_deptname", name), ("ddl_parentname", top ? "0" : parent.ToString()), ("txt_orderid", orderid));
        Assert.Contains("添加成功", done.Html);
        int id = Convert.ToInt32(Db.Scalar("select id from hr_dept where deptname=@n", ("n", name)));
        Assert.Equal(top ? "0" : parent.ToString(), Col(id, "pid"));
        Assert.Equal(orderid == "" ? "0" : orderid, Col(id, "orderid"));
        // The expected path and fulldeptname are built from the parent's stored values by the same
        // rule as Dept.
        Assert.Equal(top ? "." + id + "." : Col(parent, "path") + id + ".", Col(id, "path"));
        Assert.Equal(top ? "" : Col(parent, "fulldeptname") + "/" + name, Col(id, "fulldeptname"));
    }

    [Fact]
    public async Task MoveDepartmentRewritesItsPathAndItsChildren()
    {
        // c is moved from root a to root bb and renamed, while its child d stays under it.
        int a = Dept(U("A"), 0), bb = Dept(U("B"), 0), c = Dept(U("C"), a), d = Dept(U("D"), c);
        string newName = U("C2");
        var b = await Browser.Admin();
        var form = await b.Get("/profile/profile/staff_dept_addedit.aspx?treeid=" + c);
        Assert.Contains($"value=\"{Col(c, "deptname")}\"", form.Html);
        // The selected attribute may come before or after the value, so both orders are allowed.
        Assert.Matches($"<option[^>]*selected[^>]*value=\"{a}\"|<option[^>]*value=\"{a}\"[^>]*selected", form.Html);
        var done = await b.Submit(form, "edit", ("txt_deptname", newName), ("ddl_parentname", bb.ToString()));
        Assert.Contains("操作成功", done.Html);
        Assert.Equal(bb.ToString(), Col(c, "pid"));
        Assert.Equal(newName, Col(c, "deptname"));
        // Because bb is a root with an empty fulldeptname, c becomes "/newName", and d's path and
        // name are rewritten from c's new values.
        Assert.Equal($".{bb}.{c}.", Col(c, "path"));
        Assert.Equal($".{bb}.{c}.{d}.", Col(d, "path"));
        Assert.Equal("/" + newName + "/" + Col(d, "deptname"), Col(d, "fulldeptname"));
    }

    [Theory]
    [InlineData("staff_dept_addedit", "self", "无法将自己部门移动到自己部门中")]
    [InlineData("staff_dept_addedit", "twin", "操作失败，类别名称已经存在")]
    [InlineData("staff_dept_addedit", "child", "无法将自己部门移动到自己部门中")]
    [InlineData("staff_dept_addedit", "sibling", "操作失败，类别名称已经存在")]
    [InlineData("dept_addedit", "child", "无法将自己部门移动到自己部门中")]
    [InlineData("dept_addedit", "sibling", "操作失败，类别名称已经存在")]
    public async Task MoveIsRefusedIntoItselfItsChildOrBesideATwin(string pg, string into, string message)
    {
        // c sits under a with child d. twin already lives under bb and sibling under a, so each
        // choice of parent and name below clashes with the tree.
        int a = Dept(U("A"), 0), bb = Dept(U("B"), 0), c = Dept(U("C"), a), d = Dept(U("D"), c);
        string twin = U("T"), sibling = U("S");
        Dept(twin, bb);
        Dept(sibling, a);
        // self makes c its own parent, child puts c under its descendant d, twin gives c the
        // twin's name under bb, and sibling gives c the sibling's name under a.
        var (name, parent) = into switch { "self" => (twin, c), "twin" => (twin, bb), "child" => (twin, d), _ => (sibling, a) };
        var b = await Browser.Admin();
        var done = await b.Submit(await b.Get($"/profile/profile/{pg}.aspx?treeid={c}"), "edit", ("txt_deptname", name), ("ddl_parentname", parent.ToString()));
        Assert.Contains(message, done.Html);
        // After every refusal, c and d must keep their parent, path and fulldeptname exactly.
        Assert.Equal(a.ToString(), Col(c, "pid"));
        Assert.Equal($".{a}.{c}.", Col(c, "path"));
        Assert.Equal("/" + Col(c, "deptname"), Col(c, "fulldeptname"));
        Assert.Equal($".{a}.{c}.{d}.", Col(d, "path"));
    }

    [Theory]
    [InlineData("staff_dept_addedit")]
    [InlineData("dept_addedit")]
    public async Task RenameRewritesOnlyItsOwnSubtreesFullNames(string pg)
    {
        string n = U("销售"), m = U("市场");
        // Both s and elsewhere are named n, but under different roots, and group sits under s.
        // Renaming s to m must turn group into "/m/n一组" and leave elsewhere at "/n": the rewrite
        // follows the subtree, not the text of the old name.
        int s = Dept(n, Dept(U("R"), 0)), group = Dept(n + "一组", s), elsewhere = Dept(n, Dept(U("R"), 0));
        var b = await Browser.Admin();
        var done = await b.Submit(await b.Get($"/profile/profile/{pg}.aspx?treeid={s}"), "edit", ("txt_deptname", m));
        Assert.Contains("操作成功", done.Html);
        Assert.Equal($"/{m}/{n}一组", Col(group, "fulldeptname"));
        Assert.Equal("/" + n, Col(elsewhere, "fulldeptname"));
    }

    [Theory]
    [InlineData("staff_dept_addedit", "删除成功")]
    [InlineData("dept_addedit", "操作成功")]
    public async Task DeleteDepartmentOnlyWhenItHasNoChildren(string pg, string message)
    {
        int c = Dept(U("C"), Dept(U("A"), 0)), d = Dept(U("D"), c);
        var b = await Browser.Admin();
        // While d still hangs under c, deleting c must be refused and both rows kept; once d is
        // gone, the same request deletes c.
        Assert.Contains("请先删除下级部门", (await b.Submit(await b.Get($"/profile/profile/{pg}.aspx?treeid={c}"), "del")).Html);
        Assert.Equal(c.ToString(), Col(d, "pid"));
        Assert.NotNull(Col(c, "id"));
        await b.Submit(await b.Get($"/profile/profile/{pg}.aspx?treeid={d}"), "del");
        var done = await b.Submit(await b.Get($"/profile/profile/{pg}.aspx?treeid={c}"), "del");
        Assert.Contains(message, done.Html);
        Assert.Null(Col(c, "id"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public async Task OnlyAdministratorsGetTheDepartmentButtons(bool admin)
    {
        int c = Dept(U("C"), 0);
        var b = new Browser();
        if (admin) await b.Login("admin", "123456");
        else { string n = U("hr"); HrUser(n); await b.Login(n, "123456"); }
        var add = await b.Get("/profile/profile/staff_dept_addedit.aspx");
        var edit = await b.Get("/profile/profile/staff_dept_addedit.aspx?treeid=" + c);
        var frame = await b.Get("/profile/profile/dept_addedit.aspx?treeid=" + c);
        // Browser.Name returns an empty string when the page rendered no control with that id, so
        // an empty name means the button is hidden.
        Assert.Equal(admin, Browser.Name(frame.Html, "edit") != "" && Browser.Name(frame.Html, "del") != "");
        Assert.Equal(admin, Browser.Name(add.Html, "add") != "");
        Assert.Equal(admin, Browser.Name(edit.Html, "edit") != "");
        Assert.Equal(admin, Browser.Name(edit.Html, "del") != "");
        Assert.Contains(Col(c, "deptname"), edit.Html);
    }

    [Fact]
    public async Task FramePageAddsADepartmentAndReloadsTheList()
    {
        int parent = Dept(U("上"), 0);
        string name = U("新");
        var b = await Browser.Admin();
        var done = await b.Submit(await b.Get("/profile/profile/dept_addedit.aspx"), "add", ("txt_deptname", name), ("ddl_parentname", parent.ToString()), ("txt_orderid", "2"));
        // After an add, the frame page answers with a script that reloads the list in the parent
        // frame.
        Assert.Contains("parent.location.href='staff_dept_list.aspx'", done.Html);
        int id = Convert.ToInt32(Db.Scalar("select id from hr_dept where deptname=@n", ("n", name)));
        Assert.Equal(Col(parent, "path") + id + ".", Col(id, "path"));
        Assert.Equal("/" + name, Col(id, "fulldeptname"));
        // The page remembers the parent for the next department.
        Assert.Matches($"<option[^>]*selected[^>]*value=\"{parent}\"|<option[^>]*value=\"{parent}\"[^>]*selected", (await b.Get("/profile/profile/dept_addedit.aspx")).Html);
    }

    [Fact]
    public async Task FramePageRenameAlsoRenamesTheStaffsDepartment()
    {
        int a = Dept(U("A"), 0), c = Dept(U("C"), a);
        string code = U("s"), newName = U("C2");
        // The profile's dept text is seeded with c's current name so the rename can be seen
        // reaching hr_profiles.
        Db.Execute("insert into hr_profiles(staffcode,displayname,deptid,dept) values(@s,@s,@d,@n)", ("s", code), ("d", c), ("n", Col(c, "deptname")));
        var b = await Browser.Admin();
        var done = await b.Submit(await b.Get("/profile/profile/dept_addedit.aspx?treeid=" + c), "edit", ("txt_deptname", newName));
        Assert.Contains("操作成功", done.Html);
        Assert.Equal($"/{newName}", Col(c, "fulldeptname"));
        Assert.Equal(newName, Db.Scalar("select dept from hr_profiles where staffcode=@s", ("s", code)));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public async Task FramePageDeletesOnlyDepartmentsBelowARoot(bool root)
    {
        int a = Dept(U("A"), 0), target = root ? a : Dept(U("C"), a);
        var b = await Browser.Admin();
        var done = await b.Submit(await b.Get("/profile/profile/dept_addedit.aspx?treeid=" + target), "del");
        Assert.Contains("操作成功", done.Html);
        // The page reports success in both cases, but only a department under a root is removed; a
        // root row stays.
        Assert.Equal(root, Col(target, "id") != null);
    }

    /// <summary>
    /// Matches a checkbox tag followed by the given text with no other input in between. The match
    /// is lazy and Singleline, so it spans line breaks, and it yields an empty string when there is
    /// no such box.
    /// </summary>
    private static string CheckBox(string html, string text) =>
        Regex.Match(html, "<input[^>]*type=\"checkbox\"[^>]*>(?:(?!<input).)*?" + Regex.Escape(text), RegexOptions.Singleline).Value;

    [Fact]
    public async Task RightsPageChecksTheUsersDepartmentsAndSavesTheNewChoice()
    {
        int uid = HrUser(U("hr"));
        int r = Dept(U("R"), 0), a = Dept(U("A"), r), c = Dept(U("C"), r);
        Db.Execute("insert into hr_deptadmin(uid,deptid) values(@u,@d)", ("u", uid), ("d", a));
        var b = await Browser.Admin();
        var page = await b.Get("/profile/admin/mgrDeptId.aspx?uid=" + uid);
        string boxA = CheckBox(page.Html, Col(a, "deptname")), boxC = CheckBox(page.Html, Col(c, "deptname"));
        // Only the text up to the first '>' is the input tag itself, so checked is looked for
        // there and not in the label text after it.
        Assert.Contains("checked", boxA.Split('>')[0]);
        Assert.DoesNotContain("checked", boxC.Split('>')[0]);

        // The browser posts the boxes then checked: C only.
        var noBoxes = page with { Html = Regex.Replace(page.Html, "<input[^>]*type=\"checkbox\"[^>]*>", "") };
        var done = await b.Post(noBoxes, new Dictionary<string, string> { [Regex.Match(boxC, "name=\"([^\"]*)\"").Groups[1].Value] = "on", [Browser.Name(page.Html, "btn_add")] = "保存" });
        Assert.Contains("操作成功", done.Html);
        // PostgreSQL returns count(*) as bigint, hence the long literal. Exactly one row must
        // remain: A's grant is replaced, not kept beside C.
        Assert.Equal(1L, Db.Scalar("select count(*) from hr_deptadmin where uid=@u", ("u", uid)));
        Assert.Equal(c, Convert.ToInt32(Db.Scalar("select deptid from hr_deptadmin where uid=@u", ("u", uid))));
    }

    [Fact]
    public async Task DepartmentPopupShowsTheTreeAndTheDepartmentsTheUserManages()
    {
        string n = U("hr");
        int uid = HrUser(n);
        int r = Dept(U("R"), 0), a = Dept(U("A"), r), c = Dept(U("C"), r);
        // c is granted twice on purpose; the pop-up must still list it once.
        Db.Execute("insert into hr_deptadmin(uid,deptid) values(@u,@a),(@u,@c),(@u,@c)", ("u", uid), ("a", a), ("c", c));
        var hr = new Browser();
        await hr.Login(n, "123456");
        var page = await hr.Get("/profile/profile/Pop_Dept.aspx");
        Assert.Contains($"href=\"#{c}\"", page.Html);
        string myid = Regex.Match(page.Html, "name=\"txt_myid\"[^>]*value=\"([^\"]*)\"|value=\"([^\"]*)\"[^>]*name=\"txt_myid\"").Value;
        // The ids are expected as "id," pieces in any order, each appearing exactly once.
        Assert.Equal(new[] { a, c }.Select(x => x + ",").OrderBy(x => x), Regex.Matches(myid, "\\d+,").Select(m => m.Value).OrderBy(x => x));
        Assert.Matches("id=\"isadmin\" value=\"0\"", page.Html);
        Assert.Matches("id=\"isadmin\" value=\"1\"", (await (await Browser.Admin()).Get("/profile/profile/Pop_Dept.aspx")).Html);
    }

    [Fact]
    public async Task TabScriptMarksTheCurrentTab()
    {
        // No login is made; index=1 must mark the add/edit tab active and leave the list tab's
        // class empty.
        var page = await new Browser().Get("/profile/UserControls/dept_js.aspx?index=1");
        Assert.Contains("document.write", page.Html);
        Assert.Contains("class=\"active\"><a href=\"staff_dept_addedit.aspx\"", page.Html);
        Assert.Contains("class=\"\"><a href=\"staff_dept_list.aspx\"", page.Html);
    }

    [Fact]
    public async Task AreaPopupIsAStaticPage()
    {
        var page = await new Browser().Get("/profile/profile/Pop_Area.aspx");
        Assert.Equal(System.Net.HttpStatusCode.OK, page.Status);
        Assert.Contains("选择地区", page.Html);
    }
}
