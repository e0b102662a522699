using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using pelvavio.Controller;

namespace pelvavio.Tests
{
    /// <summary>
    /// Answers the dialogs that open while a test runs, as a user would: a timer on the test's
    /// thread hands each newly opened form to the script, which clicks or closes it.
    /// </summary>
    internal sealed class DialogAnswerer : IDisposable
    {
        private readonly Timer _timer = new Timer { Interval = 100 };
        private readonly HashSet<Form> _seen = new HashSet<Form>();
        public readonly List<string> Seen = new List<string>();

        public DialogAnswerer(Func<Form, bool> answer)
        {
            foreach (Form form in Application.OpenForms)
                _seen.Add(form);
            _timer.Tick += delegate
            {
                // A dialog shown again (the same form) is answered again.
                _seen.RemoveWhere(f => !f.Visible);
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !_seen.Contains(f));
                if (form == null)
                    return;
                Seen.Add(form.GetType().Name);
                if (answer(form))
                    _seen.Add(form);
            };
            _timer.Start();
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }

    internal static class TestFiles
    {
        public static string Folder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pelvavio-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>A small picture in the format of the path's extension.</summary>
        public static string Picture(string folder, string name, int width = 40, int height = 30)
        {
            string path = Path.Combine(folder, name);
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.Clear(Color.CornflowerBlue);
                ImageFormat format = path.EndsWith(".jpg") ? ImageFormat.Jpeg : path.EndsWith(".bmp") ? ImageFormat.Bmp : ImageFormat.Png;
                bitmap.Save(path, format);
            }
            return path;
        }

        /// <summary>The program as Main reaches it after the splash, with its settings in a folder of the test's.</summary>
        public static ApplicationManager MainWindowBehindLicence()
        {
            ApplicationManager am = ApplicationManager.getInstance();
            if (am.getMainWindow() == null || am.getMainWindow().IsDisposed)
            {
                Stickinator.SettingsFile = Path.Combine(Folder(), "settings.xml");
                pelvavio.GUIBase.Helper.Language.Instance = new LanguageAdapter();
                am.ShowMainWindow();
            }
            return am;
        }
    }
}
