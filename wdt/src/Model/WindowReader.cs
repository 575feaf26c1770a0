using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace WorkdayTimeline.Model
{
    /// <summary>
    /// The facts of the foreground window: handle, title, process, application path (lower case)
    /// and the browser's URL (null where none).
    /// </summary>
    internal class WindowInfo
    {
        internal readonly IntPtr handle;
        internal readonly string title;
        internal readonly int processId;
        internal readonly string appPath;
        internal readonly string url;

        internal WindowInfo(IntPtr handle, string title, int processId, string appPath, string url)
        {
            this.handle = handle;
            this.title = title;
            this.processId = processId;
            this.appPath = appPath;
            this.url = url;
        }
    }

    /// <summary>
    /// Reads the foreground window and the idle time through the Windows API.
    /// </summary>
    internal static class WindowReader
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct LASTINPUTINFO
        {
            public uint cbSize;
            public uint dwTime;
        }

        private delegate IntPtr DdeCallback(uint uType, uint uFmt, IntPtr hconv, IntPtr hsz1,
            IntPtr hsz2, IntPtr hdata, IntPtr dwData1, IntPtr dwData2);

        private const uint APPCMD_CLIENTONLY = 0x10;
        private const int CP_WINANSI = 1004;
        private const uint CF_TEXT = 1;
        private const uint XTYP_REQUEST = 0x20B0;

        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        [DllImport("user32.dll")]
        private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        [DllImport("user32.dll")]
        private static extern uint DdeInitialize(ref uint pidInst, DdeCallback pfnCallback,
            uint afCmd, uint ulRes);

        [DllImport("user32.dll")]
        private static extern IntPtr DdeCreateStringHandle(uint idInst, string psz, int iCodePage);

        [DllImport("user32.dll")]
        private static extern IntPtr DdeConnect(uint idInst, IntPtr hszService, IntPtr hszTopic,
            IntPtr pCC);

        [DllImport("user32.dll")]
        private static extern IntPtr DdeClientTransaction(IntPtr pData, uint cbData, IntPtr hConv,
            IntPtr hszItem, uint wFmt, uint wType, uint dwTimeout, IntPtr pdwResult);

        [DllImport("user32.dll")]
        private static extern uint DdeGetData(IntPtr hData, byte[] pDst, uint cbMax, uint cbOff);

        [DllImport("user32.dll")]
        private static extern bool DdeFreeDataHandle(IntPtr hData);

        [DllImport("user32.dll")]
        private static extern bool DdeFreeStringHandle(uint idInst, IntPtr hsz);

        [DllImport("user32.dll")]
        private static extern bool DdeDisconnect(IntPtr hConv);

        [DllImport("user32.dll")]
        private static extern bool DdeUninitialize(uint idInst);

        private static readonly DdeCallback callback = delegate { return IntPtr.Zero; };

        /// <summary>The foreground window, or null where there is none.</summary>
        internal static WindowInfo ReadForeground()
        {
            IntPtr handle = GetForegroundWindow();
            if (handle == IntPtr.Zero)
            {
                return null;
            }
            StringBuilder title = new StringBuilder(1024);
            GetWindowText(handle, title, title.Capacity);
            uint processId;
            GetWindowThreadProcessId(handle, out processId);
            string appPath = GetProcessPath((int)processId);
            string url = appPath == "" ? null : GetUrl(Path.GetFileNameWithoutExtension(appPath));
            return new WindowInfo(handle, title.ToString(), (int)processId, appPath, url);
        }

        private static string GetProcessPath(int processId)
        {
            if (processId == 0)
            {
                return "";
            }
            try
            {
                return Process.GetProcessById(processId).MainModule.FileName.ToLower();
            }
            catch (Exception)
            {
                // The process has ended, or it can't be read.
                return "";
            }
        }

        /// <summary>Seconds since the last input.</summary>
        internal static int GetIdleSeconds()
        {
            LASTINPUTINFO info = new LASTINPUTINFO();
            info.cbSize = (uint)Marshal.SizeOf(info);
            if (!GetLastInputInfo(ref info))
            {
                return 0;
            }
            return (int)((uint)Environment.TickCount - info.dwTime) / 1000;
        }

        /// <summary>
        /// The address the browser shows, asked through DDE WWW_GetWindowInfo; null where the
        /// application does not answer.
        /// </summary>
        private static string GetUrl(string service)
        {
            uint inst = 0;
            if (DdeInitialize(ref inst, callback, APPCMD_CLIENTONLY, 0) != 0)
            {
                return null;
            }
            IntPtr hszService = DdeCreateStringHandle(inst, service, CP_WINANSI);
            IntPtr hszTopic = DdeCreateStringHandle(inst, "WWW_GetWindowInfo", CP_WINANSI);
            IntPtr hszItem = DdeCreateStringHandle(inst, "0xFFFFFFFF", CP_WINANSI);
            string url = null;
            IntPtr conv = DdeConnect(inst, hszService, hszTopic, IntPtr.Zero);
            if (conv != IntPtr.Zero)
            {
                IntPtr data = DdeClientTransaction(IntPtr.Zero, 0, conv, hszItem, CF_TEXT,
                    XTYP_REQUEST, 1000, IntPtr.Zero);
                if (data != IntPtr.Zero)
                {
                    byte[] bytes = new byte[DdeGetData(data, null, 0, 0)];
                    DdeGetData(data, bytes, (uint)bytes.Length, 0);
                    DdeFreeDataHandle(data);
                    url = ParseWindowInfo(Encoding.Default.GetString(bytes));
                }
                DdeDisconnect(conv);
            }
            DdeFreeStringHandle(inst, hszItem);
            DdeFreeStringHandle(inst, hszTopic);
            DdeFreeStringHandle(inst, hszService);
            DdeUninitialize(inst);
            return url;
        }

        /// <summary>The first field of the answer "url","title",...</summary>
        private static string ParseWindowInfo(string answer)
        {
            if (!answer.StartsWith("\""))
            {
                return null;
            }
            int end = answer.IndexOf('"', 1);
            return end < 0 ? null : answer.Substring(1, end - 1);
        }
    }
}
