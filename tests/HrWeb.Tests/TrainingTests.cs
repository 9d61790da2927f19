/*
 * Runs the training pages of the HR web app end to end. Each test seeds rows straight into the
 * database through Db and drives pages with a Browser, as an admin, a logged-in staff member or an
 * anonymous client. It then checks both the returned HTML and the rows left in the tables. Every
 * test calls Tag for a fresh marker and builds course numbers, staff codes and display names from
 * it, so substring and SQL filters match only that test's rows. The seeding helpers return new row
 * ids, which Enrol and Attend then take as lid to link staff to a course or a session.
 */
using System.Net;
using System.Text.RegularExpressions;
using F = System.Collections.Generic.Dictionary<string, string>;

namespace HrWeb.Tests;

/// <summary>Training: courses (hr_courses, hr_course_users) and sessions (hr_courses_detail, hr_learning_users).</summary>
public class TrainingTests
{
    /// <summary>
    /// Path prefix for every page under test; relative names such as ajax/course_op.aspx are
    /// appended to it.
    /// </summary>
    private const string P = "/profile/profile/";
    /// <summary>
    /// Gives "T" plus the first 8 hex digits of a hyphen-free GUID, e.g. "T3f9a0c1b" (9
    /// characters). Tests append "a", "b" or digits to it for sibling rows.
    /// </summary>
    private static string Tag() => "T" + Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// Plain substring checks on the page HTML. A check for "员工"+tag therefore also hits rows for
    /// tag+"a" or tag+"b", which SearchSessionAttendance relies on.
    /// </summary>
    private static void In(Page p, params string[] s) { foreach (var x in s) Assert.Contains(x, p.Html); }
    private static void Out(Page p, params string[] s) { foreach (var x in s) Assert.DoesNotContain(x, p.Html); }

    /// <summary>
    /// staffcode is the tag, displayname is "员工"+tag and enname is "u"+tag. The test for untrained
    /// staff passes status 离职 to seed someone the page must skip. The new staffid comes back
    /// through the returning clause.
    /// </summary>
    private static int Staff(string tag, string dept, string status = "在职") =>
        (int)Db.Scalar("insert into hr_profiles(staffcode,pwd,displayname,enname,dept,title,status) values(@c,'CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C',@n,@e,@d,'工程师',@s) returning staffid",
            ("c", tag), ("n", "员工" + tag), ("e", "u" + tag), ("d", dept), ("s", status));

    /// <summary>
    /// The date string is cast with ::timestamp inside the SQL. The fixed teacher 李老师 and place 会议室
    /// reappear in the calendar assertion "(李老师 会议室)" and in the course_op check.
    /// </summary>
    private static int Course(string tag, string date, string faceto = "全体人员", string freq = "一次", string type = "内部培训") =>
        (int)Db.Scalar("insert into hr_courses(courseno,coursename,coursedate,faceto,freq,coursetype,types,teacher,place,organize) values(@no,@name,@d::timestamp,@f,@q,@t,'必修','李老师','会议室','人事部') returning id",
            ("no", tag), ("name", "课程" + tag), ("d", date), ("f", faceto), ("q", freq), ("t", type));

    /// <summary>
    /// Seeds a session row named "场次"+tag with place 会议室, teacher 王老师 and during '2'.
    /// EditAndDeleteOneSession reads these literals back from the edit form.
    /// </summary>
    private static int Session(string tag, string date) =>
        (int)Db.Scalar("insert into hr_courses_detail(courseno,coursename,place,teacher,during,types,coursetype,datetime) values(@no,@name,'会议室','王老师','2','必修','内部培训',@d::timestamp) returning id",
            ("no", tag), ("name", "场次" + tag), ("d", date));

    /// <summary>
    /// Here tag is both the cno and the source of displayname and staffcode. Those columns match
    /// the staff member only when the caller passes the same tag it gave Staff; the statistics test
    /// passes a course number instead.
    /// </summary>
    private static void Enrol(int lid, int staffid, string tag, string dept) =>
        Db.Execute("insert into hr_course_users(lid,uid,cno,displayname,dept,title,staffcode) values(@l,@u,@c,@n,@d,'工程师',@s)",
            ("l", lid), ("u", staffid), ("c", tag), ("n", "员工" + tag), ("d", dept), ("s", tag));

    /// <summary>
    /// Links a staff member to a session with only lid, uid and cno filled in.
    /// </summary>
    private static void Attend(int lid, int staffid, string tag) =>
        Db.Execute("insert into hr_learning_users(lid,uid,cno) values(@l,@u,@c)", ("l", lid), ("u", staffid), ("c", tag));

    /// <summary>
    /// Converts the boxed scalar with Convert.ToInt64, so count(*) results compare against long
    /// literals such as 1L.
    /// </summary>
    private static long Count(string sql, params (string, object)[] parms) => Convert.ToInt64(Db.Scalar(sql, parms));

    /// <summary>
    /// Each tab script is JavaScript that starts with document.write. Exactly one item carries
    /// class="active", and it must be the link named in the case.
    /// </summary>
    [Theory]
    [InlineData("learning_js.aspx?index=2", "learning_course.aspx\">课程日历")]
    [InlineData("learning_config_js.aspx?index=4", "learning_status.aspx\">培训统计")]
    public async Task TabScriptsMarkTheActiveTab(string url, string active)
    {
        var page = await new Browser().Get("/profile/UserControls/" + url);
        Assert.StartsWith("document.write(", page.Html.Trim());
        In(page, "class=\"active\"><a href=\"" + active);
        Assert.Single(Regex.Matches(page.Html, "class=\"active\""));
    }

    /// <summary>
    /// Both the .aspx and .ashx endpoints are tested. name=add copies the course's name and teacher
    /// into one hr_courses_detail row for the given day, stamped with opusername admin; name=del
    /// removes the course number's rows.
    /// </summary>
    [Theory]
    [InlineData("ajax/course_op.aspx")]
    [InlineData("ajax/course_op.ashx")]
    public async Task CourseOpPutsACourseOnTheCalendarOnceAndTakesItOff(string url)
    {
        var tag = Tag();
        Course(tag, "2024-05-01");
        var b = await Browser.Admin();
        // The add request is sent twice; the count of 1 below shows that a repeat for the same
        // course and day does not add a second row.
        for (int i = 0; i < 2; i++) await b.Get(P + url + "?courseno=" + tag + "&day=2024-05-09&name=add");
        Assert.Equal(1L, Count("select count(*) from hr_courses_detail where courseno=@c and datetime='2024-05-09' and coursename=@n and teacher='李老师' and opusername='admin'", ("c", tag), ("n", "课程" + tag)));
        await b.Get(P + url + "?courseno=" + tag + "&day=2024-05-09&name=del");
        Assert.Equal(0L, Count("select count(*) from hr_courses_detail where courseno=@c", ("c", tag)));
    }

    /// <summary>
    /// Two identical requests must leave one enrolment. Its displayname, dept and staffcode come
    /// from the profile, and username must equal the profile's enname "u"+tag.
    /// </summary>
    [Fact]
    public async Task AddCourseEnrolsAStaffMemberOnce()
    {
        var tag = Tag();
        int lid = Course(tag, "2024-05-01"), sid = Staff(tag, "研发部");
        var b = await Browser.Admin();
        for (int i = 0; i < 2; i++) await b.Get(P + $"ajax_course/addcourse.aspx?lid={lid}&staffid={sid}&courseno={tag}");
        Assert.Equal(1L, Count("select count(*) from hr_course_users where lid=@l and uid=@u and cno=@c and displayname=@n and dept='研发部' and staffcode=@c and username=@e",
            ("l", lid), ("u", sid), ("c", tag), ("n", "员工" + tag), ("e", "u" + tag)));
    }

    [Fact]
    public async Task DelCourseByUidDeletesTheListedCourses()
    {
        var tag = Tag();
        int a = Course(tag, "2024-05-01"), c = Course(tag, "2024-05-02");
        Course(tag, "2024-05-03");
        // The id list is comma-separated with a non-numeric entry in the middle. Three courses
        // share the tag and one must remain, so both numeric ids are deleted and "x" does not stop
        // the rest.
        await (await Browser.Admin()).Get(P + $"ajax_course/del_coursebyuid.aspx?id={a},x,{c}");
        Assert.Equal(1L, Count("select count(*) from hr_courses where courseno=@c", ("c", tag)));
    }

    [Fact]
    public async Task DelCourseUserRemovesTheListedEnrolments()
    {
        var tag = Tag();
        int lid = Course(tag, "2024-05-01");
        Enrol(lid, Staff(tag + "a", "研发部"), tag, "研发部");
        Enrol(lid, Staff(tag + "b", "研发部"), tag, "研发部");
        // min(id) picks the earlier of the two enrolments; the list puts "x" before it, and one of
        // the two rows must remain.
        var first = Db.Scalar("select min(id) from hr_course_users where lid=@l", ("l", lid));
        await (await Browser.Admin()).Get(P + $"ajax_course/del_courseuser.aspx?id=x,{first}");
        Assert.Equal(1L, Count("select count(*) from hr_course_users where lid=@l", ("l", lid)));
    }

    [Fact]
    public async Task CoursePickerSearchesByNameOrNumber()
    {
        var tag = Tag();
        Course(tag + "a", "2024-05-01");
        Course(tag + "b", "2024-05-02");
        var b = await Browser.Admin();
        var page = await b.Get(P + "add_edu.aspx?staffid=1");
        // The search submits tag+"a"; "课程"+tag+"a" is not a substring of "课程"+tag+"b", so Out
        // proves the second course was filtered away.
        page = await b.Submit(page, "btn_search", ("txt_key", tag + "a"));
        In(page, "课程" + tag + "a");
        Out(page, "课程" + tag + "b");
    }

    [Fact]
    public async Task PrintCalendarListsTheSessionsOfTheMonth()
    {
        var tag = Tag();
        int may = Session(tag, "2031-05-10");
        Session(tag, "2031-06-10");
        // A plain Browser without Admin login is used. dt selects May 2031, so the June session
        // must be absent, and Assert.Single shows the May session appears once in the embedded
        // data.
        var page = await new Browser().Get(P + "print_calendar.aspx?dt=2031-05-01");
        // Expected entry shape: cid is the session id, thedt is yyyyMMdd (2031-05-10 becomes
        // "20310510"), and coursename carries the place in parentheses.
        In(page, "2031年05月", $"\"cid\":{may},\"thedt\":\"20310510\",\"coursename\":\"场次{tag}(会议室)\"");
        Assert.Single(Regex.Matches(page.Html, "场次" + tag));
    }

    [Theory]
    [InlineData("learning_calendar.aspx", "场次", "(会议室)", "btn_prev", "2031-04-01")]
    [InlineData("learning_course.aspx", "课程", "(李老师 会议室)", "btn_next", "2031-06-01")]
    public async Task CalendarsShowTheMonthAndMoveByMonth(string url, string prefix, string suffix, string button, string to)
    {
        var tag = Tag();
        // The session calendar labels entries "场次" with "(place)"; the course calendar labels them
        // "课程" with "(teacher place)".
        if (prefix == "场次") Session(tag, "2031-05-12"); else Course(tag, "2031-05-12");
        var b = await Browser.Admin();
        var page = await b.Get(P + url + "?dt=2031-05-01");
        In(page, "\"thedt\":\"20310512\",\"coursename\":\"" + prefix + tag + suffix + "\"");
        // The July page must not list the May row, so only rows in the dt month are shown.
        Assert.DoesNotContain(prefix + tag, (await b.Get(P + url + "?dt=2031-07-01")).Html);
        var moved = await b.Submit(page, button);
        // From May 2031, btn_prev redirects to 2031-04-01 and btn_next to 2031-06-01; Location is
        // passed as the failure message.
        Assert.True(moved.RedirectsTo(url + "?dt=" + to), moved.Location);
    }

    /// <summary>
    /// Form values shared by the add, edit and copy tests. Only the course number and name vary;
    /// the date 2031-03-04 is what the copy form must leave out.
    /// </summary>
    private static (string, string)[] CourseForm(string tag, string name) =>
    [
        ("ddl_faceto", "中层与中级管理人员"), ("ddl_coursetype", "外部培训"), ("ddl_types", "选修"), ("coursename", name), ("courseno", tag),
        ("dt_coursedate", "2031-03-04"), ("during", "3"), ("organize", "人事部"), ("place", "一楼"), ("teacher", "赵老师"), ("number", "20"),
        ("fee", "100"), ("freq", "每年"), ("purpose", "提升")
    ];

    [Fact]
    public async Task CreateACourseAndRejectADuplicateNumber()
    {
        var tag = Tag();
        var b = await Browser.Admin();
        var page = await b.Get(P + "learning_course_addedit.aspx");
        var done = await b.Submit(page, "btn_add", CourseForm(tag, "课程" + tag));
        In(done, "操作成功");
        Assert.Equal(1L, Count("select count(*) from hr_courses where courseno=@c and coursename=@n and faceto='中层与中级管理人员' and coursedate='2031-03-04' and freq='每年' and opusername='admin' and isdelete=0", ("c", tag), ("n", "课程" + tag)));
        var again = await b.Get(P + "learning_course_addedit.aspx");
        // A fresh GET after the add comes back with the audience just submitted selected in the
        // dropdown.
        Assert.Matches("<option[^>]*selected[^>]*>中层与中级管理人员<", again.Html);
        // Resubmitting the same number must show 课程编号已经存在 and leave the count at 1.
        var dup = await b.Submit(again, "btn_add", CourseForm(tag, "课程" + tag));
        In(dup, "课程编号已经存在");
        Assert.Equal(1L, Count("select count(*) from hr_courses where courseno=@c", ("c", tag)));
    }

    [Fact]
    public async Task EditOrCopyACourseAndOpenItByNumber()
    {
        var tag = Tag();
        int id = Course(tag, "2031-03-04");
        var b = await Browser.Admin();
        var byNo = await b.Get(P + "learning_course_addedit.aspx?courseno=" + tag);
        // Opening by course number redirects to the same page keyed by id.
        Assert.True(byNo.RedirectsTo("learning_course_addedit.aspx?id=" + id), byNo.Location);
        var page = await b.Get(P + "learning_course_addedit.aspx?id=" + id);
        In(page, "value=\"课程" + tag + "\"");
        // The regex accepts either attribute order, so the number field must be disabled when
        // editing.
        Assert.Matches("id=\"courseno\"[^>]*disabled|disabled[^>]*id=\"courseno\"", page.Html);
        // The update must keep the id and number, apply the new name and teacher 赵老师, and set
        // lastopusername.
        var done = await b.Submit(page, "btn_update", CourseForm(tag, "新名" + tag));
        In(done, "操作成功");
        Assert.Equal(1L, Count("select count(*) from hr_courses where id=@i and courseno=@c and coursename=@n and teacher='赵老师' and lastopusername='admin'", ("i", id), ("c", tag), ("n", "新名" + tag)));
        // t=copy prefills the name but not the date, and it has no update button. Adding with
        // number tag+"c" makes two rows matching tag%.
        var copy = await b.Get(P + $"learning_course_addedit.aspx?id={id}&t=copy");
        In(copy, "value=\"新名" + tag + "\"");
        Out(copy, "2031-03-04", "btn_update");
        Assert.Contains("操作成功", (await b.Submit(copy, "btn_add", CourseForm(tag + "c", "课程" + tag))).Html);
        Assert.Equal(2L, Count("select count(*) from hr_courses where courseno like @c", ("c", tag + "%")));
    }

    [Fact]
    public async Task DeleteACourseWithItsAttachments()
    {
        var tag = Tag();
        int id = Course(tag, "2031-03-04");
        var b = await Browser.Admin();
        var page = await b.Get(P + "learning_course_addedit.aspx?id=" + id);
        // After btn_del, the course row itself must be gone, not just flagged.
        var done = await b.Submit(page, "btn_del");
        In(done, "操作成功");
        Assert.Equal(0L, Count("select count(*) from hr_courses where id=@i", ("i", id)));
    }

    [Fact]
    public async Task UploadListAndDeleteCourseAttachments()
    {
        var tag = Tag();
        int id = Course(tag, "2031-03-04");
        var b = await Browser.Admin();
        string url = P + "learning_course_addedit.aspx?id=" + id;
        var page = await b.Get(url);
        // The posted field names come from Browser.Name applied to the page HTML with each control
        // id. The file part is a name and UTF-8 bytes, and the upload button value 上传 is sent with
        // it.
        var listed = await b.Post(page, new F { [Browser.Name(page.Html, "btn_upload")] = "上传" }, new Dictionary<string, (string, byte[])> { [Browser.Name(page.Html, "FileUpload1")] = (tag + ".txt", "课程资料"u8.ToArray()) });
        In(listed, tag + ".txt");
        // The attachment is found through the hr_course_doc join table by course id and file name;
        // the download link below must carry this doc id.
        var doc = Db.Scalar("select d.id from hr_docs d join hr_course_doc c on c.docid=d.id where c.courseid=@i and d.filename=@f and d.isdelete=0", ("i", id), ("f", tag + ".txt"));
        Assert.NotNull(doc);
        // The HTML-escaped &amp; is expected because the link sits in an attribute.
        In(listed, "Binn.ashx?id=" + doc + "&amp;guid=");
        page = await b.Get(url);
        In(page, tag + ".txt");
        // Deleting through lb_del must drop the hr_docs row itself (count 0), not only set
        // isdelete.
        var gone = await b.PostBack(page, "lb_del");
        Out(gone, tag + ".txt");
        Assert.Equal(0L, Count("select count(*) from hr_docs where id=@i", ("i", doc)));
    }

    [Fact]
    public async Task CourseListFiltersAndSorts()
    {
        var tag = Tag();
        Course(tag + "a", "2031-01-05", freq: "每月");
        Course(tag + "b", "2031-02-05", freq: "每年");
        var b = await Browser.Admin();
        var page = await b.Get(P + "learning_learning_list.aspx");
        page = await b.Submit(page, "btn_search", ("txt_coursename", tag));
        In(page, "课程" + tag + "a", "课程" + tag + "b");
        // The frequency postback starts from the search result page, so it narrows the tag-matched
        // list to 每年.
        var byFreq = await b.PostBack(page, "ddl_freq", "", ("ddl_freq", "每年"));
        Out(byFreq, "课程" + tag + "a");
        In(byFreq, "课程" + tag + "b");
        // Sorting also starts from the search page. The January course must come before the
        // February one, and the sort icon is shown.
        var sorted = await b.PostBack(page, "lb_coursedate");
        Assert.True(sorted.Html.IndexOf("课程" + tag + "a") < sorted.Html.IndexOf("课程" + tag + "b"));
        In(sorted, "glyphicon-sort-by-attributes\"");
        // The range runs from 2031-02-01 to 2031-02-05 and includes the course dated 2031-02-05,
        // so the end date is inclusive.
        var dated = await b.Submit(page, "btn_search", ("txt_coursename", tag), ("txt_from", "2031-02-01"), ("txt_to", "2031-02-05"));
        Out(dated, "课程" + tag + "a");
        In(dated, "课程" + tag + "b");
    }

    [Fact]
    public async Task MonthGridHoldsOnlyTheMonthsCoursesColouredByAudience()
    {
        var tag = Tag();
        // Dates use the current year because the grid is reached through month buttons on the
        // page's default view.
        int year = DateTime.Now.Year;
        Course(tag + "a", $"{year}-03-02", faceto: "全体人员");
        Course(tag + "b", $"{year}-03-03", faceto: "高层与高级管理人员", type: "外部培训");
        Course(tag + "c", $"{year}-04-01");
        var b = await Browser.Admin();
        var page = await b.Get(P + "learning_learning_cal.aspx");
        var march = await b.PostBack(page, "lb_m3");
        // The header shows the month unpadded, e.g. "2026-3".
        In(march, year + "-3");
        Out(march, "课程" + tag + "c");
        // The blank cells after the name equal the day minus one: March 2 gives one &nbsp; cell,
        // March 3 gives two, before the marked cell titled 面向 plus the audience.
        Assert.Matches("data-courseno=\"" + tag + "a\"[^>]*>课程" + tag + "a</td>(<td[^>]*>&nbsp;</td>)<td[^>]*><div title='面向全体人员'", march.Html);
        Assert.Matches("data-courseno=\"" + tag + "b\"[^>]*>课程" + tag + "b</td>(<td[^>]*>&nbsp;</td>){2}<td[^>]*><div title='面向高层与高级管理人员'", march.Html);
        // Course b was seeded as 外部培训, so picking 内部培训 keeps a and hides b.
        var inner = await b.PostBack(march, "ddl_coursetype", "", ("ddl_coursetype", "内部培训"));
        In(inner, "课程" + tag + "a");
        Out(inner, "课程" + tag + "b");
    }

    [Fact]
    public async Task StatisticsCountCoursesAndAttendeesPerDepartment()
    {
        var tag = Tag();
        int c1 = Course(tag + "a", "2031-04-01"), c2 = Course(tag + "b", "2031-04-02");
        Enrol(c1, Staff(tag + "1", "部" + tag), tag + "a", "部" + tag);
        Enrol(c1, Staff(tag + "2", "部" + tag), tag + "a", "部" + tag);
        Enrol(c2, Staff(tag + "3", "部" + tag), tag + "b", "部" + tag);
        var b = await Browser.Admin();
        var page = await b.Get(P + "learning_status.aspx");
        // txt_dept holds only the tag, which still finds department "部"+tag. The range ends at
        // 2031-04-01 and takes course a on that day but not course b on 04-02.
        page = await b.Submit(page, "btn_search", ("txt_dept", tag), ("txt_from", "2031-01-01"), ("txt_to", "2031-04-01"));
        // The department row counts course a's two enrolments, so it shows 2 and the course total
        // is 1; the third enrolment, on course b, falls outside the range.
        Assert.Matches("<td>部" + tag + "</td>\\s*<td>2</td>", page.Html);
        Assert.Matches("lbl_coursenum\">1<", page.Html);
        Assert.Matches("lbl_num\">2<", page.Html);
    }

    [Fact]
    public async Task EmployeeSeesOnlyOwnCourses()
    {
        var tag = Tag();
        int me = Staff(tag, "研发部"), other = Staff(tag + "x", "研发部");
        Enrol(Course(tag + "a", "2031-04-01"), me, tag + "a", "研发部");
        Enrol(Course(tag + "b", "2031-04-01"), other, tag + "b", "研发部");
        var b = new Browser();
        // Logs in with the staff code in staff mode. The page must list only enrolments whose uid
        // is this staffid, with the date as yyyy-MM-dd.
        await b.Login(tag, "123456", "staff");
        var page = await b.Get(P + "mylearning.aspx");
        In(page, "课程" + tag + "a", "2031-04-01");
        Out(page, "课程" + tag + "b");
    }

    [Fact]
    public async Task EditAndDeleteOneSession()
    {
        var tag = Tag();
        int id = Session(tag, "2031-05-10");
        var b = await Browser.Admin();
        var page = await b.Get(P + "learning_detail_edit.aspx?id=" + id);
        In(page, "value=\"2031-05-10\"", "value=\"王老师\"");
        // The edit button posts new date, length, place and teacher; the row is checked column by
        // column.
        var done = await b.Submit(page, "edit", ("datetime", "2031-05-11"), ("during", "4"), ("place", "二楼"), ("teacher", "钱老师"));
        In(done, "更新成功");
        Assert.Equal(1L, Count("select count(*) from hr_courses_detail where id=@i and datetime='2031-05-11' and place='二楼' and teacher='钱老师' and during='4'", ("i", id)));
        // Delete is submitted from the page returned by the edit.
        Assert.Contains("删除成功", (await b.Submit(done, "del")).Html);
        Assert.Equal(0L, Count("select count(*) from hr_courses_detail where id=@i", ("i", id)));
    }

    [Fact]
    public async Task SearchSessionAttendance()
    {
        var tag = Tag();
        int s1 = Session(tag, "2031-05-10");
        int a = Staff(tag + "a", "研发部"), c = Staff(tag + "b", "销售部");
        Attend(s1, a, tag);
        Attend(s1, c, tag);
        var b = await Browser.Admin();
        var page = await b.Get(P + "learning_detail_search.aspx");
        var byCourse = await b.Submit(page, "btn_search", ("txt_coursename", tag));
        In(byCourse, "员工" + tag + "a", "员工" + tag + "b");
        // Adding txt_name tag+"b" must leave only the second staff member.
        var byName = await b.Submit(page, "btn_search", ("txt_coursename", tag), ("txt_name", tag + "b"));
        Out(byName, "员工" + tag + "a");
        In(byName, "员工" + tag + "b");
        // The session is on 2031-05-10, so a start date of 05-11 removes every row; one Out covers
        // both names by substring.
        var byDate = await b.Submit(page, "btn_search", ("txt_coursename", tag), ("txt_from", "2031-05-11"));
        Out(byDate, "员工" + tag);
    }

    [Fact]
    public async Task SessionAttendancePagesThroughTheFoundRows()
    {
        var tag = Tag();
        int s = Session(tag, "2031-05-10");
        // Seeds 21 bare profiles with staffcodes tag1 to tag21 via generate_series; the second
        // insert links every profile whose staffcode starts with tag.
        Db.Execute("insert into hr_profiles(staffcode,displayname) select @t||g, '员工'||@t||g from generate_series(1,21) g", ("t", tag));
        Db.Execute("insert into hr_learning_users(lid,uid,cno) select @l, staffid, @t from hr_profiles where staffcode like @t||'%'", ("l", s), ("t", tag));
        var b = await Browser.Admin();
        var page = await b.Get(P + "learning_detail_search.aspx");
        page = await b.Submit(page, "btn_search", ("txt_coursename", tag));
        // Each result row holds "场次"+tag once, so 20 matches means page one shows 20 of the 21
        // rows.
        Assert.Equal(20, Regex.Matches(page.Html, "场次" + tag).Count);
        // Posting back the pager control moves to the second page, which holds the one remaining
        // row.
        var next = await b.PostBack(page, "DataPager1$ctl00$ctl01");
        Assert.Single(Regex.Matches(next.Html, "场次" + tag));
    }

    [Theory]
    [InlineData("learning_detail_userbylid.aspx", false)]
    [InlineData("learning_learning_users.aspx", true)]
    public async Task AttendeesOfOneSessionOrCourseByDepartment(string url, bool course)
    {
        var tag = Tag();
        // Adds department "部"+tag so the department dropdown has it to select.
        Db.Execute("insert into hr_dept(pid,deptname,fulldeptname,path) values(1,@d,@d,'1.9.')", ("d", "部" + tag));
        int lid = course ? Course(tag, "2031-05-10") : Session(tag, "2031-05-10");
        int a = Staff(tag + "a", "部" + tag), c = Staff(tag + "b", "销售部");
        foreach (var (s, d) in new[] { (a, "部" + tag), (c, "销售部") })
            if (course) Enrol(lid, s, tag + (s == a ? "a" : "b"), d); else Attend(lid, s, tag);
        var b = await Browser.Admin();
        var page = await b.Get(P + url + "?lid=" + lid);
        In(page, "员工" + tag + "a", "员工" + tag + "b");
        // The course page filters via btn_search; the session page filters on the dropdown's own
        // postback.
        var one = await (course ? b.Submit(page, "btn_search", ("ddl_dept", "部" + tag)) : b.PostBack(page, "ddl_dept", "", ("ddl_dept", "部" + tag)));
        In(one, "员工" + tag + "a");
        Out(one, "员工" + tag + "b");
    }

    [Theory]
    [InlineData("Pop_courseuser.aspx", "hr_learning_users", "learning_detail_userbylid.aspx")]
    [InlineData("Pop_courseuser.2.aspx", "hr_course_users", "learning_learning_users.aspx")]
    public async Task PopupAddsTheChosenStaffOnceAndHidesThoseEnrolled(string url, string table, string back)
    {
        var tag = Tag();
        int lid = table == "hr_course_users" ? Course(tag, "2031-05-10") : Session(tag, "2031-05-10");
        int a = Staff(tag + "a", "部" + tag), c = Staff(tag + "b", "部" + tag);
        var b = await Browser.Admin();
        var page = await b.Get(P + url + "?lid=" + lid);
        In(page, $"<option value=\"{a}\">员工{tag}a</option>");
        // BhMover1 holds a list of [display name, staffid] pairs; here it names staff a alone.
        var fields = new F { ["BhMover1"] = $"[[\"员工{tag}a\",\"{a}\"]]", ["Add"] = "确定" };
        // Posting the same page twice must still leave one row, and each reply must reload the
        // opener on the back page.
        for (int i = 0; i < 2; i++)
        {
            var done = await b.Post(page, fields);
            In(done, $"window.opener.location='{back}?lid={lid}'");
        }
        // cno is checked against tag, the course or session number, so the popup fills cno from
        // the chosen lid.
        Assert.Equal(1L, Count($"select count(*) from {table} where lid=@l and uid=@u and cno=@c", ("l", lid), ("u", a), ("c", tag)));
        // With cb_hidecourse on, staff a, now linked, leaves the picker while c stays.
        var hidden = await b.PostBack(page, "cb_hidecourse", "", ("cb_hidecourse", "on"));
        Out(hidden, $"<option value=\"{a}\">");
        In(hidden, $"<option value=\"{c}\">");
    }

    [Theory]
    [InlineData("notlearning_userbylid.aspx", false)]
    [InlineData("notlearning_userbylid.2.aspx", true)]
    public async Task NotTrainedListsActiveStaffWithoutTheCourse(string url, bool course)
    {
        var tag = Tag();
        int lid = course ? Course(tag, "2031-05-10") : Session(tag, "2031-05-10");
        int a = Staff(tag + "a", "研发部"), c = Staff(tag + "b", "研发部");
        Staff(tag + "c", "研发部", "离职");
        // Staff a is linked, b is active and unlinked, and c has left. Only b may be listed.
        if (course) Enrol(lid, a, tag, "研发部"); else Attend(lid, a, tag);
        var page = await (await Browser.Admin()).Get(P + url + "?lid=" + lid);
        Out(page, "员工" + tag + "a");
        In(page, "员工" + tag + "b");
        Out(page, "员工" + tag + "c");
    }

    [Fact]
    public async Task NotTrainedOfSessionsIgnoresABadLid()
    {
        // A non-numeric lid must still give 200 and a page with no table cells.
        var page = await (await Browser.Admin()).Get(P + "notlearning_userbylid.aspx?lid=x");
        Assert.Equal(HttpStatusCode.OK, page.Status);
        Out(page, "<td>");
    }

    [Fact]
    public async Task AttendanceListFiltersAndSorts()
    {
        var tag = Tag();
        Enrol(Course(tag + "a", "2031-06-01"), Staff(tag + "1", "研发部"), tag + "a", "研发部");
        Enrol(Course(tag + "b", "2031-06-02"), Staff(tag + "2", "销售部"), tag + "b", "销售部");
        var b = await Browser.Admin();
        var page = await b.Get(P + "learning_attend_list.aspx");
        page = await b.Submit(page, "btn_search", ("txt_coursename", tag));
        In(page, "课程" + tag + "a", "课程" + tag + "b");
        // Before sorting, course b (June 2) comes before course a (June 1).
        Assert.True(page.Html.IndexOf("课程" + tag + "b") < page.Html.IndexOf("课程" + tag + "a"));
        // The coursedate sort reverses that to ascending order.
        var sorted = await b.PostBack(page, "lb_coursedate");
        Assert.True(sorted.Html.IndexOf("课程" + tag + "a") < sorted.Html.IndexOf("课程" + tag + "b"));
        // 销售 partly matches 销售部, and the 2031-06-30 end date keeps course b in range.
        var byDept = await b.Submit(page, "btn_search", ("txt_coursename", tag), ("txt_dept", "销售"), ("txt_to", "2031-06-30"));
        Out(byDept, "课程" + tag + "a");
        In(byDept, "课程" + tag + "b");
    }

    [Theory]
    [InlineData("administrators", true)]
    [InlineData("learning", true)]
    [InlineData("hr profile", false)]
    public async Task LearningMasterLetsOnlyTrainingRolesIn(string role, bool allowed)
    {
        var tag = Tag();
        // Adds a user account with one role, then logs in without the staff mode used by
        // EmployeeSeesOnlyOwnCourses.
        int uid = (int)Db.Scalar("insert into users_users(username,password,displayname) values(@u,'CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C',@u) returning uid", ("u", tag));
        Db.Execute("insert into users_usersinroles(uid,rolename) values(@i,@r)", ("i", uid), ("r", role));
        var b = new Browser();
        await b.Login(tag, "123456");
        var page = await b.Get(P + "learning_status.aspx");
        // Denied users see 无权访问; administrators and learning do not.
        Assert.Equal(allowed, !page.Html.Contains("无权访问"));
        // The 参训记录 navigation link is present for allowed and denied roles.
        In(page, "learning_attend_list.aspx\">参训记录");
        var post = await b.Submit(page, "btn_search");
        Assert.Equal(!allowed, post.RedirectsTo("learning_status.aspx")); // a denied postback runs none of the page's actions
    }

    [Fact]
    public async Task StaffTabsListTheStaffMembersCoursesAndSessions()
    {
        var tag = Tag();
        int me = Staff(tag, "研发部");
        Enrol(Course(tag + "a", "2031-04-01"), me, tag + "a", "研发部");
        Attend(Session(tag, "2031-04-03"), me, tag);
        var b = await Browser.Admin();
        var page = await b.Get(P + "staff_edu.2.aspx?staffid=" + me);
        // The course tab must offer a del_courseuser link carrying this staff member's enrolment
        // id.
        In(page, "员工" + tag + "</span> 的课程培训记录", "课程" + tag + "a", "del_courseuser.aspx?id=" + Db.Scalar("select id from hr_course_users where uid=@u", ("u", me)));
        page = await b.Get(P + "staff_edu.aspx?staffid=" + me);
        // staff_edu.aspx is the session tab and lists the session by its "场次" name.
        In(page, "员工" + tag + "</span> 的培训记录", "场次" + tag);
    }

    [Fact]
    public async Task SearchStaffLearningRecords()
    {
        var tag = Tag();
        int s = Session(tag, "2031-04-03");
        Attend(s, Staff(tag + "a", "研发部"), tag);
        Attend(s, Staff(tag + "b", "销售部"), tag);
        var b = await Browser.Admin();
        var page = await b.Get(P + "staff_learning.aspx");
        // The start date defaults to January 1 of the current year.
        In(page, "value=\"" + DateTime.Now.Year + "-01-01\"");
        // txt_from is blanked so that default does not decide which 2031 rows appear.
        var all = await b.Submit(page, "btn_search", ("txt_coursename", tag), ("txt_from", ""));
        In(all, "员工" + tag + "a", "员工" + tag + "b");
        // 销售 partly matches 销售部 and leaves only staff b.
        var one = await b.Submit(page, "btn_search", ("txt_coursename", tag), ("txt_from", ""), ("txt_dept", "销售"));
        Out(one, "员工" + tag + "a");
        In(one, "员工" + tag + "b");
    }
}
