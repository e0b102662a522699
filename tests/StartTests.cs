/*
 * Tests start-up and the inputs that reach the application from outside: the licence splash and
 * its refusal path, command-line conversion, path hand-over by WM_COPYDATA, ParseArgs and drag
 * checks, and the thread exception handler. Modal forms are answered by a DialogAnswerer callback
 * that sees each form as it opens, so a test scripts a dialog sequence by counting steps. Messages
 * reach the main window by calling its WndProc through reflection with a hand-built
 * COPYDATASTRUCT.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using pelvavio.Controller;
using pelvavio.Controller.HelpProvider;
using pelvavio.Interface;
using pelvavio.Win32;
using pelvavio.Windows.Forms;
using Xunit;

namespace pelvavio.Tests
{
    // Start, command line, hand-over and the main window.
    public class StartTests
    {
        /// <summary>
        /// Searches all descendants by Name and returns null, rather than throwing, when none
        /// matches.
        /// </summary>
        private static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true).FirstOrDefault();
        }

        [Fact]
        public void LicenceSplashRefusesEveryKeyAndExitEndsStartup()
        {
            // step counts every form in order: splash, register dialog, wrong-key message,
            // register dialog again, then splash again. The final assert checks that total of 5.
            int step = 0;
            bool continueEnabled = true;
            string message = null;
            using (new DialogAnswerer(form =>
            {
                step++;
                if (form is AboutWindow && step == 1)
                {
                    // Continue is read before answering, and the splash is expected to open with
                    // it disabled.
                    continueEnabled = Find(form, "_btnContinue").Enabled;
                    form.DialogResult = DialogResult.OK;          // Enter Key
                }
                else if (form is RegisterDialog && step == 2)
                {
                    Find(form, "Key").Text = "11111-22222-33333-44444-55555";
                    form.DialogResult = DialogResult.OK;
                }
                else if (form is PelvavioMessageBox)
                {
                    message = form.Controls.OfType<System.Windows.Forms.Label>().First().Text;
                    form.DialogResult = DialogResult.OK;
                }
                else if (form is RegisterDialog)
                    form.DialogResult = DialogResult.Cancel;      // the dialog came back: give up
                else if (form is AboutWindow)
                    form.DialogResult = DialogResult.Abort;       // Exit
                return true;
            }))
            {
                // Abort from the splash makes the SplashScreenShow constructor throw an Exception
                // whose message contains Exit selected, which ends start-up.
                Exception ex = Assert.Throws<Exception>(() => new SplashScreenShow());
                Assert.Contains("Exit selected", ex.Message);
            }
            Assert.False(continueEnabled);
            // The message is the localized wrong-key text with the entered key appended directly.
            Assert.Equal(Languages.Language.Instance.getStringForId("@Application.Errors.WrongProductKey") + "11111-22222-33333-44444-55555", message);
            Assert.Equal(5, step);

            // Without Purchase, a row wider than the picture is cropped at its right edge.
            using (AboutWindow about = new AboutWindow("", "", "", 0))
            {
                // A 60-character caption makes the exit button's row wider than the picture.
                // positionButtonsWOPurchase, called by reflection, trims its background image to
                // the width left up to x 600.
                Control exit = Find(about, "_btnExit");
                exit.Text = new string('W', 60);
                typeof(AboutWindow).GetMethod("positionButtonsWOPurchase", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(about, null);
                Assert.Equal(600 - exit.Left, exit.BackgroundImage.Width);
            }
        }

        [Fact]
        public void CommandLineConvertsIntoTheFormatOfTheOutput()
        {
            string folder = TestFiles.Folder();
            string input = TestFiles.Picture(folder, "in.png");
            string output = Path.Combine(folder, "out.jpg");
            // -cl runs without the window, -i names the input and -o the output, whose extension
            // decides the written format; true means the conversion succeeded.
            Assert.True(CommandLineParser.ParseCommandLineArgs(new[] { "-cl", "-i", input, "-o", output }));
            using (Image written = Image.FromFile(output))
                Assert.Equal(ImageFormat.Jpeg, written.RawFormat);

            // With saved settings the picture is attached to the loaded chain and written too.
            Engine engine = ApplicationManager.getInstance().getEngine();
            // A chain holding the first filter the engine names is saved as a settings file, with
            // an IPTC object made from IntPtr.Zero; -s names that file.
            FilterChain chain = engine.createFilterChain(false);
            chain.addFilter(engine.createFilter(engine.getFilterNames()[0]));
            string settings = Path.Combine(folder, "look.xml");
            engine.savePictureSettings(settings, chain, new IPTC(IntPtr.Zero));
            string withSettings = Path.Combine(folder, "out.bmp");
            CommandLineParser.ParseCommandLineArgs(new[] { "-cl", "-i", input, "-o", withSettings, "-s", settings });
            using (Image written = Image.FromFile(withSettings))
                Assert.Equal(ImageFormat.Bmp, written.RawFormat);

            string missing = Path.Combine(folder, "none.png");
            // A missing input returns false and leaves no output file behind.
            Assert.False(CommandLineParser.ParseCommandLineArgs(new[] { "-cl", "-i", Path.Combine(folder, "absent.png"), "-o", missing }));
            Assert.False(File.Exists(missing));
        }

        /// <summary>
        /// Puts the text in COM task memory as UTF-16 with its terminator, so cbData is two bytes
        /// per character plus two. A pointer to the COPYDATASTRUCT is passed as lParam. Both blocks
        /// are freed only after WndProc returns, since the call through reflection is synchronous.
        /// </summary>
        private static void SendCopyData(System.Windows.Forms.Form window, string text)
        {
            IntPtr data = Marshal.StringToCoTaskMemUni(text);
            COPYDATASTRUCT cds = new COPYDATASTRUCT { dwData = new UIntPtr(42), cbData = text.Length * 2 + 2, lpData = data };
            IntPtr cdsPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(cds));
            Marshal.StructureToPtr(cds, cdsPtr, false);
            Message m = Message.Create(window.Handle, User32.WM_COPYDATA, IntPtr.Zero, cdsPtr);
            typeof(System.Windows.Forms.Form).GetMethod("WndProc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(window, new object[] { m });
            Marshal.FreeCoTaskMem(cdsPtr);
            Marshal.FreeCoTaskMem(data);
        }

        [Fact]
        public void HandOverOpensFramedAndLonePaths()
        {
            ApplicationManager am = TestFiles.MainWindowBehindLicence();
            string folder = TestFiles.Folder();
            string a = TestFiles.Picture(folder, "a.png"), b = TestFiles.Picture(folder, "b.jpg"), c = TestFiles.Picture(folder, "c.bmp");
            TabControl tabs = FilterPanelTests.Find<TabControl>(am.getMainWindow());
            int before = tabs.TabPages.Count;

            // Paths sent between DATA_EXCHANGE_BEGIN and DATA_EXCHANGE_END are held until the end
            // and then opened in order. They are sent with backslashes, yet each photo's FileName
            // equals the path as TestFiles gave it.
            SendCopyData(am.getMainWindow(), "DATA_EXCHANGE_BEGIN");
            SendCopyData(am.getMainWindow(), a.Replace("/", "\\"));
            SendCopyData(am.getMainWindow(), b.Replace("/", "\\"));
            Assert.Equal(before, tabs.TabPages.Count);
            SendCopyData(am.getMainWindow(), "DATA_EXCHANGE_END");
            Assert.Equal(new[] { a, b }, tabs.TabPages.Cast<TabPage>().Skip(before).Select(p => ((Photo)p.Tag).FileName));

            // A path sent outside a BEGIN and END frame is opened at once and becomes the active
            // photo.
            SendCopyData(am.getMainWindow(), c.Replace("/", "\\"));
            Assert.Equal(c, am.getPhotoController().GetActivePhoto().FileName);
        }

        [Fact]
        public void ParseArgsOpensLoadablePhotosAndMakesTheLastActive()
        {
            ApplicationManager am = TestFiles.MainWindowBehindLicence();
            string folder = TestFiles.Folder();
            string photo = TestFiles.Picture(folder, "p.png");
            string text = Path.Combine(folder, "notes.txt");
            File.WriteAllText(text, "no picture");
            TabControl tabs = FilterPanelTests.Find<TabControl>(am.getMainWindow());
            int before = tabs.TabPages.Count;
            // ParseArgs skips the text file and the missing path and opens the one photo in a
            // single new tab. It also makes that photo's filter chain the engine's active one.
            am.ParseArgs(new[] { text, photo, Path.Combine(folder, "gone.jpg") });
            Assert.Equal(before + 1, tabs.TabPages.Count);
            Assert.Same(am.getPhotoController().GetActivePhoto().FilterChain, am.getEngine().getActiveFilterChain());

            // A drop of the text file alone is refused.
            DragEventArgs drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { text }), 0, 0, 0, DragDropEffects.All, DragDropEffects.Move);
            // DragEnter is static and accepts a null sender. A drop holding only non-picture files
            // gets the effect None.
            MainWindowDragnDropManager.DragEnter(null, drop);
            Assert.Equal(DragDropEffects.None, drop.Effect);
        }

        /// <summary>
        /// Key state bits follow Windows: 4 is Shift, 8 is Ctrl and 32 is Alt. Ctrl+Alt with only
        /// Link allowed gives Move, and Shift with only Copy allowed gives None. Ctrl with Copy
        /// allowed gives Copy, and no keys with Move allowed gives Move.
        /// </summary>
        [Theory]
        [InlineData(8 + 32, DragDropEffects.Link, DragDropEffects.Move)]
        [InlineData(4, DragDropEffects.Copy, DragDropEffects.None)]
        [InlineData(8, DragDropEffects.Copy, DragDropEffects.Copy)]
        [InlineData(0, DragDropEffects.Move, DragDropEffects.Move)]
        public void DragEnterEffectFollowsTheKeys(int keyState, DragDropEffects allowed, DragDropEffects expected)
        {
            TestFiles.MainWindowBehindLicence();
            string folder = TestFiles.Folder();
            // A photo first and a text file last: one loadable path is enough.
            DataObject data = new DataObject(DataFormats.FileDrop, new[] { TestFiles.Picture(folder, "d.png"), Path.Combine(folder, "e.txt") });
            DragEventArgs e = new DragEventArgs(data, keyState, 0, 0, allowed, DragDropEffects.None);
            MainWindowDragnDropManager.DragEnter(null, e);
            Assert.Equal(expected, e.Effect);
        }

        [Fact]
        public void ThreadExceptionsWarnAndOutOfMemoryFreesThumbnails()
        {
            TestFiles.MainWindowBehindLicence();
            string photo = TestFiles.Picture(TestFiles.Folder(), "t.png");
            // The first fetch fills the browser's thumbnail cache. An ordinary exception shows a
            // warning, which the answerer closes, and leaves the cached image.
            // OutOfMemoryException also frees the cache, so the next fetch makes a new image, and
            // Seen holds both warnings.
            Image thumbnail = FileBrowserController.GetThumbnail(photo);
            using (DialogAnswerer answerer = new DialogAnswerer(form => { form.Close(); return true; }))
            {
                ThreadExceptionHandler.ApplicationThreadException(null, new ThreadExceptionEventArgs(new InvalidOperationException()));
                Assert.Same(thumbnail, FileBrowserController.GetThumbnail(photo));
                ThreadExceptionHandler.ApplicationThreadException(null, new ThreadExceptionEventArgs(new OutOfMemoryException()));
                Assert.NotSame(thumbnail, FileBrowserController.GetThumbnail(photo));
                Assert.Equal(2, answerer.Seen.Count);
            }
        }
    }
}
