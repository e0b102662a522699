/*
 * Passes arguments to a window in another process by sending each one as a WM_COPYDATA message,
 * and brings that window forward when there are none.
 */
using System;
using System.Runtime.InteropServices;

using WindowMessaging.Win32;

namespace WindowMessaging
{
    public sealed class ArgumentForwarder
    {
        private ArgumentForwarder()
        {
        }

        public static void ForwardArguments(int processId, int windowHandle, string[] arguments)
        {
            // Grants the target process permission to set the foreground window.
            User32.AllowSetForegroundWindow(processId);
            IntPtr targetWindow = new IntPtr(windowHandle);
            foreach (string str in arguments)
            {
                // Slashes become backslashes; the length is unchanged, so the byte count below
                // still matches.
                string s = str.Replace("/", "\\");
                IntPtr argumentPtr = Marshal.StringToCoTaskMemUni(s);
                COPYDATASTRUCT copydata = default(COPYDATASTRUCT);
                copydata.dwData = 42;
                // Two bytes per UTF-16 character plus the null terminator, e.g. "a/b" gives 3*2+2
                // = 8.
                copydata.cbData = (str.Length * 2) + 2;
                copydata.lpData = argumentPtr;
                IntPtr copyDataPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(copydata));
                Marshal.StructureToPtr(copydata, copyDataPtr, false);
                // 0x4a is WM_COPYDATA; both buffers are freed only after this call returns.
                User32.SendMessage(targetWindow, 0x4a, IntPtr.Zero, copyDataPtr);
                Marshal.FreeCoTaskMem(copyDataPtr);
                Marshal.FreeCoTaskMem(argumentPtr);
            }
            if (arguments.Length == 0)
            {
                User32.SwitchToThisWindow(targetWindow, false);
            }
        }
    }
}
