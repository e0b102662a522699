/*
 * Declares the Windows user32 functions used to let another process take the foreground, to switch
 * to its window and to send it messages, plus the WM_COPYDATA payload. The payload is laid out
 * sequentially so it matches the native structure passed by pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace WindowMessaging.Win32
{
    public sealed class User32
    {
        /// <summary>
        /// The class only holds static externs, so it is never instantiated.
        /// </summary>
        private User32()
        {
        }

        [DllImport("user32.dll")]
        public static extern bool AllowSetForegroundWindow(int dwProcessId);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);
    }

    // The WM_COPYDATA payload: dwData tags the message, lpData points at cbData bytes.
    [StructLayout(LayoutKind.Sequential)]
    public struct COPYDATASTRUCT
    {
        public nint dwData;
        public int cbData;
        public IntPtr lpData;
    }
}
