using System;
using System.IO;

// logging class
namespace pelvavio
{
    public class Logger
    {
        private static StreamWriter _sw = null;
        private static string _filename;

        /// <summary>
        /// Deletes the previous run's log on first use. If the file cannot be opened, every use of
        /// Logger throws TypeInitializationException.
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

        /// <summary>
        /// LogString must not be called after this, because the writer is closed.
        /// </summary>
        public static void Close()
        {
            LogString("------------Closing-----------------");
            _sw.Close();
        }
    }
}
