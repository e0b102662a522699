/*
 * Covers saving filter settings, loading them onto another photo, and batch runs over folders. The
 * save helper answers the modal save dialog through DialogAnswerer, so ShowDialog returns without
 * a user. The batch helpers work in a fixed order: Batch builds the dialog and fills its fields,
 * then Run clicks Start and pumps messages until every job has logged a line. The cancel and
 * renaming tests call BatchProcess, BatchProcessor and RenamingHelper directly, with no dialog.
 * Several tests depend on shared application state, such as the main window and the Stickinator
 * setting list, so they measure changes rather than absolute contents.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using pelvavio.Controller;
using pelvavio.Controller.Batch;
using pelvavio.Interface;
using pelvavio.Interface.Types;
using Xunit;

namespace pelvavio.Tests
{
    // Settings files saved and loaded, and batches over a folder.
    public class BatchTests
    {
        /// <summary>
        /// Delegates to FilterPanelTests.Find, so both test classes look controls up by name in the
        /// same way.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return FilterPanelTests.Find<T>(parent, name);
        }

        /// <summary>Saves filters of the photo's chain through the dialog: all, or the entry's alone.</summary>
        private static void Save(Photo photo, pelvavio.Editlist.IEditListComponentWrapper entry, string name, string folder, bool all)
        {
            // The callback gets the form that ShowDialog opens. It fills in the name and folder
            // and sets DialogResult to OK, so the save goes ahead. The using block covers only
            // this one ShowDialog call.
            using (new DialogAnswerer(form =>
            {
                FilterChainSaveDialog dialog = (FilterChainSaveDialog)form;
                dialog.SaveSettingsAs = name;
                dialog.Destination = folder;
                // With all set, every item in the Filters list is checked, so the whole chain is
                // saved rather than only the entry passed in. Callers pass null as the entry in
                // that case.
                if (all)
                {
                    CheckedListBox filters = Find<CheckedListBox>(dialog, "Filters");
                    for (int i = 0; i < filters.Items.Count; i++)
                        filters.SetItemChecked(i, true);
                }
                form.DialogResult = DialogResult.OK;
                return true;
            }))
                FilterChainSaveController.ShowDialog(photo.FilterChain, entry);
        }

        [Fact]
        public void SettingsAreSavedListedOnceAndLoadedOntoAnotherPhoto()
        {
            ApplicationManager am = TestFiles.MainWindowBehindLicence();
            MainWindow main = (MainWindow)am.getMainWindow();
            string folder = TestFiles.Folder();
            am.ParseArgs(new[] { TestFiles.Picture(folder, "first.png") });
            Photo first = am.getPhotoController().GetActivePhoto();
            main.AddFilter("LCH");
            main.AddFilter("Brightness");
            // Index 1 is Brightness, because LCH was added first.
            Filter brightness = first.FilterChain.getFilters()[1];
            IPMParameter value = new IPMParameter { Name = "brightness" };
            value.Value.aInt = 25;
            brightness.setParameter(value);
            // The setting list belongs to the single Stickinator instance and can already hold
            // entries from earlier tests. Recording its count here lets Skip(listed) look only at
            // what this test adds.
            int listed = Stickinator.getInstance().BatchSetting.Count;

            // Saves only the selected entry, which is the Brightness filter added last, under the
            // name one.
            Save(first, am.getEditListWindow().EditListViewManager.SelectedComponent, "one", folder, false);
            // The whole chain is saved twice under the same name and folder. The list check below
            // expects two new entries in all (one, then all), so the repeated save is not listed
            // again.
            Save(first, null, "all", folder, true);
            Save(first, null, "all", folder, true);
            // A single filter's settings land in a subfolder named after that filter. The whole
            // chain goes straight into the destination folder.
            string one = Path.Combine(folder, "Brightness", "one.xml"), all = Path.Combine(folder, "all.xml");
            Assert.True(File.Exists(one));
            Assert.Equal(new[] { one, all }, Stickinator.getInstance().BatchSetting.Skip(listed).Select(b => b.Value));
            FilterChain saved;
            IPTC iptc;
            // Reading all.xml back through the engine confirms that both filters were written, in
            // chain order.
            am.getEngine().loadPictureSettings(all, out saved, out iptc);
            Assert.Equal(new[] { "LCH", "Brightness" }, saved.getFilters().Select(f => f.getName()));

            am.ParseArgs(new[] { TestFiles.Picture(folder, "second.png") });
            Photo second = am.getPhotoController().GetActivePhoto();
            // The menu texts carry & accelerators, so they are matched as written here.
            ToolStripMenuItem load = main.MainMenuStrip.Items.Cast<ToolStripMenuItem>().First(i => i.Text == "&File")
                .DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == "&Load Settings");
            // Last picks the newest item named one, since new settings are appended, as the Skip
            // check above shows.
            load.DropDownItems.Cast<ToolStripMenuItem>().Last(i => i.Text == "one").PerformClick();
            // The one file holds only Brightness, so loading it gives exactly one filter with
            // brightness 25 and one edit-list entry. A single undo removes the whole load.
            Filter loaded = second.FilterChain.getFilters().Single();
            Assert.Equal(25, loaded.getParameter("brightness").Value.aInt);
            Assert.Single(FilterPanelTests.All(am.getEditListWindow()).OfType<pelvavio.Controller.EditList.FilterEntry>());
            second.FilterChain.undo();
            Assert.Empty(second.FilterChain.getFilters());
        }

        private static BatchDialog Batch(string source, string destination, Action<BatchDialog> set)
        {
            // The main window has to be set up behind the licence before the dialog; the returned
            // manager is not needed.
            TestFiles.MainWindowBehindLicence();
            BatchDialog dialog = new BatchDialog();
            dialog.Show();
            Find<TextBox>(dialog, "Source").Text = source;
            Find<TextBox>(dialog, "Destination").Text = destination;
            set(dialog);
            return dialog;
        }

        private static void Run(BatchDialog dialog)
        {
            // Jobs go on after Start returns. The loop pumps messages so the dialog can update,
            // and checks every 10 ms until the log has at least as many lines as there are jobs. A
            // job that never logs keeps the loop spinning. The last DoEvents handles updates
            // queued after the final log line.
            Find<Button>(dialog, "Start").PerformClick();
            // Each job ends with its line in the log.
            while (Find<ListBox>(dialog, "Log").Items.Count < Find<ListView>(dialog, "Jobs").Items.Count)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Application.DoEvents();
        }

        [Fact]
        public void BatchRenamesByPatternMirrorsSubfoldersAndLogs()
        {
            // The source holds two PNGs, a JPEG with an EXIF date, a PNG in a sub folder and a
            // text file. Only four jobs are expected, so the text file is left out.
            string source = TestFiles.Folder(), destination = TestFiles.Folder();
            TestFiles.Picture(source, "a.png");
            TestFiles.Picture(source, "d.png");
            TestFiles.JpegWithExif(source, "b.jpg", 0, "2020:01:02 03:04:05");
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            TestFiles.Picture(Path.Combine(source, "sub"), "c.png");
            File.WriteAllText(Path.Combine(source, "notes.txt"), "no picture");

            BatchDialog dialog = Batch(source, destination, d =>
            {
                Find<CheckBox>(d, "Subfolders").Checked = true;
                Find<CheckBox>(d, "Rename").Checked = true;
                Find<TextBox>(d, "Prefix").Text = "trip";
                Find<NumericUpDown>(d, "StartNumber").Value = 1;
                Find<pelvavio.Windows.Forms.CheckBox>(d, "LongNames").Checked = true;
            });
            Run(dialog);
            // Kept formats take the source's extension in capitals; the number goes on counting.
            Assert.True(File.Exists(Path.Combine(destination, "trip_001.PNG")));
            Assert.True(File.Exists(Path.Combine(destination, "trip_002.PNG")));
            Assert.True(File.Exists(Path.Combine(destination, "trip_001.JPG")));
            Assert.True(File.Exists(Path.Combine(destination, "sub", "trip_002.PNG")));
            ListView jobs = Find<ListView>(dialog, "Jobs");
            // SubItems[1] is the state column, and every job is expected to read Done.
            Assert.Equal(4, jobs.Items.Count);
            Assert.All(jobs.Items.Cast<ListViewItem>(), i => Assert.Equal("Done", i.SubItems[1].Text));
            // With long names the log shows the full source path. The next run, without them, logs
            // only the file name.
            Assert.Contains("Source " + Path.Combine(source, "a.png"), Find<ListBox>(dialog, "Log").Items.Cast<object>().Select(i => i.ToString()));
            dialog.Close();

            // Date and time from EXIF, else the file's creation time; a new format without renaming adds "_0".
            string dated = TestFiles.Folder();
            dialog = Batch(source, dated, d =>
            {
                Find<CheckBox>(d, "Rename").Checked = true;
                // With these choices the expected names are just the date and time, as
                // yyyyMMdd-HHmmss, with no prefix or number.
                Find<ComboBox>(d, "Mid").SelectedIndex = 2;
                Find<ComboBox>(d, "Connector").SelectedIndex = 1;
            });
            Run(dialog);
            // a.png has no EXIF, so its expected name is built from its creation time. b.jpg's
            // EXIF value 2020:01:02 03:04:05 gives 20200102-030405.
            DateTime created = new FileInfo(Path.Combine(source, "a.png")).CreationTime;
            Assert.True(File.Exists(Path.Combine(dated, "20200102-030405.JPG")));
            Assert.True(File.Exists(Path.Combine(dated, created.ToString("yyyyMMdd-HHmmss") + ".PNG")));
            Assert.Equal("Source a.png", Find<ListBox>(dialog, "Log").Items[0].ToString());
            dialog.Close();

            string converted = TestFiles.Folder();
            // Format index 1 writes JPEG, with a lower-case .jpg extension. Reading RawFormat back
            // checks that the content really is JPEG, not just the name.
            dialog = Batch(source, converted, d => Find<ComboBox>(d, "Format").SelectedIndex = 1);
            Run(dialog);
            using (System.Drawing.Image written = System.Drawing.Image.FromFile(Path.Combine(converted, "a_0.jpg")))
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg, written.RawFormat);
            dialog.Close();

            // Without renaming the outputs keep their sources' names; a second run adds "_1".
            string kept = TestFiles.Folder();
            // Two identical runs into the same folder. The second finds a.PNG and sub/c.PNG
            // already there and writes a_1.PNG and c_1.PNG beside them.
            for (int run = 0; run < 2; run++)
            {
                dialog = Batch(source, kept, d => Find<CheckBox>(d, "Subfolders").Checked = true);
                Run(dialog);
                dialog.Close();
            }
            Assert.True(File.Exists(Path.Combine(kept, "a.PNG")));
            Assert.True(File.Exists(Path.Combine(kept, "a_1.PNG")));
            Assert.True(File.Exists(Path.Combine(kept, "sub", "c_1.PNG")));
        }

        [Fact]
        public void CancelStopsTheRunningJob()
        {
            string source = TestFiles.Folder(), destination = TestFiles.Folder();
            TestFiles.Picture(source, "a.png");
            TestFiles.Picture(source, "b.png");
            TestFiles.MainWindowBehindLicence();
            // Builds the process without the dialog. CreateJobs gives one job for each of the two
            // pictures.
            BatchProcess process = new BatchProcess { SourceDirectory = source, DestinationDirectory = destination };
            System.Collections.Generic.List<BatchJob> jobs = process.CreateJobs();
            BatchProcessor processor = new BatchProcessor();
            // Cancels as soon as the first job reports Loading. The test expects Run to return
            // with that job Canceled, the second still Waiting, and nothing written.
            processor.JobStateChanged += job => { if (job.State == "Loading") processor.Cancel(); };
            processor.Run(process, jobs, null);
            Assert.Equal("Canceled", jobs[0].State);
            Assert.Equal("Waiting", jobs[1].State);
            Assert.Empty(Directory.GetFiles(destination));
        }

        [Fact]
        public void RenamingRules()
        {
            // Numbers are zero-padded to the given length. A longer number is kept whole, and a
            // length of 0 gives an empty string.
            Assert.Equal("005", RenamingHelper.ProduceNumberstring(5, 3));
            Assert.Equal("1234", RenamingHelper.ProduceNumberstring(1234, 2));
            Assert.Equal("", RenamingHelper.ProduceNumberstring(7, 0));

            RenamingPattern pattern = new RenamingPattern { PrefixUse = UseOfString.OriginalName, SuffixUse = UseOfString.NewName, Suffix = "web", SuffixConnector = Connector.space, NumberLength = 2, StartNumber = 3, Extension = "*.jpg" };
            // Traced: the original name img, an underscore, 3 padded to 03, a space connector, the
            // suffix web, then the extension from *.jpg. The folder /photos is kept.
            Assert.Equal("/photos/img_03 web.jpg", RenamingHelper.RenameFile(pattern, "/photos/img.png", true, false));

            TestFiles.MainWindowBehindLicence();
            string source = TestFiles.Folder();
            string raw = Path.Combine(source, "x.NRW");
            File.WriteAllText(raw, "raw");
            // The raw file is an NRW, while the chosen format is NEF. The assertion expects the
            // output to keep the name x.NRW.
            BatchJob job = new BatchJob(raw, raw);
            RenamingHelper.UpdateOutputFilename(job, new BatchProcess { SourceDirectory = source, DestinationDirectory = TestFiles.Folder(), FileFormat = new FileFormat("NEF", ".NEF") });
            Assert.EndsWith("x.NRW", job._outputFilename);
        }
    }
}
