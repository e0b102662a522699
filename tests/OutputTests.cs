/*
 * Covers the output paths: print format lists driven by the units preference, the Copy command's
 * DIB V5 clipboard data with and without an installed profile, and Save As choices. It also covers
 * the metadata preferences page. Pictures are opened through OpenPhoto, which sets up the main
 * window and returns the new active photo. Private controls of MetaDataContent are reached with
 * Field, and FilterPanelTests supplies the control search and event raising.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using pelvavio.Controller;
using pelvavio.Controller.Preferences;
using PrintDialog = pelvavio.Controller.Printing.PrintDialog;
using PrintFormat = pelvavio.Controller.Printing.PrintFormat;
using Xunit;

namespace pelvavio.Tests
{
    // Print formats, copy with colour profile, Save As with the raw check, preferences.
    public class OutputTests
    {
        [Fact]
        public void PrintListsTheFormatsOfTheUnitPreference()
        {
            Photo photo = OpenPhoto("print.png");
            // Units 0 gives seven formats, ids 0 to 6, the last shown as 8 x 10 in; units 1 gives
            // ten, ids 0 to 9. A new dialog is built after each change, so each one sees the
            // current preference.
            Stickinator.getInstance().SetValue(PreferencesDialog.UNITS, "0");
            ComboBox formats = FilterPanelTests.Find<ComboBox>(new PrintDialog(photo), "Formats");
            Assert.Equal(Enumerable.Range(0, 7), formats.Items.Cast<PrintFormat>().Select(f => f.Id));
            Assert.Equal("8 x 10 in", formats.Items[6].ToString());
            Stickinator.getInstance().SetValue(PreferencesDialog.UNITS, "1");
            formats = FilterPanelTests.Find<ComboBox>(new PrintDialog(photo), "Formats");
            Assert.Equal(Enumerable.Range(0, 10), formats.Items.Cast<PrintFormat>().Select(f => f.Id));
            // Entries carry an @-prefixed text id in NameId, apart from their shown text.
            Assert.Equal("@Application.Printing.A4_metric", ((PrintFormat)formats.Items[8]).NameId);
        }

        /// <summary>
        /// Makes a 5 by 2 picture with TestFiles and opens it. ParseArgs makes it the active photo,
        /// which is what gets returned.
        /// </summary>
        private static Photo OpenPhoto(string name)
        {
            ApplicationManager am = TestFiles.MainWindowBehindLicence();
            am.ParseArgs(new[] { TestFiles.Picture(TestFiles.Folder(), name, 5, 2) });
            return am.getPhotoController().GetActivePhoto();
        }

        /// <summary>
        /// Runs Copy and reads back the clipboard entry stored under DibV5Format as a MemoryStream.
        /// ToArray returns the whole content whatever the stream's position.
        /// </summary>
        private static byte[] Copied(MainWindow main)
        {
            main.CopyToClipboard();
            return ((MemoryStream)Clipboard.GetData(MainWindow.DibV5Format)).ToArray();
        }

        [Fact]
        public void CopyPutsADibV5WithTheSrgbProfileWhereOneIsInstalled()
        {
            OpenPhoto("copy.png");
            MainWindow main = (MainWindow)ApplicationManager.getInstance().getMainWindow();
            string profiles = TestFiles.Folder();
            // Profiles are looked up in the test folder. The first copy shows that none is found
            // there yet.
            pelvavio.Interface.Engine.ColorProfileFolder = profiles;

            byte[] dib = Copied(main);
            // The first 124 bytes are a BITMAPV5HEADER: size 124, width 5 and height -2, where a
            // negative height means the rows run top to bottom.
            Assert.Equal(124, BitConverter.ToInt32(dib, 0));
            Assert.Equal(5, BitConverter.ToInt32(dib, 4));
            Assert.Equal(-2, BitConverter.ToInt32(dib, 8));
            Assert.Equal(0x73524742u, BitConverter.ToUInt32(dib, 56));    // 'sRGB'
            Assert.Equal(124 + 2 * 16, dib.Length);                       // rows of 15 bytes padded to 16
            // DIB pixels are stored blue, green, red, so these are the first pixel's channels in
            // that order, placed directly after the header.
            Assert.Equal(new byte[] { 237, 149, 100 }, dib.Skip(124).Take(3));

            byte[] profile = { 1, 2, 3, 4, 5 };
            // Once this profile file exists in the folder, its bytes are embedded. The colour
            // space becomes 'MBED', offset 112 holds the profile's position counted from the
            // header start (124), and offset 116 holds its size (5).
            File.WriteAllBytes(Path.Combine(profiles, "Test_NKsRGB.icm"), profile);
            dib = Copied(main);
            Assert.Equal(0x4D424544u, BitConverter.ToUInt32(dib, 56));    // 'MBED'
            Assert.Equal(124u, BitConverter.ToUInt32(dib, 112));
            Assert.Equal(5u, BitConverter.ToUInt32(dib, 116));
            Assert.Equal(profile, dib.Skip(124).Take(5));
        }

        [Fact]
        public void SaveAsOffersNefOnlyForARawPicture()
        {
            string folder = TestFiles.Folder();
            string raw = Path.Combine(folder, "raw.nef");
            // The raw file is made by opening a PNG copy and saving it under the .nef path.
            // SaveAsFilter is then asked about the photo reopened from that path.
            File.Copy(TestFiles.Picture(folder, "raw.png"), Path.Combine(folder, "tmp.png"));
            ApplicationManager am = TestFiles.MainWindowBehindLicence();
            am.ParseArgs(new[] { Path.Combine(folder, "tmp.png") });
            MainWindow.SavePhoto(am.getPhotoController().GetActivePhoto(), raw);
            am.ParseArgs(new[] { raw });
            Assert.Contains("*.nef", MainWindow.SaveAsFilter(am.getPhotoController().GetActivePhoto()));

            am.ParseArgs(new[] { TestFiles.Picture(folder, "plain.jpg") });
            Photo jpeg = am.getPhotoController().GetActivePhoto();
            Assert.DoesNotContain("*.nef", MainWindow.SaveAsFilter(jpeg));
            // The written format follows the .tif extension, which RawFormat of the file confirms.
            MainWindow.SavePhoto(jpeg, Path.Combine(folder, "plain.tif"));
            using (System.Drawing.Image written = System.Drawing.Image.FromFile(Path.Combine(folder, "plain.tif")))
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Tiff, written.RawFormat);
        }

        /// <summary>
        /// Reads a non-public instance field by name on the owner's runtime type. Private fields
        /// declared only on a base class are not found, and for a wrong name GetField returns null,
        /// so GetValue throws.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void MetaDataGroupsSelectAllAndLists()
        {
            TestFiles.MainWindowBehindLicence();
            MetaDataContent meta = new MetaDataContent();
            pelvavio.Windows.Forms.CheckBox all = Field<pelvavio.Windows.Forms.CheckBox>(meta, "_cbSelectAll");
            pelvavio.Windows.Forms.CheckBox tags = Field<pelvavio.Windows.Forms.CheckBox>(meta, "_cbTagsHeader");
            pelvavio.Windows.Forms.CheckBox rating = Field<pelvavio.Windows.Forms.CheckBox>(meta, "_cbTagsRating");

            // Clicking the Tags header checks its items, Rating included, and leaves Select All
            // indeterminate because not every group is checked. Clicking Rating off then leaves
            // the header itself indeterminate.
            FilterPanelTests.Raise(tags, "OnClick", EventArgs.Empty);
            Assert.True(rating.Checked);
            Assert.Equal(CheckState.Indeterminate, all.CheckState);
            FilterPanelTests.Raise(rating, "OnClick", EventArgs.Empty);
            Assert.Equal(CheckState.Indeterminate, tags.CheckState);
            // Select All is set to unchecked before its click, so the click checks every group,
            // Origin Rights included. A second click clears them all again.
            all.CheckState = CheckState.Unchecked;
            FilterPanelTests.Raise(all, "OnClick", EventArgs.Empty);
            Assert.Equal(CheckState.Checked, all.CheckState);
            Assert.True(Field<pelvavio.Windows.Forms.CheckBox>(meta, "_cbOriginRights").Checked);
            FilterPanelTests.Raise(all, "OnClick", EventArgs.Empty);
            Assert.Equal(CheckState.Unchecked, tags.CheckState);

            ComboBox keyword = Field<ComboBox>(meta, "_comboKeyword");
            Button add = Field<Button>(meta, "_btnKeywordAdd");
            ListBox keywords = Field<ListBox>(meta, "_lbTagsKeyword");
            // Adding the same keyword twice keeps one entry. At 100 distinct keywords the Add
            // button is disabled, and deleting one enables it again.
            keyword.Text = "sea";
            add.PerformClick();
            add.PerformClick();
            Assert.Equal(new object[] { "sea" }, keywords.Items.Cast<object>());
            for (int i = 1; i < 100; i++)
            {
                keyword.Text = "k" + i;
                add.PerformClick();
            }
            Assert.Equal(100, keywords.Items.Count);
            Assert.False(add.Enabled);
            keywords.SelectedIndex = 0;
            Field<Button>(meta, "_btnKeywordDelete").PerformClick();
            Assert.Equal(99, keywords.Items.Count);
            Assert.True(add.Enabled);
        }

        [Fact]
        public void MetaDataDateAndAsciiRulesAndOkRefusedForAWrongDate()
        {
            TestFiles.MainWindowBehindLicence();
            // Dates use the current culture's separator and must really exist: 29 February passes
            // in 2024 and fails in 2023. 29.02.2024 is refused.
            string separator = System.Globalization.DateTimeFormatInfo.CurrentInfo.DateSeparator;
            string[] parts;
            Assert.True(MetaDataContent.IsDateString("2024" + separator + "02" + separator + "29", out parts));
            Assert.Equal(new[] { "2024", "02", "29" }, parts);
            Assert.False(MetaDataContent.IsDateString("2023" + separator + "02" + separator + "29", out parts));
            Assert.False(MetaDataContent.IsDateString("29.02.2024", out parts));

            PreferencesDialog dialog = new PreferencesDialog();
            TextBox date = Field<TextBox>(FilterPanelTests.Find<MetaDataContent>(dialog), "_tbOriginDate");
            // Entering the date box fills in today's date. The / in the format string stands for
            // the culture's date separator, the same one IsDateString expects.
            FilterPanelTests.Raise(date, "OnEnter", EventArgs.Empty);
            Assert.Equal(DateTime.Today.ToString("yyyy/MM/dd"), date.Text);

            TextBox city = Field<TextBox>(FilterPanelTests.Find<MetaDataContent>(dialog), "_tbContactCity");
            // Non-ASCII letters are dropped rather than replaced, and text is cut at 32
            // characters.
            city.Text = "Z\u00fcrich";
            Assert.Equal("Zrich", city.Text);
            city.Text = new string('a', 40);
            Assert.Equal(32, city.Text.Length);

            // With an invalid date, Accept shows a message, which the answerer closes, and returns
            // false. An empty date is accepted.
            date.Text = "someday";
            using (new DialogAnswerer(form => { form.Close(); return true; }))
                Assert.False(dialog.Accept());
            date.Text = "";
            Assert.True(dialog.Accept());
            // Kept, and shown again the next time.
            Assert.Equal(new string('a', 32), Field<TextBox>(FilterPanelTests.Find<MetaDataContent>(new PreferencesDialog()), "_tbContactCity").Text);
        }
    }
}
