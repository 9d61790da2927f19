/*
 * Stand-in for the Windows kernel's named mutex and event, which Mono keeps inside one process.
 * FloatingBrowser.csproj compiles it in off Windows, where these classes take the place of
 * System.Threading.Mutex and EventWaitHandle in the program's namespace, with only the members it
 * calls. A name is a file in the temp folder: the mutex is an fcntl lock on it (the system drops it
 * when the process ends, as Windows abandons a mutex); the event is set while its file exists, and
 * a wait takes the file away, so each Set releases a single wait (auto-reset, as the program asks).
 */
using System;
using System.IO;
using System.Threading;

namespace FloatingBrowser
{
    sealed class Mutex : IDisposable
    {
        readonly FileStream file;

        // The program opens it unowned.
        public Mutex(bool initiallyOwned, string name)
        {
            file = new FileStream(EventWaitHandle.PathOf(name), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
        }

        public bool WaitOne(int millisecondsTimeout)
        {
            DateTime until = DateTime.UtcNow.AddMilliseconds(millisecondsTimeout);
            while (true)
            {
                try { file.Lock(0, 1); return true; }
                catch (IOException) { if (DateTime.UtcNow >= until) return false; }
                Thread.Sleep(50);
            }
        }

        public void ReleaseMutex() { file.Unlock(0, 1); }

        public void Dispose() { file.Dispose(); }
    }

    sealed class EventWaitHandle : IDisposable
    {
        readonly string path;

        public EventWaitHandle(bool initialState, EventResetMode mode, string name)
        {
            path = PathOf(name);
            if (initialState) Set();
        }

        internal static string PathOf(string name)
        {
            return Path.Combine(Path.GetTempPath(), name.Replace('\\', '_').Replace('/', '_'));
        }

        public bool Set()
        {
            File.WriteAllBytes(path, new byte[0]);
            return true;
        }

        public bool WaitOne()
        {
            // Renaming the file to a name of this process's own lets only one waiter take a signal.
            string taken = path + "." + System.Diagnostics.Process.GetCurrentProcess().Id;
            while (true)
            {
                try { File.Move(path, taken); File.Delete(taken); return true; }
                catch (IOException) { Thread.Sleep(100); }
            }
        }

        public void Dispose() { }
    }
}
