/*
 * Handles files dragged onto the main window. DragEnter and DragOver choose a drop effect only
 * when at least one dropped path has an extension FFMHelper accepts. DragDrop gathers those paths
 * and passes them to a background STA thread. That thread uses User32.SendMessage to send the main
 * window a series of WM_COPYDATA messages: a DATA_EXCHANGE_BEGIN marker, one message per loadable
 * path with forward slashes turned into backslashes, then DATA_EXCHANGE_END. Each string is copied
 * into COM task memory as UTF-16 and wrapped in a COPYDATASTRUCT, and both blocks are freed after
 * the send returns.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using pelvavio.Win32;

namespace pelvavio.Controller
{
    class MainWindowDragnDropManager
    {
        /// <summary>
        /// Win32 message ID whose lParam points to a COPYDATASTRUCT; the receiving window gets its
        /// own copy of the bytes the structure describes.
        /// </summary>
        private const int WM_COPYDATA = 0x004A;

        /// <summary>
        /// All members are static, and the private constructor stops the class from being
        /// instantiated.
        /// </summary>
        private MainWindowDragnDropManager() { }

        internal static void DragEnter(object sender, DragEventArgs drgevent)
        {
            if(drgevent.Data.GetDataPresent(DataFormats.FileDrop))
            {
                bool can_load_files = false;
                // The FileDrop format yields an array of full paths, one per dropped item.
                string[] paths = (string[])drgevent.Data.GetData(DataFormats.FileDrop);
                // One loadable path is enough; DragDrop sends only the loadable ones.
                foreach(string s in paths)
                {
                    can_load_files |= CanLoadFile(s);
                }
                if(can_load_files)
                {
                    // KeyState bits are 4 for Shift, 8 for Ctrl and 32 for Alt; every accepted
                    // branch sets Move, except Ctrl, which copies as the source allows.
                    if ((drgevent.KeyState & (8 + 32)) == (8 + 32) && (drgevent.AllowedEffect & DragDropEffects.Link) == DragDropEffects.Link)
                    {
                        // check if ctrl and alt pressed
                        drgevent.Effect = DragDropEffects.Move;
                    }
                    else if ((drgevent.KeyState & 32) == 32 && (drgevent.AllowedEffect & DragDropEffects.Link) == DragDropEffects.Link)
                    {
                        // check if alt pressed
                        drgevent.Effect = DragDropEffects.Move;
                    }
                    else if ((drgevent.KeyState & 4) == 4 && (drgevent.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                    {
                        // check if shift pressed
                        drgevent.Effect = DragDropEffects.Move;
                    }
                    else if ((drgevent.KeyState & 8) == 8 && (drgevent.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
                    {
                        // check if ctrl pressed
                        drgevent.Effect = DragDropEffects.Copy;
                    }
                    else if ((drgevent.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                    {
                        // With no modifier key matched, the drop defaults to Move when the source
                        // allows it.
                        drgevent.Effect = DragDropEffects.Move;
                    }
                    else
                    {
                        // Reached only when Move is not allowed and no earlier branch matched, for
                        // example a copy-only source dropped without Ctrl held.
                        drgevent.Effect = DragDropEffects.None;
                    }
                }
                else
                {
                    drgevent.Effect = DragDropEffects.None;
                }

            }
            else
            {
                drgevent.Effect = DragDropEffects.None;
            }
        }
        internal static void DragLeave(object sender, EventArgs drgevent)
        {

        }
        internal static void DragOver(object sender, DragEventArgs drgevent)
        {
            // Rerunning the full check on every move lets the effect follow modifier keys pressed
            // or released during the drag.
            DragEnter(sender, drgevent);
        }

        internal static void DragDrop(object sender, DragEventArgs drgevent)
        {
            // Effect holds the value last set by DragEnter or DragOver, and None means they
            // rejected the data.
            if(drgevent.Effect != DragDropEffects.None)
            {
                if(drgevent.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    string[] arr = (string[])drgevent.Data.GetData(DataFormats.FileDrop);
                    List<string> images = new List<string>();
                    foreach(string s in arr)
                    {
                        if(CanLoadFile(s))
                        {
                            images.Add(s);
                        }
                    }
                    // SendMessage blocks until the target window has handled each message, so
                    // sending from this thread lets DragDrop return first; IsBackground keeps the
                    // thread from holding the process open at exit.
                    Thread sendmessage_thread = new Thread(new ParameterizedThreadStart(SendMessageThread));
                    sendmessage_thread.SetApartmentState(ApartmentState.STA);
                    sendmessage_thread.IsBackground = true;
                    sendmessage_thread.Start(images);
                }
            }
        }
        private static void SendMessageThread(object data)
        {
            // Any argument other than a List<string> makes the thread exit without sending
            // anything.
            List<string> images = data as List<string>;
            if (images == null)
                return;

            // send begin exchange
            IntPtr ptr = Marshal.StringToCoTaskMemUni("DATA_EXCHANGE_BEGIN");
            COPYDATASTRUCT cds = new COPYDATASTRUCT();
            cds.dwData = (UIntPtr)42;
            // The byte count covers the UTF-16 characters plus a two-byte terminator, so 19
            // characters give 19*2+2 = 40 bytes.
            cds.cbData = "DATA_EXCHANGE_BEGIN".Length * 2 + 2;
            cds.lpData = ptr;
            IntPtr cds_buffer = Marshal.AllocCoTaskMem(Marshal.SizeOf(cds));
            // fDeleteOld is false because the freshly allocated buffer holds no earlier structure
            // to release.
            Marshal.StructureToPtr(cds, cds_buffer, false);
            IntPtr result = User32.SendMessage(ApplicationManager.getInstance().getMainWindow().Handle, WM_COPYDATA, IntPtr.Zero, cds_buffer);
            Console.WriteLine("DATA_EXCHANGE_BEGIN " + result.ToInt64());
            // The buffers can be freed here because SendMessage has already returned, which means
            // the message was processed.
            Marshal.FreeCoTaskMem(cds_buffer);
            Marshal.FreeCoTaskMem(ptr);

            foreach (string image in images)
            {
                // Each path is checked against the loader a second time at send time.
                if (CanLoadFile(image))
                {
                    // send string
                    string send_image = image.Replace("/", "\\");
                    Console.WriteLine("Sending Message to open image " + send_image);
                    ptr = Marshal.StringToCoTaskMemUni(send_image);
                    cds = new COPYDATASTRUCT();
                    cds.dwData = (UIntPtr)42;
                    // Replace swaps one character for one, so image and send_image have the same
                    // length; a 10-character path gives 22 bytes.
                    cds.cbData = image.Length * 2 + 2;
                    cds.lpData = ptr;
                    cds_buffer = Marshal.AllocCoTaskMem(Marshal.SizeOf(cds));
                    Marshal.StructureToPtr(cds, cds_buffer, false); 
                    result = User32.SendMessage(ApplicationManager.getInstance().getMainWindow().Handle, WM_COPYDATA, IntPtr.Zero, cds_buffer);
                    Console.WriteLine("DATA_EXCHANGE File " + result.ToInt64());
                    Marshal.FreeCoTaskMem(cds_buffer);
                    Marshal.FreeCoTaskMem(ptr);
                }
            }

            // send end exchange
            ptr = Marshal.StringToCoTaskMemUni("DATA_EXCHANGE_END");
            cds = new COPYDATASTRUCT();
            cds.dwData = (UIntPtr)42;
            // DATA_EXCHANGE_END has 17 characters, giving 17*2+2 = 36 bytes.
            cds.cbData = "DATA_EXCHANGE_END".Length * 2 + 2;
            cds.lpData = ptr;
            cds_buffer = Marshal.AllocCoTaskMem(Marshal.SizeOf(cds));
            Marshal.StructureToPtr(cds, cds_buffer, false);
            result = User32.SendMessage(ApplicationManager.getInstance().getMainWindow().Handle, WM_COPYDATA, IntPtr.Zero, cds_buffer);
            Console.WriteLine("DATA_EXCHANGE_END " + result.ToInt64());
            Marshal.FreeCoTaskMem(cds_buffer);
            Marshal.FreeCoTaskMem(ptr);
        }
        private static bool CanLoadFile(string file)
        {
            try
            {
                FileInfo info = new FileInfo(file);
                // Only the extension is tested, so a nonexistent file with a supported extension
                // still counts as loadable.
                return FFMHelper.getInstance().CanLoadFile(info.Extension);
            }
            catch(PathTooLongException)
            {
                return false;
            }
        }
    }
}
