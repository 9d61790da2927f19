/*
 * Allows only one running copy through a named mutex; a second launch instead signals a named
 * event and exits. The first copy then sets up the data folder and loads the WebView2 libraries
 * from embedded resources. It also moves a profile across when a marker file asks for it and
 * writes the embedded native loader to a folder named by its hash, before calling
 * BrowserWindow.Run. Any startup exception ends in a message box.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace FloatingBrowser
{
    static class Program
    {
        internal const string AppName = "profile";
        internal static readonly string DataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppName + " Data");
        const string InstanceName = @"Local\Beats.562a9bbc-6863-4ff4-b6b6-8db1fb9b3b30";
        [STAThread]
        static void Main()
        {
            try
            {
                // Both kernel objects share InstanceName as a prefix, so every launch opens the
                // same ones; the event is auto-reset, so each Set releases a single wait.
                using (var restoreRequest = new EventWaitHandle(false, EventResetMode.AutoReset, InstanceName + ".Restore"))
                using (var instance = new Mutex(false, InstanceName))
                {
                    if (!TryAcquireInstance(instance))
                    {
                        restoreRequest.Set();
                        return;
                    }

                    try
                    {
                        // Registered before any WebView2 type is touched, so those assemblies can
                        // be supplied from embedded bytes.
                        AppDomain.CurrentDomain.AssemblyResolve += ResolveWebViewAssembly;
                        PrepareDataFolder();
                        string previousProfile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FloatingBrowser", "WebView2");
                        MigrateProfile(previousProfile, DataFolder);
                        BrowserWindow.Run(PrepareNativeLoader(), restoreRequest);
                    }
                    finally
                    {
                        instance.ReleaseMutex();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(AppName + " could not start. " + ex.Message, AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        static bool TryAcquireInstance(Mutex instance)
        {
            // WaitOne(0) tests without blocking; an abandoned mutex still grants ownership, so it
            // counts as acquired.
            try { return instance.WaitOne(0); }
            catch (AbandonedMutexException) { return true; }
        }

        static void PrepareDataFolder()
        {
            // An existing folder is kept. Otherwise the first older folder found is renamed into
            // place, and an empty folder is created only when neither exists.
            if (Directory.Exists(DataFolder)) return;
            foreach (string old in new[] { "user Data", "Beats Data" })
            {
                string previous = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, old);
                if (Directory.Exists(previous))
                {
                    Directory.Move(previous, DataFolder);
                    return;
                }
            }
            Directory.CreateDirectory(DataFolder);
        }

        static Assembly ResolveWebViewAssembly(object sender, ResolveEventArgs args)
        {
            var name = new AssemblyName(args.Name).Name;
            if (name != "Microsoft.Web.WebView2.Core" && name != "Microsoft.Web.WebView2.WinForms") return null;
            return Assembly.Load(ReadResource(name + ".dll"));
        }

        static byte[] ReadResource(string name)
        {
            using (var resource = typeof(Program).Assembly.GetManifestResourceStream(name))
            using (var copy = new MemoryStream())
            {
                if (resource == null)
                    throw new InvalidDataException("Missing bundled file: " + name);
                resource.CopyTo(copy);
                return copy.ToArray();
            }
        }

        static void MigrateProfile(string previousProfile, string dataFolder)
        {
            string request = Path.Combine(dataFolder, "migrate-profile.pending");
            // Migration runs only while the marker exists, and the marker is deleted only after
            // success or when there is nothing to move, so a failure retries on the next start.
            if (!File.Exists(request)) return;

            string currentProfile = Path.Combine(dataFolder, "WebView2");
            if (Directory.Exists(previousProfile))
            {
                try
                {
                    string lockFile = Path.Combine(previousProfile, "EBWebView", "lockfile");
                    // Opening the lockfile with FileShare.None throws if another process holds it,
                    // which stops the move of a profile still in use.
                    if (File.Exists(lockFile))
                        using (File.Open(lockFile, FileMode.Open, FileAccess.Read, FileShare.None)) { }
                    Directory.Move(previousProfile, currentProfile);
                }
                catch (IOException ex)
                {
                    // The error is ignored only when the move evidently finished, with the old
                    // folder gone and the new one present.
                    if (Directory.Exists(previousProfile) || !Directory.Exists(currentProfile))
                        throw new IOException("Could not move your existing profile into " + Path.GetFileName(dataFolder) + ". Exit the earlier instance from its tray menu and try again. " + ex.Message, ex);
                }
            }
            File.Delete(request);
        }

        static string PrepareNativeLoader()
        {
            const string loaderName = "WebView2Loader.dll";
            byte[] loader = ReadResource(loaderName);
            using (SHA256 sha = SHA256.Create())
            {
                // The hex SHA-256 of the embedded bytes names the subfolder, so a changed loader
                // gets a new folder.
                string hash = BitConverter.ToString(sha.ComputeHash(loader)).Replace("-", "");
                string root = Path.Combine(DataFolder, "Runtime");
                Directory.CreateDirectory(root);

                string path = Path.Combine(root, hash, loaderName);
                if (File.Exists(path))
                {
                    using (var existing = File.OpenRead(path))
                    {
                        if (BitConverter.ToString(sha.ComputeHash(existing)).Replace("-", "") == hash)
                            return Path.GetDirectoryName(path);
                    }
                }

                string hashedRoot = Path.GetDirectoryName(path);
                Directory.CreateDirectory(hashedRoot);
                // The bytes are written to a unique temporary file and then moved, so the final
                // path never holds a partial file.
                string temporary = Path.Combine(hashedRoot, Guid.NewGuid().ToString("N") + ".tmp");
                try
                {
                    File.WriteAllBytes(temporary, loader);
                    try { File.Move(temporary, path); }
                    catch (IOException)
                    {
                        // The move fails if another launch wrote the target first. A copy with a
                        // matching hash is kept; otherwise File.Replace overwrites it.
                        if (!File.Exists(path)) throw;
                        using (var existing = File.OpenRead(path))
                            if (BitConverter.ToString(sha.ComputeHash(existing)).Replace("-", "") == hash) return hashedRoot;
                        File.Replace(temporary, path, null);
                    }
                }
                finally
                {
                    File.Delete(temporary);
                }
                // Returns the folder, not the DLL path.
                return hashedRoot;
            }
        }
    }
}
