/*
 * The program's window: a WebView2 on the start page (appSetting startpage), its profile in the data
 * folder. Closing the window hides it; the tray icon's menu exits the program, and each restore
 * request (a second launch) brings the window back.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

namespace FloatingBrowser
{
    class BrowserWindow : Form
    {
        readonly NotifyIcon tray = new NotifyIcon { Icon = SystemIcons.Application, Text = Program.AppName, ContextMenuStrip = new ContextMenuStrip() };
        readonly EventWaitHandle restoreRequest;
        bool exiting;

        internal static void Run(string nativeLoaderFolder, EventWaitHandle restoreRequest)
        {
            // The loader folder must be set before the first environment is created.
            CoreWebView2Environment.SetLoaderDllFolderPath(nativeLoaderFolder);
            Application.EnableVisualStyles();
            using (var window = new BrowserWindow(restoreRequest))
                Application.Run(window);
        }

        BrowserWindow(EventWaitHandle restoreRequest)
        {
            this.restoreRequest = restoreRequest;
            Text = Program.AppName;
            ClientSize = new Size(1024, 720);
            tray.ContextMenuStrip.Items.Add("Exit", null, (s, e) => { exiting = true; Close(); });
            tray.Visible = true;
        }

        protected override async void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Waits on its own thread; each request is handed to the window's thread.
            new Thread(() => { while (restoreRequest.WaitOne()) BeginInvoke((Action)Restore); }) { IsBackground = true }.Start();
            try
            {
                // Made here and not in a field: Mono loads a field's type with its class, before
                // Program can supply the WebView2 assemblies.
                var webView = new WebView2 { Dock = DockStyle.Fill };
                Controls.Add(webView);
                var environment = await CoreWebView2Environment.CreateAsync(null, Path.Combine(Program.DataFolder, "WebView2"));
                await webView.EnsureCoreWebView2Async(environment);
                webView.Source = new Uri(ConfigurationManager.AppSettings["startpage"]);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Program.AppName + " could not start. " + ex.Message, Program.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                exiting = true;
                Close();
            }
        }

        void Restore()
        {
            Show();
            if (WindowState == FormWindowState.Minimized) WindowState = FormWindowState.Normal;
            Activate();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!exiting && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) tray.Dispose();
            base.Dispose(disposing);
        }
    }
}
