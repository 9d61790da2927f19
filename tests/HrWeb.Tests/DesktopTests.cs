/*
 * Runs the FloatingBrowser desktop program under mono on a private Xvfb display and checks what it
 * leaves in its folders. XDisplay starts one X server, which xUnit shares across every test of
 * DesktopTests. Each test instance gets a fresh temp folder holding a copy of the exe and its
 * config, its own TMPDIR and its own XDG_DATA_HOME. Start waits for the web view's lockfile as the
 * sign that the window is up. The tests seed older data or profile folders with origin.txt
 * markers, then check which folder ended up as "profile Data". Dispose kills every launched
 * process tree and deletes the folder.
 */
using System.Diagnostics;
using System.Security.Cryptography;

namespace HrWeb.Tests;

/// <summary>An X server of its own (Xvfb) for the desktop wrapper's windows.</summary>
public sealed class XDisplay : IDisposable
{
    private readonly Process xvfb;
    public string Name { get; }

    public XDisplay()
    {
        // With -displayfd 1, Xvfb chooses a free display number and writes it to standard output,
        // so parallel servers do not clash; stderr is drained so the server never blocks on a full
        // pipe.
        xvfb = Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -nolisten tcp -screen 0 1280x800x24") { RedirectStandardOutput = true, RedirectStandardError = true });
        xvfb.BeginErrorReadLine();
        // The first line on standard output is the display number, and ':' turns it into a DISPLAY
        // value such as ":1".
        Name = ":" + xvfb.StandardOutput.ReadLine().Trim();
    }

    public void Dispose()
    {
        xvfb.Kill();
        xvfb.WaitForExit();
    }
}

/// <summary>
/// The desktop wrapper (src/FloatingBrowser, built by test.sh): each test copies the exe into a folder of
/// its own, starts it with mono on the Xvfb display (its temp folder, where the single-instance names
/// live, and its old profile's place are the test's own) and reads its folders.
/// </summary>
public class DesktopTests : IClassFixture<XDisplay>, IDisposable
{
    private static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
    private readonly XDisplay display;
    /// <summary>
    /// Each test instance gets a new folder, and xUnit makes a new instance per test, so no two
    /// tests share files.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), "desktop-" + Guid.NewGuid().ToString("N")[..8]);
    private readonly List<Process> started = new();

    public DesktopTests(XDisplay display)
    {
        this.display = display;
        foreach (string sub in new[] { "app", "tmp", "share" }) Directory.CreateDirectory(Path.Combine(dir, sub));
        foreach (string file in new[] { "FloatingBrowser.exe", "FloatingBrowser.exe.config" })
            File.Copy(Path.Combine(Root, "src/FloatingBrowser/bin", file), Path.Combine(dir, "app", file));
    }

    public void Dispose()
    {
        foreach (Process p in started)
        {
            // Kill(true) also ends child processes the program started, so nothing keeps files
            // open when the folder is deleted.
            if (!p.HasExited) p.Kill(true);
            p.WaitForExit();
        }
        Directory.Delete(dir, true);
    }

    private string App(string path) => Path.Combine(dir, "app", path);
    /// <summary>
    /// The test treats this folder under its own XDG_DATA_HOME as the place of the earlier profile.
    /// </summary>
    private string OldProfile => Path.Combine(dir, "share/FloatingBrowser/WebView2");

    private Process Launch()
    {
        var start = new ProcessStartInfo("mono", App("FloatingBrowser.exe")) { WorkingDirectory = dir };
        start.Environment["DISPLAY"] = display.Name;
        // TMPDIR and XDG_DATA_HOME point into the test folder, so single-instance files and the
        // earlier profile stay private to this test.
        start.Environment["TMPDIR"] = Path.Combine(dir, "tmp");
        start.Environment["XDG_DATA_HOME"] = Path.Combine(dir, "share");
        Process p = Process.Start(start);
        started.Add(p);
        return p;
    }

    /// <summary>Starts the program and waits until its window's web view has its profile.</summary>
    private Process Start()
    {
        Process p = Launch();
        string lockFile = App("profile Data/WebView2/EBWebView/lockfile");
        // Polls every 100 ms for up to 300 tries, about 30 seconds, and stops early if the program
        // exits.
        for (int i = 0; i < 300 && !File.Exists(lockFile) && !p.HasExited; i++) Thread.Sleep(100);
        Assert.True(File.Exists(lockFile), "the window did not start");
        return p;
    }

    private static void Folder(string path, string origin)
    {
        Directory.CreateDirectory(path);
        // origin.txt records which folder this was, so after a move the test can tell where
        // "profile Data" came from.
        File.WriteAllText(Path.Combine(path, "origin.txt"), origin);
    }

    private void Xdotool(string args)
    {
        var start = new ProcessStartInfo("xdotool", args) { RedirectStandardOutput = true };
        start.Environment["DISPLAY"] = display.Name;
        using Process p = Process.Start(start);
        // xdotool gets 30 seconds. A nonzero exit code fails the test, and a search --sync only
        // returns once a matching window exists.
        if (!p.WaitForExit(30000)) p.Kill();
        Assert.Equal(0, p.ExitCode);
    }

    [Fact]
    public void StartsWithTheLoaderInARuntimeFolderNamedByItsHash()
    {
        Start();
        byte[] loader = File.ReadAllBytes(Path.Combine(Root, "stubs/webview2/WebView2Loader.dll"));
        // Convert.ToHexString writes uppercase hex, so the expected folder name is the loader's
        // SHA-256 in uppercase.
        string hash = Convert.ToHexString(SHA256.HashData(loader));
        Assert.Equal(loader, File.ReadAllBytes(App($"profile Data/Runtime/{hash}/WebView2Loader.dll")));
        // The Runtime folder must hold exactly this one hash folder.
        Assert.Single(Directory.GetFileSystemEntries(App("profile Data/Runtime")));
    }

    [Fact]
    public void ASecondLaunchHandsTheRestoreRequestToTheFirstAndExits()
    {
        Process first = Start();
        Process second = Launch();
        Assert.True(second.WaitForExit(15000), "the second launch did not exit");
        Assert.Equal(0, second.ExitCode);
        Assert.False(first.HasExited);
        // The first instance takes the request (the event's file in the temp folder goes away).
        string request = Directory.GetFiles(Path.Combine(dir, "tmp"), "*.Restore").SingleOrDefault();
        for (int i = 0; i < 50 && request != null && File.Exists(request); i++) Thread.Sleep(100);
        Assert.True(request == null || !File.Exists(request), "the first instance did not take the restore request");
    }

    [Theory]
    [InlineData(new[] { "user Data" }, "user Data")]
    [InlineData(new[] { "Beats Data" }, "Beats Data")]
    [InlineData(new[] { "user Data", "Beats Data" }, "user Data")]
    [InlineData(new[] { "profile Data", "user Data" }, "profile Data")]
    public void TakesAnOlderDataFolderOnlyWhenItsOwnIsMissing(string[] existing, string taken)
    {
        foreach (string name in existing) Folder(App(name), name);
        Start();
        Assert.Equal(taken, File.ReadAllText(App("profile Data/origin.txt")));
        // Each seeded folder other than "profile Data" must be gone exactly when it was taken. For
        // the row with both "user Data" and "Beats Data", "user Data" is moved and "Beats Data"
        // stays.
        foreach (string name in existing.Where(n => n != "profile Data"))
            Assert.Equal(name != taken, Directory.Exists(App(name)));
    }

    [Theory]
    [InlineData(true, true)]
    [InlineData(false, true)]
    [InlineData(true, false)]
    public void TheMarkerMovesTheEarlierProfileIntoTheDataFolder(bool marker, bool earlier)
    {
        if (earlier) Folder(Path.Combine(OldProfile, "EBWebView"), "earlier");
        Directory.CreateDirectory(App("profile Data"));
        if (marker) File.WriteAllText(App("profile Data/migrate-profile.pending"), "");
        Start();
        // The earlier profile leaves its place only when the marker and the profile are both
        // present. The marker is removed after every start, including when there was nothing to
        // move.
        Assert.Equal(earlier && !marker, Directory.Exists(OldProfile));
        Assert.Equal(earlier && marker, File.Exists(App("profile Data/WebView2/EBWebView/origin.txt")));
        Assert.False(File.Exists(App("profile Data/migrate-profile.pending")));
    }

    [Fact]
    public void AFailedMoveEndsInAMessageAndKeepsTheMarkerForTheNextStart()
    {
        Folder(Path.Combine(OldProfile, "EBWebView"), "earlier");
        // A WebView2 folder already inside "profile Data" blocks the move, so the program must
        // show a window titled profile instead of starting.
        Folder(App("profile Data/WebView2"), "current");
        File.WriteAllText(App("profile Data/migrate-profile.pending"), "");
        Process p = Launch();
        Xdotool("search --sync --onlyvisible --name ^profile$");
        // Runtime must not exist yet, which shows the program stopped before preparing the loader.
        Assert.False(Directory.Exists(App("profile Data/Runtime")));
        Xdotool("key Return");
        Assert.True(p.WaitForExit(15000), "the message box did not end the program");
        // The marker and the earlier profile both survive, so the next start can try the move
        // again.
        Assert.True(File.Exists(App("profile Data/migrate-profile.pending")));
        Assert.True(File.Exists(Path.Combine(OldProfile, "EBWebView/origin.txt")));
    }
}
