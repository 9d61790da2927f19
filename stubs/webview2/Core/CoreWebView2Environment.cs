/*
 * Stand-in for WebView2's CoreWebView2Environment (Microsoft.Web.WebView2.Core), whose browser
 * runtime needs Windows: only the members FloatingBrowser calls. Like the real one, CreateAsync
 * loads WebView2Loader.dll from the folder set by SetLoaderDllFolderPath (here it only has to be
 * there), makes the user data folder and holds its EBWebView/lockfile while the environment lives.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2Environment
    {
        static string loaderFolder = AppDomain.CurrentDomain.BaseDirectory;
        readonly FileStream lockFile;

        CoreWebView2Environment(string userDataFolder)
        {
            string browser = Path.Combine(userDataFolder, "EBWebView");
            Directory.CreateDirectory(browser);
            lockFile = File.Open(Path.Combine(browser, "lockfile"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
        }

        public static void SetLoaderDllFolderPath(string folderPath)
        {
            loaderFolder = folderPath;
        }

        public static Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder = null, string userDataFolder = null)
        {
            if (!File.Exists(Path.Combine(loaderFolder, "WebView2Loader.dll")))
                throw new DllNotFoundException("Unable to load DLL 'WebView2Loader.dll' from " + loaderFolder);
            return Task.Run(() => new CoreWebView2Environment(userDataFolder));
        }
    }
}
