/*
 * Fills a folder with pictures and a text file, shows it in the file browser, and checks the order
 * each Sort index gives, reading item texts from the Files list. Browser takes the first panel of
 * the main window. Order sets the combo index and reads the list at once, so each call sees the
 * order for that index. Other tests cover favourites, which keep one node per path, and opening a
 * photo by double-click.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using pelvavio.Base.ImageProperty;
using pelvavio.Controller;
using pelvavio.Controller.FileBrowser;
using pelvavio.Controller.FileBrowser.Controls;
using Xunit;
using ListViewItem = pelvavio.Windows.Forms.ListViewItem;

namespace pelvavio.Tests
{
    // The file browser's listing, its nine sort orders, favourites and opening.
    public class FileBrowserTests
    {
        private static FileBrowserControl Browser()
        {
            return ((FileBrowserWindow)((MainWindow)TestFiles.MainWindowBehindLicence().getMainWindow()).Panels[0]).Browser;
        }

        private static ListView Files(FileBrowserControl browser)
        {
            return FilterPanelTests.Find<ListView>(browser, "Files");
        }

        private static string[] Order(FileBrowserControl browser, int sort)
        {
            FilterPanelTests.Find<ComboBox>(browser, "Sort").SelectedIndex = sort;
            return Files(browser).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        [Fact]
        public void FolderListsLoadablePhotosInEachOrder()
        {
            string folder = TestFiles.Folder();
            TestFiles.Picture(folder, "img10.png", 30, 30);
            TestFiles.Picture(folder, "img2.bmp", 200, 200);
            TestFiles.JpegWithExif(folder, "img2.jpg", 4, "2020:01:02 03:04:05");
            TestFiles.JpegWithExif(folder, "Img1.jpg", 2, "2019:01:02 03:04:05");
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not a picture");
            // Modification ages in days: img10.png 1, Img1.jpg 2, img2.jpg 3, img2.bmp 4.
            foreach (var age in new[] { Tuple.Create("img10.png", 1), Tuple.Create("img2.bmp", 4), Tuple.Create("img2.jpg", 3), Tuple.Create("Img1.jpg", 2) })
                File.SetLastWriteTime(Path.Combine(folder, age.Item1), DateTime.Now.AddDays(-age.Item2));

            FileBrowserControl browser = Browser();
            browser.ShowFolder(folder);
            // Name: logical, then the full name (bmp before jpg), whatever the case.
            Assert.Equal(new[] { "Img1.jpg", "img2.bmp", "img2.jpg", "img10.png" }, Order(browser, 0));
            // This order matches the ages above, oldest first: 4, 3, 2 and then 1 day.
            Assert.Equal(new[] { "img2.bmp", "img2.jpg", "Img1.jpg", "img10.png" }, Order(browser, 1));
            Assert.Equal("img2.bmp", Order(browser, 2).Last());
            Assert.Equal(new[] { "img2.bmp", "img10.png" }, Order(browser, 3).Where(n => !n.EndsWith(".jpg")));
            // Rating: the unrated PNG and BMP after the rated JPEGs.
            Assert.Equal(new[] { "Img1.jpg", "img2.jpg" }, Order(browser, 4).Take(2));
            // Shoot date: the photos without one (MinValue) first, then by date.
            Assert.Equal(new[] { "Img1.jpg", "img2.jpg" }, Order(browser, 5).Skip(2));
        }

        [Fact]
        public void LabelStatusAndExtraOrders()
        {
            FileBrowserControl browser = Browser();
            browser.ShowFolder(TestFiles.Folder());
            // Items are added straight to the list with set Label, Versions and ImageProperty
            // values, so no files are needed. red has no ImageProperty.
            Files(browser).Items.Add(new ListViewItem("none") { Label = 0, Versions = 2, ImageProperty = new ImageProperties { Width = 10, Height = 10 } });
            Files(browser).Items.Add(new ListViewItem("red") { Label = 3, Versions = 0 });
            Files(browser).Items.Add(new ListViewItem("blue") { Label = 1, Versions = 1, ImageProperty = new ImageProperties { Width = 20, Height = 2 } });
            // Index 6 follows Label from high to low: 3, 1, 0.
            Assert.Equal(new[] { "red", "blue", "none" }, Order(browser, 6));
            Assert.Equal(new[] { "blue", "red", "none" }, Order(browser, 7));
            Assert.Equal(new[] { "blue", "none", "red" }, Order(browser, 8));
        }

        [Fact]
        public void FavoritesKeepOneNodeAPathGreyWhenMissingAndDeleteRemoves()
        {
            FavoritesTreeView favorites = FilterPanelTests.Find<FavoritesTreeView>(Browser(), "Favorites");
            favorites.Nodes.Clear();
            string folder = TestFiles.Folder();
            string missing = Path.Combine(folder, "gone");
            favorites.AddPath(folder);
            favorites.AddPath(folder);
            favorites.AddPath(missing);
            Assert.Equal(2, favorites.Nodes.Count);
            // Adding the same path twice keeps one node. The missing path gets a grey node and the
            // existing one a black node.
            Assert.Equal(System.Drawing.Color.Gray, favorites.Nodes[1].ForeColor);
            Assert.Equal(System.Drawing.Color.Black, favorites.Nodes[0].ForeColor);

            favorites.SelectedNode = favorites.Nodes[0];
            // 127 is the ASCII delete character. It removes the selected node, leaving only the
            // missing path, whose Tag holds that path.
            favorites.ShortCutKeyPressed((char)127);
            Assert.Equal(missing, (string)favorites.Nodes.Cast<TreeNode>().Single().Tag);
        }

        [Fact]
        public void DoubleClickOpensThePhoto()
        {
            string folder = TestFiles.Folder();
            string photo = TestFiles.Picture(folder, "open.png");
            FileBrowserControl browser = Browser();
            browser.ShowFolder(folder);
            Files(browser).Items[0].Selected = true;
            // OnDoubleClick is protected, so it is invoked by reflection on the list with the
            // first item selected.
            typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(Files(browser), new object[] { EventArgs.Empty });
            Assert.Equal(photo, ApplicationManager.getInstance().getPhotoController().GetActivePhoto().FileName);
        }
    }
}
