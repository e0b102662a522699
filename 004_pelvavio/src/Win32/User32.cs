using System;
using System.Runtime.InteropServices;

namespace pelvavio.Win32
{
    /// <summary>
    /// user32.dll entry points. Under Mono the App.config's dllmap sends them to stubs/win32.
    /// </summary>
    public sealed class User32
    {
        public const int WM_COPYDATA = 0x004A;
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const uint MSGFLT_ADD = 1;

        private User32() { }

        [Flags]
        public enum MSGFLTINFO : uint
        {
            MSGFLTINFO_NONE = 0,
            MSGFLTINFO_ALREADYALLOWED_FORWND = 1,
            MSGFLTINFO_ALREADYDISALLOWED_FORWND = 2,
            MSGFLTINFO_ALLOWED_HIGHER = 3,
            MSGFLTINFO_STATUS_ALLOWED = 4
        }

        public enum MSGFLTEx : uint
        {
            MSGFLTEX_RESET = 0,
            MSGFLTEX_ADD = 1,
            MSGFLTEX_REMOVE = 2
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct PCHANGEFILTERSTRUCT
        {
            public int cbSize;
            public MSGFLTINFO ExtStatus;
        }

        [DllImport("user32.dll")]
        public static extern bool AllowSetForegroundWindow(int dwProcessId);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);

        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("user32.dll")]
        public static extern bool ChangeWindowMessageFilter(uint msg, uint flags);

        [DllImport("user32.dll")]
        public static extern bool ChangeWindowMessageFilterEx(IntPtr hWnd, uint msg, MSGFLTEx action, ref PCHANGEFILTERSTRUCT changeInfo);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
    }

    public sealed class Kernel32
    {
        private Kernel32() { }

        [DllImport("kernel32.dll")]
        public static extern IntPtr GetCurrentThread();

        [DllImport("kernel32.dll")]
        public static extern UIntPtr SetThreadAffinityMask(IntPtr hThread, UIntPtr dwThreadAffinityMask);

        [DllImport("kernel32.dll")]
        public static extern int GetLastError();

        [DllImport("kernel32.dll")]
        private static extern bool IsDebuggerPresent();

        /// <summary>
        /// Names the thread for an attached debugger only; -1 is the calling thread. Without a
        /// debugger there is nobody to tell.
        /// </summary>
        public static void SetThreadName(int threadId, string name)
        {
            if (!IsDebuggerPresent())
                return;
            if (threadId == -1 && System.Threading.Thread.CurrentThread.Name == null)
                System.Threading.Thread.CurrentThread.Name = name;
            System.Diagnostics.Debug.WriteLine("Thread " + threadId + ": " + name);
        }
    }

    public sealed class Shell32
    {
        private Shell32() { }

        [DllImport("shell32.dll")]
        public static extern void DragAcceptFiles(IntPtr hWnd, bool fAccept);
    }

    public sealed class GDI
    {
        private GDI() { }

        [DllImport("gdi32.dll")]
        public static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
    }

    // The WM_COPYDATA payload: dwData tags the message, lpData points at cbData bytes.
    [StructLayout(LayoutKind.Sequential)]
    public struct COPYDATASTRUCT
    {
        public UIntPtr dwData;
        public int cbData;
        public IntPtr lpData;
    }
}

namespace pelvavio.Win32
{
    public enum Msgs
    {
        WM_NCLBUTTONDOWN = 0xA1
    }

    public enum HitTest
    {
        HTCAPTION = 2
    }
}
