using System;

using pelvavio.Win32;

namespace pelvavio
{
    /// <summary>In order to communicate between the running
    /// instance and the new process, we use an 'express pipeline'
    /// or rather a hack in .NET.  The CopyDataStruct is used by
    /// windows to send messages from one process' window to another.
    /// The SendMessage Win32 API function is also used.
    /// </summary>
    public sealed class ProcessFinder
    {
        /// <summary>
        /// Has only static members; the private constructor keeps it from being instantiated.
        /// </summary>
        private ProcessFinder() { }

        /// <summary>
        /// Every message goes to the window whose handle is passed in. SendMessage blocks until
        /// that window has processed the message. Any exception ends the exchange quietly, and the
        /// caller gets no result.
        /// </summary>
        public static void HandleRunningInstance(int processId,
                                                 int handle,
                                                 string[] args,
                                                 bool oldVersion)
        {
            // An old instance gets only the bare arguments, without the begin and end messages.
            if(oldVersion)
            {
                HandleRunningOldInstance(processId, handle, args) ;
                return ;
            }
            try
            {
                // allow the other process the right to become the
                // foreground wnd
                User32.AllowSetForegroundWindow(processId) ;

                IntPtr windowHandle = new IntPtr(handle) ;

                /*
                 * send communication start
                 */
                IntPtr msgPtr = System.Runtime.InteropServices.Marshal.StringToCoTaskMemUni("DATA_EXCHANGE_BEGIN") ;
                COPYDATASTRUCT cds = new COPYDATASTRUCT() ;
                cds.dwData = new UIntPtr(42) ;
                // The byte count of the UTF-16 text plus its two-byte terminator. Its 19
                // characters give 19*2+2 = 40 bytes.
                cds.cbData = ("DATA_EXCHANGE_BEGIN".Length*2) + 2 ;
                cds.lpData = msgPtr ;

                IntPtr cdsPtr = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(cds)) ;
                System.Runtime.InteropServices.Marshal.StructureToPtr(cds, cdsPtr, false) ;

                // WM_COPYDATA copies the buffer into the receiving process during the call, so
                // both blocks can be freed as soon as SendMessage returns.
                User32.SendMessage( windowHandle, User32.WM_COPYDATA, IntPtr.Zero, cdsPtr) ;

                // we don't need the ptrs anymore
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem( cdsPtr) ;
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem( msgPtr) ;

                /*
                 * send arguments
                 */

                // Using / in an arg string causes .NET to barf when reading the string.
                // Actually it passes the string fine, but no data is available in the
                // string!!  \ works fine for some reason.


                foreach(string arg in args)
                {
                    // Each "/" becomes one backslash, so the length is unchanged and arg.Length
                    // also sizes argStr.
                    string argStr = arg.Replace("/", "\\") ;
                    msgPtr = System.Runtime.InteropServices.Marshal.StringToCoTaskMemUni(argStr) ;
                    cds = new COPYDATASTRUCT() ;
                    cds.dwData = new UIntPtr(42) ;
                    // For example, "a/b.jpg" has 7 characters and gives 7*2+2 = 16 bytes,
                    // terminator included.
                    cds.cbData = (arg.Length*2) + 2 ;
                    cds.lpData = msgPtr ;

                    cdsPtr = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(cds)) ;
                    System.Runtime.InteropServices.Marshal.StructureToPtr(cds, cdsPtr, false) ;

                    User32.SendMessage( windowHandle, User32.WM_COPYDATA, IntPtr.Zero, cdsPtr) ;

                    // we don't need the ptrs anymore
                    System.Runtime.InteropServices.Marshal.FreeCoTaskMem( cdsPtr) ;
                    System.Runtime.InteropServices.Marshal.FreeCoTaskMem( msgPtr) ;
                }

                /*
                 * send communication end
                 */
                msgPtr = System.Runtime.InteropServices.Marshal.StringToCoTaskMemUni("DATA_EXCHANGE_END") ;
                cds = new COPYDATASTRUCT() ;
                cds.dwData = new UIntPtr(42) ;
                // Its 17 characters give 17*2+2 = 36 bytes.
                cds.cbData = ("DATA_EXCHANGE_END".Length*2) + 2 ;
                cds.lpData = msgPtr ;

                cdsPtr = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(cds)) ;
                System.Runtime.InteropServices.Marshal.StructureToPtr(cds, cdsPtr, false) ;

                User32.SendMessage( windowHandle, User32.WM_COPYDATA, IntPtr.Zero, cdsPtr) ;

                // we don't need the ptrs anymore
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem( cdsPtr) ;
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem( msgPtr) ;

				// The window is switched to here only when no arguments were sent.
				if(args.Length == 0)
				{
					// neither the open document nor the image browser came up
					User32.SwitchToThisWindow(windowHandle, false);
				}
            }
            catch(Exception )
            {
            }
        }

        /// <summary>
        /// Sends the same per-argument messages as the newer path, with the same dwData value, but
        /// without the framing messages.
        /// </summary>
        private static void HandleRunningOldInstance(int processId,
                                                     int handle,
                                                     string[] args)
        {
            try
            {
                // allow the other process the right to become the
                // foreground wnd
                User32.AllowSetForegroundWindow(processId) ;

                IntPtr windowHandle = new IntPtr(handle) ;

                /*
                 * send arguments
                 */

                foreach(string arg in args)
                {
                    string argStr = arg.Replace("/", "\\") ;
                    IntPtr msgPtr = System.Runtime.InteropServices.Marshal.StringToCoTaskMemUni(argStr) ;
                    COPYDATASTRUCT cds = new COPYDATASTRUCT() ;
                    cds.dwData = new UIntPtr(42) ;
                    cds.cbData = (arg.Length*2) + 2 ;
                    cds.lpData = msgPtr ;

                    IntPtr cdsPtr = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(cds)) ;
                    System.Runtime.InteropServices.Marshal.StructureToPtr(cds, cdsPtr, false) ;

                    User32.SendMessage( windowHandle, User32.WM_COPYDATA, IntPtr.Zero, cdsPtr) ;

                    // we don't need the ptrs anymore
                    System.Runtime.InteropServices.Marshal.FreeCoTaskMem( cdsPtr) ;
                    System.Runtime.InteropServices.Marshal.FreeCoTaskMem( msgPtr) ;
                }

				if(args.Length == 0)
				{
					// neither the open document nor the image browser came up
					User32.SwitchToThisWindow(windowHandle, false);
				}
            }
            catch(Exception)
            {
            }
        }
    }
}
