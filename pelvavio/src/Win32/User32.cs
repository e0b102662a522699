/*
 * Declares the Win32 entry points and native structures the program calls through P/Invoke: window
 * messaging and message filtering in user32, thread handling in kernel32, file drops in shell32
 * and device capabilities in gdi32. The wrapper classes hold only static members and cannot be
 * instantiated. The structs use sequential layout so their fields match the native structures
 * field for field, which means their order must not change. Kernel32.SetThreadName is the only
 * method with a managed body, and it acts only while a debugger is attached.
 */
using System;
using System.Runtime.InteropServices;

namespace pelvavio.Win32
{
    /// <summary>
    /// user32.dll entry points. Under Mono the App.config's dllmap sends them to stubs/win32.
    /// </summary>
    public sealed class User32
    {
        /// <summary>
        /// Message numbers, plus the filter action passed as the flags argument of
        /// ChangeWindowMessageFilter; a WM_COPYDATA message carries a COPYDATASTRUCT pointer in
        /// lParam.
        /// </summary>
        public const int WM_COPYDATA = 0x004A;
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const uint MSGFLT_ADD = 1;

        private User32() { }

        /// <summary>
        /// Status that the system writes back into PCHANGEFILTERSTRUCT.ExtStatus when
        /// ChangeWindowMessageFilterEx returns.
        /// </summary>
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

        /// <summary>
        /// Before the struct is passed by ref to ChangeWindowMessageFilterEx, cbSize must hold its
        /// marshalled size (Marshal.SizeOf); the call fills in ExtStatus.
        /// </summary>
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

        /// <summary>
        /// Both strings are marshalled as ANSI; a null argument matches any class or any title.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Every DC obtained here must be handed back through ReleaseDC with the same window
        /// handle.
        /// </summary>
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

        /// <summary>
        /// Returns the thread's previous affinity mask, or zero when the call fails; the
        /// pseudo-handle from GetCurrentThread refers to whichever thread makes the call.
        /// </summary>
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
            // A managed thread's Name can be set only once, so the name is applied only to the
            // calling thread (-1) and only while it is still unnamed; any other id gets only the
            // debug line.
            if (threadId == -1 && System.Threading.Thread.CurrentThread.Name == null)
                System.Threading.Thread.CurrentThread.Name = name;
            // Debug.WriteLine is compiled only into DEBUG builds, so release builds write nothing
            // here.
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
        /// <summary>
        /// dwData is pointer-sized to match the native ULONG_PTR, and lpData must stay valid for
        /// cbData bytes until SendMessage returns.
        /// </summary>
        public UIntPtr dwData;
        public int cbData;
        public IntPtr lpData;
    }
}

namespace pelvavio.Win32
{
    /// <summary>
    /// This value is the same as User32.WM_NCLBUTTONDOWN; when it is sent with HitTest.HTCAPTION as
    /// wParam, the system treats the press as one on the window's caption.
    /// </summary>
    public enum Msgs
    {
        WM_NCLBUTTONDOWN = 0xA1
    }

    public enum HitTest
    {
        HTCAPTION = 2
    }
}

namespace pelvavio.Win32
{
    public enum LCSGAMUTMATCH : uint
    {
        LCS_GM_ABS_COLORIMETRIC = 8,
        LCS_GM_BUSINESS = 1,
        LCS_GM_GRAPHICS = 2,
        LCS_GM_IMAGES = 4
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct CIEXYZ
    {
        /// <summary>
        /// The components of one colour endpoint, kept as raw int fields in the native layout.
        /// </summary>
        public int ciexyzX;
        public int ciexyzY;
        public int ciexyzZ;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct CIEXYZTRIPLE
    {
        public CIEXYZ ciexyzRed;
        public CIEXYZ ciexyzGreen;
        public CIEXYZ ciexyzBlue;
    }

    /// <summary>The header of a DIB with colour space (CF_DIBV5), 124 bytes as Windows lays it out.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BITMAPV5HEADER
    {
        /// <summary>
        /// bV5Size must hold the header's size for readers to accept it as a version 5 header.
        /// </summary>
        public uint bV5Size;
        public int bV5Width;
        public int bV5Height;
        public ushort bV5Planes;
        public ushort bV5BitCount;
        public uint bV5Compression;
        public uint bV5SizeImage;
        public int bV5XPelsPerMeter;
        public int bV5YPelsPerMeter;
        public uint bV5ClrUsed;
        public uint bV5ClrImportant;
        public uint bV5RedMask;
        public uint bV5GreenMask;
        public uint bV5BlueMask;
        public uint bV5AlphaMask;
        public uint bV5CSType;
        public CIEXYZTRIPLE bV5Endpoints;
        public uint bV5GammaRed;
        public uint bV5GammaGreen;
        public uint bV5GammaBlue;
        /// <summary>
        /// LCSGAMUTMATCH is uint-based, so bV5Intent keeps the four-byte slot of the native field.
        /// </summary>
        public LCSGAMUTMATCH bV5Intent;
        public uint bV5ProfileData;
        public uint bV5ProfileSize;
        public uint bV5Reserved;
    }
}
