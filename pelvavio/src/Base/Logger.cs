/*
 * Writes time-stamped lines to one log file through a static writer opened in the static
 * constructor. AutoFlush puts each line on disk as soon as it is written. Close must be the last
 * call, since any later write goes to a closed writer.
 */
using System;
using System.IO;
using System.Diagnostics;

// logging class
namespace pelvavio.Base
{
    public class Logger
    {
        private static StreamWriter _sw = null;
        private static string _filename;

        /// <summary>
        /// Runs before the first use of Logger and deletes the previous log, so each run starts a
        /// new file.
        /// </summary>
        static Logger()
        {
            _filename = "c:\\captureNX.log";
            FileInfo fi = new FileInfo(_filename);
            if(fi.Exists)
            {
                fi.Delete();
            }
            FileStream fs = fi.OpenWrite();
            _sw = new StreamWriter(fs);
            _sw.AutoFlush = true;
            LogString("------------Starting-----------------");
            LogString(DateTime.Now.ToShortDateString());
        }


        public static void LogString(string str)
        {
            _sw.WriteLine("{0} - {1}", DateTime.Now.ToShortTimeString(), str);
        }

        public static void LogAction(string format, params object[] args)
        {
            // The message is formatted only when arguments are given, so text that contains
            // braces, such as exception output, is logged as it is.
            LogString(args.Length == 0 ? format : string.Format(format, args));
        }

        /// <summary>
        /// Logs the process's threads, to see which ones outlive the message loop.
        /// </summary>
        public static void logAllThreads()
        {
            // Mono leaves entries it cannot describe null.
            foreach (ProcessThread thread in Process.GetCurrentProcess().Threads)
                if (thread != null)
                    LogString(string.Format("Thread {0}", thread.Id));
        }

        /// <summary>
        /// Writes the closing marker and closes the writer.
        /// </summary>
        public static void Close()
        {
            LogString("------------Closing-----------------");
            _sw.Close();
        }
    }
}
