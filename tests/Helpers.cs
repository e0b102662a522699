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
        public static string Picture(string folder, string name, int width = 40, int height = 30, Color? rightHalf = null)
        {
            string path = Path.Combine(folder, name);
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.CornflowerBlue);
                    if (rightHalf.HasValue)
                        using (Brush brush = new SolidBrush(rightHalf.Value))
                            g.FillRectangle(brush, width / 2, 0, width - width / 2, height);
                }
                ImageFormat format = path.EndsWith(".jpg") ? ImageFormat.Jpeg : path.EndsWith(".bmp") ? ImageFormat.Bmp : ImageFormat.Png;
                bitmap.Save(path, format);
            }
            return path;
        }

        /// <summary>
        /// A JPEG whose APP1 segment holds the EXIF Rating (IFD0) and, when given,
        /// DateTimeOriginal (Exif IFD), in little-endian TIFF form.
        /// </summary>
        public static string JpegWithExif(string folder, string name, int rating, string dateTimeOriginal)
        {
            string path = Picture(folder, name);
            byte[] jpeg = File.ReadAllBytes(path);
            List<byte> tiff = new List<byte> { (byte)'I', (byte)'I', 42, 0, 8, 0, 0, 0 };
            Action<int, int> u16 = (v, at) => { tiff[at] = (byte)v; tiff[at + 1] = (byte)(v >> 8); };
            Action<int, int> u32 = (v, at) => { for (int i = 0; i < 4; i++) tiff[at + i] = (byte)(v >> (8 * i)); };
            // IFD0 at 8: two entries (Rating, Exif IFD pointer); the Exif IFD at 38 with one
            // entry whose 20 text bytes follow at 56.
            tiff.AddRange(new byte[30 + 18 + 20]);
            u16(2, 8);
            u16(0x4746, 10); u16(3, 12); u32(1, 14); u16(rating, 18);
            u16(0x8769, 22); u16(4, 24); u32(1, 26); u32(38, 30);
            u16(1, 38);
            u16(0x9003, 40); u16(2, 42); u32(20, 44); u32(56, 48);
            byte[] text = System.Text.Encoding.ASCII.GetBytes((dateTimeOriginal ?? "").PadRight(19, ' ') + "\0");
            for (int i = 0; i < 20; i++)
                tiff[56 + i] = dateTimeOriginal == null ? (byte)0 : text[i];
            List<byte> app1 = new List<byte> { 0xFF, 0xE1, 0, 0 };
            app1.AddRange(System.Text.Encoding.ASCII.GetBytes("Exif\0\0"));
            app1.AddRange(tiff);
            app1[2] = (byte)((app1.Count - 2) >> 8);
            app1[3] = (byte)(app1.Count - 2);
            List<byte> file = new List<byte> { jpeg[0], jpeg[1] };
            file.AddRange(app1);
            file.AddRange(jpeg.Skip(2));
            File.WriteAllBytes(path, file.ToArray());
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
